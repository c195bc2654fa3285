/*
 * Builds the galaxy-map menu scene with five map sections and the Back, Skins and Shop buttons,
 * and routes their touches and key presses. InitializeWidget creates, styles and places every
 * widget, then the constructor groups each section's button, icon, label and outline frame into
 * widgetDictionary, keyed by the button's Name. It also hides the icons, labels and frames and
 * attaches the shared handlers areaTouched and controlPressed. Callers then reveal parts of the
 * map through setShipPosition, setIconPosition and showSectorOutline. onShowing and onShown slide
 * the bottom buttons in, and the Hidden event disposes the widgets and the skin dialog.
 */
namespace galdanix
{
    using System;
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Imaging;
    using System.Collections.Generic;
    using Sce.PlayStation.HighLevel.UI;
    using aqua;

    /// <summary>
    /// Scene for choosing a map section; section presses post a UIMessage rather than changing
    /// scene here, while Skins, Shop and cancel keys act directly.
    /// </summary>
    public class SelectGalaxy : Scene
    {
        /// <summary>
        /// Section icons, shown only once setIconPosition moves them; the constructor hides them
        /// and disables their touch response.
        /// </summary>
        private ImageBox icon_Sentellia;

        private ImageBox icon_NewTandari;

        private ImageBox icon_Heliopolis;

        private ImageBox icon_ImperialCity;

        private ImageBox icon_Setovia;

        /// <summary>
        /// Player marker, hidden until setShipPosition centres it on a map point.
        /// </summary>
        private ImageBox Ship;

        /// <summary>
        /// Back is also registered in widgetDictionary with no icon, label or frame, so it gets the
        /// same handlers as the section buttons.
        /// </summary>
        private Button Back;

        private Button Skins;

        private Button Shop;

        /// <summary>
        /// Outline frames, one per section, hidden at construction; showSectorOutline reveals the
        /// one for the current system.
        /// </summary>
        private ImageBox frame_Sentellia;

        private ImageBox frame_NewTandari;

        private ImageBox frame_Heliopolis;

        private ImageBox frame_ImperialCity;

        private ImageBox frame_Setovia;

        /// <summary>
        /// Section names drawn over the map; the constructor gives them the custom font and hides
        /// them until setIconPosition runs.
        /// </summary>
        private Label label_Sentellia;

        private Label label_NewTandari;

        private Label label_Heliopolis;

        private Label label_ImperialCity;

        private Label label_Setovia;

        /// <summary>
        /// Section buttons; in the horizontal layout each covers one 320x240 tile of the map and
        /// acts as that section's touch area.
        /// </summary>
        private Button Sentellia;

        private Button NewTandari;

        private Button Heliopolis;

        private Button ImperialCity;

        private Button Setovia;

