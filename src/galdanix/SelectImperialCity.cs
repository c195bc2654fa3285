#region File Description
/**
 * Switch Sony
 * 
 * File 			: SelectImperialCity.cs
 * 
 * Version			: 1.0
 * Date				: 28/08/2013
 * Time				: 05:00AM
 * Description		: Create the UI for the system, each system has 1 scene.
 * 
 * Record			:  DATE			DETAIL
 * 					:  00/00/0000	Version 1.0 Initial Release
 * 
 ************************************************************/
#endregion  File Description

#region Using directives
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using aqua;
using galdanix;
#endregion Using directives

namespace  galdanix
{
    /// <summary>
    /// Builds the map screen for one system with five city buttons and lays it out for either
    /// orientation. It turns touches and key presses on its buttons into messages for the rest of
    /// the game. The constructor creates every widget through InitializeWidget and applies the
    /// horizontal layout. It then records each button's centre scaled to screen pixels, and places
    /// a ship marker on the player's current city when that city belongs to this system.
    /// SetWidgetLayout stores the orientation that onShowing and onShown later switch on to hide
    /// the Skins and Shop buttons and slide them back in. Outside callers tint icons through the
    /// flash-state methods, and the Hidden event frees widgets and icon assets in cleanUp.
    /// </summary>
    public class SelectImperialCity : Scene
    {
        #region Variables

        /// <summary>
        /// Key for this screen's own city in buttonDictionary_ and coordinatesDictionary_, the Name
        /// of the ImperialCity button, and the value compared with CityData's system lookup; all of
        /// these comparisons need it to match exactly.
        /// </summary>
        private const string THIS_SYSTEM = "ImperialCity";

        #region View_Parameters

        /// <summary>
        /// Parameterless entry used by the constructor; it always builds the horizontal 960x544
        /// layout, so every coordinate measured afterwards is in that design space.
        /// </summary>
        private void InitializeWidget ()
        {
            InitializeWidget	(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Creates every widget, sets its look, attaches it to RootWidget, hooks the show events,
        /// then applies layout and text; it must run before anything reads the widget fields, which
        /// are null until here.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {   
            // Create each UI widget
            this.text_challenge = new Label();
            this.text_challenge.Name = "text_challenge";
            this.text_challenge.TextColor = new UIColor(0.996f, 0.627f, 0.000f, 1.000f);
            this.text_challenge.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            // Clip cuts the one-line banner at the label edge, while most city labels below use
            // Word so longer names wrap inside their boxes.
            this.text_challenge.LineBreak = LineBreak.Clip;
            this.text_challenge.HorizontalAlignment = HorizontalAlignment.Center;
            this.text_challenge.VerticalAlignment = VerticalAlignment.Top;

            this.text_kugrig = new Label();
            this.text_kugrig.Name = "text_kugrig";
            this.text_kugrig.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.text_kugrig.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.text_kugrig.LineBreak = LineBreak.Word;
            this.text_kugrig.HorizontalAlignment = HorizontalAlignment.Center;
            this.text_kugrig.VerticalAlignment = VerticalAlignment.Bottom;
            // Shadow repeated on each city label: nearly opaque black offset 2 pixels right and
            // down, so the white text keeps an outline against whatever lies behind it.
            this.text_kugrig.TextShadow =
                    new TextShadowSettings
                    { Color = new UIColor(0.000f, 0.000f, 0.000f, 0.898f),
                        HorizontalOffset = 2.000f,
                        VerticalOffset = 2.000f };

            this.text_acanthus = new Label();
            this.text_acanthus.Name = "text_acanthus";
            this.text_acanthus.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.text_acanthus.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.text_acanthus.LineBreak = LineBreak.Word;
            this.text_acanthus.HorizontalAlignment = HorizontalAlignment.Right;
            this.text_acanthus.VerticalAlignment = VerticalAlignment.Top;
            this.text_acanthus.TextShadow =
                    new TextShadowSettings
                    { Color = new UIColor(0.000f, 0.000f, 0.000f, 0.898f),
                        HorizontalOffset = 2.000f,
                        VerticalOffset = 2.000f };

            this.text_histrion = new Label();
            this.text_histrion.Name = "text_histrion";
            this.text_histrion.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.text_histrion.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.text_histrion.LineBreak = LineBreak.Word;
            this.text_histrion.HorizontalAlignment = HorizontalAlignment.Right;
            // text_histrion sets no VerticalAlignment, so it keeps the Label default.
            this.text_histrion.TextShadow =
                    new TextShadowSettings
                    { Color = new UIColor(0.000f, 0.000f, 0.000f, 0.898f),
                        HorizontalOffset = 2.000f,
                        VerticalOffset = 2.000f };		


            this.text_imperial_city = new Label();
            this.text_imperial_city.Name = "text_imperial_city";
            this.text_imperial_city.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.text_imperial_city.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            // text_imperial_city sets no HorizontalAlignment and keeps the Label default; like the
            // banner it clips instead of wrapping.
            this.text_imperial_city.LineBreak = LineBreak.Clip;
            this.text_imperial_city.VerticalAlignment = VerticalAlignment.Bottom;
            this.text_imperial_city.TextShadow =
                    new TextShadowSettings
                    { Color = new UIColor(0.000f, 0.000f, 0.000f, 0.898f),
                        HorizontalOffset = 2.000f,
                        VerticalOffset = 2.000f };

            this.text_karistos = new Label();
            this.text_karistos.Name = "text_karistos";
            this.text_karistos.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.text_karistos.Font = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.text_karistos.LineBreak = LineBreak.Word;
            this.text_karistos.HorizontalAlignment = HorizontalAlignment.Center;
            this.text_karistos.VerticalAlignment = VerticalAlignment.Top;
            this.text_karistos.TextShadow =
                    new TextShadowSettings
                    { Color = new UIColor(0.000f, 0.000f, 0.000f, 0.898f),
                        HorizontalOffset = 2.000f,
                        VerticalOffset = 2.000f };		
            this.Back = new Button();
            // areaTouched dispatches on Widget.Name, so this must stay "Back" for a touch to
            // return to the galaxy view; it is also a key in buttonDictionary_.
            this.Back.Name = "Back";

            // With ButtonStyle.Custom the look comes from CustomImage below; no icon is drawn over
            // it.
            this.Back.IconImage = null;
            this.Back.Style = ButtonStyle.Custom;
            // NinePatchMargin gives the left, top, right and bottom borders that stay unscaled
            // when the image stretches to the button size, here 42 and 27 pixels.
            this.Back.CustomImage =
                    new CustomButtonImageSettings
                    { BackgroundNormalImage = new ImageAsset("/Application/assets/missions/mission_zoom_blue.png"),
                        BackgroundPressedImage = new ImageAsset("/Application/assets/missions/mission_zoom_red.png"),
                        BackgroundDisabledImage = null,
                        BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27) };
            // Static picture of the capital; setCityFlashState swaps its Image between the normal
            // and green versions, since the capital's button itself has no icon.
            this.icon_ImperialCity = new ImageBox();
            this.icon_ImperialCity.Name = "icon_ImperialCity";
            this.icon_ImperialCity.Image = new ImageAsset("/Application/assets/missions/mission_icon_imperial_city.png");
            this.Histrion = new Button();
            this.Histrion.Name = "Histrion";

            this.Histrion.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            // Alpha 0 in the filter makes the default button background invisible, so only the
            // icon shows and the button acts as a transparent touch area around it.
            this.Histrion.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);
            this.Kugrig = new Button();
            this.Kugrig.Name = "Kugrig";

