/*
 * Builds and lays out the options scene's widgets: a translucent backdrop, a title label, music
 * and sound-effect icons, an on and an off switch for each of music and sound effects, three menu
 * buttons and a back button. InitializeWidget creates each widget, gives it a Name equal to its
 * field name, styles it with image assets, attaches it to RootWidget and then calls
 * SetWidgetLayout and UpdateLanguage in that order. SetWidgetLayout sets the design resolution and
 * every widget's position and size for the chosen orientation. It records that orientation in
 * _currentLayoutOrientation, which the showing and shown handlers read to decide how widgets
 * appear.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
    public partial class OptionsScreen : Scene
    {
        /// <summary>
        /// Widgets created by InitializeWidget. Each one's Name is set to the field's own name, and
        /// the shared touch handler dispatches on that string.
        /// </summary>
        Panel bgPanel_;
        /// <summary>
        /// The on and off switches of each pair share one position in the landscape layout. Which
        /// of the two is visible shows the current setting.
        /// </summary>
        Button sfxOnButton_;
        Button musicOnButton_;
        Button musicOffButton_;
        Button sfxOffButton_;
        Label optionsText_;
        ImageBox sfxIconImage_;
        ImageBox musicIconImage_;
        Button removeSaveDataButton_;
        Button creditsButton_;
        Button howToPlayButton_;
        Button backButton_;

        /// <summary>
        /// Parameterless entry used by the constructor. It passes Horizontal, so it always builds
        /// the landscape 960 by 544 layout.
        /// </summary>
        private void InitializeWidget ()
        {
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Every field is created before any property is set, since the styling, SetWidgetLayout
        /// and UpdateLanguage dereference each of them.
        /// </summary>
        private void InitializeWidget (LayoutOrientation orientation)
        {
            bgPanel_ = new Panel();
            // These Name strings are not cosmetic. handleOptionsButtons switches on them, so
            // changing one without changing its case leaves that button with no action.
            bgPanel_.Name = "bgPanel_";
            sfxOnButton_ = new Button();
            sfxOnButton_.Name = "sfxOnButton_";
            musicOnButton_ = new Button();
            musicOnButton_.Name = "musicOnButton_";
            musicOffButton_ = new Button();
            musicOffButton_.Name = "musicOffButton_";
            sfxOffButton_ = new Button();
            sfxOffButton_.Name = "sfxOffButton_";
            optionsText_ = new Label();
            optionsText_.Name = "optionsText_";
            sfxIconImage_ = new ImageBox();
            sfxIconImage_.Name = "sfxIconImage_";
            musicIconImage_ = new ImageBox();
            musicIconImage_.Name = "musicIconImage_";
            removeSaveDataButton_ = new Button();
            removeSaveDataButton_.Name = "removeSaveDataButton_";
            creditsButton_ = new Button();
            creditsButton_.Name = "creditsButton_";
            howToPlayButton_ = new Button();
            howToPlayButton_.Name = "howToPlayButton_";
            backButton_ = new Button();
            backButton_.Name = "backButton_";

            // bgPanel_
            bgPanel_.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.6f);
            // The backdrop is black at 0.6 alpha, so what lies beneath shows through at 40
            // percent. Clip keeps children drawn within the panel's bounds.
            bgPanel_.Clip = true;

            // sfxOnButton_
            sfxOnButton_.IconImage = null;
            // Custom style draws the button only from CustomImage. The pressed image equals the
            // normal one, so the switch shows no press feedback itself; its change appears when
            // its counterpart is swapped in by visibility. Zero nine-patch margins leave no fixed
            // border, so the whole image scales to the button size.
            sfxOnButton_.Style = ButtonStyle.Custom;
            sfxOnButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_on_switch.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_on_switch.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // musicOnButton_
            musicOnButton_.IconImage = null;
            musicOnButton_.Style = ButtonStyle.Custom;
            musicOnButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_on_switch.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_on_switch.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // musicOffButton_
            musicOffButton_.IconImage = null;
            // The off switches use the off image for both normal and pressed states, mirroring the
            // on switches.
            musicOffButton_.Style = ButtonStyle.Custom;
            musicOffButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_off_switch.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_off_switch.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // sfxOffButton_
            sfxOffButton_.IconImage = null;
            sfxOffButton_.Style = ButtonStyle.Custom;
            sfxOffButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_off_switch.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_off_switch.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // optionsText_
            optionsText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            // A system font at size 30 is set here. The constructor then replaces it with a font
            // loaded from a TTF file at the same size.
            optionsText_.Font = new UIFont(FontAlias.System, 30, FontStyle.Regular);
            // Character line breaking lets a long title wrap at any character rather than only
            // between words. The text is centered horizontally and aligned to the bottom of the
            // label.
            optionsText_.LineBreak = LineBreak.Character;
            optionsText_.HorizontalAlignment = HorizontalAlignment.Center;
            optionsText_.VerticalAlignment = VerticalAlignment.Bottom;

            // sfxIconImage_
            sfxIconImage_.Image = new ImageAsset("/Application/assets/options/option_sfx_icon.png");
            // AspectInside scales the icon to fit inside the box while keeping its aspect ratio.
            // In the 256 by 128 landscape box this can leave empty margins.
            sfxIconImage_.ImageScaleType = ImageScaleType.AspectInside;

            // musicIconImage_
            musicIconImage_.Image = new ImageAsset("/Application/assets/options/option_music_icon.png");
            musicIconImage_.ImageScaleType = ImageScaleType.AspectInside;

            // removeSaveDataButton_
            removeSaveDataButton_.IconImage = null;
            // Unlike the switches, the three menu buttons show a red image when pressed or
            // disabled.
            removeSaveDataButton_.Style = ButtonStyle.Custom;
            removeSaveDataButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_save.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_save_red.png"),
                BackgroundDisabledImage = new ImageAsset("/Application/assets/options/option_save_red.png"),
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // creditsButton_
            creditsButton_.IconImage = null;
            creditsButton_.Style = ButtonStyle.Custom;
            creditsButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_credits.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_credits_red.png"),
                BackgroundDisabledImage = new ImageAsset("/Application/assets/options/option_credits_red.png"),
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // howToPlayButton_
            howToPlayButton_.IconImage = null;
            howToPlayButton_.Style = ButtonStyle.Custom;
            howToPlayButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/options/option_htp_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/options/option_htp_red.png"),
                BackgroundDisabledImage = new ImageAsset("/Application/assets/options/option_htp_red.png"),
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // backButton_
            backButton_.IconImage = null;
            backButton_.Style = ButtonStyle.Custom;
            // The back button has no disabled image; it turns red only while pressed.
            backButton_.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/back_button/back_button_blue.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/back_button/back_button_red.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // OptionsScreen
            this.RootWidget.AddChildLast(bgPanel_);
            // bgPanel_ is appended first, so every other widget follows the backdrop in
            // RootWidget's child list.
            this.RootWidget.AddChildLast(sfxOnButton_);
            this.RootWidget.AddChildLast(musicOnButton_);
            this.RootWidget.AddChildLast(musicOffButton_);
            this.RootWidget.AddChildLast(sfxOffButton_);
            this.RootWidget.AddChildLast(optionsText_);
            this.RootWidget.AddChildLast(sfxIconImage_);
            this.RootWidget.AddChildLast(musicIconImage_);
            this.RootWidget.AddChildLast(removeSaveDataButton_);
            this.RootWidget.AddChildLast(creditsButton_);
            this.RootWidget.AddChildLast(howToPlayButton_);
            this.RootWidget.AddChildLast(backButton_);

            // Layout runs only after all widgets are attached, and before the title text is set.
            SetWidgetLayout(orientation);

            UpdateLanguage();
        }

        /// <summary>
        /// Public, so the orientation can be changed after construction. It rewrites only geometry,
        /// anchors and visibility, never images or handlers. Any value other than Vertical falls to
        /// the default landscape branch.
        /// </summary>
        public void SetWidgetLayout (LayoutOrientation orientation)
        {
            switch (orientation) {
            case LayoutOrientation.Vertical :
                // Portrait design size is 544 by 960, the landscape size with width and height
                // exchanged.
                DesignWidth  = 544;
                DesignHeight = 960;

                this.bgPanel_.SetPosition(0.0f, 0.0f);
                this.bgPanel_.SetSize(100.0f, 100.0f);
                this.bgPanel_.Anchors = Anchors.None;

                // Every widget is set visible here in both orientations. The showing handler later
                // hides all but bgPanel_ before the scene appears.
                this.bgPanel_.Visible = true;

                this.sfxOnButton_.SetPosition(433.0f, 220.0f);
                this.sfxOnButton_.SetSize(214.0f, 56.0f);
                this.sfxOnButton_.Anchors = Anchors.None;

                this.sfxOnButton_.Visible = true;

                this.musicOnButton_.SetPosition(433.0f, 220.0f);
                this.musicOnButton_.SetSize(214.0f, 56.0f);
                this.musicOnButton_.Anchors = Anchors.None;

                this.musicOnButton_.Visible = true;

                this.musicOffButton_.SetPosition(433.0f, 220.0f);
                this.musicOffButton_.SetSize(214.0f, 56.0f);
                this.musicOffButton_.Anchors = Anchors.None;

                this.musicOffButton_.Visible = true;

                this.sfxOffButton_.SetPosition(433.0f, 220.0f);
                this.sfxOffButton_.SetSize(214.0f, 56.0f);
                this.sfxOffButton_.Anchors = Anchors.None;

                this.sfxOffButton_.Visible = true;

                this.optionsText_.SetPosition(357.0f, 58.0f);
                this.optionsText_.SetSize(214.0f, 36.0f);
                this.optionsText_.Anchors = Anchors.None;

                this.optionsText_.Visible = true;

                this.sfxIconImage_.SetPosition(237.0f, 199.0f);
                this.sfxIconImage_.SetSize(200.0f, 200.0f);
                this.sfxIconImage_.Anchors = Anchors.None;

                this.sfxIconImage_.Visible = true;

                this.musicIconImage_.SetPosition(237.0f, 105.0f);
                this.musicIconImage_.SetSize(200.0f, 200.0f);
                this.musicIconImage_.Anchors = Anchors.None;

                this.musicIconImage_.Visible = true;

                this.removeSaveDataButton_.SetPosition(215.0f, 173.0f);
                this.removeSaveDataButton_.SetSize(214.0f, 56.0f);
                this.removeSaveDataButton_.Anchors = Anchors.None;

                this.removeSaveDataButton_.Visible = true;

                this.creditsButton_.SetPosition(215.0f, 173.0f);
                this.creditsButton_.SetSize(214.0f, 56.0f);
                this.creditsButton_.Anchors = Anchors.None;

                this.creditsButton_.Visible = true;

                this.howToPlayButton_.SetPosition(215.0f, 173.0f);
                this.howToPlayButton_.SetSize(214.0f, 56.0f);
                this.howToPlayButton_.Anchors = Anchors.None;

                this.howToPlayButton_.Visible = true;

                this.backButton_.SetPosition(215.0f, 173.0f);
                this.backButton_.SetSize(214.0f, 56.0f);
                this.backButton_.Anchors = Anchors.None;

                this.backButton_.Visible = true;
                break;
            default:
                DesignWidth  = 960;
                DesignHeight = 544;

                this.bgPanel_.SetPosition(0.0f, 0.0f);
                // In landscape the backdrop covers the full 960 by 544 design area.
                this.bgPanel_.SetSize(960.0f, 544.0f);
                this.bgPanel_.Anchors = Anchors.None;

                this.bgPanel_.Visible = true;

                // The sound-effect switches sit one row below the music switches, at y 168 against
                // 95. That is a 73 pixel step for 64 pixel tall buttons, leaving a 9 pixel gap.
                this.sfxOnButton_.SetPosition(292.0f, 168.0f);
                this.sfxOnButton_.SetSize(512.0f, 64.0f);
                this.sfxOnButton_.Anchors = Anchors.None;

                this.sfxOnButton_.Visible = true;

                // musicOnButton_ and musicOffButton_ get identical geometry (292, 95 and 512 by
                // 64), so they stack exactly and only visibility tells them apart.
                this.musicOnButton_.SetPosition(292.0f, 95.0f);
                this.musicOnButton_.SetSize(512.0f, 64.0f);
                this.musicOnButton_.Anchors = Anchors.None;

                this.musicOnButton_.Visible = true;

                this.musicOffButton_.SetPosition(292.0f, 95.0f);
                this.musicOffButton_.SetSize(512.0f, 64.0f);
                this.musicOffButton_.Anchors = Anchors.None;

                this.musicOffButton_.Visible = true;

                this.sfxOffButton_.SetPosition(292.0f, 168.0f);
                this.sfxOffButton_.SetSize(512.0f, 64.0f);
                this.sfxOffButton_.Anchors = Anchors.None;

                this.sfxOffButton_.Visible = true;

                // The 762 pixel wide title runs from x 85 to 847.
                this.optionsText_.SetPosition(85.0f, 24.0f);
                this.optionsText_.SetSize(762.0f, 68.0f);
                this.optionsText_.Anchors = Anchors.None;

                this.optionsText_.Visible = true;

                // Each icon is vertically centered on its switch row. For sound effects, the icon
                // center is 136 + 128/2 = 200 and the switch center is 168 + 64/2 = 200; for
                // music, both centers are at 127.
                this.sfxIconImage_.SetPosition(172.0f, 136.0f);
                this.sfxIconImage_.SetSize(256.0f, 128.0f);
                this.sfxIconImage_.Anchors = Anchors.None;

                this.sfxIconImage_.Visible = true;

                this.musicIconImage_.SetPosition(172.0f, 63.0f);
                this.musicIconImage_.SetSize(256.0f, 128.0f);
                this.musicIconImage_.Anchors = Anchors.None;

                this.musicIconImage_.Visible = true;

                // Menu buttons stack downward at y 241, 312 and 385, steps of 71 and 73 pixels for
                // 64 pixel tall buttons.
                this.removeSaveDataButton_.SetPosition(210.0f, 241.0f);
                this.removeSaveDataButton_.SetSize(512.0f, 64.0f);
                this.removeSaveDataButton_.Anchors = Anchors.None;

                this.removeSaveDataButton_.Visible = true;

                this.creditsButton_.SetPosition(210.0f, 312.0f);
                this.creditsButton_.SetSize(512.0f, 64.0f);
                this.creditsButton_.Anchors = Anchors.None;

                this.creditsButton_.Visible = true;

                this.howToPlayButton_.SetPosition(210.0f, 385.0f);
                this.howToPlayButton_.SetSize(512.0f, 64.0f);
                this.howToPlayButton_.Anchors = Anchors.None;

                this.howToPlayButton_.Visible = true;

                // x -30 places the back button partly past the left edge: its 256 pixel width
                // spans -30 to 226. y 480 plus its height of 64 ends exactly at the 544 bottom.
                this.backButton_.SetPosition(-30.0f, 480.0f);
                this.backButton_.SetSize(256.0f, 64.0f);
                this.backButton_.Anchors = Anchors.None;

                this.backButton_.Visible = true;
                break;
            }

            // Recorded only after the layout is applied. showing and shown read it to choose
            // between instant visibility and slide-in animation.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Holds the orientation last passed to SetWidgetLayout. It is set during construction, so
        /// the show handlers always read a value written by InitializeWidget.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// Called at the end of InitializeWidget. It overwrites any title text set earlier with a
        /// fixed string.
        /// </summary>
        public void UpdateLanguage ()
        {
            this.optionsText_.Text = "Options";
        }
		
		private void onShowing (object sender, System.EventArgs e)
		{
			switch (this._currentLayoutOrientation) {
			case LayoutOrientation.Vertical :
				break;
			default:
				break;
			}
		}

        private void onShown (object sender, System.EventArgs e)
        {
            switch (this._currentLayoutOrientation) {
            case LayoutOrientation.Vertical :
                break;
            default:
                break;
            }
        }
    }
} // end of namespace galdanix
