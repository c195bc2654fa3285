/*
 * Builds, styles, lays out and labels every widget of the help dialog. InitializeWidget creates
 * each widget with a Name string that the click handler matches, loads images, fonts and text
 * settings, nests each tab's contents in one of four clipped panels, adds everything to the
 * dialog, then calls SetWidgetLayout and UpdateLanguage in that order. SetWidgetLayout places
 * every widget for a 544x960 vertical screen or, for any other orientation, a 960x544 horizontal
 * one, and records the orientation for onShowing and onShown. UpdateLanguage fills every label
 * with fixed English text.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;

namespace galdanix
{
	public partial class HowToPlayDialog : Dialog
	{
		// Here are the definition of each Widget types that we instantiated in "InitializeWidget()".
		
		private Button button1_;
		/// <summary>
		/// Tab buttons. handleButtonEvents identifies them by the Name strings assigned in
		/// InitializeWidget, not by field, so a renamed field still works but a changed Name string
		/// loses its case.
		/// </summary>
		private Button button2_;
		private Button button3_;
		private Button button4_;
		/// <summary>
		/// Backdrop for the tab contents; the panels are added to the dialog after it, so they are
		/// drawn over it.
		/// </summary>
		private ImageBox bgImage_;
		private ImageBox controlImage_;
		private Label controlsText_;
		private Label controlDescriptionText_;
		private Label missionText_;
		private Label missionDescriptionText_;
		private Label survivalText_;
		private Label survivalDescriptionText_;
		/// <summary>
		/// First-tab container for the controls, mission and survival texts. The default layout
		/// leaves it as the only visible panel, which agrees with button1_ starting disabled.
		/// </summary>
		private Panel controlsModePanel_;
		private ImageBox mapImage_;
		private Label mapText_;
		private Label mapDescriptionText_;
		private Label shopText_;
		private Label shopDescriptionText_;
		/// <summary>
		/// Second-tab container; hidden by the default layout and shown only by the button2_ case
		/// of the handler.
		/// </summary>
		private Panel mapShopPanel_;
		/// <summary>
		/// Obstacles picture in the third tab; its horizontal layout size of 278x128 equals the
		/// size written in its asset file name.
		/// </summary>
		private ImageBox ImageBox_2;
		private Label obstaclesText_;
		private Label obstaclesDescriptionText_;
		private Label enemiesText_;
		private ImageBox normalEnemyImage_;
		private ImageBox stealerEnemyImage_;
		private ImageBox switcherEnemyImage_;
		private Label normalEnemyDescriptionText_;
		private Label stealerEnemyDescriptionText_;
		private Label switcherEnemyDescriptionText_;
		/// <summary>
		/// Third-tab container, holding the obstacles picture and text plus three enemy columns of
		/// picture and caption.
		/// </summary>
		private Panel obstaclesEnemiesPanel_;
		private Label pickupsText_;
		/// <summary>
		/// ImageBox_6 through ImageBox_15 are the ten pickup icons, one per grid row, in the same
		/// order as the name and description labels declared below.
		/// </summary>
		private ImageBox ImageBox_6;
		private ImageBox ImageBox_7;
		private ImageBox ImageBox_8;
		private ImageBox ImageBox_9;
		private ImageBox ImageBox_10;
		private ImageBox ImageBox_11;
		private ImageBox ImageBox_12;
		private ImageBox ImageBox_13;
		private ImageBox ImageBox_14;
		private ImageBox ImageBox_15;
		/// <summary>
		/// Pickup name labels, restyled to the bundled 15-point font in the constructor; row k of
		/// the pickups grid pairs the k-th icon, name label and description label.
		/// </summary>
		private Label creditsText_;
		private Label bombText_;
		private Label teleportText_;
		private Label invincibilityText_;
		private Label speedUpText_;
		private Label stealerText_;
		private Label redBarrierPassText_;
		private Label blueBarrierPassText_;
		private Label greenBarrierPassText_;
		private Label yellowBarrierPassText_;
		/// <summary>
		/// Pickup description labels forming the right-hand grid column; they keep the bold system
		/// font set in InitializeWidget.
		/// </summary>
		private Label creditsDescriptionText_;
		private Label bombDescriptionText_;
		private Label teleportDescriptionText_;
		private Label invincibilityDescriptionText_;
		private Label speedUpDescriptionText_;
		private Label stealerDescriptionText_;
		private Label redBarrierPassDescriptionText_;
		private Label blueBarrierPassDescriptionText_;
		private Label greenBarrierPassDescriptionText_;
		private Label yellowBarrierPassDescriptionText_;
		/// <summary>
		/// Fourth-tab container for the ten-row pickups grid.
		/// </summary>
		private Panel pickupsPanel_;
		/// <summary>
		/// Tab captions drawn over the tab buttons. The buttons get only background images here, so
		/// these labels carry the visible tab titles.
		/// </summary>
		private Label controlsModesButtonText_;
		private Label mapShopButtonText_;
		private Label obstaclesEnemiesButtonText_;
		private Label pickupsButtonText_;
		/// <summary>
		/// Closes the dialog through the backButton_ case of the handler.
		/// </summary>
		private Button backButton_;
		
		/// <summary>
		/// This function is used to instantiate each Widgets.
		/// If you change the LayoutOrientation here,
		/// you must call the SetWidgetLayout() as well.
		/// </summary>
		private void InitializeWidget()
		{
			// Horizontal is not Vertical, so SetWidgetLayout takes its default branch and builds
			// the 960x544 layout.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Order matters: widgets are created and named, then styled, then nested into panels, then
		/// added to the dialog, and only then positioned by SetWidgetLayout and filled by
		/// UpdateLanguage, so both of those find every field already assigned and every child
		/// already attached.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Here is where we instantiate each Widgets of our UI.
			this.button1_ = new Button();
			// Each Name string must equal a case label in handleButtonEvents for its widget to
			// react; only button1_ to button4_ and backButton_ have cases, so every other name
			// serves only as an identifier.
			this.button1_.Name = "button1_";
			this.button2_ = new Button();
			this.button2_.Name = "button2_";
			this.button3_ = new Button();
			this.button3_.Name = "button3_";
			this.button4_ = new Button();
			this.button4_.Name = "button4_";
			this.bgImage_ = new ImageBox();
			this.bgImage_.Name = "bgImage_";
			this.controlImage_ = new ImageBox();
			this.controlImage_.Name = "controlImage_";
			this.controlsText_ = new Label();
			this.controlsText_.Name = "controlsText_";
			this.controlDescriptionText_ = new Label();
			this.controlDescriptionText_.Name = "controlDescriptionText_";
			this.missionText_ = new Label();
			this.missionText_.Name = "missionText_";
			this.missionDescriptionText_ = new Label();
			this.missionDescriptionText_.Name = "missionDescriptionText_";
			this.survivalText_ = new Label();
			this.survivalText_.Name = "survivalText_";
			this.survivalDescriptionText_ = new Label();
			this.survivalDescriptionText_.Name = "survivalDescriptionText_";
			this.controlsModePanel_ = new Panel();
			this.controlsModePanel_.Name = "controlsModePanel_";
			this.mapImage_ = new ImageBox();
			this.mapImage_.Name = "mapImage_";
			this.mapText_ = new Label();
			this.mapText_.Name = "mapText_";
			this.mapDescriptionText_ = new Label();
			this.mapDescriptionText_.Name = "mapDescriptionText_";
			this.shopText_ = new Label();
			this.shopText_.Name = "shopText_";
			this.shopDescriptionText_ = new Label();
			this.shopDescriptionText_.Name = "shopDescriptionText_";
			this.mapShopPanel_ = new Panel();
			this.mapShopPanel_.Name = "mapShopPanel_";
			this.ImageBox_2 = new ImageBox();
			this.ImageBox_2.Name = "ImageBox_2";
			this.obstaclesText_ = new Label();
			this.obstaclesText_.Name = "obstaclesText_";
			this.obstaclesDescriptionText_ = new Label();
			this.obstaclesDescriptionText_.Name = "obstaclesDescriptionText_";
			this.enemiesText_ = new Label();
			this.enemiesText_.Name = "enemiesText_";
			this.normalEnemyImage_ = new ImageBox();
			this.normalEnemyImage_.Name = "normalEnemyImage_";
			this.stealerEnemyImage_ = new ImageBox();
			this.stealerEnemyImage_.Name = "stealerEnemyImage_";
			this.switcherEnemyImage_ = new ImageBox();
			this.switcherEnemyImage_.Name = "switcherEnemyImage_";
			this.normalEnemyDescriptionText_ = new Label();
			this.normalEnemyDescriptionText_.Name = "normalEnemyDescriptionText_";
			this.stealerEnemyDescriptionText_ = new Label();
			this.stealerEnemyDescriptionText_.Name = "stealerEnemyDescriptionText_";
			this.switcherEnemyDescriptionText_ = new Label();
			this.switcherEnemyDescriptionText_.Name = "switcherEnemyDescriptionText_";
			this.obstaclesEnemiesPanel_ = new Panel();
			this.obstaclesEnemiesPanel_.Name = "obstaclesEnemiesPanel_";
			this.pickupsText_ = new Label();
			this.pickupsText_.Name = "pickupsText_";
			this.ImageBox_6 = new ImageBox();
			this.ImageBox_6.Name = "ImageBox_6";
			this.ImageBox_7 = new ImageBox();
			this.ImageBox_7.Name = "ImageBox_7";
			this.ImageBox_8 = new ImageBox();
			this.ImageBox_8.Name = "ImageBox_8";
			this.ImageBox_9 = new ImageBox();
			this.ImageBox_9.Name = "ImageBox_9";
			this.ImageBox_10 = new ImageBox();
			this.ImageBox_10.Name = "ImageBox_10";
			this.ImageBox_11 = new ImageBox();
			this.ImageBox_11.Name = "ImageBox_11";
			this.ImageBox_12 = new ImageBox();
			this.ImageBox_12.Name = "ImageBox_12";
			this.ImageBox_13 = new ImageBox();
			this.ImageBox_13.Name = "ImageBox_13";
			this.ImageBox_14 = new ImageBox();
			this.ImageBox_14.Name = "ImageBox_14";
			this.ImageBox_15 = new ImageBox();
			this.ImageBox_15.Name = "ImageBox_15";
			this.creditsText_ = new Label();
			this.creditsText_.Name = "creditsText_";
			this.bombText_ = new Label();
			this.bombText_.Name = "bombText_";
			this.teleportText_ = new Label();
			this.teleportText_.Name = "teleportText_";
			this.invincibilityText_ = new Label();
			this.invincibilityText_.Name = "invincibilityText_";
			this.speedUpText_ = new Label();
			this.speedUpText_.Name = "speedUpText_";
			this.stealerText_ = new Label();
			this.stealerText_.Name = "stealerText_";
			this.redBarrierPassText_ = new Label();
			this.redBarrierPassText_.Name = "redBarrierPassText_";
			this.blueBarrierPassText_ = new Label();
			this.blueBarrierPassText_.Name = "blueBarrierPassText_";
			this.greenBarrierPassText_ = new Label();
			this.greenBarrierPassText_.Name = "greenBarrierPassText_";
			this.yellowBarrierPassText_ = new Label();
			this.yellowBarrierPassText_.Name = "yellowBarrierPassText_";
			this.creditsDescriptionText_ = new Label();
			this.creditsDescriptionText_.Name = "creditsDescriptionText_";
			this.bombDescriptionText_ = new Label();
			this.bombDescriptionText_.Name = "bombDescriptionText_";
			this.teleportDescriptionText_ = new Label();
			this.teleportDescriptionText_.Name = "teleportDescriptionText_";
			this.invincibilityDescriptionText_ = new Label();
			this.invincibilityDescriptionText_.Name = "invincibilityDescriptionText_";
			this.speedUpDescriptionText_ = new Label();
			this.speedUpDescriptionText_.Name = "speedUpDescriptionText_";
			this.stealerDescriptionText_ = new Label();
			this.stealerDescriptionText_.Name = "stealerDescriptionText_";
			this.redBarrierPassDescriptionText_ = new Label();
			this.redBarrierPassDescriptionText_.Name = "redBarrierPassDescriptionText_";
			this.blueBarrierPassDescriptionText_ = new Label();
			this.blueBarrierPassDescriptionText_.Name = "blueBarrierPassDescriptionText_";
			this.greenBarrierPassDescriptionText_ = new Label();
			this.greenBarrierPassDescriptionText_.Name = "greenBarrierPassDescriptionText_";
			this.yellowBarrierPassDescriptionText_ = new Label();
			this.yellowBarrierPassDescriptionText_.Name = "yellowBarrierPassDescriptionText_";
			this.pickupsPanel_ = new Panel();
			this.pickupsPanel_.Name = "pickupsPanel_";
			this.controlsModesButtonText_ = new Label();
			this.controlsModesButtonText_.Name = "controlsModesButtonText_";
			this.mapShopButtonText_ = new Label();
			this.mapShopButtonText_.Name = "mapShopButtonText_";
			this.obstaclesEnemiesButtonText_ = new Label();
			this.obstaclesEnemiesButtonText_.Name = "obstaclesEnemiesButtonText_";
			this.pickupsButtonText_ = new Label();
			this.pickupsButtonText_.Name = "pickupsButtonText_";
			// backButton_ is created last, but its Name still has to read exactly as the handler's
			// case string for a press to close the dialog.
			this.backButton_ = new Button();
			this.backButton_.Name = "backButton_";
			// 
			// button1_
			// 
			this.button1_.IconImage = null;
			// Custom style draws the button from its three background images: blue when normal,
			// red when pressed and red when disabled, so the disabled active tab looks the same as
			// a pressed one.
			this.button1_.Style = ButtonStyle.Custom;
			// Zero nine-patch margins leave no fixed border, so the whole image scales to the
			// button's size instead of stretching only a middle region.
			this.button1_.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// button2_
			// 
			this.button2_.IconImage = null;
			this.button2_.Style = ButtonStyle.Custom;
			// Same three image files as button1_; each tab button gets its own settings object and
			// its own ImageAsset instances loaded from those files.
			this.button2_.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// button3_
			// 
			this.button3_.IconImage = null;
			this.button3_.Style = ButtonStyle.Custom;
			this.button3_.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// button4_
			// 
			this.button4_.IconImage = null;
			this.button4_.Style = ButtonStyle.Custom;
			this.button4_.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/how_to_play/htp_tab_red.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// bgImage_
			// 
			this.bgImage_.Image = new ImageAsset("/Application/assets/how_to_play/how_to_play_bg.png");
			// 
			// controlImage_
			// 
			this.controlImage_.Image = new ImageAsset("/Application/assets/how_to_play/htp_control_resize329x146.png");
			// 
			// controlsText_
			// 
			this.controlsText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// This system font is replaced by the bundled TrueType font in the constructor, which
			// calls InitializeWidget first; only the colour, trimming and line-break settings here
			// stay in effect.
			this.controlsText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.controlsText_.TextTrimming = TextTrimming.Word;
			// Lines wrap at word boundaries, and if text still overflows its box it is trimmed at
			// a word boundary rather than mid-word.
			this.controlsText_.LineBreak = LineBreak.Word;
			// 
			// controlDescriptionText_
			// 
			this.controlDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Descriptions use a bold 19-point system font below the 25-point headings; the later
			// tabs drop their descriptions to 17 points.
			this.controlDescriptionText_.Font = new UIFont(FontAlias.System, 19, FontStyle.Bold);
			this.controlDescriptionText_.TextTrimming = TextTrimming.Word;
			this.controlDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// missionText_
			// 
			this.missionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Mode headings take the same 25-point regular font as controlsText_, and the
			// constructor swaps it for the bundled font in the same way.
			this.missionText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.missionText_.TextTrimming = TextTrimming.Word;
			this.missionText_.LineBreak = LineBreak.Word;
			// 
			// missionDescriptionText_
			// 
			this.missionDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Mode descriptions match controlDescriptionText_: bold 19-point, white, wrapped and
			// trimmed on words.
			this.missionDescriptionText_.Font = new UIFont(FontAlias.System, 19, FontStyle.Bold);
			this.missionDescriptionText_.TextTrimming = TextTrimming.Word;
			this.missionDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// survivalText_
			// 
			this.survivalText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Survival heading, styled like the mission heading; both sit at the same x inside the
			// first panel.
			this.survivalText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.survivalText_.TextTrimming = TextTrimming.Word;
			this.survivalText_.LineBreak = LineBreak.Word;
			// 
			// survivalDescriptionText_
			// 
			this.survivalDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Survival description, styled like the mission description; its box is the lowest in
			// the first panel.
			this.survivalDescriptionText_.Font = new UIFont(FontAlias.System, 19, FontStyle.Bold);
			this.survivalDescriptionText_.TextTrimming = TextTrimming.Word;
			this.survivalDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// controlsModePanel_
			// 
			this.controlsModePanel_.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0.0f);
			// The background colour above has alpha 0, so the panel itself is invisible and its
			// RGB values show nothing. Clip confines the children to the panel's box, 605x364 in
			// the horizontal layout, so anything placed past it is cut off.
			this.controlsModePanel_.Clip = true;
			// These seven children form the first tab. Because they belong to the panel,
			// hideAllInfoPanels hides all of them by hiding the panel alone.
			this.controlsModePanel_.AddChildLast(this.controlImage_);
			this.controlsModePanel_.AddChildLast(this.controlsText_);
			this.controlsModePanel_.AddChildLast(this.controlDescriptionText_);
			this.controlsModePanel_.AddChildLast(this.missionText_);
			this.controlsModePanel_.AddChildLast(this.missionDescriptionText_);
			this.controlsModePanel_.AddChildLast(this.survivalText_);
			this.controlsModePanel_.AddChildLast(this.survivalDescriptionText_);
			// 
			// mapImage_
			// 
			this.mapImage_.Image = new ImageAsset("/Application/assets/how_to_play/htp_map_resize277x187.png");
			// 
			// mapText_
			// 
			this.mapText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.mapText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			// Headings on the later tabs break lines per character instead of per word and set no
			// trimming.
			this.mapText_.LineBreak = LineBreak.Character;
			// 
			// mapDescriptionText_
			// 
			this.mapDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Later-tab descriptions use 17-point bold, two points below the first tab's
			// descriptions.
			this.mapDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.mapDescriptionText_.TextTrimming = TextTrimming.Word;
			this.mapDescriptionText_.LineBreak = LineBreak.Word;
			// Top alignment pins the multi-paragraph text to the top of its box, so the paragraphs
			// and blank lines from UpdateLanguage read downward from that edge.
			this.mapDescriptionText_.VerticalAlignment = VerticalAlignment.Top;
			// 
			// shopText_
			// 
			this.shopText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Shop heading, styled like mapText_ with per-character line breaks.
			this.shopText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.shopText_.LineBreak = LineBreak.Character;
			// 
			// shopDescriptionText_
			// 
			this.shopDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.shopDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.shopDescriptionText_.TextTrimming = TextTrimming.Word;
			this.shopDescriptionText_.LineBreak = LineBreak.Word;
			// Also top-aligned, so its two lines begin at the top of the wide box below the map
			// picture.
			this.shopDescriptionText_.VerticalAlignment = VerticalAlignment.Top;
			// 
			// mapShopPanel_
			// 
			this.mapShopPanel_.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			// Transparent, clipped container like the first tab, 608x364 in the horizontal layout.
			this.mapShopPanel_.Clip = true;
			// Five children: the map picture, then the map heading and text, then the shop heading
			// and text, which SetWidgetLayout stacks on the left with the picture on the right.
			this.mapShopPanel_.AddChildLast(this.mapImage_);
			this.mapShopPanel_.AddChildLast(this.mapText_);
			this.mapShopPanel_.AddChildLast(this.mapDescriptionText_);
			this.mapShopPanel_.AddChildLast(this.shopText_);
			this.mapShopPanel_.AddChildLast(this.shopDescriptionText_);
			// 
			// ImageBox_2
			// 
			this.ImageBox_2.Image = new ImageAsset("/Application/assets/how_to_play/htp_obstacles_resize278x128.png");
			// 
			// obstaclesText_
			// 
			this.obstaclesText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Obstacles heading; its per-character breaking matches the other later-tab headings.
			this.obstaclesText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.obstaclesText_.LineBreak = LineBreak.Character;
			// 
			// obstaclesDescriptionText_
			// 
			this.obstaclesDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.obstaclesDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.obstaclesDescriptionText_.TextTrimming = TextTrimming.Word;
			this.obstaclesDescriptionText_.LineBreak = LineBreak.Word;
			// Top alignment keeps the two obstacle paragraphs, separated by blank lines, reading
			// from the top of the box beside the picture.
			this.obstaclesDescriptionText_.VerticalAlignment = VerticalAlignment.Top;
			// 
			// enemiesText_
			// 
			this.enemiesText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Enemies heading, placed in the horizontal layout just above the three enemy
			// pictures.
			this.enemiesText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.enemiesText_.LineBreak = LineBreak.Character;
			// 
			// normalEnemyImage_
			// 
			this.normalEnemyImage_.Image = new ImageAsset("/Application/assets/how_to_play/htp_normal_resize184x78.png");
			// 
			// stealerEnemyImage_
			// 
			this.stealerEnemyImage_.Image = new ImageAsset("/Application/assets/how_to_play/htp_stealer_resize184x78.png");
			// 
			// switcherEnemyImage_
			// 
			this.switcherEnemyImage_.Image = new ImageAsset("/Application/assets/how_to_play/htp_switcher_resize184x78.png");
			// 
			// normalEnemyDescriptionText_
			// 
			this.normalEnemyDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.normalEnemyDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.normalEnemyDescriptionText_.TextTrimming = TextTrimming.Word;
			this.normalEnemyDescriptionText_.LineBreak = LineBreak.Word;
			// Centred under its picture: caption and picture share the same x and 184 width in the
			// horizontal layout, so the text sits centred below its image.
			this.normalEnemyDescriptionText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// stealerEnemyDescriptionText_
			// 
			this.stealerEnemyDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.stealerEnemyDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.stealerEnemyDescriptionText_.TextTrimming = TextTrimming.Word;
			this.stealerEnemyDescriptionText_.LineBreak = LineBreak.Word;
			// Same centred styling for the middle enemy column.
			this.stealerEnemyDescriptionText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// switcherEnemyDescriptionText_
			// 
			this.switcherEnemyDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.switcherEnemyDescriptionText_.Font = new UIFont(FontAlias.System, 17, FontStyle.Bold);
			this.switcherEnemyDescriptionText_.TextTrimming = TextTrimming.Word;
			this.switcherEnemyDescriptionText_.LineBreak = LineBreak.Word;
			// Same centred styling for the right enemy column.
			this.switcherEnemyDescriptionText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// obstaclesEnemiesPanel_
			// 
			this.obstaclesEnemiesPanel_.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			// Transparent, clipped container like the other tabs.
			this.obstaclesEnemiesPanel_.Clip = true;
			// Ten children: the obstacles picture and text at the top, the enemies heading, then
			// three picture-and-caption columns.
			this.obstaclesEnemiesPanel_.AddChildLast(this.ImageBox_2);
			this.obstaclesEnemiesPanel_.AddChildLast(this.obstaclesText_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.obstaclesDescriptionText_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.enemiesText_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.normalEnemyImage_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.stealerEnemyImage_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.switcherEnemyImage_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.normalEnemyDescriptionText_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.stealerEnemyDescriptionText_);
			this.obstaclesEnemiesPanel_.AddChildLast(this.switcherEnemyDescriptionText_);
			// 
			// pickupsText_
			// 
			this.pickupsText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Pickups heading, the first child of the pickups panel.
			this.pickupsText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.pickupsText_.LineBreak = LineBreak.Character;
			// 
			// ImageBox_6
			// 
			this.ImageBox_6.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_credits.png");
			// Stretch scales each pickup image to fill its box exactly, 32x32 in the horizontal
			// layout, whatever the image's own pixel size.
			this.ImageBox_6.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_7
			// 
			this.ImageBox_7.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_bomb.png");
			this.ImageBox_7.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_8
			// 
			this.ImageBox_8.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_teleport.png");
			this.ImageBox_8.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_9
			// 
			this.ImageBox_9.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_invince.png");
			this.ImageBox_9.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_10
			// 
			this.ImageBox_10.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_speedup.png");
			this.ImageBox_10.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_11
			// 
			this.ImageBox_11.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_stealer.png");
			this.ImageBox_11.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_12
			// 
			this.ImageBox_12.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_redpass.png");
			this.ImageBox_12.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_13
			// 
			this.ImageBox_13.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_bluepass.png");
			this.ImageBox_13.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_14
			// 
			this.ImageBox_14.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_greenpass.png");
			this.ImageBox_14.ImageScaleType = ImageScaleType.Stretch;
			// 
			// ImageBox_15
			// 
			this.ImageBox_15.Image = new ImageAsset("/Application/assets/how_to_play/htp_pu_yellowpass.png");
			// Last of the ten icons; all ten use the same stretch scaling and differ only in their
			// asset file.
			this.ImageBox_15.ImageScaleType = ImageScaleType.Stretch;
			// 
			// creditsText_
			// 
			this.creditsText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// Pickup names start in a 15-point system font, the same size the constructor later
			// uses for the bundled font.
			this.creditsText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.creditsText_.LineBreak = LineBreak.Character;
			// 
			// bombText_
			// 
			this.bombText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.bombText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.bombText_.LineBreak = LineBreak.Character;
			// 
			// teleportText_
			// 
			this.teleportText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.teleportText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.teleportText_.LineBreak = LineBreak.Character;
			// 
			// invincibilityText_
			// 
			this.invincibilityText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.invincibilityText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.invincibilityText_.LineBreak = LineBreak.Character;
			// 
			// speedUpText_
			// 
			this.speedUpText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.speedUpText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.speedUpText_.LineBreak = LineBreak.Character;
			// 
			// stealerText_
			// 
			this.stealerText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.stealerText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.stealerText_.LineBreak = LineBreak.Character;
			// 
			// redBarrierPassText_
			// 
			this.redBarrierPassText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.redBarrierPassText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.redBarrierPassText_.LineBreak = LineBreak.Character;
			// 
			// blueBarrierPassText_
			// 
			this.blueBarrierPassText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.blueBarrierPassText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.blueBarrierPassText_.LineBreak = LineBreak.Character;
			// 
			// greenBarrierPassText_
			// 
			this.greenBarrierPassText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.greenBarrierPassText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.greenBarrierPassText_.LineBreak = LineBreak.Character;
			// 
			// yellowBarrierPassText_
			// 
			this.yellowBarrierPassText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.yellowBarrierPassText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
			this.yellowBarrierPassText_.LineBreak = LineBreak.Character;
			// 
			// creditsDescriptionText_
			// 
			this.creditsDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// The credits, invincibility, speed-up and stealer descriptions wrap and trim on
			// words; the bomb, teleport and four pass descriptions break per character and set no
			// trimming.
			this.creditsDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.creditsDescriptionText_.TextTrimming = TextTrimming.Word;
			this.creditsDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// bombDescriptionText_
			// 
			this.bombDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.bombDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			// Per-character breaking with no trimming, like the teleport and pass descriptions.
			this.bombDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// teleportDescriptionText_
			// 
			this.teleportDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.teleportDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.teleportDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// invincibilityDescriptionText_
			// 
			this.invincibilityDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.invincibilityDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.invincibilityDescriptionText_.TextTrimming = TextTrimming.Word;
			this.invincibilityDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// speedUpDescriptionText_
			// 
			this.speedUpDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.speedUpDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.speedUpDescriptionText_.TextTrimming = TextTrimming.Word;
			this.speedUpDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// stealerDescriptionText_
			// 
			this.stealerDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.stealerDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.stealerDescriptionText_.TextTrimming = TextTrimming.Word;
			this.stealerDescriptionText_.LineBreak = LineBreak.Word;
			// 
			// redBarrierPassDescriptionText_
			// 
			this.redBarrierPassDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.redBarrierPassDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			// The four pass descriptions share identical settings and differ only in their text.
			this.redBarrierPassDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// blueBarrierPassDescriptionText_
			// 
			this.blueBarrierPassDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.blueBarrierPassDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.blueBarrierPassDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// greenBarrierPassDescriptionText_
			// 
			this.greenBarrierPassDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.greenBarrierPassDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.greenBarrierPassDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// yellowBarrierPassDescriptionText_
			// 
			this.yellowBarrierPassDescriptionText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.yellowBarrierPassDescriptionText_.Font = new UIFont(FontAlias.System, 15, FontStyle.Bold);
			this.yellowBarrierPassDescriptionText_.LineBreak = LineBreak.Character;
			// 
			// pickupsPanel_
			// 
			this.pickupsPanel_.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			// The pickups panel holds thirty-one children: the heading, ten icons, ten names and
			// ten descriptions. Rows exist only because SetWidgetLayout gives matching y values,
			// not through any per-row container.
			this.pickupsPanel_.Clip = true;
			this.pickupsPanel_.AddChildLast(this.pickupsText_);
			// Icons are added first, names next and descriptions last, so a new pickup needs an
			// entry in each group plus its own row in both layout branches.
			this.pickupsPanel_.AddChildLast(this.ImageBox_6);
			this.pickupsPanel_.AddChildLast(this.ImageBox_7);
			this.pickupsPanel_.AddChildLast(this.ImageBox_8);
			this.pickupsPanel_.AddChildLast(this.ImageBox_9);
			this.pickupsPanel_.AddChildLast(this.ImageBox_10);
			this.pickupsPanel_.AddChildLast(this.ImageBox_11);
			this.pickupsPanel_.AddChildLast(this.ImageBox_12);
			this.pickupsPanel_.AddChildLast(this.ImageBox_13);
			this.pickupsPanel_.AddChildLast(this.ImageBox_14);
			this.pickupsPanel_.AddChildLast(this.ImageBox_15);
			// Name labels, in the same pickup order as the icons above.
			this.pickupsPanel_.AddChildLast(this.creditsText_);
			this.pickupsPanel_.AddChildLast(this.bombText_);
			this.pickupsPanel_.AddChildLast(this.teleportText_);
			this.pickupsPanel_.AddChildLast(this.invincibilityText_);
			this.pickupsPanel_.AddChildLast(this.speedUpText_);
			this.pickupsPanel_.AddChildLast(this.stealerText_);
			this.pickupsPanel_.AddChildLast(this.redBarrierPassText_);
			this.pickupsPanel_.AddChildLast(this.blueBarrierPassText_);
			this.pickupsPanel_.AddChildLast(this.greenBarrierPassText_);
			this.pickupsPanel_.AddChildLast(this.yellowBarrierPassText_);
			// Description labels, again in the same pickup order.
			this.pickupsPanel_.AddChildLast(this.creditsDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.bombDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.teleportDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.invincibilityDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.speedUpDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.stealerDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.redBarrierPassDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.blueBarrierPassDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.greenBarrierPassDescriptionText_);
			this.pickupsPanel_.AddChildLast(this.yellowBarrierPassDescriptionText_);
			// 
			// controlsModesButtonText_
			// 
			this.controlsModesButtonText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.controlsModesButtonText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.controlsModesButtonText_.TextTrimming = TextTrimming.Word;
			this.controlsModesButtonText_.LineBreak = LineBreak.Word;
			// Centred captions over the tab buttons; the constructor later replaces this font with
			// the bundled one at 23 points.
			this.controlsModesButtonText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// mapShopButtonText_
			// 
			this.mapShopButtonText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.mapShopButtonText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.mapShopButtonText_.TextTrimming = TextTrimming.Word;
			this.mapShopButtonText_.LineBreak = LineBreak.Word;
			this.mapShopButtonText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// obstaclesEnemiesButtonText_
			// 
			this.obstaclesEnemiesButtonText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.obstaclesEnemiesButtonText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.obstaclesEnemiesButtonText_.TextTrimming = TextTrimming.Word;
			this.obstaclesEnemiesButtonText_.LineBreak = LineBreak.Word;
			this.obstaclesEnemiesButtonText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// pickupsButtonText_
			// 
			this.pickupsButtonText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.pickupsButtonText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.pickupsButtonText_.TextTrimming = TextTrimming.Word;
			this.pickupsButtonText_.LineBreak = LineBreak.Word;
			this.pickupsButtonText_.HorizontalAlignment = HorizontalAlignment.Center;
			// 
			// backButton_
			// 
			this.backButton_.IconImage = null;
			this.backButton_.Style = ButtonStyle.Custom;
			// The back button has only normal and pressed images; its disabled image is null, and
			// the constructor and handler never disable it.
			this.backButton_.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/back_button/back_button_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/back_button/back_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// HowToPlayDialog
			// 
			base.BackgroundStyle = DialogBackgroundStyle.Custom;
			// A custom background with no image; the colour set below supplies the whole backdrop.
			base.CustomBackgroundImage = null;
			base.CustomBackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0);
			// Black at 0.8 alpha dims whatever lies behind the dialog while leaving it partly
			// visible.
			base.CustomBackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.8f);
			// Children are added in this order: the four tab buttons, then the backdrop and four
			// panels, then the tab captions, so the captions are added after the buttons they
			// cover.
			this.AddChildLast(this.button1_);
			this.AddChildLast(this.button2_);
			this.AddChildLast(this.button3_);
			this.AddChildLast(this.button4_);
			this.AddChildLast(this.bgImage_);
			this.AddChildLast(this.controlsModePanel_);
			this.AddChildLast(this.mapShopPanel_);
			this.AddChildLast(this.obstaclesEnemiesPanel_);
			this.AddChildLast(this.pickupsPanel_);
			// Added after the buttons they cover.
			this.AddChildLast(this.controlsModesButtonText_);
			this.AddChildLast(this.mapShopButtonText_);
			this.AddChildLast(this.obstaclesEnemiesButtonText_);
			this.AddChildLast(this.pickupsButtonText_);
			// The back button is added last of all the dialog's children.
			this.AddChildLast(this.backButton_);
			// These effects do not last: the constructor replaces both with fades after
			// InitializeWidget returns.
			this.ShowEffect = new BunjeeJumpEffect();
			this.HideEffect = new TiltDropEffect();
			
			// Layout runs after every widget is attached, so panel children are positioned
			// relative to panels that already hold them.
			this.SetWidgetLayout(orientation);
			
			// Text is filled last; calling UpdateLanguage again resets every label to the same
			// fixed strings.
			this.UpdateLanguage();
		}
		
		// This function is used to set the layout.
		// The parameter orientation specifies the orientation of the screen.
		// If the screen orientation of your application is fixed,
		// the call of this function is necessary only once.
		// If not, the call of this function is necessary when the screen
		// orientation changes.
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Both branches give every widget a position, size, Anchors.None and visibility. With
			// no anchors, nothing moves or resizes when the parent changes, so each new widget
			// needs lines in both branches.
			switch (orientation)
			{
			// Portrait layout of 544x960. Here the four tab buttons share one position (671,137)
			// and size, the four tab captions share (695,95), and every panel is set visible.
			case LayoutOrientation.Vertical:
				// The dialog itself is placed at the origin and sized to the full portrait screen.
				this.SetPosition(0.0f, 0.0f);
				this.SetSize(544.0f, 960.0f);
				this.Anchors = Anchors.None;
				this.button1_.SetPosition(671.0f, 137.0f);
				this.button1_.SetSize(214.0f, 56.0f);
				this.button1_.Anchors = Anchors.None;
				this.button1_.Visible = true;
				this.button2_.SetPosition(671.0f, 137.0f);
				this.button2_.SetSize(214.0f, 56.0f);
				this.button2_.Anchors = Anchors.None;
				this.button2_.Visible = true;
				this.button3_.SetPosition(671.0f, 137.0f);
				this.button3_.SetSize(214.0f, 56.0f);
				this.button3_.Anchors = Anchors.None;
				this.button3_.Visible = true;
				this.button4_.SetPosition(671.0f, 137.0f);
				this.button4_.SetSize(214.0f, 56.0f);
				this.button4_.Anchors = Anchors.None;
				this.button4_.Visible = true;
				this.bgImage_.SetPosition(270.0f, 76.0f);
				this.bgImage_.SetSize(200.0f, 200.0f);
				this.bgImage_.Anchors = Anchors.None;
				this.bgImage_.Visible = true;
				this.controlImage_.SetPosition(417.0f, 112.0f);
				this.controlImage_.SetSize(200.0f, 200.0f);
				this.controlImage_.Anchors = Anchors.None;
				this.controlImage_.Visible = true;
				this.controlsText_.SetPosition(81.0f, 99.0f);
				this.controlsText_.SetSize(214.0f, 36.0f);
				this.controlsText_.Anchors = Anchors.None;
				this.controlsText_.Visible = true;
				this.controlDescriptionText_.SetPosition(81.0f, 99.0f);
				this.controlDescriptionText_.SetSize(214.0f, 36.0f);
				this.controlDescriptionText_.Anchors = Anchors.None;
				this.controlDescriptionText_.Visible = true;
				this.missionText_.SetPosition(81.0f, 99.0f);
				this.missionText_.SetSize(214.0f, 36.0f);
				this.missionText_.Anchors = Anchors.None;
				this.missionText_.Visible = true;
				this.missionDescriptionText_.SetPosition(81.0f, 99.0f);
				this.missionDescriptionText_.SetSize(214.0f, 36.0f);
				this.missionDescriptionText_.Anchors = Anchors.None;
				this.missionDescriptionText_.Visible = true;
				this.survivalText_.SetPosition(81.0f, 99.0f);
				this.survivalText_.SetSize(214.0f, 36.0f);
				this.survivalText_.Anchors = Anchors.None;
				this.survivalText_.Visible = true;
				this.survivalDescriptionText_.SetPosition(81.0f, 99.0f);
				this.survivalDescriptionText_.SetSize(214.0f, 36.0f);
				this.survivalDescriptionText_.Anchors = Anchors.None;
				this.survivalDescriptionText_.Visible = true;
				// In this branch controlsModePanel_ is 100x100, and like the other panels it is
				// set visible.
				this.controlsModePanel_.SetPosition(89.0f, 29.0f);
				this.controlsModePanel_.SetSize(100.0f, 100.0f);
				this.controlsModePanel_.Anchors = Anchors.None;
				this.controlsModePanel_.Visible = true;
				this.mapImage_.SetPosition(436.0f, 88.0f);
				this.mapImage_.SetSize(200.0f, 200.0f);
				this.mapImage_.Anchors = Anchors.None;
				this.mapImage_.Visible = true;
				this.mapText_.SetPosition(146.0f, 99.0f);
				this.mapText_.SetSize(214.0f, 36.0f);
				this.mapText_.Anchors = Anchors.None;
				this.mapText_.Visible = true;
				this.mapDescriptionText_.SetPosition(127.0f, 126.0f);
				this.mapDescriptionText_.SetSize(214.0f, 36.0f);
				this.mapDescriptionText_.Anchors = Anchors.None;
				this.mapDescriptionText_.Visible = true;
				this.shopText_.SetPosition(29.0f, 27.0f);
				this.shopText_.SetSize(214.0f, 36.0f);
				this.shopText_.Anchors = Anchors.None;
				this.shopText_.Visible = true;
				this.shopDescriptionText_.SetPosition(11.0f, 54.0f);
				this.shopDescriptionText_.SetSize(214.0f, 36.0f);
				this.shopDescriptionText_.Anchors = Anchors.None;
				this.shopDescriptionText_.Visible = true;
				this.mapShopPanel_.SetPosition(128.0f, 72.0f);
				this.mapShopPanel_.SetSize(100.0f, 100.0f);
				this.mapShopPanel_.Anchors = Anchors.None;
				this.mapShopPanel_.Visible = true;
				this.ImageBox_2.SetPosition(319.0f, 16.0f);
				this.ImageBox_2.SetSize(200.0f, 200.0f);
				this.ImageBox_2.Anchors = Anchors.None;
				this.ImageBox_2.Visible = true;
				this.obstaclesText_.SetPosition(29.0f, 27.0f);
				this.obstaclesText_.SetSize(214.0f, 36.0f);
				this.obstaclesText_.Anchors = Anchors.None;
				this.obstaclesText_.Visible = true;
				this.obstaclesDescriptionText_.SetPosition(11.0f, 54.0f);
				this.obstaclesDescriptionText_.SetSize(214.0f, 36.0f);
				this.obstaclesDescriptionText_.Anchors = Anchors.None;
				this.obstaclesDescriptionText_.Visible = true;
				this.enemiesText_.SetPosition(29.0f, 27.0f);
				this.enemiesText_.SetSize(214.0f, 36.0f);
				this.enemiesText_.Anchors = Anchors.None;
				this.enemiesText_.Visible = true;
				this.normalEnemyImage_.SetPosition(141.0f, 322.0f);
				this.normalEnemyImage_.SetSize(200.0f, 200.0f);
				this.normalEnemyImage_.Anchors = Anchors.None;
				this.normalEnemyImage_.Visible = true;
				this.stealerEnemyImage_.SetPosition(24.0f, 250.0f);
				this.stealerEnemyImage_.SetSize(200.0f, 200.0f);
				this.stealerEnemyImage_.Anchors = Anchors.None;
				this.stealerEnemyImage_.Visible = true;
				this.switcherEnemyImage_.SetPosition(24.0f, 250.0f);
				this.switcherEnemyImage_.SetSize(200.0f, 200.0f);
				this.switcherEnemyImage_.Anchors = Anchors.None;
				this.switcherEnemyImage_.Visible = true;
				this.normalEnemyDescriptionText_.SetPosition(11.0f, 54.0f);
				this.normalEnemyDescriptionText_.SetSize(214.0f, 36.0f);
				this.normalEnemyDescriptionText_.Anchors = Anchors.None;
				this.normalEnemyDescriptionText_.Visible = true;
				this.stealerEnemyDescriptionText_.SetPosition(11.0f, 54.0f);
				this.stealerEnemyDescriptionText_.SetSize(214.0f, 36.0f);
				this.stealerEnemyDescriptionText_.Anchors = Anchors.None;
				this.stealerEnemyDescriptionText_.Visible = true;
				this.switcherEnemyDescriptionText_.SetPosition(11.0f, 54.0f);
				this.switcherEnemyDescriptionText_.SetSize(214.0f, 36.0f);
				this.switcherEnemyDescriptionText_.Anchors = Anchors.None;
				this.switcherEnemyDescriptionText_.Visible = true;
				// Third-tab panel, also visible in this branch.
				this.obstaclesEnemiesPanel_.SetPosition(98.0f, 29.0f);
				this.obstaclesEnemiesPanel_.SetSize(100.0f, 100.0f);
				this.obstaclesEnemiesPanel_.Anchors = Anchors.None;
				this.obstaclesEnemiesPanel_.Visible = true;
				this.pickupsText_.SetPosition(29.0f, 27.0f);
				this.pickupsText_.SetSize(214.0f, 36.0f);
				this.pickupsText_.Anchors = Anchors.None;
				this.pickupsText_.Visible = true;
				this.ImageBox_6.SetPosition(126.0f, 133.0f);
				this.ImageBox_6.SetSize(200.0f, 200.0f);
				this.ImageBox_6.Anchors = Anchors.None;
				this.ImageBox_6.Visible = true;
				this.ImageBox_7.SetPosition(119.0f, 155.0f);
				this.ImageBox_7.SetSize(200.0f, 200.0f);
				this.ImageBox_7.Anchors = Anchors.None;
				this.ImageBox_7.Visible = true;
				this.ImageBox_8.SetPosition(119.0f, 187.0f);
				this.ImageBox_8.SetSize(200.0f, 200.0f);
				this.ImageBox_8.Anchors = Anchors.None;
				this.ImageBox_8.Visible = true;
				this.ImageBox_9.SetPosition(119.0f, 219.0f);
				this.ImageBox_9.SetSize(200.0f, 200.0f);
				this.ImageBox_9.Anchors = Anchors.None;
				this.ImageBox_9.Visible = true;
				this.ImageBox_10.SetPosition(119.0f, 255.0f);
				this.ImageBox_10.SetSize(200.0f, 200.0f);
				this.ImageBox_10.Anchors = Anchors.None;
				this.ImageBox_10.Visible = true;
				this.ImageBox_11.SetPosition(119.0f, 284.0f);
				this.ImageBox_11.SetSize(200.0f, 200.0f);
				this.ImageBox_11.Anchors = Anchors.None;
				this.ImageBox_11.Visible = true;
				this.ImageBox_12.SetPosition(119.0f, 316.0f);
				this.ImageBox_12.SetSize(200.0f, 200.0f);
				this.ImageBox_12.Anchors = Anchors.None;
				this.ImageBox_12.Visible = true;
				this.ImageBox_13.SetPosition(119.0f, 348.0f);
				this.ImageBox_13.SetSize(200.0f, 200.0f);
				this.ImageBox_13.Anchors = Anchors.None;
				this.ImageBox_13.Visible = true;
				this.ImageBox_14.SetPosition(119.0f, 380.0f);
				this.ImageBox_14.SetSize(200.0f, 200.0f);
				this.ImageBox_14.Anchors = Anchors.None;
				this.ImageBox_14.Visible = true;
				this.ImageBox_15.SetPosition(119.0f, 412.0f);
				this.ImageBox_15.SetSize(200.0f, 200.0f);
				this.ImageBox_15.Anchors = Anchors.None;
				this.ImageBox_15.Visible = true;
				this.creditsText_.SetPosition(11.0f, 54.0f);
				this.creditsText_.SetSize(214.0f, 36.0f);
				this.creditsText_.Anchors = Anchors.None;
				this.creditsText_.Visible = true;
				this.bombText_.SetPosition(11.0f, 54.0f);
				this.bombText_.SetSize(214.0f, 36.0f);
				this.bombText_.Anchors = Anchors.None;
				this.bombText_.Visible = true;
				this.teleportText_.SetPosition(11.0f, 54.0f);
				this.teleportText_.SetSize(214.0f, 36.0f);
				this.teleportText_.Anchors = Anchors.None;
				this.teleportText_.Visible = true;
				this.invincibilityText_.SetPosition(11.0f, 54.0f);
				this.invincibilityText_.SetSize(214.0f, 36.0f);
				this.invincibilityText_.Anchors = Anchors.None;
				this.invincibilityText_.Visible = true;
				this.speedUpText_.SetPosition(11.0f, 54.0f);
				this.speedUpText_.SetSize(214.0f, 36.0f);
				this.speedUpText_.Anchors = Anchors.None;
				this.speedUpText_.Visible = true;
				this.stealerText_.SetPosition(11.0f, 54.0f);
				this.stealerText_.SetSize(214.0f, 36.0f);
				this.stealerText_.Anchors = Anchors.None;
				this.stealerText_.Visible = true;
				this.redBarrierPassText_.SetPosition(11.0f, 54.0f);
				this.redBarrierPassText_.SetSize(214.0f, 36.0f);
				this.redBarrierPassText_.Anchors = Anchors.None;
				this.redBarrierPassText_.Visible = true;
				this.blueBarrierPassText_.SetPosition(11.0f, 54.0f);
				this.blueBarrierPassText_.SetSize(214.0f, 36.0f);
				this.blueBarrierPassText_.Anchors = Anchors.None;
				this.blueBarrierPassText_.Visible = true;
				this.greenBarrierPassText_.SetPosition(11.0f, 54.0f);
				this.greenBarrierPassText_.SetSize(214.0f, 36.0f);
				this.greenBarrierPassText_.Anchors = Anchors.None;
				this.greenBarrierPassText_.Visible = true;
				this.yellowBarrierPassText_.SetPosition(11.0f, 54.0f);
				this.yellowBarrierPassText_.SetSize(214.0f, 36.0f);
				this.yellowBarrierPassText_.Anchors = Anchors.None;
				this.yellowBarrierPassText_.Visible = true;
				this.creditsDescriptionText_.SetPosition(11.0f, 54.0f);
				this.creditsDescriptionText_.SetSize(214.0f, 36.0f);
				this.creditsDescriptionText_.Anchors = Anchors.None;
				this.creditsDescriptionText_.Visible = true;
				this.bombDescriptionText_.SetPosition(11.0f, 54.0f);
				this.bombDescriptionText_.SetSize(214.0f, 36.0f);
				this.bombDescriptionText_.Anchors = Anchors.None;
				this.bombDescriptionText_.Visible = true;
				this.teleportDescriptionText_.SetPosition(11.0f, 54.0f);
				this.teleportDescriptionText_.SetSize(214.0f, 36.0f);
				this.teleportDescriptionText_.Anchors = Anchors.None;
				this.teleportDescriptionText_.Visible = true;
				this.invincibilityDescriptionText_.SetPosition(11.0f, 54.0f);
				this.invincibilityDescriptionText_.SetSize(214.0f, 36.0f);
				this.invincibilityDescriptionText_.Anchors = Anchors.None;
				this.invincibilityDescriptionText_.Visible = true;
				this.speedUpDescriptionText_.SetPosition(11.0f, 54.0f);
				this.speedUpDescriptionText_.SetSize(214.0f, 36.0f);
				this.speedUpDescriptionText_.Anchors = Anchors.None;
				this.speedUpDescriptionText_.Visible = true;
				this.stealerDescriptionText_.SetPosition(11.0f, 54.0f);
				this.stealerDescriptionText_.SetSize(214.0f, 36.0f);
				this.stealerDescriptionText_.Anchors = Anchors.None;
				this.stealerDescriptionText_.Visible = true;
				this.redBarrierPassDescriptionText_.SetPosition(11.0f, 54.0f);
				this.redBarrierPassDescriptionText_.SetSize(214.0f, 36.0f);
				this.redBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.redBarrierPassDescriptionText_.Visible = true;
				this.blueBarrierPassDescriptionText_.SetPosition(11.0f, 54.0f);
				this.blueBarrierPassDescriptionText_.SetSize(214.0f, 36.0f);
				this.blueBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.blueBarrierPassDescriptionText_.Visible = true;
				this.greenBarrierPassDescriptionText_.SetPosition(11.0f, 54.0f);
				this.greenBarrierPassDescriptionText_.SetSize(214.0f, 36.0f);
				this.greenBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.greenBarrierPassDescriptionText_.Visible = true;
				this.yellowBarrierPassDescriptionText_.SetPosition(11.0f, 54.0f);
				this.yellowBarrierPassDescriptionText_.SetSize(214.0f, 36.0f);
				this.yellowBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.yellowBarrierPassDescriptionText_.Visible = true;
				// Pickups panel placed at y -13 in the portrait layout.
				this.pickupsPanel_.SetPosition(79.0f, -13.0f);
				this.pickupsPanel_.SetSize(100.0f, 100.0f);
				this.pickupsPanel_.Anchors = Anchors.None;
				this.pickupsPanel_.Visible = true;
				this.controlsModesButtonText_.SetPosition(695.0f, 95.0f);
				this.controlsModesButtonText_.SetSize(214.0f, 36.0f);
				this.controlsModesButtonText_.Anchors = Anchors.None;
				this.controlsModesButtonText_.Visible = true;
				this.mapShopButtonText_.SetPosition(695.0f, 95.0f);
				this.mapShopButtonText_.SetSize(214.0f, 36.0f);
				this.mapShopButtonText_.Anchors = Anchors.None;
				this.mapShopButtonText_.Visible = true;
				this.obstaclesEnemiesButtonText_.SetPosition(695.0f, 95.0f);
				this.obstaclesEnemiesButtonText_.SetSize(214.0f, 36.0f);
				this.obstaclesEnemiesButtonText_.Anchors = Anchors.None;
				this.obstaclesEnemiesButtonText_.Visible = true;
				this.pickupsButtonText_.SetPosition(695.0f, 95.0f);
				this.pickupsButtonText_.SetSize(214.0f, 36.0f);
				this.pickupsButtonText_.Anchors = Anchors.None;
				this.pickupsButtonText_.Visible = true;
				// Back button position for the portrait layout; it keeps the 214x56 size of the
				// portrait tab buttons.
				this.backButton_.SetPosition(215.0f, 173.0f);
				this.backButton_.SetSize(214.0f, 56.0f);
				this.backButton_.Anchors = Anchors.None;
				this.backButton_.Visible = true;
				
				break;
				
			// Every orientation other than Vertical lands here, including the Horizontal passed by
			// InitializeWidget(), and builds the 960x544 landscape layout.
			default:
				this.SetPosition(0.0f, 0.0f);
				// Full-screen dialog; positions below are in the dialog's frame unless the widget
				// belongs to a panel.
				this.SetSize(960.0f, 544.0f);
				this.Anchors = Anchors.None;
				// Tab buttons stack at x 708, 300x72 each, at y 75, 165, 255 and 343: steps of 90,
				// then 88 for the last.
				this.button1_.SetPosition(708.0f, 75.0f);
				this.button1_.SetSize(300.0f, 72.0f);
				this.button1_.Anchors = Anchors.None;
				this.button1_.Visible = true;
				this.button2_.SetPosition(708.0f, 165.0f);
				this.button2_.SetSize(300.0f, 72.0f);
				this.button2_.Anchors = Anchors.None;
				this.button2_.Visible = true;
				this.button3_.SetPosition(708.0f, 255.0f);
				this.button3_.SetSize(300.0f, 72.0f);
				this.button3_.Anchors = Anchors.None;
				this.button3_.Visible = true;
				this.button4_.SetPosition(708.0f, 343.0f);
				this.button4_.SetSize(300.0f, 72.0f);
				this.button4_.Anchors = Anchors.None;
				this.button4_.Visible = true;
				// The backdrop spans x 85 to 720, the band in which the 605- and 608-wide panels
				// sit from x 90 and 94.
				this.bgImage_.SetPosition(85.0f, 56.0f);
				this.bgImage_.SetSize(635.0f, 521.0f);
				this.bgImage_.Anchors = Anchors.None;
				this.bgImage_.Visible = true;
				// Positions inside a panel are relative to it: controlImage_ at (259,17) inside
				// controlsModePanel_ at (90,65) lands at (349,82) on the dialog.
				this.controlImage_.SetPosition(259.0f, 17.0f);
				this.controlImage_.SetSize(329.0f, 146.0f);
				this.controlImage_.Anchors = Anchors.None;
				this.controlImage_.Visible = true;
				// The first tab stacks text on the left: controls heading y 6 to 42, its text 42
				// to 175, mission heading 175 to 211, mission text 209 to 260, survival heading
				// 260 to 296, survival text 296 to 358, all within the 364-high panel.
				this.controlsText_.SetPosition(9.0f, 6.0f);
				this.controlsText_.SetSize(235.0f, 36.0f);
				this.controlsText_.Anchors = Anchors.None;
				this.controlsText_.Visible = true;
				this.controlDescriptionText_.SetPosition(9.0f, 42.0f);
				this.controlDescriptionText_.SetSize(235.0f, 133.0f);
				this.controlDescriptionText_.Anchors = Anchors.None;
				this.controlDescriptionText_.Visible = true;
				this.missionText_.SetPosition(9.0f, 175.0f);
				this.missionText_.SetSize(383.0f, 36.0f);
				this.missionText_.Anchors = Anchors.None;
				this.missionText_.Visible = true;
				this.missionDescriptionText_.SetPosition(9.0f, 209.0f);
				this.missionDescriptionText_.SetSize(587.0f, 51.0f);
				this.missionDescriptionText_.Anchors = Anchors.None;
				this.missionDescriptionText_.Visible = true;
				this.survivalText_.SetPosition(9.0f, 260.0f);
				this.survivalText_.SetSize(383.0f, 36.0f);
				this.survivalText_.Anchors = Anchors.None;
				this.survivalText_.Visible = true;
				this.survivalDescriptionText_.SetPosition(9.0f, 296.0f);
				this.survivalDescriptionText_.SetSize(587.0f, 62.0f);
				this.survivalDescriptionText_.Anchors = Anchors.None;
				this.survivalDescriptionText_.Visible = true;
				// The panel box is 605x364, so children extending past x 605 or y 364 are clipped.
				this.controlsModePanel_.SetPosition(90.0f, 65.0f);
				this.controlsModePanel_.SetSize(605.0f, 364.0f);
				this.controlsModePanel_.Anchors = Anchors.None;
				// Only this panel stays visible, which agrees with button1_ starting disabled in
				// the constructor.
				this.controlsModePanel_.Visible = true;
				this.mapImage_.SetPosition(309.0f, 52.0f);
				this.mapImage_.SetSize(277.0f, 187.0f);
				this.mapImage_.Anchors = Anchors.None;
				this.mapImage_.Visible = true;
				// Map tab: heading y 10 to 52, map text 52 to 208, shop heading 212 to 254, shop
				// text 254 to 351. The picture sits at x 309 to 586, y 52 to 239, so the 575-wide
				// shop text starts below it.
				this.mapText_.SetPosition(11.0f, 10.0f);
				this.mapText_.SetSize(283.0f, 42.0f);
				this.mapText_.Anchors = Anchors.None;
				this.mapText_.Visible = true;
				this.mapDescriptionText_.SetPosition(11.0f, 52.0f);
				this.mapDescriptionText_.SetSize(283.0f, 156.0f);
				this.mapDescriptionText_.Anchors = Anchors.None;
				this.mapDescriptionText_.Visible = true;
				this.shopText_.SetPosition(11.0f, 212.0f);
				this.shopText_.SetSize(283.0f, 42.0f);
				this.shopText_.Anchors = Anchors.None;
				this.shopText_.Visible = true;
				this.shopDescriptionText_.SetPosition(11.0f, 254.0f);
				this.shopDescriptionText_.SetSize(575.0f, 97.0f);
				this.shopDescriptionText_.Anchors = Anchors.None;
				this.shopDescriptionText_.Visible = true;
				this.mapShopPanel_.SetPosition(94.0f, 62.0f);
				this.mapShopPanel_.SetSize(608.0f, 364.0f);
				this.mapShopPanel_.Anchors = Anchors.None;
				// Hidden until button2_ is chosen; the handler then hides all panels and shows
				// this one.
				this.mapShopPanel_.Visible = false;
				// Obstacles picture sits at the same spot the map picture uses on the second tab,
				// x 309 and y 52.
				this.ImageBox_2.SetPosition(309.0f, 52.0f);
				this.ImageBox_2.SetSize(278.0f, 128.0f);
				this.ImageBox_2.Anchors = Anchors.None;
				this.ImageBox_2.Visible = true;
				this.obstaclesText_.SetPosition(11.0f, -2.0f);
				this.obstaclesText_.SetSize(283.0f, 42.0f);
				this.obstaclesText_.Anchors = Anchors.None;
				this.obstaclesText_.Visible = true;
				// Obstacles text fills x 11 to 309, ending where the picture begins.
				this.obstaclesDescriptionText_.SetPosition(11.0f, 41.0f);
				this.obstaclesDescriptionText_.SetSize(298.0f, 145.0f);
				this.obstaclesDescriptionText_.Anchors = Anchors.None;
				this.obstaclesDescriptionText_.Visible = true;
				this.enemiesText_.SetPosition(11.0f, 187.0f);
				this.enemiesText_.SetSize(283.0f, 42.0f);
				this.enemiesText_.Anchors = Anchors.None;
				this.enemiesText_.Visible = true;
				// Three enemy columns at x 11, 212 and 412, each 184 wide; pictures span y 229 to
				// 307 and captions begin at 309, sharing each picture's x and width.
				this.normalEnemyImage_.SetPosition(11.0f, 229.0f);
				this.normalEnemyImage_.SetSize(184.0f, 78.0f);
				this.normalEnemyImage_.Anchors = Anchors.None;
				this.normalEnemyImage_.Visible = true;
				this.stealerEnemyImage_.SetPosition(212.0f, 229.0f);
				this.stealerEnemyImage_.SetSize(184.0f, 78.0f);
				this.stealerEnemyImage_.Anchors = Anchors.None;
				this.stealerEnemyImage_.Visible = true;
				this.switcherEnemyImage_.SetPosition(412.0f, 229.0f);
				this.switcherEnemyImage_.SetSize(184.0f, 78.0f);
				this.switcherEnemyImage_.Anchors = Anchors.None;
				this.switcherEnemyImage_.Visible = true;
				this.normalEnemyDescriptionText_.SetPosition(11.0f, 309.0f);
				this.normalEnemyDescriptionText_.SetSize(184.0f, 46.0f);
				this.normalEnemyDescriptionText_.Anchors = Anchors.None;
				this.normalEnemyDescriptionText_.Visible = true;
				this.stealerEnemyDescriptionText_.SetPosition(212.0f, 309.0f);
				this.stealerEnemyDescriptionText_.SetSize(184.0f, 46.0f);
				this.stealerEnemyDescriptionText_.Anchors = Anchors.None;
				this.stealerEnemyDescriptionText_.Visible = true;
				this.switcherEnemyDescriptionText_.SetPosition(412.0f, 309.0f);
				this.switcherEnemyDescriptionText_.SetSize(184.0f, 46.0f);
				this.switcherEnemyDescriptionText_.Anchors = Anchors.None;
				this.switcherEnemyDescriptionText_.Visible = true;
				this.obstaclesEnemiesPanel_.SetPosition(94.0f, 65.0f);
				this.obstaclesEnemiesPanel_.SetSize(608.0f, 364.0f);
				this.obstaclesEnemiesPanel_.Anchors = Anchors.None;
				// Hidden until button3_ is chosen.
				this.obstaclesEnemiesPanel_.Visible = false;
				// Pickups heading at the top of the fourth panel, above the first grid row at y
				// 40.
				this.pickupsText_.SetPosition(12.0f, -2.0f);
				this.pickupsText_.SetSize(283.0f, 42.0f);
				this.pickupsText_.Anchors = Anchors.None;
				this.pickupsText_.Visible = true;
				// Pickup rows step 32 down from y 40: icon k is at y 40 + 32*(k-1), so the tenth,
				// ImageBox_15, lands at 40 + 288 = 328.
				this.ImageBox_6.SetPosition(15.0f, 40.0f);
				this.ImageBox_6.SetSize(32.0f, 32.0f);
				this.ImageBox_6.Anchors = Anchors.None;
				this.ImageBox_6.Visible = true;
				this.ImageBox_7.SetPosition(15.0f, 72.0f);
				this.ImageBox_7.SetSize(32.0f, 32.0f);
				this.ImageBox_7.Anchors = Anchors.None;
				this.ImageBox_7.Visible = true;
				this.ImageBox_8.SetPosition(15.0f, 104.0f);
				this.ImageBox_8.SetSize(32.0f, 32.0f);
				this.ImageBox_8.Anchors = Anchors.None;
				this.ImageBox_8.Visible = true;
				this.ImageBox_9.SetPosition(15.0f, 136.0f);
				this.ImageBox_9.SetSize(32.0f, 32.0f);
				this.ImageBox_9.Anchors = Anchors.None;
				this.ImageBox_9.Visible = true;
				this.ImageBox_10.SetPosition(15.0f, 168.0f);
				this.ImageBox_10.SetSize(32.0f, 32.0f);
				this.ImageBox_10.Anchors = Anchors.None;
				this.ImageBox_10.Visible = true;
				this.ImageBox_11.SetPosition(15.0f, 200.0f);
				this.ImageBox_11.SetSize(32.0f, 32.0f);
				this.ImageBox_11.Anchors = Anchors.None;
				this.ImageBox_11.Visible = true;
				this.ImageBox_12.SetPosition(15.0f, 232.0f);
				this.ImageBox_12.SetSize(32.0f, 32.0f);
				this.ImageBox_12.Anchors = Anchors.None;
				this.ImageBox_12.Visible = true;
				this.ImageBox_13.SetPosition(15.0f, 264.0f);
				this.ImageBox_13.SetSize(32.0f, 32.0f);
				this.ImageBox_13.Anchors = Anchors.None;
				this.ImageBox_13.Visible = true;
				this.ImageBox_14.SetPosition(15.0f, 296.0f);
				this.ImageBox_14.SetSize(32.0f, 32.0f);
				this.ImageBox_14.Anchors = Anchors.None;
				this.ImageBox_14.Visible = true;
				this.ImageBox_15.SetPosition(15.0f, 328.0f);
				this.ImageBox_15.SetSize(32.0f, 32.0f);
				this.ImageBox_15.Anchors = Anchors.None;
				this.ImageBox_15.Visible = true;
				// Name labels span x 55 to 211, right of the 32-wide icons at x 15, on the same
				// 32-unit rows; from the red pass on they sit one unit higher than their icons
				// (231, 263, 295, 327).
				this.creditsText_.SetPosition(55.0f, 40.0f);
				this.creditsText_.SetSize(156.0f, 32.0f);
				this.creditsText_.Anchors = Anchors.None;
				this.creditsText_.Visible = true;
				this.bombText_.SetPosition(55.0f, 72.0f);
				this.bombText_.SetSize(156.0f, 32.0f);
				this.bombText_.Anchors = Anchors.None;
				this.bombText_.Visible = true;
				this.teleportText_.SetPosition(55.0f, 104.0f);
				this.teleportText_.SetSize(156.0f, 32.0f);
				this.teleportText_.Anchors = Anchors.None;
				this.teleportText_.Visible = true;
				this.invincibilityText_.SetPosition(55.0f, 136.0f);
				this.invincibilityText_.SetSize(156.0f, 32.0f);
				this.invincibilityText_.Anchors = Anchors.None;
				this.invincibilityText_.Visible = true;
				this.speedUpText_.SetPosition(55.0f, 168.0f);
				this.speedUpText_.SetSize(156.0f, 32.0f);
				this.speedUpText_.Anchors = Anchors.None;
				this.speedUpText_.Visible = true;
				this.stealerText_.SetPosition(55.0f, 200.0f);
				this.stealerText_.SetSize(156.0f, 32.0f);
				this.stealerText_.Anchors = Anchors.None;
				this.stealerText_.Visible = true;
				this.redBarrierPassText_.SetPosition(55.0f, 231.0f);
				this.redBarrierPassText_.SetSize(156.0f, 32.0f);
				this.redBarrierPassText_.Anchors = Anchors.None;
				this.redBarrierPassText_.Visible = true;
				this.blueBarrierPassText_.SetPosition(55.0f, 263.0f);
				this.blueBarrierPassText_.SetSize(156.0f, 32.0f);
				this.blueBarrierPassText_.Anchors = Anchors.None;
				this.blueBarrierPassText_.Visible = true;
				this.greenBarrierPassText_.SetPosition(55.0f, 295.0f);
				this.greenBarrierPassText_.SetSize(156.0f, 32.0f);
				this.greenBarrierPassText_.Anchors = Anchors.None;
				this.greenBarrierPassText_.Visible = true;
				this.yellowBarrierPassText_.SetPosition(55.0f, 327.0f);
				this.yellowBarrierPassText_.SetSize(156.0f, 32.0f);
				this.yellowBarrierPassText_.Anchors = Anchors.None;
				this.yellowBarrierPassText_.Visible = true;
				// Descriptions span x 211 to 606, starting where the names end and staying inside
				// the 608-wide panel; invincibility starts one unit further left, at 210.
				this.creditsDescriptionText_.SetPosition(211.0f, 40.0f);
				this.creditsDescriptionText_.SetSize(395.0f, 32.0f);
				this.creditsDescriptionText_.Anchors = Anchors.None;
				this.creditsDescriptionText_.Visible = true;
				this.bombDescriptionText_.SetPosition(211.0f, 72.0f);
				this.bombDescriptionText_.SetSize(395.0f, 32.0f);
				this.bombDescriptionText_.Anchors = Anchors.None;
				this.bombDescriptionText_.Visible = true;
				this.teleportDescriptionText_.SetPosition(211.0f, 104.0f);
				this.teleportDescriptionText_.SetSize(395.0f, 32.0f);
				this.teleportDescriptionText_.Anchors = Anchors.None;
				this.teleportDescriptionText_.Visible = true;
				this.invincibilityDescriptionText_.SetPosition(210.0f, 136.0f);
				this.invincibilityDescriptionText_.SetSize(395.0f, 32.0f);
				this.invincibilityDescriptionText_.Anchors = Anchors.None;
				this.invincibilityDescriptionText_.Visible = true;
				this.speedUpDescriptionText_.SetPosition(211.0f, 168.0f);
				this.speedUpDescriptionText_.SetSize(395.0f, 32.0f);
				this.speedUpDescriptionText_.Anchors = Anchors.None;
				this.speedUpDescriptionText_.Visible = true;
				this.stealerDescriptionText_.SetPosition(211.0f, 200.0f);
				this.stealerDescriptionText_.SetSize(395.0f, 32.0f);
				this.stealerDescriptionText_.Anchors = Anchors.None;
				this.stealerDescriptionText_.Visible = true;
				// The red pass description is at y 232, one unit below its name label at 231.
				this.redBarrierPassDescriptionText_.SetPosition(211.0f, 232.0f);
				this.redBarrierPassDescriptionText_.SetSize(395.0f, 32.0f);
				this.redBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.redBarrierPassDescriptionText_.Visible = true;
				this.blueBarrierPassDescriptionText_.SetPosition(211.0f, 263.0f);
				this.blueBarrierPassDescriptionText_.SetSize(395.0f, 32.0f);
				this.blueBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.blueBarrierPassDescriptionText_.Visible = true;
				this.greenBarrierPassDescriptionText_.SetPosition(211.0f, 295.0f);
				this.greenBarrierPassDescriptionText_.SetSize(395.0f, 32.0f);
				this.greenBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.greenBarrierPassDescriptionText_.Visible = true;
				this.yellowBarrierPassDescriptionText_.SetPosition(211.0f, 327.0f);
				this.yellowBarrierPassDescriptionText_.SetSize(395.0f, 32.0f);
				this.yellowBarrierPassDescriptionText_.Anchors = Anchors.None;
				this.yellowBarrierPassDescriptionText_.Visible = true;
				// Pickups panel box is 608x364; its tenth row ends at 328 + 32 = 360, inside the
				// panel.
				this.pickupsPanel_.SetPosition(94.0f, 63.0f);
				this.pickupsPanel_.SetSize(608.0f, 364.0f);
				this.pickupsPanel_.Anchors = Anchors.None;
				// Hidden until button4_ is chosen.
				this.pickupsPanel_.Visible = false;
				// Captions at x 714, 190x70, at y 78, 168, 257 and 346, each a few units inside
				// its tab button so the title appears on the button; with touch response off, the
				// button gets the touch.
				this.controlsModesButtonText_.SetPosition(714.0f, 78.0f);
				this.controlsModesButtonText_.SetSize(190.0f, 70.0f);
				this.controlsModesButtonText_.Anchors = Anchors.None;
				this.controlsModesButtonText_.Visible = true;
				this.mapShopButtonText_.SetPosition(714.0f, 168.0f);
				this.mapShopButtonText_.SetSize(190.0f, 70.0f);
				this.mapShopButtonText_.Anchors = Anchors.None;
				this.mapShopButtonText_.Visible = true;
				this.obstaclesEnemiesButtonText_.SetPosition(714.0f, 257.0f);
				this.obstaclesEnemiesButtonText_.SetSize(190.0f, 70.0f);
				this.obstaclesEnemiesButtonText_.Anchors = Anchors.None;
				this.obstaclesEnemiesButtonText_.Visible = true;
				this.pickupsButtonText_.SetPosition(714.0f, 346.0f);
				this.pickupsButtonText_.SetSize(190.0f, 70.0f);
				this.pickupsButtonText_.Anchors = Anchors.None;
				this.pickupsButtonText_.Visible = true;
				// The back button spans x -30 to 226 and y 480 to 544, so it ends on the dialog's
				// bottom edge and its first 30 units lie left of it.
				this.backButton_.SetPosition(-30.0f, 480.0f);
				this.backButton_.SetSize(256.0f, 64.0f);
				this.backButton_.Anchors = Anchors.None;
				this.backButton_.Visible = true;
				
				break;
			}
			
			// Setting of the layout
				
			this._currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Assigns fixed English strings to every label. It runs at the end of InitializeWidget,
		/// and a later call overwrites any text set elsewhere with these same strings.
		/// </summary>
		public void UpdateLanguage()
		{
			// Text settings
			controlsText_.Text = "Controls";
			// Long texts wrap inside boxes sized by SetWidgetLayout, such as the 235x133 controls
			// text, so a longer string may need a taller box in both layout branches.
			controlDescriptionText_.Text = "Touch either sides of the screen to switch lanes. You can also use the shoulder buttons to move left and right.";
			missionText_.Text = "Mission Mode";
			missionDescriptionText_.Text = "Travel from city to city and attempt to obtain the fastest times possible.";
			survivalText_.Text = "Survival Mode";
			survivalDescriptionText_.Text = "Get the furthest distance possible in a never ending endurance travel through space in only one try.";
			mapText_.Text = "Map Screen";
			// A single \n starts a new line and \n\n leaves a blank line between paragraphs; top
			// alignment keeps them reading from the top of the 283x156 box.
			mapDescriptionText_.Text = "Touch a sector to zoom in and out.\n\nSelect the shop button to go to the in-game store.\n\nSelect the skins buttons to change the look of your ship.";
			shopText_.Text = "Shop Screen";
			// Two lines in the 575x97 shop box, the widest text box on the second tab.
			shopDescriptionText_.Text = "Select an item you wish to purchase and then press buy to complete the purchase.\nSome upgrades bought in Mission mode will be applied to your Dart ship in Survival mode.";
			obstaclesText_.Text = "Obstacles";
			// Two titled paragraphs sharing one 298x145 box beside the obstacles picture.
			obstaclesDescriptionText_.Text = "Barriers:\nSmash trough these and you lose acceleration and speed.\n\nBroken Lanes:\nTry to avoid these as you will lose speed passing over them.";
			enemiesText_.Text = "Enemies";
			// Enemy captions each have a 184x46 box in the horizontal layout, centred below their
			// pictures.
			normalEnemyDescriptionText_.Text = "Stays on course and needs to be avoided.";
			stealerEnemyDescriptionText_.Text = "Fires a beam at your ship to steal credits.";
			switcherEnemyDescriptionText_.Text = "Occassionally changes lanes";
			pickupsText_.Text = "Pickups";
			// Pickup names share 156-wide boxes at 15 points.
			creditsText_.Text = "Credits";
			bombText_.Text = "Bomb";
			teleportText_.Text = "Teleport";
			invincibilityText_.Text = "Invincibility";
			speedUpText_.Text = "Speed Up";
			stealerText_.Text = "Stealer";
			redBarrierPassText_.Text = "Red Pass";
			blueBarrierPassText_.Text = "Blue Pass";
			greenBarrierPassText_.Text = "Green Pass";
			yellowBarrierPassText_.Text = "Yellow Pass";
			// Each pickup description has one 395x32 grid row in the horizontal layout.
			creditsDescriptionText_.Text = "Collect these to earn credits to spend on upgrades in the shop.";
			bombDescriptionText_.Text = "Destroy every obstacle in the vicinity.";
			teleportDescriptionText_.Text = "Teleport to unknown track area.";
			invincibilityDescriptionText_.Text = "Hit any obstacle with no penalty to speed.";
			speedUpDescriptionText_.Text = "Grants a ship speed increase for a certain period of time.";
			stealerDescriptionText_.Text = "Allows credits to be taken from nearby enemies.";
			// The four pass descriptions differ only in the colour word.
			redBarrierPassDescriptionText_.Text = "Grants immunity from all red barrier damages.";
			blueBarrierPassDescriptionText_.Text = "Grants immunity from all blue barrier damages.";
			greenBarrierPassDescriptionText_.Text = "Grants immunity from all green barrier damages.";
			yellowBarrierPassDescriptionText_.Text = "Grants immunity from all yellow barrier damages.";
			// Tab captions. The handler keys on the buttons beneath, not on this text, so
			// rewording these does not affect tab switching.
			controlsModesButtonText_.Text = "Controls & Modes";
			mapShopButtonText_.Text = "Map & Shop";
			obstaclesEnemiesButtonText_.Text = "Obstacles & Enemies";
			pickupsButtonText_.Text = "Pick Ups";
		}
		
		/// <summary>
		/// Branches on the orientation stored by SetWidgetLayout; both branches are empty, so it
		/// changes nothing.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			// Reads the value set on the last SetWidgetLayout call; InitializeWidget makes that
			// call, so the field holds Horizontal unless a later call changed it.
			switch (this._currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				
				break;
				
			default:
				
				break;
			}
		}

		/// <summary>
		/// Switches on the stored orientation like onShowing, with the same two empty branches.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			// Vertical takes the first case; every other orientation falls to default, matching
			// the split in SetWidgetLayout.
			switch (this._currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:

				break;
				
			default:

				break;
			}
		}
	}
}
