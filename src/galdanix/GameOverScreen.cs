/*
 * Builds and runs the results screen shown at the end of a run. The widgets are created and laid
 * out in code, the caller fills them with text, and they are animated in a piece at a time. The
 * constructor builds the widget tree through InitializeWidget and swaps in the bundled font. It
 * then picks the background and next-button art from the current game scene and hooks the scene's
 * Showing, Shown and Hidden events. On showing, most widgets are hidden and the background fades
 * in; the caller reveals the rest with slideInWidget, showGoldStar and showShopInfoText after
 * filling values through setWidgetText. Both button handlers read the current game scene before
 * clearing all scenes, textures and models and switching the game system's state, and cleanUp
 * disposes every widget on Hidden.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Imaging;
using aqua;

namespace galdanix
{
	/// <summary>
	/// Besides its widget fields, the scene keeps only the last layout orientation and the retry
	/// flag; game data comes from the UserData, CityData and GameSceneManager singletons.
	/// </summary>
	public class GameOverScreen : Scene
	{
		/// <summary>
		/// Full-screen dimming layer that sits on the root widget beneath mainPanel_; every other
		/// widget ends up a descendant of mainPanel_, with shopInfoText_ nested one level deeper
		/// inside shopInfoPanel_.
		/// </summary>
		Panel bgPanel_;
		ImageBox bgBoxImage_;
		Button nextButton_;
		Label levelCompleteText_;
		Label distanceTravelledText_;
		Label timeTakenText_;
		Label bonusCreditsText_;
		Label averageSpeedText_;
		/// <summary>
		/// Value labels hold the numbers beside the matching ...Text_ labels; callers set them by
		/// field name through setWidgetText but reveal them with the different group keys that
		/// slideInWidget accepts.
		/// </summary>
		Label distanceTravelledValue_;
		Label timeTakenValue_;
		Label averageSpeedValue_;
		Label bonusCreditsValue_;
		/// <summary>
		/// Set through setWidgetText("creditsIncrement_", ...) and revealed by
		/// slideInWidget("IncrementCredits"); the two methods use different key strings for the
		/// same widget.
		/// </summary>
		Label creditsIncrement_;
		Label creditsValue_;
		Label totalCreditsText_;
		Label tantalumGeneratedText_;
		Label tantalumGeneratedValue_;
		Label extraCreditsValue_;
		/// <summary>
		/// The constructor sets its pivot to the middle; the Showing handler hides it and only
		/// showGoldStar brings it back.
		/// </summary>
		ImageBox star1Image_;
		/// <summary>
		/// Child of shopInfoPanel_, so its position is relative to that panel and the panel's
		/// clipping applies; the Showing handler leaves it alone because its visibility follows the
		/// panel's.
		/// </summary>
		Label shopInfoText_;
		Panel shopInfoPanel_;
		Button retryButton_;
		Panel mainPanel_;

		/// <summary>
		/// Records the orientation most recently applied; SetWidgetLayout writes it as its last
		/// step.
		/// </summary>
		LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Starts true and hideRestartButton clears it; nothing shown here sets it back. It is
		/// checked only when slideInWidget("Buttons") runs, so it must be cleared before that call.
		/// </summary>
		bool retryButtonVisible_ = true;

		/// <summary>
		/// Used by the constructor, so the screen is always built with the horizontal layout, which
		/// SetWidgetLayout handles in its default 960x544 case.
		/// </summary>
		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Creates and styles every widget, assembles the tree, then lays it out and assigns
		/// default text. SetWidgetLayout dereferences every field, so all widgets must exist before
		/// it runs. UpdateLanguage comes last so each label has text before the constructor
		/// overrides fonts and the credit balance.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Each widget's Name equals its field name; the same strings act as the keys in
			// setWidgetText's switch.
			this.bgPanel_ = new Panel();
			this.bgPanel_.Name = "bgPanel_";
			this.bgBoxImage_ = new ImageBox();
			this.bgBoxImage_.Name = "bgBoxImage_";
			this.nextButton_ = new Button();
			this.nextButton_.Name = "nextButton_";
			this.levelCompleteText_ = new Label();
			this.levelCompleteText_.Name = "levelCompleteText_";
			this.distanceTravelledText_ = new Label();
			this.distanceTravelledText_.Name = "distanceTravelledText_";
			this.timeTakenText_ = new Label();
			this.timeTakenText_.Name = "timeTakenText_";
			this.bonusCreditsText_ = new Label();
			this.bonusCreditsText_.Name = "bonusCreditsText_";
			this.averageSpeedText_ = new Label();
			this.averageSpeedText_.Name = "averageSpeedText_";
			this.distanceTravelledValue_ = new Label();
			this.distanceTravelledValue_.Name = "distanceTravelledValue_";
			this.timeTakenValue_ = new Label();
			this.timeTakenValue_.Name = "timeTakenValue_";
			this.averageSpeedValue_ = new Label();
			this.averageSpeedValue_.Name = "averageSpeedValue_";
			this.bonusCreditsValue_ = new Label();
			this.bonusCreditsValue_.Name = "bonusCreditsValue_";
			this.creditsIncrement_ = new Label();
			this.creditsIncrement_.Name = "creditsIncrement_";
			this.creditsValue_ = new Label();
			this.creditsValue_.Name = "creditsValue_";
			this.totalCreditsText_ = new Label();
			this.totalCreditsText_.Name = "totalCreditsText_";
			this.tantalumGeneratedText_ = new Label();
			this.tantalumGeneratedText_.Name = "tantalumGeneratedText_";
			this.tantalumGeneratedValue_ = new Label();
			this.tantalumGeneratedValue_.Name = "tantalumGeneratedValue_";
			this.extraCreditsValue_ = new Label();
			this.extraCreditsValue_.Name = "extraCreditsValue_";
			this.star1Image_ = new ImageBox();
			this.star1Image_.Name = "star1Image_";
			this.shopInfoText_ = new Label();
			this.shopInfoText_.Name = "shopInfoText_";
			this.shopInfoPanel_ = new Panel();
			this.shopInfoPanel_.Name = "shopInfoPanel_";
			this.retryButton_ = new Button();
			this.retryButton_.Name = "retryButton_";
			this.mainPanel_ = new Panel();
			this.mainPanel_.Name = "mainPanel_";

			// bgPanel_
			this.bgPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 0.69803923f);
			// Semi-transparent black with alpha near 0.7, so anything drawn beneath shows through
			// dimmed; Clip limits drawing to the panel's bounds.
			this.bgPanel_.Clip = true;

			// bgBoxImage_
			this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg01_740x353.png");

			// nextButton_
			this.nextButton_.TextColor = new UIColor(0f, 0f, 0f, 1f);
			// The custom style draws the images below instead of the default frame, and the zero
			// nine-patch margin stretches each image whole to the button's size. The constructor
			// replaces this image pair with map art for file-based levels.
			this.nextButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.nextButton_.Style = ButtonStyle.Custom;
			this.nextButton_.CustomImage = new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};
			this.nextButton_.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 1f);

			// levelCompleteText_
			this.levelCompleteText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			// Every label font assigned in this method is replaced in the constructor with the
			// bundled font, so only the colours, wrapping and alignment set here take effect.
			this.levelCompleteText_.Font = new UIFont(FontAlias.System, 32, FontStyle.Regular);
			this.levelCompleteText_.TextTrimming = TextTrimming.Word;
			this.levelCompleteText_.LineBreak = LineBreak.Word;
			this.levelCompleteText_.HorizontalAlignment = HorizontalAlignment.Center;

			// distanceTravelledText_
			this.distanceTravelledText_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.distanceTravelledText_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.distanceTravelledText_.TextTrimming = TextTrimming.Word;
			this.distanceTravelledText_.LineBreak = LineBreak.Word;

			// timeTakenText_
			this.timeTakenText_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.timeTakenText_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.timeTakenText_.LineBreak = LineBreak.Character;

			// bonusCreditsText_
			this.bonusCreditsText_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.bonusCreditsText_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.bonusCreditsText_.LineBreak = LineBreak.Character;

			// averageSpeedText_
			this.averageSpeedText_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.averageSpeedText_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.averageSpeedText_.LineBreak = LineBreak.Character;

			// distanceTravelledValue_
			this.distanceTravelledValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.distanceTravelledValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.distanceTravelledValue_.TextTrimming = TextTrimming.Word;
			this.distanceTravelledValue_.LineBreak = LineBreak.Word;

			// timeTakenValue_
			this.timeTakenValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.timeTakenValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.timeTakenValue_.LineBreak = LineBreak.Character;

			// averageSpeedValue_
			this.averageSpeedValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.averageSpeedValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.averageSpeedValue_.LineBreak = LineBreak.Character;

			// bonusCreditsValue_
			this.bonusCreditsValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.bonusCreditsValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.bonusCreditsValue_.LineBreak = LineBreak.Character;

			// creditsIncrement_
			this.creditsIncrement_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.creditsIncrement_.Font = new UIFont(FontAlias.System, 18, FontStyle.Regular);
			this.creditsIncrement_.TextTrimming = TextTrimming.Word;
			this.creditsIncrement_.LineBreak = LineBreak.Word;
			this.creditsIncrement_.HorizontalAlignment = HorizontalAlignment.Center;

			// creditsValue_
			this.creditsValue_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.creditsValue_.Font = new UIFont(FontAlias.System, 18, FontStyle.Regular);
			this.creditsValue_.LineBreak = LineBreak.Character;
			this.creditsValue_.HorizontalAlignment = HorizontalAlignment.Center;

			// totalCreditsText_
			this.totalCreditsText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.totalCreditsText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.totalCreditsText_.LineBreak = LineBreak.Character;

			// tantalumGeneratedText_
			this.tantalumGeneratedText_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.tantalumGeneratedText_.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			this.tantalumGeneratedText_.TextTrimming = TextTrimming.Word;
			this.tantalumGeneratedText_.LineBreak = LineBreak.Word;
			this.tantalumGeneratedText_.HorizontalAlignment = HorizontalAlignment.Center;

			// tantalumGeneratedValue_
			this.tantalumGeneratedValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.tantalumGeneratedValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.tantalumGeneratedValue_.TextTrimming = TextTrimming.Word;
			this.tantalumGeneratedValue_.LineBreak = LineBreak.Word;
			this.tantalumGeneratedValue_.HorizontalAlignment = HorizontalAlignment.Center;

			// extraCreditsValue_
			this.extraCreditsValue_.TextColor = new UIColor(0.3137255f, 0.3137255f, 0.30588236f, 1f);
			this.extraCreditsValue_.Font = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			this.extraCreditsValue_.LineBreak = LineBreak.Character;

			// star1Image_
			this.star1Image_.Image = new ImageAsset("/Application/assets/menus/res_gold_star.png");

			// shopInfoText_
			this.shopInfoText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.shopInfoText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.shopInfoText_.TextTrimming = TextTrimming.Word;
			this.shopInfoText_.LineBreak = LineBreak.Word;
			this.shopInfoText_.HorizontalAlignment = HorizontalAlignment.Center;

			// shopInfoPanel_
			this.shopInfoPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 0.6f);
			// Clipping matters here: in the landscape layout its text starts beyond the panel's
			// right edge and stays invisible until showShopInfoText scrolls it across.
			this.shopInfoPanel_.Clip = true;
			this.shopInfoPanel_.AddChildLast(this.shopInfoText_);

			// retryButton_
			this.retryButton_.TextColor = new UIColor(0f, 0f, 0f, 1f);
			this.retryButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.retryButton_.Style = ButtonStyle.Custom;
			this.retryButton_.CustomImage = new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/retry_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/retry_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};

			// mainPanel_
			this.mainPanel_.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0f);
			// Fully transparent, so this panel only groups the results. Children are added in
			// drawing order: bgBoxImage_ first so the text and buttons draw over it, and
			// retryButton_ last.
			this.mainPanel_.Clip = true;
			this.mainPanel_.AddChildLast(this.bgBoxImage_);
			this.mainPanel_.AddChildLast(this.nextButton_);
			this.mainPanel_.AddChildLast(this.levelCompleteText_);
			this.mainPanel_.AddChildLast(this.distanceTravelledText_);
			this.mainPanel_.AddChildLast(this.timeTakenText_);
			this.mainPanel_.AddChildLast(this.bonusCreditsText_);
			this.mainPanel_.AddChildLast(this.averageSpeedText_);
			this.mainPanel_.AddChildLast(this.distanceTravelledValue_);
			this.mainPanel_.AddChildLast(this.timeTakenValue_);
			this.mainPanel_.AddChildLast(this.averageSpeedValue_);
			this.mainPanel_.AddChildLast(this.bonusCreditsValue_);
			this.mainPanel_.AddChildLast(this.creditsIncrement_);
			this.mainPanel_.AddChildLast(this.creditsValue_);
			this.mainPanel_.AddChildLast(this.totalCreditsText_);
			this.mainPanel_.AddChildLast(this.tantalumGeneratedText_);
			this.mainPanel_.AddChildLast(this.tantalumGeneratedValue_);
			this.mainPanel_.AddChildLast(this.extraCreditsValue_);
			this.mainPanel_.AddChildLast(this.star1Image_);
			this.mainPanel_.AddChildLast(this.shopInfoPanel_);
			this.mainPanel_.AddChildLast(this.retryButton_);

			// bgPanel_ is added before mainPanel_ so the dimming layer lies under the results.
			this.RootWidget.AddChildLast(this.bgPanel_);
			this.RootWidget.AddChildLast(this.mainPanel_);

			// The layout forces Visible on every widget except shopInfoPanel_ in the landscape
			// case; the Showing handler hides most of them again each time the scene appears.
			this.SetWidgetLayout(orientation);

			this.UpdateLanguage();
		}

		/// <summary>
		/// Sets the design resolution and places every widget for one orientation. Vertical has its
		/// own case, while Horizontal and any other value fall to the default 960x544 layout. Every
		/// widget gets Anchors.None except retryButton_ in the default case.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			// Portrait case with a 544x960 design size; unlike the default case it leaves
			// shopInfoPanel_ visible.
			case LayoutOrientation.Vertical:
				this.DesignWidth = 544;
				this.DesignHeight = 960;

				this.bgPanel_.SetPosition(416, 177);
				this.bgPanel_.SetSize(100, 100);
				this.bgPanel_.Anchors = Anchors.None;
				this.bgPanel_.Visible = true;

				this.bgBoxImage_.SetPosition(228, 10);
				this.bgBoxImage_.SetSize(200, 200);
				this.bgBoxImage_.Anchors = Anchors.None;
				this.bgBoxImage_.Visible = true;

				this.nextButton_.SetPosition(31, 333);
				this.nextButton_.SetSize(214, 56);
				this.nextButton_.Anchors = Anchors.None;
				this.nextButton_.Visible = true;

				this.levelCompleteText_.SetPosition(253, 121);
				this.levelCompleteText_.SetSize(214, 36);
				this.levelCompleteText_.Anchors = Anchors.None;
				this.levelCompleteText_.Visible = true;

				this.distanceTravelledText_.SetPosition(173, 152);
				this.distanceTravelledText_.SetSize(214, 36);
				this.distanceTravelledText_.Anchors = Anchors.None;
				this.distanceTravelledText_.Visible = true;

				this.timeTakenText_.SetPosition(191, 174);
				this.timeTakenText_.SetSize(214, 36);
				this.timeTakenText_.Anchors = Anchors.None;
				this.timeTakenText_.Visible = true;

				this.bonusCreditsText_.SetPosition(173, 152);
				this.bonusCreditsText_.SetSize(214, 36);
				this.bonusCreditsText_.Anchors = Anchors.None;
				this.bonusCreditsText_.Visible = true;

				this.averageSpeedText_.SetPosition(173, 152);
				this.averageSpeedText_.SetSize(214, 36);
				this.averageSpeedText_.Anchors = Anchors.None;
				this.averageSpeedText_.Visible = true;

				this.distanceTravelledValue_.SetPosition(173, 152);
				this.distanceTravelledValue_.SetSize(214, 36);
				this.distanceTravelledValue_.Anchors = Anchors.None;
				this.distanceTravelledValue_.Visible = true;

				this.timeTakenValue_.SetPosition(173, 152);
				this.timeTakenValue_.SetSize(214, 36);
				this.timeTakenValue_.Anchors = Anchors.None;
				this.timeTakenValue_.Visible = true;

				this.averageSpeedValue_.SetPosition(173, 152);
				this.averageSpeedValue_.SetSize(214, 36);
				this.averageSpeedValue_.Anchors = Anchors.None;
				this.averageSpeedValue_.Visible = true;

				this.bonusCreditsValue_.SetPosition(173, 152);
				this.bonusCreditsValue_.SetSize(214, 36);
				this.bonusCreditsValue_.Anchors = Anchors.None;
				this.bonusCreditsValue_.Visible = true;

				this.creditsIncrement_.SetPosition(173, 152);
				this.creditsIncrement_.SetSize(214, 36);
				this.creditsIncrement_.Anchors = Anchors.None;
				this.creditsIncrement_.Visible = true;

				this.creditsValue_.SetPosition(173, 152);
				this.creditsValue_.SetSize(214, 36);
				this.creditsValue_.Anchors = Anchors.None;
				this.creditsValue_.Visible = true;

				this.totalCreditsText_.SetPosition(47, 336);
				this.totalCreditsText_.SetSize(214, 36);
				this.totalCreditsText_.Anchors = Anchors.None;
				this.totalCreditsText_.Visible = true;

				this.tantalumGeneratedText_.SetPosition(191, 174);
				this.tantalumGeneratedText_.SetSize(214, 36);
				this.tantalumGeneratedText_.Anchors = Anchors.None;
				this.tantalumGeneratedText_.Visible = true;

				this.tantalumGeneratedValue_.SetPosition(173, 152);
				this.tantalumGeneratedValue_.SetSize(214, 36);
				this.tantalumGeneratedValue_.Anchors = Anchors.None;
				this.tantalumGeneratedValue_.Visible = true;

				this.extraCreditsValue_.SetPosition(173, 152);
				this.extraCreditsValue_.SetSize(214, 36);
				this.extraCreditsValue_.Anchors = Anchors.None;
				this.extraCreditsValue_.Visible = true;

				this.star1Image_.SetPosition(394, 316);
				this.star1Image_.SetSize(200, 200);
				this.star1Image_.Anchors = Anchors.None;
				this.star1Image_.Visible = true;

				this.shopInfoText_.SetPosition(566, 494);
				this.shopInfoText_.SetSize(214, 36);
				this.shopInfoText_.Anchors = Anchors.None;
				this.shopInfoText_.Visible = true;

				this.shopInfoPanel_.SetPosition(-18, 428);
				this.shopInfoPanel_.SetSize(100, 100);
				this.shopInfoPanel_.Anchors = Anchors.None;
				this.shopInfoPanel_.Visible = true;

				this.retryButton_.SetPosition(49, 355);
				this.retryButton_.SetSize(214, 56);
				this.retryButton_.Anchors = Anchors.None;
				this.retryButton_.Visible = true;

				this.mainPanel_.SetPosition(305, -116);
				this.mainPanel_.SetSize(100, 100);
				this.mainPanel_.Anchors = Anchors.None;
				this.mainPanel_.Visible = true;
				break;

			default:
				// Landscape layout, the one InitializeWidget always requests.
				this.DesignWidth = 960;
				this.DesignHeight = 544;

				this.bgPanel_.SetPosition(0, 0);
				this.bgPanel_.SetSize(960, 544);
				this.bgPanel_.Anchors = Anchors.None;
				this.bgPanel_.Visible = true;

				// 740x353 matches the size of the background image files, and x 110 centres the
				// image horizontally: (960 - 740) / 2 = 110.
				this.bgBoxImage_.SetPosition(110, 63);
				this.bgBoxImage_.SetSize(740, 353);
				this.bgBoxImage_.Anchors = Anchors.None;
				this.bgBoxImage_.Visible = true;

				this.nextButton_.SetPosition(636, 356);
				this.nextButton_.SetSize(264, 138);
				this.nextButton_.Anchors = Anchors.None;
				this.nextButton_.Visible = true;

				// The heading spans the image: 114 + 729 = 843, just inside the image's right edge
				// at 110 + 740 = 850.
				this.levelCompleteText_.SetPosition(114, 71);
				this.levelCompleteText_.SetSize(729, 86);
				this.levelCompleteText_.Anchors = Anchors.None;
				this.levelCompleteText_.Visible = true;

				// Stat rows from top to bottom are time taken at y 156, distance 192, average
				// speed 229 and credits 266. Labels start at x 121 and are 246 wide, ending at
				// 367. Values start at x 393 and are 113 wide, each one pixel lower than its label
				// except credits, which shares y 266.
				this.distanceTravelledText_.SetPosition(121, 192);
				this.distanceTravelledText_.SetSize(246, 36);
				this.distanceTravelledText_.Anchors = Anchors.None;
				this.distanceTravelledText_.Visible = true;

				this.timeTakenText_.SetPosition(121, 156);
				this.timeTakenText_.SetSize(246, 36);
				this.timeTakenText_.Anchors = Anchors.None;
				this.timeTakenText_.Visible = true;

				this.bonusCreditsText_.SetPosition(121, 266);
				this.bonusCreditsText_.SetSize(246, 36);
				this.bonusCreditsText_.Anchors = Anchors.None;
				this.bonusCreditsText_.Visible = true;

				this.averageSpeedText_.SetPosition(121, 229);
				this.averageSpeedText_.SetSize(246, 36);
				this.averageSpeedText_.Anchors = Anchors.None;
				this.averageSpeedText_.Visible = true;

				this.distanceTravelledValue_.SetPosition(393, 193);
				this.distanceTravelledValue_.SetSize(113, 36);
				this.distanceTravelledValue_.Anchors = Anchors.None;
				this.distanceTravelledValue_.Visible = true;

				this.timeTakenValue_.SetPosition(393, 157);
				this.timeTakenValue_.SetSize(113, 36);
				this.timeTakenValue_.Anchors = Anchors.None;
				this.timeTakenValue_.Visible = true;

				this.averageSpeedValue_.SetPosition(393, 230);
				this.averageSpeedValue_.SetSize(113, 36);
				this.averageSpeedValue_.Anchors = Anchors.None;
				this.averageSpeedValue_.Visible = true;

				this.bonusCreditsValue_.SetPosition(393, 266);
				this.bonusCreditsValue_.SetSize(113, 36);
				this.bonusCreditsValue_.Anchors = Anchors.None;
				this.bonusCreditsValue_.Visible = true;

				// Sits just right of creditsValue_, which ends at 393 + 160 = 553.
				this.creditsIncrement_.SetPosition(566, 326);
				this.creditsIncrement_.SetSize(100, 48);
				this.creditsIncrement_.Anchors = Anchors.None;
				this.creditsIncrement_.Visible = true;

				this.creditsValue_.SetPosition(393, 313);
				this.creditsValue_.SetSize(160, 74);
				this.creditsValue_.Anchors = Anchors.None;
				this.creditsValue_.Visible = true;

				// 121 + 272 = 393, so this label ends exactly where creditsValue_ begins.
				this.totalCreditsText_.SetPosition(121, 319);
				this.totalCreditsText_.SetSize(272, 61);
				this.totalCreditsText_.Anchors = Anchors.None;
				this.totalCreditsText_.Visible = true;

				// The tantalum heading, its value and extraCreditsValue_ form a second column to
				// the right, starting around x 545.
				this.tantalumGeneratedText_.SetPosition(545, 168);
				this.tantalumGeneratedText_.SetSize(269, 62);
				this.tantalumGeneratedText_.Anchors = Anchors.None;
				this.tantalumGeneratedText_.Visible = true;

				this.tantalumGeneratedValue_.SetPosition(577, 229);
				this.tantalumGeneratedValue_.SetSize(204, 36);
				this.tantalumGeneratedValue_.Anchors = Anchors.None;
				this.tantalumGeneratedValue_.Visible = true;

				this.extraCreditsValue_.SetPosition(548, 266);
				this.extraCreditsValue_.SetSize(118, 36);
				this.extraCreditsValue_.Anchors = Anchors.None;
				this.extraCreditsValue_.Visible = true;

				// Top-right corner: 783 + 128 = 911 keeps the star inside the 960-wide screen.
				this.star1Image_.SetPosition(783, 6);
				this.star1Image_.SetSize(128, 128);
				this.star1Image_.Anchors = Anchors.None;
				this.star1Image_.Visible = true;

				// Coordinates are relative to shopInfoPanel_, which is 960 wide, so x 960 starts
				// the text just past its right edge. The clipping panel shows nothing of it until
				// showShopInfoText moves it left.
				this.shopInfoText_.SetPosition(960, 0);
				this.shopInfoText_.SetSize(958, 36);
				this.shopInfoText_.Anchors = Anchors.None;
				this.shopInfoText_.Visible = true;

				// Bottom strip from y 494 to 530; it starts hidden and appears only through the
				// fade in showShopInfoText.
				this.shopInfoPanel_.SetPosition(0, 494);
				this.shopInfoPanel_.SetSize(960, 36);
				this.shopInfoPanel_.Anchors = Anchors.None;
				this.shopInfoPanel_.Visible = false;

				// 480 + 64 = 544 puts the button's lower edge on the bottom of the screen, and x
				// -30 pushes part of it past the left edge. It is the only widget with anchors
				// other than None.
				this.retryButton_.SetPosition(-30, 480);
				this.retryButton_.SetSize(256, 64);
				this.retryButton_.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
				this.retryButton_.Visible = true;

				this.mainPanel_.SetPosition(0, 0);
				this.mainPanel_.SetSize(960, 544);
				this.mainPanel_.Anchors = Anchors.None;
				this.mainPanel_.Visible = true;
				break;
			}

			// Stored after both cases so it always reflects the layout just applied, including
			// values that fell to the default case.
			this._currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Assigns the starting text of every label. Values start at "0" and are replaced through
		/// setWidgetText, the heading through setLevelCompleteText, and creditsValue_ directly by
		/// the constructor.
		/// </summary>
		public void UpdateLanguage()
		{
			this.levelCompleteText_.Text = "header_text";
			this.distanceTravelledText_.Text = "Distance Travelled";
			this.timeTakenText_.Text = "Time Taken";
			this.bonusCreditsText_.Text = "Credits";
			this.averageSpeedText_.Text = "Average Speed";
			this.distanceTravelledValue_.Text = "0";
			this.timeTakenValue_.Text = "0";
			this.averageSpeedValue_.Text = "0";
			this.bonusCreditsValue_.Text = "0";
			this.creditsIncrement_.Text = "0";
			this.creditsValue_.Text = "0";
			this.totalCreditsText_.Text = "Total Credits";
			this.tantalumGeneratedText_.Text = "Tantalum Generated";
			this.tantalumGeneratedValue_.Text = "0";
			this.extraCreditsValue_.Text = "0";
			this.shopInfoText_.Text = "Ship upgrades now purchasable from the shop.";
		}

		/// <summary>
		/// Background and next-button art are chosen here from GameSceneManager's current scene,
		/// not when the screen is shown, so that scene must already be current when the screen is
		/// constructed.
		/// </summary>
		public GameOverScreen()
		{
			this.InitializeWidget();

			// init fonts
			UIFont smallFont =  new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 21, FontStyle.Regular);
			// Two shared font objects built from the bundled font: 21 for the stat rows and the
			// tantalum and extra-credit labels, 25 for creditsIncrement_. The heading and the
			// running total get their own larger sizes, 42 and 31.
			UIFont normalFont =  new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 25, FontStyle.Regular);

			this.levelCompleteText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 42, FontStyle.Regular);
			this.distanceTravelledText_.Font = smallFont;
			this.timeTakenText_.Font = smallFont;
			this.bonusCreditsText_.Font = smallFont;
			this.averageSpeedText_.Font = smallFont;
			this.distanceTravelledValue_.Font = smallFont;
			this.timeTakenValue_.Font = smallFont;
			this.bonusCreditsValue_.Font = smallFont;
			this.averageSpeedValue_.Font = smallFont;
			this.creditsValue_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 31, FontStyle.Regular);
			this.creditsIncrement_.Font = normalFont;
			this.tantalumGeneratedText_.Font = smallFont;
			this.tantalumGeneratedValue_.Font = smallFont;

			// register button callbacks
			this.nextButton_.ButtonAction += this.handleNextButton;
			// Both handlers receive touch events from the buttons; the next button's handler is
			// the same whichever art it ends up with.
			this.retryButton_.ButtonAction += this.handleRestartButton;

			// Shows the stored credit balance and replaces the "0" set by UpdateLanguage; callers
			// can change it later with setWidgetText("creditsValue_", ...).
			this.creditsValue_.Text = UserData.Instance.Credits.ToString();
			this.totalCreditsText_.Font =  new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 24, FontStyle.Regular);
			// shopInfoText_ shares the same 24-point font object as totalCreditsText_.
			this.shopInfoText_.Font =   this.totalCreditsText_.Font;
			this.extraCreditsValue_.Font = smallFont;

			// Showing hides widgets before the scene appears, then Shown fades in the background;
			// both run each time the scene is shown.
			this.Showing += this.showing;
			this.Shown += this.show;

			// Looked up even when no scene is current, but used only in the file-based branch
			// below.
			string citySystem = CityData.Instance.getCitySystem(UserData.Instance.TargetCity);

			// With no current scene, the background stays city_bg01 from InitializeWidget and the
			// next button keeps its menu art.
			if(GameSceneManager.Instance.getCurrentScene() != null)
			{
				// Random-generated scenes get the survival background (id 6) and keep the
				// menu-style next button, matching handleNextButton, which sends them to
				// FrontEndLoadState.
				if(GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects)
				{
					this.setBackgroundImage(6);

				} else
				{ switch(citySystem)
					{
					// City system names map to background ids 1 to 5; any other name leaves the
					// city_bg01 image set in InitializeWidget.
					case "Sentellia":
						this.setBackgroundImage(1);
						break;
					case "NewTandari":
						this.setBackgroundImage(2);
						break;
					case "Heliopolis":
						this.setBackgroundImage(3);
						break;
					case "ImperialCity":
						this.setBackgroundImage(4);
						break;
					case "Setovia":
						this.setBackgroundImage(5);
						break;	
					}

					// Levels loaded from a file get map art on the next button, matching
					// handleNextButton, which sends them to LevelSelectionLoadState.
					this.nextButton_.CustomImage = new CustomButtonImageSettings() {
						BackgroundNormalImage = new ImageAsset("/Application/assets/menus/map_blue.png"),
						BackgroundPressedImage = new ImageAsset("/Application/assets/menus/map_red.png"),
						BackgroundDisabledImage = null,
						BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
					};
				} 
			}

			// A middle-centre pivot makes transforms on the star act about its centre rather than
			// a corner.
			this.star1Image_.PivotType = PivotType.MiddleCenter;

			// Once the scene is hidden, its widgets are disposed.
			this.Hidden += this.cleanUp;
		}

		/// <summary>
		/// Disposes all 23 widget fields, each child before the panel that holds it. After this
		/// runs, the setters and effect methods would act on disposed widgets, so a fresh instance
		/// is needed to show the screen again.
		/// </summary>
		public void cleanUp(System.Object sender, EventArgs e)
		{
			this.bgPanel_.Dispose();
			this.bgBoxImage_.Dispose();
			this.nextButton_.Dispose();
			this.levelCompleteText_.Dispose();
			this.distanceTravelledText_.Dispose();
			this.timeTakenText_.Dispose();
			this.bonusCreditsText_.Dispose();
			this.averageSpeedText_.Dispose();
			this.distanceTravelledValue_.Dispose();
			this.timeTakenValue_.Dispose();
			this.averageSpeedValue_.Dispose();
			this.bonusCreditsValue_.Dispose();
			this.creditsIncrement_.Dispose();
			this.creditsValue_.Dispose();
			this.totalCreditsText_.Dispose();
			this.tantalumGeneratedText_.Dispose();
			this.tantalumGeneratedValue_.Dispose();
			this.extraCreditsValue_.Dispose();
			this.star1Image_.Dispose();
			this.shopInfoText_.Dispose();
			this.shopInfoPanel_.Dispose();
			this.retryButton_.Dispose();
			this.mainPanel_.Dispose();
		}

		/// <summary>
		/// Only clears the flag, which takes effect if this runs before slideInWidget("Buttons").
		/// The retry button, hidden by the Showing handler, is then never slid back in.
		/// </summary>
		public void hideRestartButton()
		{
			this.retryButtonVisible_ = false;
		}

		/// <summary>
		/// Ids 1 to 5 select city backgrounds and 6 the survival background; any other id leaves
		/// the current image unchanged. Each call loads a new ImageAsset.
		/// </summary>
		public void setBackgroundImage(int id)
		{
			switch(id)
			{
			case 1:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg01_740x353.png");
				break;
			case 2:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg02_740x353.png");
				break;
			case 3:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg03_740x353.png");
				break;
			case 4:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg04_740x353.png");
				break;
			case 5:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/city_bg05_740x353.png");
				break;
			case 6:
				this.bgBoxImage_.Image = new ImageAsset("/Application/assets/city_bgs/survival_bg_740x353.png");
				break;
			}
		}

		/// <summary>
		/// Brings the star in moving right over 600 ms with the Overshoot interpolator; the star
		/// was hidden by the Showing handler.
		/// </summary>
		public void showGoldStar()
		{
			SlideInEffect slideEffect = new SlideInEffect();
			slideEffect.Widget = this.star1Image_;
			slideEffect.Time = 600.0f;
			slideEffect.Interpolator = SlideInEffectInterpolator.Overshoot;
			slideEffect.MoveDirection = FourWayDirection.Right;
			slideEffect.Start();

		}

		/// <summary>
		/// Replaces the heading text that UpdateLanguage set.
		/// </summary>
		public void setLevelCompleteText(string text)
		{
			this.levelCompleteText_.Text = text;
		}

		/// <summary>
		/// Changes the distance row's caption, not its number; the number goes through
		/// setWidgetText("distanceTravelledValue_", ...).
		/// </summary>
		public void setDistanceTravelledText(string text)
		{
			this.distanceTravelledText_.Text = text;
		}

		/// <summary>
		/// Accepts only the eight value-label field names listed. Any other name, including the
		/// names of the ...Text_ labels, does nothing.
		/// </summary>
		public void setWidgetText(string widgetName, string text)
		{
			switch(widgetName)
			{
			case "distanceTravelledValue_": 
				this.distanceTravelledValue_.Text = text;
				break;
			case "timeTakenValue_":
				this.timeTakenValue_.Text = text;
				break;
			case "averageSpeedValue_":
				this.averageSpeedValue_.Text = text;
				break;
			case "bonusCreditsValue_":
				this.bonusCreditsValue_.Text = text;
				break;
			case "creditsIncrement_":
				this.creditsIncrement_.Text = text;
				break;
			case "creditsValue_":
				this.creditsValue_.Text = text;
				break;
			case "tantalumGeneratedValue_":
				this.tantalumGeneratedValue_.Text = text;
				break;
			case "extraCreditsValue_":
				this.extraCreditsValue_.Text = text;
				break;
			}
		}

		/// <summary>
		/// Frees textures and models, then leaves the results. RandomGeneratedObjects is read from
		/// the current scene before clearAllScenes discards it. File-based levels go to
		/// LevelSelectionLoadState and random-generated runs go to FrontEndLoadState.
		/// </summary>
		public void handleNextButton(object sender, TouchEventArgs e)
		{
			TextureManager.Instance.clearAllTextures();
			ModelManager.Instance.clearAllModels();

			if(!GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects)
			{
				GameSceneManager.Instance.clearAllScenes();
				GameSystem.Instance.changeState<LevelSelectionLoadState>();

			} else
			{
				GameSceneManager.Instance.clearAllScenes();
				GameSystem.Instance.changeState<FrontEndLoadState>();
			}
		}

		/// <summary>
		/// Reloads the scene just played. A RESUME player message goes out first. A
		/// GameSceneMessage describing the same scene is then built and posted while that scene
		/// still exists. Only after that are scenes, textures and models cleared, the current state
		/// popped and GameLoadState entered; the two branches differ only in how the message is
		/// filled.
		/// </summary>
		public void handleRestartButton(object sender, TouchEventArgs e)
		{
			// post resume message before reloading
			PlayerMessage player_message = new PlayerMessage(PlayerMessage.MessageType.RESUME);
			// The resume message carries a player velocity of 10.
			player_message.PlayerVelocity = 10.0f;
			MessageSystem.Instance.postMessage<PlayerMessage>(player_message);

			GameSceneMessage newSceneMessage;

			if(GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects)
			{
				// The random-generated scene is rebuilt from fixed values, LaneSpace 6,
				// TrackPieceDistance 30 and ZLaneStart 0, none taken from the previous scene.
				newSceneMessage =  new GameSceneMessage();
				newSceneMessage.SceneName = "Survival_Scene";
				newSceneMessage.Type = GameSceneMessage.SceneType.RANDOM_GENERATED;
				newSceneMessage.SetAsCurrentScene = true;
				newSceneMessage.LaneSpace = 6.0f;
				newSceneMessage.TrackPieceDistance = 30.0f;	
				newSceneMessage.ZLaneStart = 0.0f;

				MessageSystem.Instance.postMessage<GameSceneMessage>(newSceneMessage);

				// A paused core timer is resumed before the reload, so both branches leave the
				// timer running.
				if(GameSystem.Instance.CoreTimer.isPaused())
					GameSystem.Instance.CoreTimer.resume();

				GameSceneManager.Instance.clearAllScenes();
				TextureManager.Instance.clearAllTextures();
				ModelManager.Instance.clearAllModels();

				// popState removes the current state before changeState enters GameLoadState.
				GameSystem.Instance.popState();
				GameSystem.Instance.changeState<GameLoadState>();

			} else
			{
				// For a file-based scene, its name, file path, SceneFrom and SceneTo are copied
				// into the message. They must be read here because clearAllScenes below discards
				// the scene they come from.
				GameScene previousScene =  GameSceneManager.Instance.getCurrentScene();

				newSceneMessage =  new GameSceneMessage();
				newSceneMessage.SceneName = GameSceneManager.Instance.getCurrentScene().SceneName;
				newSceneMessage.SceneFilePath = previousScene.SceneFilePath;
				newSceneMessage.Type = GameSceneMessage.SceneType.FROM_FILE;
				newSceneMessage.SetAsCurrentScene = true;

				newSceneMessage.SceneFrom = previousScene.SceneFrom;
				newSceneMessage.SceneTo = previousScene.SceneTo;

				MessageSystem.Instance.postMessage<GameSceneMessage>(newSceneMessage);

				if(GameSystem.Instance.CoreTimer.isPaused())
					GameSystem.Instance.CoreTimer.resume();

				GameSceneManager.Instance.clearAllScenes();
				TextureManager.Instance.clearAllTextures();
				ModelManager.Instance.clearAllModels();

				GameSystem.Instance.popState();
				GameSystem.Instance.changeState<GameLoadState>();
			}
			
		}

		/// <summary>
		/// Runs on Shown and fades the background image in linearly over 200 ms; every other hidden
		/// widget waits for slideInWidget, showGoldStar or showShopInfoText.
		/// </summary>
		void show(System.Object sender, EventArgs e)
		{
			FadeInEffect bgFade = new FadeInEffect();
			bgFade.Widget = this.bgBoxImage_;
			bgFade.Time = 200.0f;
			bgFade.Interpolator = FadeInEffectInterpolator.Linear;
			bgFade.Start();
		}

		/// <summary>
		/// Runs on Showing every time the scene appears. bgPanel_, mainPanel_, shopInfoPanel_ and
		/// shopInfoText_ are left untouched, so the dimming layer shows from the start.
		/// </summary>
		void showing(System.Object sender, EventArgs e)
		{
			// make all the text/button widgets invisible, this allows the background to be faded in
			// then slide in the widgets

			this.levelCompleteText_.Visible = false;
			this.distanceTravelledText_.Visible = false;
			this.timeTakenText_.Visible = false;
			this.bonusCreditsText_.Visible = false;
			this.averageSpeedText_.Visible = false;
			this.distanceTravelledValue_.Visible = false;
			this.timeTakenValue_.Visible = false;
			this.bonusCreditsValue_.Visible = false;
			this.averageSpeedValue_.Visible = false;
			this.creditsValue_.Visible = false;
			this.star1Image_.Visible = false;
			this.creditsIncrement_.Visible = false;
			// Hidden whatever the value of retryButtonVisible_; only slideInWidget("Buttons")
			// brings it back, and only while the flag is true.
			this.retryButton_.Visible = false;
			this.nextButton_.Visible = false;
			this.totalCreditsText_.Visible = false;
			// Hiding the background image here lets the fade in show start from an invisible
			// image.
			this.bgBoxImage_.Visible = false;
			this.tantalumGeneratedText_.Visible = false;
			this.tantalumGeneratedValue_.Visible = false;
			this.extraCreditsValue_.Visible = false;
		}

		/// <summary>
		/// Fades shopInfoPanel_ in over 600 ms with an ease-out curve, then scrolls its text left
		/// toward x -960 over 12000 ms, repeating. In the landscape layout the text starts at x
		/// 960, so each pass covers 1920 px, about 160 px per second. The text enters at the
		/// panel's right edge and leaves past its left.
		/// </summary>
		public void showShopInfoText()
		{
			FadeInEffect fadeInEffect = new FadeInEffect();
			fadeInEffect.Widget = this.shopInfoPanel_;
			fadeInEffect.Time = 600.0f;
			fadeInEffect.Interpolator = FadeInEffectInterpolator.EaseOutQuad;
			fadeInEffect.Start();

			MoveEffect moveEffect = new MoveEffect();
			moveEffect.Widget = this.shopInfoText_;
			moveEffect.Time = 12000;
			moveEffect.X = -960.0f;
			moveEffect.Interpolator = MoveEffectInterpolator.Linear;
			moveEffect.Repeating = true;
			moveEffect.Start();
		}

		/// <summary>
		/// Starts 400 ms slide-in effects for one named group of widgets. Keys are group names, not
		/// field names, and unknown keys do nothing. In the paired rows the caption and its value
		/// arrive from opposite directions, and the caller chooses the order and timing of the
		/// groups.
		/// </summary>
		public void slideInWidget(string widgetName)
		{
			switch(widgetName)
			{
			case "LevelCompleteText": 
		
				SlideInEffect levelComplete = new SlideInEffect();
				levelComplete.Widget = this.levelCompleteText_;
				levelComplete.MoveDirection = FourWayDirection.Down;
				levelComplete.Time = 400.0f;
				levelComplete.Start();
				break;

			case "DistanceTravelled":

				SlideInEffect distanceTravelled = new SlideInEffect();
				distanceTravelled.Widget = this.distanceTravelledText_;
				distanceTravelled.MoveDirection = FourWayDirection.Right;
				distanceTravelled.Time = 400.0f;
				distanceTravelled.Start();

				SlideInEffect distanceTravelledValue = new SlideInEffect();
				distanceTravelledValue.Widget = this.distanceTravelledValue_;
				distanceTravelledValue.MoveDirection = FourWayDirection.Left;
				distanceTravelledValue.Time = 400.0f;
				distanceTravelledValue.Start();
				break;

			case "TimeTaken":
				
				SlideInEffect timeTaken = new SlideInEffect();
				timeTaken.Widget = this.timeTakenText_;
				timeTaken.MoveDirection = FourWayDirection.Right;
				timeTaken.Time = 400.0f;
				timeTaken.Start();

				SlideInEffect timeTakenValue = new SlideInEffect();
				timeTakenValue.Widget = this.timeTakenValue_;
				timeTakenValue.MoveDirection = FourWayDirection.Left;
				timeTakenValue.Time = 400.0f;
				timeTakenValue.Start();
				break;

			case "AverageSpeed":

				SlideInEffect avgSpeed = new SlideInEffect();
				avgSpeed.Widget = this.averageSpeedText_;
				avgSpeed.MoveDirection = FourWayDirection.Right;
				avgSpeed.Time = 400.0f;
				avgSpeed.Start();
				
				SlideInEffect avgSpeedValue = new SlideInEffect();
				avgSpeedValue.Widget = this.averageSpeedValue_; 
				avgSpeedValue.MoveDirection = FourWayDirection.Left;
				avgSpeedValue.Time = 400.0f;
				avgSpeedValue.Start();
				break;

			case "Credits":
			
				SlideInEffect bonusCredits = new SlideInEffect();
				bonusCredits.Widget = this.bonusCreditsText_;
				bonusCredits.MoveDirection = FourWayDirection.Right;
				bonusCredits.Time = 400.0f;
				bonusCredits.Start();
				
				SlideInEffect bonusCreditsValue = new SlideInEffect();
				bonusCreditsValue.Widget = this.bonusCreditsValue_;
				bonusCreditsValue.MoveDirection = FourWayDirection.Left;
				bonusCreditsValue.Time = 400.0f;
				bonusCreditsValue.Start();
				break;

			// The total caption and the running credit value both move up together.
			case "TotalCredits":
				
				SlideInEffect credits = new SlideInEffect();
				credits.Widget =  this.totalCreditsText_;
				credits.MoveDirection = FourWayDirection.Up;
				credits.Time = 400.0f;
				credits.Start();
				
				SlideInEffect creditsValue = new SlideInEffect();
				creditsValue.Widget =  this.creditsValue_;
				creditsValue.MoveDirection = FourWayDirection.Up;
				creditsValue.Time = 400.0f;
				creditsValue.Start();
				break;

			// Reveals only the increment label; its text comes from
			// setWidgetText("creditsIncrement_", ...).
			case "IncrementCredits":

				SlideInEffect creditIncrement = new SlideInEffect();
				creditIncrement.Widget = this.creditsIncrement_;
				creditIncrement.MoveDirection = FourWayDirection.Left;
				creditIncrement.Time = 400.0f;
				creditIncrement.Start();
				break;

			case "TantalumGenerated":

				SlideInEffect tantalumGenerated = new SlideInEffect();
				tantalumGenerated.Widget = this.tantalumGeneratedText_;
				tantalumGenerated.MoveDirection = FourWayDirection.Down;
				tantalumGenerated.Time = 400.0f;
				tantalumGenerated.Start();
				
				SlideInEffect tantalumGeneratedValue = new SlideInEffect();
				tantalumGeneratedValue.Widget = this.tantalumGeneratedValue_;
				tantalumGeneratedValue.MoveDirection = FourWayDirection.Left;
				tantalumGeneratedValue.Time = 400.0f;
				tantalumGeneratedValue.Start();
				break;

			// Reveals only the extra-credits value, which has no caption widget of its own.
			case "ExtraCredits":
				
				SlideInEffect extraCreditsValue = new SlideInEffect();
				extraCreditsValue.Widget = this.extraCreditsValue_;
				extraCreditsValue.MoveDirection = FourWayDirection.Left;
				extraCreditsValue.Time = 400.0f;
				extraCreditsValue.Start();
				break;

			// The next button always slides in; the retry button slides in only while
			// retryButtonVisible_ is true, otherwise it stays hidden from the Showing handler.
			case "Buttons":

				SlideInEffect nextButton = new SlideInEffect();
				nextButton.Widget = this.nextButton_;
				nextButton.MoveDirection = FourWayDirection.Left;
				nextButton.Time = 400.0f;
				nextButton.Start();
				
				if(this.retryButtonVisible_)
				{
					SlideInEffect retryButton = new SlideInEffect();
					retryButton.Widget = this.retryButton_;
					retryButton.MoveDirection = FourWayDirection.Right;
					retryButton.Time = 400.0f;
					retryButton.Start();
				}

				break;
			}
		}
	}
}