            this.Kugrig.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            this.Kugrig.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            this.ImperialCity = new Button();
            // Named with THIS_SYSTEM, so a touch falls through to areaTouched's final branch and
            // sends the system key as the city name.
            this.ImperialCity.Name = THIS_SYSTEM;
            this.ImperialCity.TextColor = new UIColor(0.000f, 0.000f, 0.000f, 1.000f);
            this.ImperialCity.TextFont = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.ImperialCity.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            this.Acanthus = new Button();
            this.Acanthus.Name = "Acanthus";

            this.Acanthus.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            this.Acanthus.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            this.Karistos = new Button();
            this.Karistos.Name = "Karistos";

            this.Karistos.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            this.Karistos.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            this.Ship = new ImageBox();
            this.Ship.Name = "Ship";
            this.Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
            // Marker for the player's position; CenterInside fits the picture inside the box while
            // keeping its proportions. The constructor hides it unless the current city is in this
            // system.
            this.Ship.ImageScaleType = ImageScaleType.CenterInside;
            this.Skins = new Button();
            this.Skins.Name = "Skins";
            this.Skins.TextColor = new UIColor(1.000f, 1.000f, 1.000f, 1.000f);
            this.Skins.TextFont = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.Skins.Style = ButtonStyle.Custom;
            // Skins and Shop use the same blue and red art with 31, 15, 31, 16 margins; only their
            // text colour differs slightly.
            this.Skins.CustomImage =
                    new CustomButtonImageSettings
                    { BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                        BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                        BackgroundDisabledImage = null,
                        BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16) };

            this.Shop = new Button();
            this.Shop.Name = "Shop";
            this.Shop.TextColor = new UIColor(0.996f, 0.976f, 0.976f, 1.000f);
            this.Shop.TextFont = new UIFont(FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.Shop.Style = ButtonStyle.Custom;
            this.Shop.CustomImage =
                    new CustomButtonImageSettings
                    { BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
                        BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
                        BackgroundDisabledImage = null,
                        BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16) };