        /// <summary>
        /// Layout last applied by SetWidgetLayout; onShowing and onShown switch on it to pick their
        /// animation branch.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// Default entry point used by the constructor; always builds the horizontal (960x544)
        /// layout.
        /// </summary>
        private void InitializeWidget()
        {
            this.InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Creates every widget, assigns images, fonts and styles, adds them to the root widget,
        /// hooks the show events, and only then applies layout and text, because both of those
        /// steps need the widgets to exist.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            // Each Name set here matters: areaTouched and controlPressed compare against these
            // strings, and the section name is sent in the posted message.
            this.icon_Sentellia = new ImageBox();
            this.icon_Sentellia.Name = "icon_Sentellia";
            this.icon_NewTandari = new ImageBox();
            this.icon_NewTandari.Name = "icon_NewTandari";
            this.icon_Heliopolis = new ImageBox();
            this.icon_Heliopolis.Name = "icon_Heliopolis";
            this.icon_ImperialCity = new ImageBox();
            this.icon_ImperialCity.Name = "icon_ImperialCity";
            this.icon_Setovia = new ImageBox();
            this.icon_Setovia.Name = "icon_Setovia";
            this.Ship = new ImageBox();
            this.Ship.Name = "Ship";
            this.Back = new Button();
            this.Back.Name = "Back";
            this.Skins = new Button();
            this.Skins.Name = "Skins";
            this.Shop = new Button();
            this.Shop.Name = "Shop";
            this.frame_Sentellia = new ImageBox();
            this.frame_Sentellia.Name = "frame_Sentellia";
            this.frame_NewTandari = new ImageBox();
            this.frame_NewTandari.Name = "frame_NewTandari";
            this.frame_Heliopolis = new ImageBox();
            this.frame_Heliopolis.Name = "frame_Heliopolis";
            this.frame_ImperialCity = new ImageBox();
            this.frame_ImperialCity.Name = "frame_ImperialCity";
            this.frame_Setovia = new ImageBox();
            this.frame_Setovia.Name = "frame_Setovia";
            this.label_Sentellia = new Label();
            this.label_Sentellia.Name = "label_Sentellia";
            this.label_NewTandari = new Label();
            this.label_NewTandari.Name = "label_NewTandari";
            this.label_Heliopolis = new Label();
            this.label_Heliopolis.Name = "label_Heliopolis";
            this.label_ImperialCity = new Label();
            this.label_ImperialCity.Name = "label_ImperialCity";
            this.label_Setovia = new Label();
            this.label_Setovia.Name = "label_Setovia";
            this.Sentellia = new Button();
            this.Sentellia.Name = "Sentellia";
            this.NewTandari = new Button();
            this.NewTandari.Name = "NewTandari";
            this.Heliopolis = new Button();
            this.Heliopolis.Name = "Heliopolis";
            this.ImperialCity = new Button();
            this.ImperialCity.Name = "ImperialCity";
            this.Setovia = new Button();
            this.Setovia.Name = "Setovia";


            // Images load from fixed paths under /Application; the icons share one size per
            // layout, so centring in setIconPosition uses the same offset for all of them.
            this.icon_Sentellia.Image = new ImageAsset("/Application/assets/missions/mission_icon_sentellia.png");
            this.icon_NewTandari.Image = new ImageAsset("/Application/assets/missions/mission_icon_new_tandari.png");
            this.icon_Heliopolis.Image = new ImageAsset("/Application/assets/missions/mission_icon_heliopolis.png");
            this.icon_ImperialCity.Image = new ImageAsset("/Application/assets/missions/mission_icon_imperial_city.png");
            this.icon_Setovia.Image = new ImageAsset("/Application/assets/missions/mission_icon_setovia.png");
            this.Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
            this.Back.IconImage = null;
            this.Back.Style = ButtonStyle.Custom;
            // The nine-patch margins (42, 27, 42, 27) keep the left, top, right and bottom borders
            // of the back-button art from stretching when the button is resized to 256x64.
            this.Back.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/back_button/back_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/back_button/back_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
            };
            // Skins and Shop share the same blue/red menu-button art and margins; the 25pt system
            // font set here is later replaced by the custom font in the constructor.
            this.Skins.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.Skins.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.Skins.Style = ButtonStyle.Custom;
            this.Skins.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16)
            };
            this.Shop.TextColor = new UIColor(0.996078434f, 0.9764706f, 0.9764706f, 1f);
            this.Shop.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.Shop.Style = ButtonStyle.Custom;
            this.Shop.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16)
            };
            this.frame_Sentellia.Image = new ImageAsset("/Application/assets/missions/mission_rectangle_red.png");
            this.frame_NewTandari.Image = new ImageAsset("/Application/assets/missions/mission_rectangle_red.png");
            this.frame_Heliopolis.Image = new ImageAsset("/Application/assets/missions/mission_rectangle_red.png");
            this.frame_ImperialCity.Image = new ImageAsset("/Application/assets/missions/mission_rectangle_red.png");
            this.frame_Setovia.Image = new ImageAsset("/Application/assets/missions/mission_rectangle_red.png");
            // Every label gets a half-transparent black shadow offset by 2 pixels; the font set
            // here is also overwritten by the constructor's custom font.
            this.label_Sentellia.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.label_Sentellia.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            // Character line breaking lets a long name wrap at any character if it does not fit
            // the label width.
            this.label_Sentellia.LineBreak = LineBreak.Character;
            this.label_Sentellia.HorizontalAlignment = HorizontalAlignment.Right;
            this.label_Sentellia.VerticalAlignment = VerticalAlignment.Top;
            this.label_Sentellia.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f, 0f, 0f, 0.498039216f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            this.label_NewTandari.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.label_NewTandari.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.label_NewTandari.LineBreak = LineBreak.Character;
            // The two-line names (New Tandari, Imperial City) are centred, while Sentellia and
            // Setovia are right-aligned and top-aligned.
            this.label_NewTandari.HorizontalAlignment = HorizontalAlignment.Center;
            this.label_NewTandari.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f, 0f, 0f, 0.498039216f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            this.label_Heliopolis.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.label_Heliopolis.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.label_Heliopolis.LineBreak = LineBreak.Character;
            this.label_Heliopolis.HorizontalAlignment = HorizontalAlignment.Center;
            this.label_Heliopolis.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f, 0f, 0f, 0.498039216f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            this.label_ImperialCity.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.label_ImperialCity.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            // Only this label uses AtCode breaking, so "Imperial\nCity" splits at its explicit
            // newline and not mid-word.
            this.label_ImperialCity.LineBreak = LineBreak.AtCode;
            this.label_ImperialCity.HorizontalAlignment = HorizontalAlignment.Center;
            this.label_ImperialCity.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f, 0f, 0f, 0.498039216f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            this.label_Setovia.TextColor = new UIColor(1f, 1f, 1f, 1f);
            this.label_Setovia.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.label_Setovia.LineBreak = LineBreak.Character;
            this.label_Setovia.HorizontalAlignment = HorizontalAlignment.Right;
            this.label_Setovia.VerticalAlignment = VerticalAlignment.Top;
            this.label_Setovia.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f, 0f, 0f, 0.498039216f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            // Each section button has no icon, and every filter color here has alpha 0, so the RGB
            // part gives no visible tint and the button leaves the map art beneath it showing.
            this.Sentellia.IconImage = null;
            this.Sentellia.BackgroundFilterColor = new UIColor(0.9254902f, 0.05882353f, 0.05882353f, 0f);
            this.NewTandari.IconImage = null;
            this.NewTandari.BackgroundFilterColor = new UIColor(0.113725491f, 1f, 0f, 0f);
            this.Heliopolis.IconImage = null;
            this.Heliopolis.BackgroundFilterColor = new UIColor(0f, 0f, 0f, 0f);
            this.ImperialCity.IconImage = null;
            this.ImperialCity.BackgroundFilterColor = new UIColor(1f, 0.854901969f, 0f, 0f);
            this.Setovia.IconImage = null;
            this.Setovia.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
            // Add order sets stacking: icons and Ship are added first, the bottom buttons, frames
            // and labels next, and the five section buttons last, so those buttons sit on top of
            // the icons, frames and labels they overlap.
            base.RootWidget.AddChildLast(this.icon_Sentellia);
            base.RootWidget.AddChildLast(this.icon_NewTandari);
            base.RootWidget.AddChildLast(this.icon_Heliopolis);
            base.RootWidget.AddChildLast(this.icon_ImperialCity);
            base.RootWidget.AddChildLast(this.icon_Setovia);
            base.RootWidget.AddChildLast(this.Ship);
            base.RootWidget.AddChildLast(this.Back);
            base.RootWidget.AddChildLast(this.Skins);
            base.RootWidget.AddChildLast(this.Shop);
            base.RootWidget.AddChildLast(this.frame_Sentellia);
            base.RootWidget.AddChildLast(this.frame_NewTandari);
            base.RootWidget.AddChildLast(this.frame_Heliopolis);
            base.RootWidget.AddChildLast(this.frame_ImperialCity);
            base.RootWidget.AddChildLast(this.frame_Setovia);
            base.RootWidget.AddChildLast(this.label_Sentellia);
            base.RootWidget.AddChildLast(this.label_NewTandari);
            base.RootWidget.AddChildLast(this.label_Heliopolis);
            base.RootWidget.AddChildLast(this.label_ImperialCity);
            base.RootWidget.AddChildLast(this.label_Setovia);
            base.RootWidget.AddChildLast(this.Sentellia);
            base.RootWidget.AddChildLast(this.NewTandari);
            base.RootWidget.AddChildLast(this.Heliopolis);
            base.RootWidget.AddChildLast(this.ImperialCity);
            base.RootWidget.AddChildLast(this.Setovia);
            // Showing hides the bottom buttons and Shown animates them in; both read
            // _currentLayoutOrientation, which SetWidgetLayout below sets first.
            this.Showing += new EventHandler(this.onShowing);
            this.Shown += new EventHandler(this.onShown);
            this.SetWidgetLayout(orientation);
            // Text is applied after layout; UpdateLanguage only sets strings, so it can be called
            // again later without moving anything.
            this.UpdateLanguage();

        }

        /// <summary>
        /// Sets design size and per-widget position, size, anchors and visibility for one
        /// orientation, then records the orientation; any value other than Vertical takes the
        /// horizontal branch.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                // Portrait case with a 544x960 design size; all five frames share (65, 40), all
                // labels (-40, 102) and all section buttons (86, 108).
                case LayoutOrientation.Vertical:
                    base.DesignWidth = 544;
                    base.DesignHeight = 960;
                    this.icon_Sentellia.SetPosition(51f, 22f);
                    this.icon_Sentellia.SetSize(200f, 200f);
                    this.icon_Sentellia.Anchors = Anchors.None;
                    this.icon_Sentellia.Visible = true;
                    this.icon_NewTandari.SetPosition(44f, 272f);
                    this.icon_NewTandari.SetSize(200f, 200f);
                    this.icon_NewTandari.Anchors = Anchors.None;
                    this.icon_NewTandari.Visible = true;
                    this.icon_Heliopolis.SetPosition(371f, 220f);
                    this.icon_Heliopolis.SetSize(200f, 200f);
                    this.icon_Heliopolis.Anchors = Anchors.None;
                    this.icon_Heliopolis.Visible = true;
                    this.icon_ImperialCity.SetPosition(647f, 249f);
                    this.icon_ImperialCity.SetSize(200f, 200f);
                    this.icon_ImperialCity.Anchors = Anchors.None;
                    this.icon_ImperialCity.Visible = true;
                    this.icon_Setovia.SetPosition(614f, 16f);
                    this.icon_Setovia.SetSize(200f, 200f);
                    this.icon_Setovia.Anchors = Anchors.None;
                    this.icon_Setovia.Visible = true;
                    this.Ship.SetPosition(627f, 136f);
                    this.Ship.SetSize(200f, 200f);
                    this.Ship.Anchors = Anchors.None;
                    this.Ship.Visible = true;
                    this.Back.SetPosition(48f, 441f);
                    this.Back.SetSize(214f, 56f);
                    this.Back.Anchors = Anchors.None;
                    this.Back.Visible = true;
                    this.Skins.SetPosition(640f, 480f);
                    this.Skins.SetSize(214f, 56f);
                    this.Skins.Anchors = Anchors.None;
                    this.Skins.Visible = true;
                    this.Shop.SetPosition(640f, 480f);
                    this.Shop.SetSize(214f, 56f);
                    this.Shop.Anchors = Anchors.None;
                    this.Shop.Visible = true;
                    this.frame_Sentellia.SetPosition(65f, 40f);
                    this.frame_Sentellia.SetSize(200f, 200f);
                    this.frame_Sentellia.Anchors = Anchors.None;
                    this.frame_Sentellia.Visible = true;
                    this.frame_NewTandari.SetPosition(65f, 40f);
                    this.frame_NewTandari.SetSize(200f, 200f);
                    this.frame_NewTandari.Anchors = Anchors.None;
                    this.frame_NewTandari.Visible = true;
                    this.frame_Heliopolis.SetPosition(65f, 40f);
                    this.frame_Heliopolis.SetSize(200f, 200f);
                    this.frame_Heliopolis.Anchors = Anchors.None;
                    this.frame_Heliopolis.Visible = true;
                    this.frame_ImperialCity.SetPosition(65f, 40f);
                    this.frame_ImperialCity.SetSize(200f, 200f);
                    this.frame_ImperialCity.Anchors = Anchors.None;
                    this.frame_ImperialCity.Visible = true;
                    this.frame_Setovia.SetPosition(65f, 40f);
                    this.frame_Setovia.SetSize(200f, 200f);
                    this.frame_Setovia.Anchors = Anchors.None;
                    this.frame_Setovia.Visible = true;
                    this.label_Sentellia.SetPosition(-40f, 102f);
                    this.label_Sentellia.SetSize(214f, 36f);
                    this.label_Sentellia.Anchors = Anchors.None;
                    this.label_Sentellia.Visible = true;
                    this.label_NewTandari.SetPosition(-40f, 102f);
                    this.label_NewTandari.SetSize(214f, 36f);
                    this.label_NewTandari.Anchors = Anchors.None;
                    this.label_NewTandari.Visible = true;
                    this.label_Heliopolis.SetPosition(-40f, 102f);
                    this.label_Heliopolis.SetSize(214f, 36f);
                    this.label_Heliopolis.Anchors = Anchors.None;
                    this.label_Heliopolis.Visible = true;
                    this.label_ImperialCity.SetPosition(-40f, 102f);
                    this.label_ImperialCity.SetSize(214f, 36f);
                    this.label_ImperialCity.Anchors = Anchors.None;
                    this.label_ImperialCity.Visible = true;
                    this.label_Setovia.SetPosition(-40f, 102f);
                    this.label_Setovia.SetSize(214f, 36f);
                    this.label_Setovia.Anchors = Anchors.None;
                    this.label_Setovia.Visible = true;
                    this.Sentellia.SetPosition(86f, 108f);
                    this.Sentellia.SetSize(214f, 56f);
                    this.Sentellia.Anchors = Anchors.None;
                    this.Sentellia.Visible = true;
                    this.NewTandari.SetPosition(86f, 108f);
                    this.NewTandari.SetSize(214f, 56f);
                    this.NewTandari.Anchors = Anchors.None;
                    this.NewTandari.Visible = true;
                    this.Heliopolis.SetPosition(86f, 108f);
                    this.Heliopolis.SetSize(214f, 56f);
                    this.Heliopolis.Anchors = Anchors.None;
                    this.Heliopolis.Visible = true;
                    this.ImperialCity.SetPosition(86f, 108f);
                    this.ImperialCity.SetSize(214f, 56f);
                    this.ImperialCity.Anchors = Anchors.None;
                    this.ImperialCity.Visible = true;
                    this.Setovia.SetPosition(86f, 108f);
                    this.Setovia.SetSize(214f, 56f);
                    this.Setovia.Anchors = Anchors.None;
                    this.Setovia.Visible = true;
                    break;
                // Landscape layout with a 960x544 design size, treated as a 3-column by 2-row grid
                // of 320x240 tiles: Sentellia top-left, Setovia top-right, and NewTandari,
                // Heliopolis and ImperialCity across the bottom row.
                default:
                    base.DesignWidth = 960f;
                    base.DesignHeight = 544f;
                    // Icons are 50x50 here, so setIconPosition later offsets them by 25 in each
                    // direction to centre them on the given point.
                    this.icon_Sentellia.SetPosition(257f, 14f);
                    this.icon_Sentellia.SetSize(50f, 50f);
                    this.icon_Sentellia.Anchors = Anchors.None;
                    this.icon_Sentellia.Visible = true;
                    this.icon_NewTandari.SetPosition(257f, 256f);
                    this.icon_NewTandari.SetSize(50f, 50f);
                    this.icon_NewTandari.Anchors = Anchors.None;
                    this.icon_NewTandari.Visible = true;
                    this.icon_Heliopolis.SetPosition(575f, 256f);
                    this.icon_Heliopolis.SetSize(50f, 50f);
                    this.icon_Heliopolis.Anchors = Anchors.None;
                    this.icon_Heliopolis.Visible = true;
                    this.icon_ImperialCity.SetPosition(897f, 256f);
                    this.icon_ImperialCity.SetSize(50f, 50f);
                    this.icon_ImperialCity.Anchors = Anchors.None;
                    this.icon_ImperialCity.Visible = true;
                    this.icon_Setovia.SetPosition(897f, 14f);
                    this.icon_Setovia.SetSize(50f, 50f);
                    this.icon_Setovia.Anchors = Anchors.None;
                    this.icon_Setovia.Visible = true;
                    // The 48x48 marker is placed at (123, 84) but stays hidden until
                    // setShipPosition recentres it.
                    this.Ship.SetPosition(123f, 84f);
                    this.Ship.SetSize(48f, 48f);
                    this.Ship.Anchors = Anchors.None;
                    this.Ship.Visible = true;
                    this.Back.SetPosition(-30f, 480f);
                    this.Back.SetSize(256f, 64f);
                    // Back is anchored bottom-left, while Skins and Shop are anchored bottom-right
                    // at x 640 and 800, so the three stay along the bottom edge if the root is
                    // resized.
                    this.Back.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
                    this.Back.Visible = true;
                    this.Skins.SetPosition(640f, 486f);
                    this.Skins.SetSize(142f, 51f);
                    this.Skins.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    this.Skins.Visible = true;
                    this.Shop.SetPosition(800f, 486f);
                    this.Shop.SetSize(142f, 51f);
                    this.Shop.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    this.Shop.Visible = true;
                    // Frames match their tiles, e.g. frame_ImperialCity at (640, 240) with size
                    // 320x240 covers the bottom-right tile; they start hidden in this layout.
                    this.frame_Sentellia.SetPosition(0f, 0f);
                    this.frame_Sentellia.SetSize(320f, 240f);
                    this.frame_Sentellia.Anchors = Anchors.None;
                    this.frame_Sentellia.Visible = false;
                    this.frame_NewTandari.SetPosition(0f, 240f);
                    this.frame_NewTandari.SetSize(320f, 240f);
                    this.frame_NewTandari.Anchors = Anchors.None;
                    this.frame_NewTandari.Visible = false;
                    this.frame_Heliopolis.SetPosition(320f, 248f);
                    this.frame_Heliopolis.SetSize(320f, 240f);
                    this.frame_Heliopolis.Anchors = Anchors.None;
                    this.frame_Heliopolis.Visible = false;
                    this.frame_ImperialCity.SetPosition(640f, 240f);
                    this.frame_ImperialCity.SetSize(320f, 240f);
                    this.frame_ImperialCity.Anchors = Anchors.None;
                    this.frame_ImperialCity.Visible = false;
                    this.frame_Setovia.SetPosition(640f, 0f);
                    this.frame_Setovia.SetSize(320f, 240f);
                    this.frame_Setovia.Anchors = Anchors.None;
                    this.frame_Setovia.Visible = false;
                    // Labels sit near each tile's edge; the two-line labels get heights of about
                    // 66 to fit both lines at the font size.
                    this.label_Sentellia.SetPosition(99f, 8f);
                    this.label_Sentellia.SetSize(207f, 56f);
                    this.label_Sentellia.Anchors = Anchors.None;
                    this.label_Sentellia.Visible = true;
                    this.label_NewTandari.SetPosition(171f, 283f);
                    this.label_NewTandari.SetSize(149f, 66f);
                    this.label_NewTandari.Anchors = Anchors.None;
                    this.label_NewTandari.Visible = true;
                    this.label_Heliopolis.SetPosition(333f, 283f);
                    this.label_Heliopolis.SetSize(295f, 66f);
                    this.label_Heliopolis.Anchors = Anchors.None;
                    this.label_Heliopolis.Visible = true;
                    this.label_ImperialCity.SetPosition(809f, 282f);
                    this.label_ImperialCity.SetSize(133f, 67f);
                    this.label_ImperialCity.Anchors = Anchors.None;
                    this.label_ImperialCity.Visible = true;
                    this.label_Setovia.SetPosition(721f, 7f);
                    this.label_Setovia.SetSize(222f, 57f);
                    this.label_Setovia.Anchors = Anchors.None;
                    this.label_Setovia.Visible = true;
                    // Section buttons fill their tiles so a touch anywhere in a tile selects that
                    // section, e.g. Heliopolis spans x 320 to 640 and y 240 to 480.
                    this.Sentellia.SetPosition(0f, 0f);
                    this.Sentellia.SetSize(320f, 240f);
                    this.Sentellia.Anchors = Anchors.None;
                    this.Sentellia.Visible = true;
                    this.NewTandari.SetPosition(6f, 241f);
                    this.NewTandari.SetSize(320f, 240f);
                    this.NewTandari.Anchors = Anchors.None;
                    this.NewTandari.Visible = true;
                    this.Heliopolis.SetPosition(320f, 240f);
                    this.Heliopolis.SetSize(320f, 240f);
                    this.Heliopolis.Anchors = Anchors.None;
                    this.Heliopolis.Visible = true;
                    this.ImperialCity.SetPosition(640f, 243f);
                    this.ImperialCity.SetSize(320f, 240f);
                    this.ImperialCity.Anchors = Anchors.None;
                    this.ImperialCity.Visible = true;
                    this.Setovia.SetPosition(640f, 0f);
                    this.Setovia.SetSize(320f, 240f);
                    this.Setovia.Anchors = Anchors.None;
                    this.Setovia.Visible = true;
                    break;
            }
            // Stored last so the show handlers match whatever layout was just applied.
            this._currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Assigns fixed English strings; the two-line names rely on the label break modes set
        /// earlier, and Title is the scene's title string.
        /// </summary>
        public void UpdateLanguage()
        {
            this.Skins.Text = "SKINS";
            this.Shop.Text = "SHOP";
            this.label_Sentellia.Text = "Sentellia";
            this.label_NewTandari.Text = "New\nTandari";
            this.label_Heliopolis.Text = "Heliopolis";
            this.label_ImperialCity.Text = "Imperial\nCity";
            this.label_Setovia.Text = "Setovia";
            this.Title = "SelectGalaxy";
        }

        /// <summary>
        /// Hides Back, Skins and Shop before the scene appears so onShown can slide them in; both
        /// orientation branches do the same thing.
        /// </summary>
        private void onShowing(object sender, EventArgs e)
        {
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    this.Back.Visible = false;
                    this.Skins.Visible = false;
                    this.Shop.Visible = false;
                    break;
                default:
                    this.Back.Visible = false;
                    this.Skins.Visible = false;
                    this.Shop.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Starts slide-in effects for the bottom buttons: Back moves right, Shop moves left and
        /// Skins moves up. Skins is only animated when ShopSkinLevel is above 0; otherwise it stays
        /// hidden after onShowing.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    SlideInEffect slideInEffect4 = new SlideInEffect();
                    slideInEffect4.Widget = this.Back;
                    slideInEffect4.MoveDirection = FourWayDirection.Right;
                    slideInEffect4.Start();
                    SlideInEffect slideInEffect5 = new SlideInEffect();
                    slideInEffect5.Widget = this.Skins;
                    slideInEffect5.MoveDirection = FourWayDirection.Up;
                    // With ShopSkinLevel at 0 this effect is created but never started, so the
                    // Skins button does not come back into view here.
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                        slideInEffect5.Start();
                    SlideInEffect slideInEffect6 = new SlideInEffect();
                    slideInEffect6.Widget = this.Shop;
                    slideInEffect6.MoveDirection = FourWayDirection.Left;
                    slideInEffect6.Start();
                    break;
                default:
                    SlideInEffect slideInEffect = new SlideInEffect();
                    slideInEffect.Widget = this.Back;
                    slideInEffect.MoveDirection = FourWayDirection.Right;
                    slideInEffect.Start();
                    SlideInEffect slideInEffect2 = new SlideInEffect();
                    slideInEffect2.Widget = this.Skins;
                    slideInEffect2.MoveDirection = FourWayDirection.Up;
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                        slideInEffect2.Start();
                    SlideInEffect slideInEffect3 = new SlideInEffect();
                    slideInEffect3.Widget = this.Shop;
                    slideInEffect3.MoveDirection = FourWayDirection.Left;
                    slideInEffect3.Start();
                    break;
            }
        }


         /// <summary>
         /// Groups the four widgets of one map section; the struct holds references, so changing a
         /// widget through a copy taken from the dictionary changes the real widget.
         /// </summary>
         private struct SectionWidget
        {
            public Button sectionButton;
            public ImageBox sectionIcon;
            public Label sectionLabel;
            public ImageBox sectionFrame;
            /// <summary>
            /// Any of icon, label or frame may be null; the Back entry passes null for all three.
            /// </summary>
            public SectionWidget(Button button, ImageBox icon, Label label, ImageBox frame)
            {
                this.sectionButton = button;
                this.sectionIcon = icon;
                this.sectionLabel = label;
                this.sectionFrame = frame;
            }
        }

        /// <summary>
        /// Keys match the section buttons' Name values plus "Back"; setIconPosition and
        /// showSectorOutline look widgets up by these strings, and an unknown key throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, SectionWidget> widgetDictionary;

        /// <summary>
        /// Created once in the constructor, shown by the Skins button and disposed in cleanUp.
        /// </summary>
        private SkinSelectDialog skinSelectDialog;

        /// <summary>
        /// Read-only from outside; only the constructor assigns it.
        /// </summary>
        public SkinSelectDialog SkinSelectDialog 
        {
            get
            {
                return this.skinSelectDialog;
            }
            private set
            {
                skinSelectDialog = value;
            }
        }

        /// <summary>
        /// InitializeWidget has to run first, because the dictionary entries below capture the
        /// widget fields, which are still null until it has run.
        /// </summary>
        public SelectGalaxy()
        {
            
            InitializeWidget();
                widgetDictionary = new Dictionary<string, SectionWidget>();
                widgetDictionary.Add("Sentellia", new SectionWidget(Sentellia, icon_Sentellia, label_Sentellia, frame_Sentellia));
              widgetDictionary.Add("NewTandari", new SectionWidget(NewTandari,icon_NewTandari,label_NewTandari, frame_NewTandari));
              widgetDictionary.Add("Heliopolis", new SectionWidget(Heliopolis,icon_Heliopolis,label_Heliopolis, frame_Heliopolis));
              widgetDictionary.Add("ImperialCity", new SectionWidget(ImperialCity,icon_ImperialCity,label_ImperialCity, frame_ImperialCity));
                widgetDictionary.Add("Setovia", new SectionWidget(Setovia, icon_Setovia, label_Setovia, frame_Setovia));
            // Back takes part in the shared loop for its handlers, but its null icon, label and
            // frame make the loop skip those steps.
            widgetDictionary.Add("Back", new SectionWidget(Back, null, null, null));

            // One custom 22pt font is shared by every section label and by the Skins and Shop
            // buttons, replacing the 25pt system font set in InitializeWidget.
            UIFont buttonFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 22, FontStyle.Regular);

            // For each entry: apply the font, hide the frame, attach both handlers, and for
            // sections with an icon hide the icon and label and turn off their touch response so
            // touches go to the section button.
            foreach (var e in widgetDictionary)
            {
                if (e.Value.sectionLabel != null)
                    e.Value.sectionLabel.Font = buttonFont;
                if (e.Value.sectionFrame != null)
                    e.Value.sectionFrame.Visible = false;
                e.Value.sectionButton.ButtonAction += areaTouched;
                e.Value.sectionButton.KeyEventReceived += controlPressed;
                if (e.Value.sectionIcon != null)
                {
                    e.Value.sectionIcon.Visible = false;
                    e.Value.sectionIcon.TouchResponse = false;
                    // The label is used without a null check; this holds because every entry with
                    // an icon also has a label, and new entries must keep that pairing.
                    e.Value.sectionLabel.TouchResponse = false;
                    e.Value.sectionLabel.Visible = false;
                }
            }

            this.Skins.TextFont = buttonFont;
            this.Shop.TextFont = buttonFont;
            this.Ship.Visible = false;
            this.Ship.TouchResponse = false;
            // Skins and Shop are not in the dictionary, so their handlers are attached separately;
            // areaTouched tells them apart by Name.
            this.Skins.ButtonAction += areaTouched;
            this.Skins.KeyEventReceived += controlPressed;
            this.Shop.ButtonAction += areaTouched;
            this.Shop.KeyEventReceived += controlPressed;

            // This makes Skins visible at construction when a skin level exists, though onShowing
            // hides it again and onShown decides whether it slides back in.
            if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                this.Skins.Visible = true;

            SkinSelectDialog = new SkinSelectDialog();
            // The dialog is sized to the whole root widget, i.e. the design size chosen by
            // SetWidgetLayout (960x544 in the default layout).
            this.SkinSelectDialog.SetSize(RootWidget.Width, RootWidget.Height);

            UISystem.FocusActive = false;

            // Once the scene is hidden, cleanUp disposes its widgets and dialog, so reusing this
            // instance afterwards would touch disposed widgets.
            Hidden += cleanUp;
        }


        /// <summary>
        /// Disposes the skin dialog and all 24 widgets created in InitializeWidget; it runs from
        /// the Hidden event and does not detach the handlers added in the constructor.
        /// </summary>
        public void cleanUp(object sender, EventArgs e)
        {
            SkinSelectDialog.Dispose();
            icon_Sentellia.Dispose();
            icon_NewTandari.Dispose();
            icon_Heliopolis.Dispose();
            icon_ImperialCity.Dispose();
            icon_Setovia.Dispose();
            Ship.Dispose();
            Back.Dispose();
            Skins.Dispose();
            Shop.Dispose();
            frame_Sentellia.Dispose();
            frame_NewTandari.Dispose();
            frame_Heliopolis.Dispose();
            frame_ImperialCity.Dispose();
            frame_Setovia.Dispose();
            label_Sentellia.Dispose();
            label_NewTandari.Dispose();
            label_Heliopolis.Dispose();
            label_ImperialCity.Dispose();
            label_Setovia.Dispose();
            Sentellia.Dispose();
            NewTandari.Dispose();
            Heliopolis.Dispose();
            ImperialCity.Dispose();
            Setovia.Dispose();
        }

        /// <summary>
        /// Centres the marker on the given point by subtracting half its size, e.g. a 48x48 marker
        /// at (200, 100) gets top-left (176, 76), then shows it.
        /// </summary>
        public void setShipPosition(Vector2 coordinates)
        {
            this.Ship.X = coordinates.X - this.Ship.Width * 0.5f;
            this.Ship.Y = coordinates.Y - this.Ship.Height * 0.5f;

            this.Ship.SetPosition(coordinates.X - this.Ship.Width * 0.5f,
                              coordinates.Y - this.Ship.Height * 0.5f);
            this.Ship.Visible = true;
        }

        /// <summary>
        /// Centres the named section's icon on the point and reveals its label without moving it;
        /// the label keeps its layout position. A name that is missing throws, and "Back" has a
        /// null icon, so only the five section names work.
        /// </summary>
        public void setIconPosition(string buttonName, Vector2 coordinates)
        {
            ImageBox icon = this.widgetDictionary[buttonName].sectionIcon;
            icon.Visible = true;

            // With the 50x50 landscape icons, coordinates (300, 120) give a top-left of (275, 95).
            icon.SetPosition(coordinates.X - icon.Width * 0.5f,
                              coordinates.Y - icon.Height * 0.5f);

            Label label = this.widgetDictionary[buttonName].sectionLabel;
            label.Visible = true;
        }

        /// <summary>
        /// Reveals the frame for the name returned by CityData.Instance.getCurrentSystem(), which
        /// must be one of the five section keys. It never hides frames that are already shown.
        /// </summary>
        public void showSectorOutline()
        {
            this.widgetDictionary[CityData.Instance.getCurrentSystem()].sectionFrame.Visible = true;
        }

        /// <summary>
        /// Horizontal centre from left edge plus half the width, e.g. Sentellia's landscape button
        /// at x 0 with width 320 gives 160.
        /// </summary>
        private float getCentreX(Widget widget)
        {
            return widget.X + widget.Width * 0.5f;
        }

        /// <summary>
        /// Vertical centre from top edge plus half the height, e.g. Heliopolis at y 240 with height
        /// 240 gives 360.
        /// </summary>
        private float getCentreY(Widget widget)
        {
            return widget.Y + widget.Height * 0.5f;
        }

        /// <summary>
        /// Key handler shared by the section buttons, Back, Skins and Shop; it acts only on key
        /// release and ignores presses and repeats.
        /// </summary>
        void controlPressed(object sender, KeyEventArgs e)
        {
            var w = sender as Widget;

            if (e.KeyEventType != KeyEventType.Up)
                return;

            // Cancel on any of these buttons, or Menu while Back has the event, plays the back
            // sound and leaves straight to FrontEndLoadState instead of posting a message.
            if (e.KeyType == KeyType.Cancel ||
                w.Name == "Back" && e.KeyType == KeyType.Menu)
            {
                GameSoundManager.Instance.playSound("MenuBack");
                GameSystem.Instance.changeState<FrontEndLoadState>();

            }
            else if (e.KeyType == KeyType.Menu)
                areaTouched(sender, new TouchEventArgs(new TouchEventCollection()));

        }

        /// <summary>
        /// Handles Skins and Shop directly and posts every other press, from a section button or
        /// Back, as a GO_TO_SUBSECTION message carrying the widget's Name.
        /// </summary>
        private void areaTouched(object sender, TouchEventArgs e)
        {
            var selectedButton = sender as Widget;

            if (selectedButton.Name == "Skins")
            {

                // Shows the skin dialog over this scene and turns focus off again, as the
                // constructor does.
                this.SkinSelectDialog.Show();
                UISystem.FocusActive = false;
                return;
            }
            else
            if (selectedButton.Name == "Shop")
            {
                // Shop replaces the whole scene with a new ShopScreen rather than overlaying a
                // dialog.
                UISystem.SetScene(new ShopScreen());

                return;
            }

            // The message payload is the widget Name, e.g. "ImperialCity" or "Back", so those
            // names must stay in step with whatever handles GO_TO_SUBSECTION.
            UIMessage message = new UIMessage(UIMessage.MessageType.GO_TO_SUBSECTION, (sender as Widget).Name);
            MessageSystem.Instance.postMessage<UIMessage>(message);
        }
    }
}
