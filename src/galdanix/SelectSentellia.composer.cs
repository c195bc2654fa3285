/*
 * Builds and lays out the widgets of the Sentellia system screen: one label and one button per
 * city, a central capital icon, a ship marker, and the Back, Skins, Shop and next-arrow buttons.
 * InitializeWidget creates each widget, names it, styles it, adds it to the scene root and hooks
 * the Showing and Shown events, then applies a layout and sets the texts. SetWidgetLayout places
 * everything for one of two orientations and records that choice in _currentLayoutOrientation.
 * onShowing and onShown read that field to decide which widgets to hide before the scene appears
 * and which to slide in once it has.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
    public partial class SelectSentellia
    {
        /// <summary>
        /// Every widget field is created in InitializeWidget and is null until it runs, so the
        /// constructor calls it before touching any of them.
        /// </summary>
        Label text_challenge;
        Label text_playerHelp;
        Label text_daviox;
        Label text_dakur;
        Label text_sentellia;
        Label text_talsius;
        Label text_merak;
        Button Back;
        ImageBox icon_Sentellia;
        Button Daviox;
        Button Talsius;
        Button Merak;
        Button Dakur;
        Button Sentellia;
        ImageBox Ship;
        Button Skins;
        Button Shop;
        Button ArrowNext;

        /// <summary>
        /// Holds the last orientation passed to SetWidgetLayout; onShowing and onShown switch on
        /// it, so a layout must have been applied before the scene is shown.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// The constructor uses this overload. No case in SetWidgetLayout matches Horizontal, so it
        /// takes the default 960x544 landscape layout.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// The work runs in a fixed order: create and name the widgets, style them, add them to
        /// RootWidget and hook scene events, then lay them out and set their texts. Styling,
        /// SetWidgetLayout and UpdateLanguage all write to every widget, so none of them can run
        /// before the creation block.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            text_challenge = new Label();
            // The Name strings act as routing keys. areaTouched compares the sender's Name with
            // "Back", "Skins", "Shop" and "ArrowNext", and sends any other name on as a city name,
            // so renaming a widget changes where its touch goes.
            text_challenge.Name = "text_challenge";
            text_playerHelp = new Label();
            text_playerHelp.Name = "text_playerHelp";
            text_daviox = new Label();
            text_daviox.Name = "text_daviox";
            text_dakur = new Label();
            text_dakur.Name = "text_dakur";
            text_sentellia = new Label();
            text_sentellia.Name = "text_sentellia";
            text_talsius = new Label();
            text_talsius.Name = "text_talsius";
            text_merak = new Label();
            text_merak.Name = "text_merak";
            Back = new Button();
            Back.Name = "Back";
            icon_Sentellia = new ImageBox();
            icon_Sentellia.Name = "icon_Sentellia";
            Daviox = new Button();
            Daviox.Name = "Daviox";
            Talsius = new Button();
            Talsius.Name = "Talsius";
            Merak = new Button();
            Merak.Name = "Merak";
            Dakur = new Button();
            Dakur.Name = "Dakur";
            Sentellia = new Button();
            Sentellia.Name = "Sentellia";
            Ship = new ImageBox();
            Ship.Name = "Ship";
            Skins = new Button();
            Skins.Name = "Skins";
            Shop = new Button();
            Shop.Name = "Shop";
            ArrowNext = new Button();
            ArrowNext.Name = "ArrowNext";

            // text_challenge
            text_challenge.TextColor = new UIColor(254f / 255f, 160f / 255f, 0f / 255f, 255f / 255f);
            // Colour channels are written as byte values over 255, which gives floats from 0 to 1.
            // The constructor replaces this size 25 system font, and that of the other labels and
            // the Skins and Shop buttons, with a custom size 28 font.
            text_challenge.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            // Word breaking lets the challenge and help sentences wrap between words, while the
            // city labels below break at any character.
            text_challenge.LineBreak = LineBreak.Word;
            text_challenge.HorizontalAlignment = HorizontalAlignment.Center;
            text_challenge.VerticalAlignment = VerticalAlignment.Top;

            // text_playerHelp
            text_playerHelp.TextColor = new UIColor(57f / 255f, 253f / 255f, 39f / 255f, 255f / 255f);
            text_playerHelp.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_playerHelp.LineBreak = LineBreak.Word;
            text_playerHelp.HorizontalAlignment = HorizontalAlignment.Center;
            text_playerHelp.VerticalAlignment = VerticalAlignment.Top;

            // text_daviox
            text_daviox.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            text_daviox.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_daviox.LineBreak = LineBreak.Character;
            text_daviox.HorizontalAlignment = HorizontalAlignment.Right;
            // All five city labels get the same shadow: black at alpha 229/255 (about 0.9), offset
            // 2 units along both axes.
            text_daviox.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // text_dakur
            text_dakur.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            text_dakur.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_dakur.LineBreak = LineBreak.Character;
            // No horizontal alignment is set for this label or for text_talsius, so both keep the
            // Label default.
            text_dakur.VerticalAlignment = VerticalAlignment.Top;
            text_dakur.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // text_sentellia
            text_sentellia.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            text_sentellia.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_sentellia.LineBreak = LineBreak.Character;
            text_sentellia.HorizontalAlignment = HorizontalAlignment.Center;
            text_sentellia.VerticalAlignment = VerticalAlignment.Bottom;
            text_sentellia.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // text_talsius
            text_talsius.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            text_talsius.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_talsius.LineBreak = LineBreak.Character;
            text_talsius.VerticalAlignment = VerticalAlignment.Bottom;
            text_talsius.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // text_merak
            text_merak.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            text_merak.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            text_merak.LineBreak = LineBreak.Character;
            text_merak.HorizontalAlignment = HorizontalAlignment.Center;
            text_merak.VerticalAlignment = VerticalAlignment.Bottom;
            text_merak.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // Back
            Back.IconImage = null;
            // Back uses a custom skin with separate images for the normal and pressed states, and
            // no disabled image.
            Back.Style = ButtonStyle.Custom;
            // The nine-patch margins (left, top, right, bottom) mark the image edges that are not
            // stretched when the button is resized, for example to 256x64 in the landscape layout.
            Back.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/missions/mission_zoom_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/missions/mission_zoom_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // icon_Sentellia
            icon_Sentellia.Image = new ImageAsset("/Application/assets/missions/mission_icon_sentellia.png");

            // Daviox
            Daviox.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            // A zero alpha in the filter colour makes the button background transparent, so the
            // city buttons show only their icon. setCityFlashState later swaps that icon between
            // the generic asset and its green variant.
            Daviox.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // Talsius
            Talsius.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            Talsius.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // Merak
            Merak.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            Merak.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // Dakur
            Dakur.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            Dakur.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // Sentellia
            Sentellia.TextColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
            // Sentellia has no icon of its own. The capital's image belongs to the separate
            // icon_Sentellia widget, and setCityFlashState swaps that widget's image instead.
            Sentellia.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            Sentellia.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // Ship
            Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
            // AspectInside fits the marker image inside the widget box while keeping its
            // proportions.
            Ship.ImageScaleType = ImageScaleType.AspectInside;

            // Skins
            Skins.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // Skins and Shop share the same pair of images and the same nine-patch margins; they
            // differ only in text colour and position.
            Skins.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            Skins.Style = ButtonStyle.Custom;
            Skins.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16),
            };

            // Shop
            Shop.TextColor = new UIColor(254f / 255f, 249f / 255f, 249f / 255f, 255f / 255f);
            // BackgroundFilterColor is left at its default here; setShopButtonFlashState later
            // tints this button through it.
            Shop.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            Shop.Style = ButtonStyle.Custom;
            Shop.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16),
            };

            // ArrowNext
            ArrowNext.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_down_32x32.png");
            // ArrowNext shows only its icon, with a transparent background like the city buttons.
            ArrowNext.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

            // SelectSentellia
            this.RootWidget.AddChildLast(text_challenge);
            this.RootWidget.AddChildLast(text_playerHelp);
            this.RootWidget.AddChildLast(text_daviox);
            this.RootWidget.AddChildLast(text_dakur);
            this.RootWidget.AddChildLast(text_sentellia);
            this.RootWidget.AddChildLast(text_talsius);
            this.RootWidget.AddChildLast(text_merak);
            this.RootWidget.AddChildLast(Back);
            this.RootWidget.AddChildLast(icon_Sentellia);
            this.RootWidget.AddChildLast(Daviox);
            this.RootWidget.AddChildLast(Talsius);
            this.RootWidget.AddChildLast(Merak);
            this.RootWidget.AddChildLast(Dakur);
            this.RootWidget.AddChildLast(Sentellia);
            this.RootWidget.AddChildLast(Ship);
            this.RootWidget.AddChildLast(Skins);
            this.RootWidget.AddChildLast(Shop);
            this.RootWidget.AddChildLast(ArrowNext);
            // Both scene events are hooked once, here: onShowing hides widgets before the scene
            // appears, and onShown then slides some of them in.
            this.Showing += new EventHandler(onShowing);
            this.Shown += new EventHandler(onShown);

            // The layout must be in place before InitializeWidget returns, because the constructor
            // then reads button positions to compute centres and to place the ship.
            SetWidgetLayout(orientation);

            // UpdateLanguage runs last, when every label exists. The Title it sets is what the
            // Back and Cancel handlers send with their messages.
            UpdateLanguage();
        }

        /// <summary>
        /// Sets absolute positions and sizes, in design units, for a 544x960 portrait design, or
        /// for a 960x544 landscape design when the orientation is anything other than Vertical. It
        /// then records the orientation.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                case LayoutOrientation.Vertical:
                    // In portrait, all five city buttons share (199, 358) at 214x56 and all five
                    // city labels share (0, 95), so the members of each group sit exactly on top
                    // of one another.
                    this.DesignWidth = 544;
                    this.DesignHeight = 960;

                    text_challenge.SetPosition(-14, 0);
                    text_challenge.SetSize(214, 36);
                    text_challenge.Anchors = Anchors.None;
                    text_challenge.Visible = true;

                    text_playerHelp.SetPosition(-14, 0);
                    text_playerHelp.SetSize(214, 36);
                    text_playerHelp.Anchors = Anchors.None;
                    text_playerHelp.Visible = true;

                    text_daviox.SetPosition(0, 95);
                    text_daviox.SetSize(214, 36);
                    text_daviox.Anchors = Anchors.None;
                    text_daviox.Visible = true;

                    text_dakur.SetPosition(0, 95);
                    text_dakur.SetSize(214, 36);
                    text_dakur.Anchors = Anchors.None;
                    text_dakur.Visible = true;

                    text_sentellia.SetPosition(0, 95);
                    text_sentellia.SetSize(214, 36);
                    text_sentellia.Anchors = Anchors.None;
                    text_sentellia.Visible = true;

                    text_talsius.SetPosition(0, 95);
                    text_talsius.SetSize(214, 36);
                    text_talsius.Anchors = Anchors.None;
                    text_talsius.Visible = true;

                    text_merak.SetPosition(0, 95);
                    text_merak.SetSize(214, 36);
                    text_merak.Anchors = Anchors.None;
                    text_merak.Visible = true;

                    Back.SetPosition(48, 441);
                    Back.SetSize(214, 56);
                    Back.Anchors = Anchors.None;
                    Back.Visible = true;

                    icon_Sentellia.SetPosition(555, 29);
                    icon_Sentellia.SetSize(200, 200);
                    icon_Sentellia.Anchors = Anchors.None;
                    icon_Sentellia.Visible = true;

                    Daviox.SetPosition(199, 358);
                    Daviox.SetSize(214, 56);
                    Daviox.Anchors = Anchors.None;
                    Daviox.Visible = true;

                    Talsius.SetPosition(199, 358);
                    Talsius.SetSize(214, 56);
                    Talsius.Anchors = Anchors.None;
                    Talsius.Visible = true;

                    Merak.SetPosition(199, 358);
                    Merak.SetSize(214, 56);
                    Merak.Anchors = Anchors.None;
                    Merak.Visible = true;

                    Dakur.SetPosition(199, 358);
                    Dakur.SetSize(214, 56);
                    Dakur.Anchors = Anchors.None;
                    Dakur.Visible = true;

                    Sentellia.SetPosition(199, 358);
                    Sentellia.SetSize(214, 56);
                    Sentellia.Anchors = Anchors.None;
                    Sentellia.Visible = true;

                    Ship.SetPosition(627, 136);
                    Ship.SetSize(200, 200);
                    Ship.Anchors = Anchors.None;
                    Ship.Visible = true;

                    Skins.SetPosition(640, 480);
                    Skins.SetSize(214, 56);
                    Skins.Anchors = Anchors.None;
                    Skins.Visible = true;

                    Shop.SetPosition(640, 480);
                    Shop.SetSize(214, 56);
                    Shop.Anchors = Anchors.None;
                    Shop.Visible = true;

                    ArrowNext.SetPosition(639, 104);
                    ArrowNext.SetSize(214, 56);
                    ArrowNext.Anchors = Anchors.None;
                    ArrowNext.Visible = true;

                    break;

                default:
                    // Landscape is the layout the constructor gets, so these city positions feed
                    // the coordinates dictionary and the ship placement.
                    this.DesignWidth = 960;
                    this.DesignHeight = 544;

                    text_challenge.SetPosition(0, 0);
                    text_challenge.SetSize(960, 72);
                    text_challenge.Anchors = Anchors.None;
                    // The challenge and help texts start hidden here. setCityFlashState and the
                    // constructor turn them on only under specific conditions.
                    text_challenge.Visible = false;

                    text_playerHelp.SetPosition(10, 10);
                    text_playerHelp.SetSize(960, 72);
                    text_playerHelp.Anchors = Anchors.None;
                    text_playerHelp.Visible = false;

                    text_daviox.SetPosition(71, 175);
                    text_daviox.SetSize(189, 50);
                    text_daviox.Anchors = Anchors.None;
                    text_daviox.Visible = true;

                    text_dakur.SetPosition(148, 369);
                    text_dakur.SetSize(201, 55);
                    text_dakur.Anchors = Anchors.None;
                    text_dakur.Visible = true;

                    text_sentellia.SetPosition(443, 104);
                    text_sentellia.SetSize(207, 46);
                    text_sentellia.Anchors = Anchors.None;
                    text_sentellia.Visible = true;

                    text_talsius.SetPosition(737, 321);
                    text_talsius.SetSize(204, 47);
                    text_talsius.Anchors = Anchors.None;
                    text_talsius.Visible = true;

                    text_merak.SetPosition(349, 319);
                    text_merak.SetSize(201, 49);
                    text_merak.Anchors = Anchors.None;
                    text_merak.Visible = true;

                    // Back starts 30 units left of the edge, so its 256-wide box spans x from -30
                    // to 226. The Bottom and Left anchors, with Width and Height fixed, keep that
                    // offset and size when the parent resizes.
                    Back.SetPosition(-30, 480);
                    Back.SetSize(256, 64);
                    Back.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
                    Back.Visible = true;

                    icon_Sentellia.SetPosition(500, 150);
                    icon_Sentellia.SetSize(100, 100);
                    icon_Sentellia.Anchors = Anchors.None;
                    icon_Sentellia.Visible = true;

                    // The city button boxes differ in size, and their centres become the map
                    // coordinates. For example, Daviox at (200,125) plus half of 200x150 gives a
                    // centre of (300,200).
                    Daviox.SetPosition(200, 125);
                    Daviox.SetSize(200, 150);
                    Daviox.Anchors = Anchors.None;
                    Daviox.Visible = true;

                    Talsius.SetPosition(650, 325);
                    Talsius.SetSize(200, 150);
                    Talsius.Anchors = Anchors.None;
                    Talsius.Visible = true;

                    Merak.SetPosition(375, 325);
                    Merak.SetSize(250, 150);
                    Merak.Anchors = Anchors.None;
                    Merak.Visible = true;

                    Dakur.SetPosition(38, 312);
                    Dakur.SetSize(150, 150);
                    Dakur.Anchors = Anchors.None;
                    Dakur.Visible = true;

                    // Sentellia has the largest box, 250x200, centred at (550,200). The 100x100
                    // icon_Sentellia at (500,150) has the same centre, so the capital icon sits in
                    // the middle of its button.
                    Sentellia.SetPosition(425, 100);
                    Sentellia.SetSize(250, 200);
                    Sentellia.Anchors = Anchors.None;
                    Sentellia.Visible = true;

                    // The constructor hides the ship or overwrites its X and Y to centre it on the
                    // current city's button, so this position only holds until then.
                    Ship.SetPosition(0, 261);
                    Ship.SetSize(64, 64);
                    Ship.Anchors = Anchors.None;
                    Ship.Visible = true;

                    // Skins spans x 639 to 781 and Shop spans 800 to 942, side by side along the
                    // bottom edge, both anchored bottom-right.
                    Skins.SetPosition(639, 486);
                    Skins.SetSize(142, 51);
                    Skins.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    Skins.Visible = true;

                    Shop.SetPosition(800, 486);
                    Shop.SetSize(142, 51);
                    Shop.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    Shop.Visible = true;

                    // ArrowNext is a 64x64 box spanning x 400 to 464 near the bottom centre.
                    ArrowNext.SetPosition(400, 480);
                    ArrowNext.SetSize(64, 64);
                    ArrowNext.Anchors = Anchors.Bottom;
                    ArrowNext.Visible = true;

                    break;
            }
            // The orientation is recorded last, so onShowing and onShown act on the layout that
            // was actually applied.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Sets fixed English texts. The city label texts match the buttonDictionary_ keys and the
        /// city names that areaTouched sends; Back and ArrowNext get no text.
        /// </summary>
        public void UpdateLanguage()
        {
            text_challenge.Text = "Challenge available at Sentellia";

            text_playerHelp.Text = "Touch Daviox, then press 'GO' to start.";

            text_daviox.Text = "Daviox";

            text_dakur.Text = "Dakur";

            text_sentellia.Text = "Sentellia";

            text_talsius.Text = "Talsius";

            text_merak.Text = "Merak";

            Skins.Text = "SKINS";

            Shop.Text = "SHOP";

            // This Title is the payload of the SHOW_GALAXY messages posted by the Back touch and
            // Cancel key handlers.
            this.Title = "SelectSentellia";
        }

        /// <summary>
        /// Runs before the scene appears. Skins and Shop are always hidden here, and in portrait
        /// the two top texts are too, so that onShown can bring them in with slide-in effects. This
        /// also undoes the constructor's Skins.Visible = true.
        /// </summary>
        private void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    text_challenge.Visible = false;
                    text_playerHelp.Visible = false;
                    Skins.Visible = false;
                    Shop.Visible = false;
                    break;

                default:
                    Skins.Visible = false;
                    Shop.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Starts slide-in effects for the widgets onShowing hid. Skins slides up only when
        /// ShopSkinLevel is above 0; at 0 it stays as onShowing left it, hidden. Shop slides in
        /// leftward in both layouts.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    new SlideInEffect()
                    {
                        Widget = text_challenge,
                        MoveDirection = FourWayDirection.Down,
                    }.Start();
                    new SlideInEffect()
                    {
                        Widget = text_playerHelp,
                        MoveDirection = FourWayDirection.Down,
                    }.Start();
                    // This if has no braces and covers only the next statement, so the Shop effect
                    // below runs whatever the skin level.
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                    new SlideInEffect()
                    {
                        Widget = Skins,
                        MoveDirection = FourWayDirection.Up,
                    }.Start();
                    new SlideInEffect()
                    {
                        Widget = Shop,
                        MoveDirection = FourWayDirection.Left,
                    }.Start();
                    break;

                default:
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                    new SlideInEffect()
                    {
                        Widget = Skins,
                        MoveDirection = FourWayDirection.Up,
                    }.Start();
                    new SlideInEffect()
                    {
                        Widget = Shop,
                        MoveDirection = FourWayDirection.Left,
                    }.Start();
                    break;
            }
        }
    }
}