            // The two arrows lead to neighbouring sections; areaTouched maps each one to a fixed
            // section name.
            this.ArrowPrevious = new Button();
            this.ArrowPrevious.Name = "ArrowPrevious";

            this.ArrowPrevious.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_left_32x32.png");
            this.ArrowPrevious.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            this.ArrowNext = new Button();
            this.ArrowNext.Name = "ArrowNext";

            this.ArrowNext.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_up_32x32.png");
            this.ArrowNext.BackgroundFilterColor = new UIColor(1.000f, 1.000f, 1.000f, 0.000f);

            // Later children are drawn over earlier ones, so the labels lie beneath the buttons
            // and the Ship marker and bottom buttons sit above the city buttons.
            this.RootWidget.AddChildLast(this.text_challenge);
            this.RootWidget.AddChildLast(this.text_kugrig);
            this.RootWidget.AddChildLast(this.text_acanthus);
            this.RootWidget.AddChildLast(this.text_histrion);
            this.RootWidget.AddChildLast(this.text_imperial_city);
            this.RootWidget.AddChildLast(this.text_karistos);
            this.RootWidget.AddChildLast(this.Back);
            this.RootWidget.AddChildLast(this.icon_ImperialCity);
            this.RootWidget.AddChildLast(this.Histrion);
            this.RootWidget.AddChildLast(this.Kugrig);
            this.RootWidget.AddChildLast(this.ImperialCity);
            this.RootWidget.AddChildLast(this.Acanthus);
            this.RootWidget.AddChildLast(this.Karistos);
            this.RootWidget.AddChildLast(this.Ship);
            this.RootWidget.AddChildLast(this.Skins);
            this.RootWidget.AddChildLast(this.Shop);
            this.RootWidget.AddChildLast(this.ArrowPrevious);
            this.RootWidget.AddChildLast(this.ArrowNext);
            // Both handlers switch on _currentLayoutOrientation, which the SetWidgetLayout call
            // below assigns.
            this.Showing += onShowing;
            this.Shown += onShown;
            // Layout dereferences every widget field, so it must come after all of them are
            // created.
            SetWidgetLayout(orientation);
            // Sets label and button texts plus the scene Title, which the key and touch handlers
            // pass in SHOW_GALAXY messages.
            UpdateLanguage();


        }

        // The function will be used to set the design resolution and update widget to
        // the new layout.
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            // Each case sets the design resolution, then every widget's box, anchors and
            // visibility; an orientation matching neither case changes no widget but is still
            // stored below.
            switch (orientation)
            {
                case LayoutOrientation.Vertical:
                {
                    // Portrait design space, 544 wide by 960 tall.
                    this.DesignWidth = 544;
                    this.DesignHeight = 960;
                    
                    this.text_challenge.SetPosition(-14.000f, 0.000f);
                    this.text_challenge.SetSize(214.000f, 36.000f);
                    this.text_challenge.Anchors = Anchors.None;
                    this.text_challenge.Visible = true;

                    this.text_kugrig.SetPosition(0.000f, 95.000f);
                    this.text_kugrig.SetSize(214.000f, 36.000f);
                    this.text_kugrig.Anchors = Anchors.None;
                    this.text_kugrig.Visible = true;

                    this.text_acanthus.SetPosition(0.000f, 95.000f);
                    this.text_acanthus.SetSize(214.000f, 36.000f);
                    this.text_acanthus.Anchors = Anchors.None;
                    this.text_acanthus.Visible = true;

                    this.text_histrion.SetPosition(0.000f, 95.000f);
                    this.text_histrion.SetSize(214.000f, 36.000f);
                    this.text_histrion.Anchors = Anchors.None;
                    this.text_histrion.Visible = true;

                    this.text_imperial_city.SetPosition(0.000f, 95.000f);
                    this.text_imperial_city.SetSize(214.000f, 36.000f);
                    this.text_imperial_city.Anchors = Anchors.None;
                    this.text_imperial_city.Visible = true;

                    this.text_karistos.SetPosition(0.000f, 95.000f);
                    this.text_karistos.SetSize(214.000f, 36.000f);
                    this.text_karistos.Anchors = Anchors.None;
                    this.text_karistos.Visible = true;

                    this.Back.SetPosition(48.000f, 441.000f);
                    this.Back.SetSize(214.000f, 56.000f);
                    this.Back.Anchors = Anchors.None;
                    this.Back.Visible = true;


                    this.icon_ImperialCity.SetPosition(505.000f, 68.000f);
                    this.icon_ImperialCity.SetSize(200.000f, 200.000f);
                    this.icon_ImperialCity.Anchors = Anchors.None;
                    this.icon_ImperialCity.Visible = true;

                    // In this layout the five city buttons share one box at (199,358) of 214x56
                    // and the labels share (0,95), so they overlap; only the horizontal case
                    // spreads them out.
                    this.Histrion.SetPosition(199.000f, 358.000f);
                    this.Histrion.SetSize(214.000f, 56.000f);
                    this.Histrion.Anchors = Anchors.None;
                    this.Histrion.Visible = true;

                    this.Kugrig.SetPosition(199.000f, 358.000f);
                    this.Kugrig.SetSize(214.000f, 56.000f);
                    this.Kugrig.Anchors = Anchors.None;
                    this.Kugrig.Visible = true;

                    this.ImperialCity.SetPosition(199.000f, 358.000f);
                    this.ImperialCity.SetSize(214.000f, 56.000f);
                    this.ImperialCity.Anchors = Anchors.None;
                    this.ImperialCity.Visible = true;

                    this.Acanthus.SetPosition(199.000f, 358.000f);
                    this.Acanthus.SetSize(214.000f, 56.000f);
                    this.Acanthus.Anchors = Anchors.None;
                    this.Acanthus.Visible = true;

                    this.Karistos.SetPosition(199.000f, 358.000f);
                    this.Karistos.SetSize(214.000f, 56.000f);
                    this.Karistos.Anchors = Anchors.None;
                    this.Karistos.Visible = true;

                    this.Ship.SetPosition(627.000f, 136.000f);
                    this.Ship.SetSize(200.000f, 200.000f);
                    this.Ship.Anchors = Anchors.None;
                    this.Ship.Visible = true;

                    this.Skins.SetPosition(640.000f, 480.000f);
                    this.Skins.SetSize(214.000f, 56.000f);
                    this.Skins.Anchors = Anchors.None;
                    this.Skins.Visible = true;

                    this.Shop.SetPosition(640.000f, 480.000f);
                    this.Shop.SetSize(214.000f, 56.000f);
                    this.Shop.Anchors = Anchors.None;
                    this.Shop.Visible = true;

                    this.ArrowPrevious.SetPosition(-17.000f, 350.000f);
                    this.ArrowPrevious.SetSize(214.000f, 56.000f);
                    this.ArrowPrevious.Anchors = Anchors.None;
                    this.ArrowPrevious.Visible = true;

                    this.ArrowNext.SetPosition(331.000f, 8.000f);
                    this.ArrowNext.SetSize(214.000f, 56.000f);
                    this.ArrowNext.Anchors = Anchors.None;
                    this.ArrowNext.Visible = true;
                }
                break;
                case LayoutOrientation.Horizontal:
                {
                    // Landscape design space of 960 by 544, the one the constructor uses when it
                    // measures button centres.
                    this.DesignWidth = 960;
                    this.DesignHeight = 544;
                    
                    this.text_challenge.SetPosition(0.000f, 0.000f);
                    this.text_challenge.SetSize(960.000f, 72.000f);
                    this.text_challenge.Anchors = Anchors.None;
                    // The banner starts hidden here; in this orientation only setCityFlashState
                    // turns it on, while the capital is the current city and flashing is on.
                    this.text_challenge.Visible = false;

                    this.text_kugrig.SetPosition(5.000f, 160.000f);
                    this.text_kugrig.SetSize(215.000f, 59.000f);
                    this.text_kugrig.Anchors = Anchors.None;
                    this.text_kugrig.Visible = true;

                    this.text_acanthus.SetPosition(313.000f, 420.000f);
                    this.text_acanthus.SetSize(221.000f, 57.000f);
                    this.text_acanthus.Anchors = Anchors.None;
                    this.text_acanthus.Visible = true;

                    this.text_histrion.SetPosition(10.000f, 70.000f);
                    this.text_histrion.SetSize(200.000f, 59.000f);
                    this.text_histrion.Anchors = Anchors.None;
                    this.text_histrion.Visible = true;

                    this.text_imperial_city.SetPosition(425.000f, 102.000f);
                    this.text_imperial_city.SetSize(275.000f, 88.000f);
                    this.text_imperial_city.Anchors = Anchors.None;
                    this.text_imperial_city.Visible = true;

                    this.text_karistos.SetPosition(744.000f, 134.000f);
                    this.text_karistos.SetSize(226.000f, 58.000f);
                    this.text_karistos.Anchors = Anchors.None;
                    this.text_karistos.Visible = true;

                    this.Back.SetPosition(-30.000f, 480.000f);
                    this.Back.SetSize(256.000f, 64.000f);
                    // Bottom and Left anchors with fixed Width and Height keep Back at the
                    // bottom-left corner when the root resizes; x -30 lets part of its art run
                    // past the left edge.
                    this.Back.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
                    this.Back.Visible = true;

                    this.icon_ImperialCity.SetPosition(450.000f, 200.000f);
                    this.icon_ImperialCity.SetSize(100.000f, 100.000f);
                    this.icon_ImperialCity.Anchors = Anchors.None;
                    this.icon_ImperialCity.Visible = true;

                    this.Histrion.SetPosition(154.000f, 25.000f);
                    this.Histrion.SetSize(192.000f, 150.000f);
                    this.Histrion.Anchors = Anchors.None;
                    this.Histrion.Visible = true;

                    this.Kugrig.SetPosition(-25.000f, 175.000f);
                    this.Kugrig.SetSize(250.000f, 150.000f);
                    this.Kugrig.Anchors = Anchors.None;
                    this.Kugrig.Visible = true;

                    // ImperialCity spans x 400 to 600 and y 125 to 375, giving the centre
                    // (500,250) that the constructor stores and can use for the Ship.
                    this.ImperialCity.SetPosition(400.000f, 125.000f);
                    this.ImperialCity.SetSize(200.000f, 250.000f);
                    this.ImperialCity.Anchors = Anchors.None;
                    this.ImperialCity.Visible = true;

                    this.Acanthus.SetPosition(425.000f, 325.000f);
                    this.Acanthus.SetSize(250.000f, 150.000f);
                    this.Acanthus.Anchors = Anchors.None;
                    this.Acanthus.Visible = true;

                    this.Karistos.SetPosition(750.000f, 25.000f);
                    this.Karistos.SetSize(200.000f, 150.000f);
                    this.Karistos.Anchors = Anchors.None;
                    this.Karistos.Visible = true;

                    // Initial 64x64 box; the constructor moves it over the current city's button
                    // when that city is in this system.
                    this.Ship.SetPosition(232.000f, 228.000f);
                    this.Ship.SetSize(64.000f, 64.000f);
                    this.Ship.Anchors = Anchors.None;
                    this.Ship.Visible = true;

                    this.Skins.SetPosition(639.000f, 486.000f);
                    this.Skins.SetSize(142.000f, 51.000f);
                    // Bottom and Right anchors keep Skins and Shop at the bottom-right corner;
                    // Shop's x of 800 plus width 142 ends at 942, inside the 960 width.
                    this.Skins.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    this.Skins.Visible = true;

                    this.Shop.SetPosition(800.000f, 486.000f);
                    this.Shop.SetSize(142.000f, 51.000f);
                    this.Shop.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                    this.Shop.Visible = true;

                    this.ArrowPrevious.SetPosition(0.000f, 325.000f);
                    this.ArrowPrevious.SetSize(64.000f, 64.000f);
                    // Each arrow is anchored to a single edge only: the left one to Left, the
                    // upper one to Top.
                    this.ArrowPrevious.Anchors = Anchors.Left;
                    this.ArrowPrevious.Visible = true;

                    this.ArrowNext.SetPosition(437.000f, 25.000f);
                    this.ArrowNext.SetSize(86.000f, 64.000f);
                    this.ArrowNext.Anchors = Anchors.Top;
                    this.ArrowNext.Visible = true;
                }
                break;
                // Other orientations keep sizes, positions and the design resolution as they were.
                default:
                break;
            };

            // Save the layout which will be used to switch orientation.
            _currentLayoutOrientation = orientation;
        }

        // The function will be called when system language changed.        
        public void UpdateLanguage()
        {
            // Setting for English language 
            this.text_challenge.Text = "Challenge available at Imperial City";
            // Display text under the buttons, separate from the Name keys used for dispatch and
            // lookups.
            this.text_kugrig.Text = "Kugrig";
            this.text_acanthus.Text = "Acanthus";
            this.text_histrion.Text = "Histrion";
            this.text_imperial_city.Text = "Imperial City";
            this.text_karistos.Text = "Karistos";


            this.Skins.Text = "SKINS";
            this.Shop.Text = "SHOP";
            // The Title is read back through UISystem.CurrentScene.Title as the payload of
            // SHOW_GALAXY messages.
            this.Title = "SelectImperialCity";
        }
        /// <summary>
        /// Hides the widgets that onShown will animate, so each slide-in starts from a hidden
        /// widget.
        /// </summary>
        private void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                {
                    // Vertical also hides the banner, since onShown slides it in for that
                    // orientation; horizontal leaves the banner to setCityFlashState.
                    this.text_challenge.Visible = false;
                    this.Skins.Visible = false;
                    this.Shop.Visible = false;
                }
                break;
                case LayoutOrientation.Horizontal:
                {
                    this.Skins.Visible = false;
                    this.Shop.Visible = false;
                }
                break;
                default:
                break;
            }
        }
        /// <summary>
        /// Starts slide-ins for the widgets hidden in onShowing: Skins from the left, Shop from the
        /// right, and in the vertical layout the banner moving up.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                {
                    SlideInEffect slideInEffect_text_challenge = new SlideInEffect();
                    slideInEffect_text_challenge.Widget = this.text_challenge;
                    slideInEffect_text_challenge.MoveDirection = (FourWayDirection.Up);
                    slideInEffect_text_challenge.Start();

                    SlideInEffect slideInEffect_Skins = new SlideInEffect();
                    slideInEffect_Skins.Widget = this.Skins;
                    slideInEffect_Skins.MoveDirection = (FourWayDirection.Left);
                    // The Skins effect starts only once ShopSkinLevel is above zero; at zero it is
                    // built but never started, and the button stays as onShowing left it.
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                        slideInEffect_Skins.Start();

                    SlideInEffect slideInEffect_Shop = new SlideInEffect();
                    slideInEffect_Shop.Widget = this.Shop;
                    slideInEffect_Shop.MoveDirection = (FourWayDirection.Right);
                    // Shop slides in whatever the skin level.
                    slideInEffect_Shop.Start();



                }
                break;
                case LayoutOrientation.Horizontal:
                {


                    // Same Skins rule as the vertical case; the banner is not animated in this
                    // orientation.
                    SlideInEffect slideInEffect_Skins = new SlideInEffect();
                    slideInEffect_Skins.Widget = this.Skins;
                    slideInEffect_Skins.MoveDirection = (FourWayDirection.Left);
                    if (UserData.Instance.ActualData.ShopSkinLevel > 0)
                        slideInEffect_Skins.Start();

                    SlideInEffect slideInEffect_Shop = new SlideInEffect();
                    slideInEffect_Shop.Widget = this.Shop;
                    slideInEffect_Shop.MoveDirection = (FourWayDirection.Right);
                    slideInEffect_Shop.Start();



                }
                break;
                default:
                break;
            }
        }

        /// <summary>
        /// Order matters: widgets must exist before the dictionary captures them, and the layout
        /// must be applied before their centres are measured.
        /// </summary>
        public SelectImperialCity()
        {
            // Filled in the loop below with one entry per buttonDictionary_ key and handed out by
            // getCoordinates.
            coordinatesDictionary_ = new Dictionary<string, Vector2>();

            InitializeWidget();
            // Four icon assets shared by setCityFlashState; cleanUp and the finalizer dispose
            // them.
            flashingCityIcon_ = new ImageAsset ("/Application/assets/missions/mission_icon_generic_green.png");
            whiteCityIcon_ = new ImageAsset ("/Application/assets/missions/mission_icon_generic.png");
            capitalCityIcon_ = new ImageAsset ("/Application/assets/missions/mission_icon_imperial_city.png");
            this.greenCapitalCityIcon_ = new ImageAsset ("/Application/assets/missions/mission_icon_imperial_city_green.png");
            // Maps each city key plus "Back" to its button. The keys equal the buttons' Names, so
            // setCityFlashState and the Ship placement can find a button from a city name given by
            // CityData or UserData.
            this.buttonDictionary_ = new Dictionary<string, Button>
            {
                {SelectImperialCity.THIS_SYSTEM, this.ImperialCity},
                {"Kugrig",this.Kugrig},
                {"Acanthus", this.Acanthus},
                {"Histrion", this.Histrion},
                {"Karistos", this.Karistos},
                {"Back", this.Back}
            };
            // The loop covers six entries, so coordinatesDictionary_ also gets a "Back" entry next
            // to the five cities.
            foreach (KeyValuePair<string, Button> entry in this.buttonDictionary_)
            {
                // Touches go to areaTouched, key events to buttonPressed for the Escape handling.
                entry.Value.ButtonAction += areaTouched;
                entry.Value.KeyEventReceived += buttonPressed;
                // Converts a centre from design units to screen pixels by multiplying by screen
                // size over design size. Example: Kugrig spans x -25 to 225 and y 175 to 325,
                // centre (100,250); on a 1920x1088 screen both ratios are 2, giving (200,500).
                coordinatesDictionary_[entry.Key] =
                    new Vector2 (getCentreX (entry.Value) * (aqua.GraphicsSystem.Instance.Context.Screen.Width / (float)DesignWidth), getCentreY (entry.Value) * (aqua.GraphicsSystem.Instance.Context.Screen.Height / (float)DesignHeight));
            } 
            // One font instance replaces the system font set in InitializeWidget on every label
            // and on Skins and Shop; the city buttons keep theirs.
            UIFont font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            this.text_kugrig.Font = font;
            this.text_acanthus.Font = font;
            this.text_imperial_city.Font = font;
            this.text_histrion.Font = font;
            this.text_karistos.Font = font;
            this.text_challenge.Font = font;
            this.Skins.TextFont = font;
            this.Shop.TextFont = font;
            // These four buttons are outside buttonDictionary_, so they are hooked here and get no
            // coordinates entry.
            Skins.ButtonAction += areaTouched;
            Skins.KeyEventReceived += buttonPressed;
            Shop.ButtonAction += areaTouched;
            Shop.KeyEventReceived += buttonPressed;
            ArrowNext.ButtonAction += areaTouched;
            ArrowNext.KeyEventReceived += buttonPressed;
            ArrowPrevious.ButtonAction += areaTouched;
            ArrowPrevious.KeyEventReceived += buttonPressed;
            // The skin level is compared as an int; onShowing hides Skins again before the scene
            // appears, and onShown reveals it under the same rule.
            if ((int)UserData.Instance.ActualData.ShopSkinLevel > 0)
                Skins.Visible = true;
            // Created once per scene and sized to cover the whole root; areaTouched shows it for
            // the Skins button.
            this.SkinSelectDialog = new SkinSelectDialog ();
            this.SkinSelectDialog.SetSize(RootWidget.Width, RootWidget.Height);
            // Gives the Back button the initial key focus.
            Back.SetFocus (true);
            // Hidden by default and shown only when the player's current city is in this system.
            this.Ship.Visible = false;
            // When its system is THIS_SYSTEM, CurrentCity must be a key of buttonDictionary_, or
            // the lookups below throw KeyNotFoundException.
            if ((CityData.Instance.getCitySystem (UserData.Instance.CurrentCity)) == THIS_SYSTEM) {
                this.Ship.Visible = true;
                this.Ship.TouchResponse = false;
                // Moves the marker's top-left so its centre meets the button's: for Kugrig, centre
                // (100,250) minus half of 64 gives X 68 and Y 218.
                this.Ship.X = getCentreX (this.buttonDictionary_ [UserData.Instance.CurrentCity]) - this.Ship.Width * 0.5f;
                this.Ship.Y = getCentreY (this.buttonDictionary_ [UserData.Instance.CurrentCity]) - this.Ship.Height * 0.5f;
            }
            // cleanUp runs when the scene is hidden, after which this instance's widgets and icon
            // assets are disposed.
            Hidden += cleanUp;
        }

        /// <summary>
        /// Button centres converted to screen pixels, keyed the same as buttonDictionary_.
        /// </summary>
        private Dictionary<string, Vector2> coordinatesDictionary_;
        private Label text_challenge;
        private Label text_kugrig;
        private Label text_acanthus;
        private Label text_histrion;
        private Label text_imperial_city;
        private Label text_karistos;
        private Button Back;
        private ImageBox icon_ImperialCity;
        private Button Histrion;
        private Button Kugrig;
        private Button ImperialCity;
        private Button Acanthus;
        private Button Karistos;
        private ImageBox Ship;
        private Button Skins;
        private Button Shop;
        private Button ArrowPrevious;
        private Button ArrowNext;
        /// <summary>
        /// Set by SetWidgetLayout; onShowing and onShown switch on it.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;
        private Dictionary<string, Button > buttonDictionary_;
        /// <summary>
        /// Green generic icon put on city buttons while flashing; whiteCityIcon_ restores them.
        /// </summary>
        private ImageAsset flashingCityIcon_;
        private ImageAsset whiteCityIcon_;
        /// <summary>
        /// Capital icon pair swapped on icon_ImperialCity rather than on a button.
        /// </summary>
        private ImageAsset greenCapitalCityIcon_;
        private ImageAsset capitalCityIcon_;

        /// <summary>
        /// Private setter, so it is assigned only inside the class, here in the constructor.
        /// </summary>
        public SkinSelectDialog SkinSelectDialog { get; private set; }
        #endregion View_Parameters
        #endregion Variables
        /// <summary>
        /// Disposes the dialog, every widget field and the four shared icon assets; any later call
        /// that touches them, such as setCityFlashState, gets disposed objects.
        /// </summary>
        public void cleanUp (object sender, EventArgs e)
        {
            this.SkinSelectDialog.Dispose ();
            this.text_kugrig.Dispose ();
            this.text_acanthus.Dispose ();
            this.text_histrion.Dispose ();
            this.text_imperial_city.Dispose ();
            this.text_karistos.Dispose ();
            this.text_challenge.Dispose ();
            this.Back.Dispose ();
            this.icon_ImperialCity.Dispose ();
            this.Histrion.Dispose ();
            this.Kugrig.Dispose ();
            this.ImperialCity.Dispose ();
            this.Acanthus.Dispose ();
            this.Karistos.Dispose ();
            this.Ship.Dispose ();
            this.Skins.Dispose ();
            this.Shop.Dispose ();
            this.ArrowPrevious.Dispose ();
            this.ArrowNext.Dispose ();
            flashingCityIcon_.Dispose ();
            whiteCityIcon_.Dispose (); 
            greenCapitalCityIcon_.Dispose ();
            capitalCityIcon_.Dispose ();
        }
        /// <summary>
        /// The finalizer disposes the four icon assets whether or not cleanUp has already run.
        /// </summary>
        ~SelectImperialCity()
        {
            flashingCityIcon_.Dispose ();
            whiteCityIcon_.Dispose (); 
            greenCapitalCityIcon_.Dispose ();
            capitalCityIcon_.Dispose ();
        }
        /// <summary>
        /// Takes city names from any system; names whose system is not THIS_SYSTEM are skipped.
        /// </summary>
        public void setCityFlashState(List<string> cityNames, bool flashState)
        {
            foreach (var city in cityNames) {
                if ((CityData.Instance.getCitySystem (city)) == THIS_SYSTEM) {
                    // The capital's button has no icon, so its flash swaps icon_ImperialCity's
                    // picture instead.
                    if (city == THIS_SYSTEM) {
                        // The banner follows the flash only while the player is at the capital;
                        // otherwise its visibility is left as it was.
                        if(city == UserData.Instance.CurrentCity)
                            this.text_challenge.Visible = flashState;
                        
                        this.icon_ImperialCity.Image = flashState ? greenCapitalCityIcon_ : capitalCityIcon_;
                    } else {
                        // Other cities swap between the green and white generic icons; the name
                        // must be a key in buttonDictionary_ or the indexer throws.
                        this.buttonDictionary_[city].IconImage  = flashState ? flashingCityIcon_ : whiteCityIcon_;
                    }
                }
            }
        }
        /// <summary>
        /// Flashing sets a yellow filter, which removes the blue channel from the Shop art; off
        /// sets a white filter, which leaves the art unchanged.
        /// </summary>
        public void setShopButtonFlashState(bool flashState)
        {
            if(flashState) 
                Shop.BackgroundFilterColor = new UIColor (1.0f, 1.0f, 0.0f, 1.0f); 
            else Shop.BackgroundFilterColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
        }
        /// <summary>
        /// Returns the field itself, so callers see and can change the same dictionary.
        /// </summary>
        public Dictionary<string, Vector2> getCoordinates()
        {
            return coordinatesDictionary_;
        }
        /// <summary>
        /// Centre is left edge plus half the width: Back at x -30 with width 256 gives 98.
        /// </summary>
        private float getCentreX(Button button)
        {
            return button.X + button.Width * 0.5f;
        }
        private float getCentreY(Button button)
        {
            return button.Y + button.Height * 0.5f;
        }
        /// <summary>
        /// Acts only on the release of Escape; presses and other keys are ignored.
        /// </summary>
        private void buttonPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyType == KeyType.Escape && e.KeyEventType == KeyEventType.Up) {
                // The message carries the current scene's Title, which UpdateLanguage set.
                aqua.MessageSystem.Instance.postMessage (new UIMessage (UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title));
            }
        }
        /// <summary>
        /// Shared touch handler for every hooked button. It dispatches on the sender's Name, so a
        /// sender that is not a Widget makes the cast null and the Name read throw.
        /// </summary>
        private void areaTouched(object sender, TouchEventArgs e)
        {
            string buttonName = (sender as Widget).Name;

            if (buttonName == "Back") {                
                // Back plays a sound and returns to the galaxy view with this scene's Title.
                GameSoundManager.Instance.playSound ("MenuBack");
                UIMessage message = new UIMessage (UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title);
                aqua.MessageSystem.Instance.postMessage (message);
            } else if (buttonName == "Skins") {
                // Opens the skin dialog and turns off UISystem focus handling.
                SkinSelectDialog.Show ();
                UISystem.FocusActive = false;

                GameSoundManager.Instance.playSound ("MenuShop");
                
            } else if (buttonName == "Shop") {
                // Switches straight to a new ShopScreen instead of posting a message.
                UISystem.SetScene (new ShopScreen ());
                GameSoundManager.Instance.playSound ("MenuShop");
            } else if ("ArrowPrevious" == buttonName) {
                // Each arrow posts a fixed section name to move between sections.
                UIMessage message = new UIMessage (UIMessage.MessageType.GO_TO_SUBSECTION, "Heliopolis");
                MessageSystem.Instance.postMessage (message);
            }else if ("ArrowNext" == buttonName) {
                UIMessage message = new UIMessage (UIMessage.MessageType.GO_TO_SUBSECTION, "Setovia");
                MessageSystem.Instance.postMessage (message);
            } else {
                // A sender named Ship stands for the player's current city.
                if (buttonName == "Ship") 
                    buttonName = UserData.Instance.CurrentCity;
                // Any other name is a city button and opens that city's screen; for the capital
                // button the name is THIS_SYSTEM.
                UIMessage message = new UIMessage (UIMessage.MessageType.SHOW_CITY_SCREEN, buttonName);
                MessageSystem.Instance.postMessage (message);
            }
        }
    }
}
