/*
 * Implements a modal skin picker dialog that shows one skin at a time and lets the player step
 * through skins with left and right buttons and apply the shown one. InitializeWidget builds and
 * styles every widget, and SetWidgetLayout places them for the given orientation. The constructor
 * then reads the current skin from UserData and calls setSkinView, which hides everything and
 * re-shows only the widgets for that skin. The selectionSkin_ field holds the skin being viewed,
 * while UserData.Instance.CurrentSkin holds the applied one. Closing through the back button or
 * the Back key saves data through SaveDataUtility before hiding.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;
using galdanix;

namespace galdanix
{
	/// <summary>
	/// Dialog whose widgets are all children of the dialog itself; which ones are visible depends
	/// on the previewed skin and the player's ShopSkinLevel.
	/// </summary>
	public class SkinSelectDialog : Dialog
	{
		private ImageBox skinSelectBgIcon_;
		private Button selectButton_;
		private ImageBox leftArrowIcon_;
		private ImageBox rightArrowIcon_;
		/// <summary>
		/// Transparent hit areas laid over the arrow icons; the arrows are separate ImageBoxes that
		/// only show the graphic.
		/// </summary>
		private Button leftButton_;
		private Button rightButton_;
		/// <summary>
		/// Small colour swatch per skin. Exactly one swatch and its matching preview image are
		/// visible once setSkinView has run.
		/// </summary>
		private ImageBox skinBlueColourIcon_;
		private ImageBox skinGreenColourIcon_;
		private ImageBox skinOrangeColourIcon_;
		private ImageBox skinPurpleColourIcon_;
		private ImageBox skinRedColourIcon_;
		/// <summary>
		/// Large preview image per skin, shown alongside the matching colour swatch.
		/// </summary>
		private ImageBox skinBlueImageIcon_;
		private ImageBox skinGreenImageIcon_;
		private ImageBox skinOrangeImageIcon_;
		private ImageBox skinPurpleImageIcon_;
		private ImageBox skinRedImageIcon_;
		/// <summary>
		/// Label shown in place of selectButton_ when the previewed skin is already the applied
		/// skin.
		/// </summary>
		private Label activeText_;
		private Button backButton_;
		/// <summary>
		/// Orientation last passed to SetWidgetLayout; the onShowing and onShown handlers switch on
		/// it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// Skin currently previewed, which may differ from UserData.Instance.CurrentSkin until
		/// selectButton_ is pressed.
		/// </summary>
		private UserData.Skin selectionSkin_;

		/// <summary>
		/// Parameterless entry used by the constructor, which always builds the horizontal layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Creates every widget, loads its images and fonts, adds it to the dialog, then lays it
		/// out. Each Name string set here is the key that handleButtonEvents switches on, so
		/// renaming one without updating that switch silently disables its button.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			skinSelectBgIcon_ = new ImageBox();
			skinSelectBgIcon_.Name = "skinSelectBgIcon_";
			selectButton_ = new Button();
			selectButton_.Name = "selectButton_";
			leftArrowIcon_ = new ImageBox();
			leftArrowIcon_.Name = "leftArrowIcon_";
			rightArrowIcon_ = new ImageBox();
			rightArrowIcon_.Name = "rightArrowIcon_";
			leftButton_ = new Button();
			leftButton_.Name = "leftButton_";
			rightButton_ = new Button();
			rightButton_.Name = "rightButton_";
			skinBlueColourIcon_ = new ImageBox();
			skinBlueColourIcon_.Name = "skinBlueColourIcon_";
			skinGreenColourIcon_ = new ImageBox();
			skinGreenColourIcon_.Name = "skinGreenColourIcon_";
			skinOrangeColourIcon_ = new ImageBox();
			skinOrangeColourIcon_.Name = "skinOrangeColourIcon_";
			skinPurpleColourIcon_ = new ImageBox();
			skinPurpleColourIcon_.Name = "skinPurpleColourIcon_";
			skinRedColourIcon_ = new ImageBox();
			skinRedColourIcon_.Name = "skinRedColourIcon_";
			skinBlueImageIcon_ = new ImageBox();
			skinBlueImageIcon_.Name = "skinBlueImageIcon_";
			skinGreenImageIcon_ = new ImageBox();
			skinGreenImageIcon_.Name = "skinGreenImageIcon_";
			skinOrangeImageIcon_ = new ImageBox();
			skinOrangeImageIcon_.Name = "skinOrangeImageIcon_";
			skinPurpleImageIcon_ = new ImageBox();
			skinPurpleImageIcon_.Name = "skinPurpleImageIcon_";
			skinRedImageIcon_ = new ImageBox();
			skinRedImageIcon_.Name = "skinRedImageIcon_";
			activeText_ = new Label();
			activeText_.Name = "activeText_";
			backButton_ = new Button();
			backButton_.Name = "backButton_";
			// The background and arrow images come from fixed paths under /Application/assets, so
			// these files must ship with the package.
			skinSelectBgIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_bg.png");
			skinSelectBgIcon_.ImageScaleType = ImageScaleType.AspectInside;
			selectButton_.IconImage = null;
			selectButton_.Style = ButtonStyle.Custom;
			// The nine-patch margin keeps 42 px of the left and right edges and 27 px of the top
			// and bottom edges unscaled when the button is sized to 256x128.
			selectButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset("/Application/assets/skins_select/skin_select_select_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/skins_select/skin_select_select_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
			};
			leftArrowIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_arrow_left.png");
			leftArrowIcon_.ImageScaleType = ImageScaleType.AspectInside;
			rightArrowIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_arrow_right.png");
			rightArrowIcon_.ImageScaleType = ImageScaleType.Stretch;
			leftButton_.IconImage = null;
			leftButton_.Style = ButtonStyle.Custom;
			// With all three background images null, the arrow buttons draw nothing and act only
			// as touch areas.
			leftButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 20, 0, 20)
			};
			rightButton_.IconImage = null;
			rightButton_.Style = ButtonStyle.Custom;
			rightButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 20, 0, 20)
			};
			skinBlueColourIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_blue_boxes.png");
			skinBlueColourIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinGreenColourIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_green_boxes.png");
			skinGreenColourIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinOrangeColourIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_orange_boxes.png");
			skinOrangeColourIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinPurpleColourIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_purple_boxes.png");
			skinPurpleColourIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinRedColourIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_red_boxes.png");
			skinRedColourIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinBlueImageIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_blue.png");
			skinBlueImageIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinGreenImageIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_green.png");
			skinGreenImageIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinOrangeImageIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_orange.png");
			skinOrangeImageIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinPurpleImageIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_purple.png");
			skinPurpleImageIcon_.ImageScaleType = ImageScaleType.AspectInside;
			skinRedImageIcon_.Image = new ImageAsset("/Application/assets/skins_select/skin_select_red.png");
			skinRedImageIcon_.ImageScaleType = ImageScaleType.AspectInside;
			// activeText_ gets white 22 px system text here; the constructor later replaces the
			// font with a font loaded from a file.
			activeText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			activeText_.Font = new UIFont(FontAlias.System, 22, FontStyle.Regular);
			activeText_.TextTrimming = TextTrimming.Word;
			activeText_.LineBreak = LineBreak.Word;
			activeText_.HorizontalAlignment = HorizontalAlignment.Center;
			backButton_.TextColor = new UIColor(0f, 0f, 0f, 1f);
			backButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			backButton_.Style = ButtonStyle.Custom;
			backButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset("/Application/assets/back_button/back_button_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/back_button/back_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};
			// The dialog has no background image and only a black fill at about half opacity,
			// which dims the screen behind it.
			BackgroundStyle = DialogBackgroundStyle.Custom;
			CustomBackgroundImage = null;
			CustomBackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0);
			CustomBackgroundColor = new UIColor(0f, 0f, 0f, 0.49803922f);
			// Children are added in this order, so later widgets draw over earlier ones. The
			// background comes first and backButton_ last.
			this.AddChildLast(skinSelectBgIcon_);
			this.AddChildLast(selectButton_);
			this.AddChildLast(leftArrowIcon_);
			this.AddChildLast(rightArrowIcon_);
			this.AddChildLast(leftButton_);
			this.AddChildLast(rightButton_);
			this.AddChildLast(skinBlueColourIcon_);
			this.AddChildLast(skinGreenColourIcon_);
			this.AddChildLast(skinOrangeColourIcon_);
			this.AddChildLast(skinPurpleColourIcon_);
			this.AddChildLast(skinRedColourIcon_);
			this.AddChildLast(skinBlueImageIcon_);
			this.AddChildLast(skinGreenImageIcon_);
			this.AddChildLast(skinOrangeImageIcon_);
			this.AddChildLast(skinPurpleImageIcon_);
			this.AddChildLast(skinRedImageIcon_);
			this.AddChildLast(activeText_);
			this.AddChildLast(backButton_);
			// These effects are overwritten by the constructor right after InitializeWidget
			// returns.
			ShowEffect = new FadeInEffect();
			HideEffect = new TiltDropEffect();
			// SetWidgetLayout must run after the widgets are created and added, because it sets
			// properties on every field.
			SetWidgetLayout (orientation);
			UpdateLanguage ();
		}

		/// <summary>
		/// Sets the position, size, anchors and visibility of the dialog and of every child for the
		/// given orientation, then records it. Each branch sets every widget to Visible = true, so
		/// calling this on its own shows all five skins at once; setSkinView has to be called
		/// afterwards to restore the single-skin view.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {
			// Portrait layout with a 544x960 dialog. Several widgets here use coordinates beyond
			// the 544-wide frame.
			case LayoutOrientation.Vertical: {
					SetPosition(0.00f, 0.00f);
					SetSize(544.00f, 960.00f);
					Anchors = Anchors.None;
					skinSelectBgIcon_.SetPosition(90.00f, 79.00f);
					skinSelectBgIcon_.SetSize(200.00f, 200.00f);
					skinSelectBgIcon_.Anchors = Anchors.None;
					skinSelectBgIcon_.Visible = true;
					selectButton_.SetPosition(552.00f, 380.00f);
					selectButton_.SetSize(214.00f, 56.00f);
					selectButton_.Anchors = Anchors.None;
					selectButton_.Visible = true;
					leftArrowIcon_.SetPosition(130.00f, 190.00f);
					leftArrowIcon_.SetSize(200.00f, 200.00f);
					leftArrowIcon_.Anchors = Anchors.None;
					leftArrowIcon_.Visible = true;
					rightArrowIcon_.SetPosition(760.00f, 190.00f);
					rightArrowIcon_.SetSize(200.00f, 200.00f);
					rightArrowIcon_.Anchors = Anchors.None;
					rightArrowIcon_.Visible = true;
					leftButton_.SetPosition(52.00f, 200.00f);
					leftButton_.SetSize(214.00f, 56.00f);
					leftButton_.Anchors = Anchors.None;
					leftButton_.Visible = true;
					rightButton_.SetPosition(52.00f, 200.00f);
					rightButton_.SetSize(214.00f, 56.00f);
					rightButton_.Anchors = Anchors.None;
					rightButton_.Visible = true;
					skinBlueColourIcon_.SetPosition(780.00f, 70.00f);
					skinBlueColourIcon_.SetSize(200.00f, 200.00f);
					skinBlueColourIcon_.Anchors = Anchors.None;
					skinBlueColourIcon_.Visible = true;
					skinGreenColourIcon_.SetPosition(776.00f, 68.00f);
					skinGreenColourIcon_.SetSize(200.00f, 200.00f);
					skinGreenColourIcon_.Anchors = Anchors.None;
					skinGreenColourIcon_.Visible = true;
					skinOrangeColourIcon_.SetPosition(776.00f, 68.00f);
					skinOrangeColourIcon_.SetSize(200.00f, 200.00f);
					skinOrangeColourIcon_.Anchors = Anchors.None;
					skinOrangeColourIcon_.Visible = true;
					skinPurpleColourIcon_.SetPosition(776.00f, 68.00f);
					skinPurpleColourIcon_.SetSize(200.00f, 200.00f);
					skinPurpleColourIcon_.Anchors = Anchors.None;
					skinPurpleColourIcon_.Visible = true;
					skinRedColourIcon_.SetPosition(776.00f, 68.00f);
					skinRedColourIcon_.SetSize(200.00f, 200.00f);
					skinRedColourIcon_.Anchors = Anchors.None;
					skinRedColourIcon_.Visible = true;
					skinBlueImageIcon_.SetPosition(240.00f, 98.00f);
					skinBlueImageIcon_.SetSize(200.00f, 200.00f);
					skinBlueImageIcon_.Anchors = Anchors.None;
					skinBlueImageIcon_.Visible = true;
					skinGreenImageIcon_.SetPosition(240.00f, 98.00f);
					skinGreenImageIcon_.SetSize(200.00f, 200.00f);
					skinGreenImageIcon_.Anchors = Anchors.None;
					skinGreenImageIcon_.Visible = true;
					skinOrangeImageIcon_.SetPosition(240.00f, 100.00f);
					skinOrangeImageIcon_.SetSize(200.00f, 200.00f);
					skinOrangeImageIcon_.Anchors = Anchors.None;
					skinOrangeImageIcon_.Visible = true;
					skinPurpleImageIcon_.SetPosition(240.00f, 100.00f);
					skinPurpleImageIcon_.SetSize(200.00f, 200.00f);
					skinPurpleImageIcon_.Anchors = Anchors.None;
					skinPurpleImageIcon_.Visible = true;
					skinRedImageIcon_.SetPosition(240.00f, 100.00f);
					skinRedImageIcon_.SetSize(200.00f, 200.00f);
					skinRedImageIcon_.Anchors = Anchors.None;
					skinRedImageIcon_.Visible = true;
					activeText_.SetPosition(420.00f, 64.00f);
					activeText_.SetSize(214.00f, 36.00f);
					activeText_.Anchors = Anchors.None;
					activeText_.Visible = true;
					backButton_.SetPosition(52.00f, 399.00f);
					backButton_.SetSize(214.00f, 56.00f);
					backButton_.Anchors = Anchors.None;
					backButton_.Visible = true;
					break; }
			// Landscape layout, used for Horizontal and for any other orientation value, with a
			// 960x544 dialog.
			default: {
					SetPosition(0.00f, 0.00f);
					SetSize(960.00f, 544.00f);
					Anchors = Anchors.None;
					// The background is larger than the dialog and starts at a negative offset, so
					// it overhangs the top and left edges.
					skinSelectBgIcon_.SetPosition(-29.00f, -80.00f);
					skinSelectBgIcon_.SetSize(1018.00f, 575.00f);
					skinSelectBgIcon_.Anchors = Anchors.None;
					skinSelectBgIcon_.Visible = true;
					selectButton_.SetPosition(641.00f, 355.00f);
					selectButton_.SetSize(256.00f, 128.00f);
					selectButton_.Anchors = Anchors.None;
					selectButton_.Visible = true;
					leftArrowIcon_.SetPosition(130.00f, 190.00f);
					leftArrowIcon_.SetSize(70.00f, 70.00f);
					leftArrowIcon_.Anchors = Anchors.None;
					leftArrowIcon_.Visible = true;
					rightArrowIcon_.SetPosition(760.00f, 190.00f);
					rightArrowIcon_.SetSize(70.00f, 70.00f);
					rightArrowIcon_.Anchors = Anchors.None;
					rightArrowIcon_.Visible = true;
					// Each 86x220 button covers its 70x70 arrow. For the left side, the arrow
					// spans x 130–200 and y 190–260, and the button spans x 122–208 and y 115–335,
					// giving a wider touch target than the graphic.
					leftButton_.SetPosition(122.00f, 115.00f);
					leftButton_.SetSize(86.00f, 220.00f);
					leftButton_.Anchors = Anchors.None;
					leftButton_.Visible = true;
					rightButton_.SetPosition(752.00f, 115.00f);
					rightButton_.SetSize(86.00f, 220.00f);
					rightButton_.Anchors = Anchors.None;
					rightButton_.Visible = true;
					// All five swatches share one spot, and so do all five preview images below.
					// They stack on top of each other, and only visibility tells them apart.
					skinBlueColourIcon_.SetPosition(776.00f, 68.00f);
					skinBlueColourIcon_.SetSize(56.00f, 30.00f);
					skinBlueColourIcon_.Anchors = Anchors.None;
					skinBlueColourIcon_.Visible = true;
					skinGreenColourIcon_.SetPosition(776.00f, 68.00f);
					skinGreenColourIcon_.SetSize(56.00f, 30.00f);
					skinGreenColourIcon_.Anchors = Anchors.None;
					skinGreenColourIcon_.Visible = true;
					skinOrangeColourIcon_.SetPosition(776.00f, 68.00f);
					skinOrangeColourIcon_.SetSize(56.00f, 30.00f);
					skinOrangeColourIcon_.Anchors = Anchors.None;
					skinOrangeColourIcon_.Visible = true;
					skinPurpleColourIcon_.SetPosition(776.00f, 68.00f);
					skinPurpleColourIcon_.SetSize(56.00f, 30.00f);
					skinPurpleColourIcon_.Anchors = Anchors.None;
					skinPurpleColourIcon_.Visible = true;
					skinRedColourIcon_.SetPosition(776.00f, 68.00f);
					skinRedColourIcon_.SetSize(56.00f, 30.00f);
					skinRedColourIcon_.Anchors = Anchors.None;
					skinRedColourIcon_.Visible = true;
					skinBlueImageIcon_.SetPosition(240.00f, 100.00f);
					skinBlueImageIcon_.SetSize(480.00f, 250.00f);
					skinBlueImageIcon_.Anchors = Anchors.None;
					skinBlueImageIcon_.Visible = true;
					skinGreenImageIcon_.SetPosition(240.00f, 100.00f);
					skinGreenImageIcon_.SetSize(480.00f, 250.00f);
					skinGreenImageIcon_.Anchors = Anchors.None;
					skinGreenImageIcon_.Visible = true;
					skinOrangeImageIcon_.SetPosition(240.00f, 100.00f);
					skinOrangeImageIcon_.SetSize(480.00f, 250.00f);
					skinOrangeImageIcon_.Anchors = Anchors.None;
					skinOrangeImageIcon_.Visible = true;
					skinPurpleImageIcon_.SetPosition(240.00f, 100.00f);
					skinPurpleImageIcon_.SetSize(480.00f, 250.00f);
					skinPurpleImageIcon_.Anchors = Anchors.None;
					skinPurpleImageIcon_.Visible = true;
					skinRedImageIcon_.SetPosition(240.00f, 100.00f);
					skinRedImageIcon_.SetSize(480.00f, 250.00f);
					skinRedImageIcon_.Anchors = Anchors.None;
					skinRedImageIcon_.Visible = true;
					activeText_.SetPosition(538.00f, 65.00f);
					activeText_.SetSize(214.00f, 36.00f);
					activeText_.Anchors = Anchors.None;
					activeText_.Visible = true;
					// backButton_ is the only widget with anchors in this layout. It sticks to the
					// bottom-left and scales with the dialog; every other widget stays fixed.
					backButton_.SetPosition(-30.00f, 480.00f);
					backButton_.SetSize(256.00f, 64.00f);
					backButton_.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
					backButton_.Visible = true;
					break; }
			}
			// Recorded only after the switch, so the field always matches the layout that was last
			// applied.
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Sets the fixed caption of the active-skin label. InitializeWidget calls this after
		/// layout.
		/// </summary>
		public void UpdateLanguage()
		{
			activeText_.Text = "Active";
		}

		/// <summary>
		/// Branches on the orientation recorded by SetWidgetLayout; neither branch runs any
		/// statement.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical: {
					break; }
			default: {
					break; }
			}
		}

		/// <summary>
		/// Same shape as onShowing: both branches are empty.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical: {
					break; }
			default: {
					break; }
			}
		}

		/// <summary>
		/// Passes nulls to the Dialog base constructor, so the dialog's look comes entirely from
		/// the custom background style set in InitializeWidget.
		/// </summary>
		public SkinSelectDialog()
			: base(null, null)
		{
			InitializeWidget();
			// Replaces the effects set in InitializeWidget with 300 ms fades for both showing and
			// hiding.
			ShowEffect = new FadeInEffect {
				Time = 300,
				Interpolator = FadeInEffectInterpolator.Smoothly
			};
			HideEffect = new FadeOutEffect {
				Time = 300,
				Interpolator = FadeOutEffectInterpolator.Smoothly
			};
			// Starts the preview on the applied skin. Because selectionSkin_ then equals
			// CurrentSkin, setSkinView shows activeText_ rather than selectButton_.
			selectionSkin_ = UserData.Instance.CurrentSkin;
			setSkinView(selectionSkin_);
			// Overrides the system font from InitializeWidget with a TrueType file loaded from the
			// application data folder.
			activeText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 22, FontStyle.Regular);
			// All four buttons share one Back-key handler, so pressing Back while any of them has
			// focus closes the dialog.
			backButton_.KeyEventReceived += new EventHandler<KeyEventArgs>(handleBackButton);
			leftButton_.KeyEventReceived += new EventHandler<KeyEventArgs>(handleBackButton);
			rightButton_.KeyEventReceived += new EventHandler<KeyEventArgs>(handleBackButton);
			selectButton_.KeyEventReceived += new EventHandler<KeyEventArgs>(handleBackButton);
			// All four buttons share one touch handler, which tells them apart by their Name.
			backButton_.ButtonAction += handleButtonEvents;
			leftButton_.ButtonAction += handleButtonEvents;
			rightButton_.ButtonAction += handleButtonEvents;
			selectButton_.ButtonAction += handleButtonEvents;
		}

		/// <summary>
		/// Hides every skin-dependent widget so setSkinView can start from a blank state.
		/// backButton_ and the background are not touched, so they stay visible.
		/// </summary>
		private void hideAllIcons()
		{
			skinBlueColourIcon_.Visible = false;
			skinBlueImageIcon_.Visible = false;
			skinGreenColourIcon_.Visible = false;
			skinGreenImageIcon_.Visible = false;
			skinOrangeColourIcon_.Visible = false;
			skinOrangeImageIcon_.Visible = false;
			skinPurpleColourIcon_.Visible = false;
			skinPurpleImageIcon_.Visible = false;
			skinRedColourIcon_.Visible = false;
			skinRedImageIcon_.Visible = false;
			leftArrowIcon_.Visible = false;
			rightArrowIcon_.Visible = false;
			leftButton_.Visible = false;
			rightButton_.Visible = false;
			selectButton_.Visible = false;
			activeText_.Visible = false;
		}
		
		/// <summary>
		/// Shows the swatch and preview for the given skin and decides which arrows and which of
		/// selectButton_ or activeText_ appear. The left arrow appears for every skin except blue,
		/// and red never gets a right arrow. The select-or-active choice compares the field
		/// selectionSkin_ with CurrentSkin rather than the parameter, so callers pass
		/// selectionSkin_.
		/// </summary>
		private void setSkinView(UserData.Skin skin)
		{
			// ShopSkinLevel gates forward navigation. A skin's right arrow appears only when the
			// level is at least that skin's step: 1 after blue, 2 after green, 3 after orange and
			// 4 after purple. For example, at level 2 the player can go from blue to green to
			// orange, but orange shows no right arrow.
			uint level = UserData.Instance.ActualData.ShopSkinLevel;
			switch(skin)
			{
			case (UserData.Skin.SKIN_BLUE):
				hideAllIcons();
				skinBlueColourIcon_.Visible = true;
				skinBlueImageIcon_.Visible = true;
				if(level >= 1)
				{
					rightArrowIcon_.Visible = true;
					rightButton_.Visible = true;
				}
				// If the player is viewing a skin other than the applied one, offer the select
				// button. Otherwise mark it as active.
				if(selectionSkin_ != UserData.Instance.CurrentSkin)
				{
					selectButton_.Visible = true;
				}
				else
				{
					activeText_.Visible = true;
				}
				break;
			case (UserData.Skin.SKIN_GREEN):
				hideAllIcons();
				skinGreenColourIcon_.Visible = true;
				skinGreenImageIcon_.Visible = true;
				leftArrowIcon_.Visible = true;
				leftButton_.Visible = true;
				if(level >= 2)
				{
					rightArrowIcon_.Visible = true;
					rightButton_.Visible = true;
				}
				if(selectionSkin_ != UserData.Instance.CurrentSkin)
				{
					selectButton_.Visible = true;
				}
				else
				{
					activeText_.Visible = true;
				}
				break;
			case (UserData.Skin.SKIN_ORANGE):
				hideAllIcons();
				skinOrangeColourIcon_.Visible = true;
				skinOrangeImageIcon_.Visible = true;
				leftArrowIcon_.Visible = true;
				leftButton_.Visible = true;
				if(level >= 3)
				{
					rightArrowIcon_.Visible = true;
					rightButton_.Visible = true;
				}
				if(selectionSkin_ != UserData.Instance.CurrentSkin)
					selectButton_.Visible = true;
				else
					activeText_.Visible = true;
				break;
			case (UserData.Skin.SKIN_PURPLE):
				hideAllIcons();
				skinPurpleColourIcon_.Visible = true;
				skinPurpleImageIcon_.Visible = true;
				leftArrowIcon_.Visible = true;
				leftButton_.Visible = true;
				if(level >= 4)
				{
					rightArrowIcon_.Visible = true;
					rightButton_.Visible = true;
				}
				if(selectionSkin_ != UserData.Instance.CurrentSkin)
					selectButton_.Visible = true;
				else
					activeText_.Visible = true;
				break;
			// Red is the last step, so it has no right-arrow check and only offers navigation back
			// to the left.
			case (UserData.Skin.SKIN_RED):
				hideAllIcons();
				skinRedColourIcon_.Visible = true;
				skinRedImageIcon_.Visible = true;
				leftArrowIcon_.Visible = true;
				leftButton_.Visible = true;
				if(selectionSkin_ != UserData.Instance.CurrentSkin)
					selectButton_.Visible = true;
				else
					activeText_.Visible = true;
				break;
			// A skin value outside the five cases skips hideAllIcons and leaves the current
			// visibility unchanged.
			default:
				break;
			}
		}
		
		/// <summary>
		/// Acts only when the Back key is released, not pressed, so one key press closes the dialog
		/// once. It saves before hiding so that a skin chosen in this dialog is written out.
		/// </summary>
		private void handleBackButton(object sender, KeyEventArgs e)
		{
			if (e.KeyType == KeyType.Back && e.KeyEventType == KeyEventType.Up) {
				SaveDataUtility.Instance.saveData();
				GameSoundManager.Instance.playSound ("MenuBack");
				Hide ();
			}	
		}
		
		/// <summary>
		/// Handles touch actions for all four buttons. The sender is cast to Button because only
		/// Buttons subscribe to this handler.
		/// </summary>
		private void handleButtonEvents(object sender, TouchEventArgs e)
		{
			Button button = (Button)sender;
			
			switch (button.Name) {
			
			// Same close sequence as the Back-key handler: save, play the back sound, then hide.
			case "backButton_":
				SaveDataUtility.Instance.saveData();
				GameSoundManager.Instance.playSound ("MenuBack");
				Hide ();
				break;
			case "leftButton_":
				// Steps to the previous enum value. If that drops below zero, it snaps back to
				// SKIN_BLUE. Since the left button is hidden on blue, the clamp only guards
				// against out-of-range values.
				selectionSkin_ -= 1;
				GameSoundManager.Instance.playSound ("MenuOptionChoose");
				if((int)selectionSkin_ < 0)
					selectionSkin_ = UserData.Skin.SKIN_BLUE;
				setSkinView(selectionSkin_);
				break;
			case "rightButton_":
				GameSoundManager.Instance.playSound ("MenuOptionChoose");
				// Steps to the next enum value and caps at SKIN_RED above 4. Whether the step is
				// allowed at all is decided earlier by setSkinView, which shows rightButton_ only
				// when ShopSkinLevel permits.
				selectionSkin_ += 1;
				if((int)selectionSkin_ > 4)
					selectionSkin_ = UserData.Skin.SKIN_RED;
				setSkinView(selectionSkin_);
				break;
			// Applies the previewed skin and swaps the select button for the active label
			// directly, without calling setSkinView. The choice reaches storage only when the
			// dialog closes through a save.
			case "selectButton_":
				GameSoundManager.Instance.playSound ("Pickup");
				UserData.Instance.CurrentSkin = selectionSkin_;
				selectButton_.Visible = false;
				activeText_.Visible = true;
				break;
			default:
				break;
			}
		}
	}
}
