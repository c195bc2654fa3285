/*
 * Builds the credits scene: InitializeWidget creates labels, panels and a full-width custom
 * button, styles them, nests them under a background panel and a top bar, then lays them out for
 * an orientation and fills in their text. SetWidgetLayout gives each widget a position and size
 * for a landscape or portrait design resolution, then stores the orientation in
 * _currentLayoutOrientation, which OnShowing and OnShown read later. Just before the scene
 * appears, OnShowing hides the animated widgets, and once it is shown OnShown starts a slide-in or
 * fade-in effect on each of them. InitializeWidget subscribes those two handlers before it runs
 * layout and then text, so both already exist when the scene is first shown.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;
using Polenter.Serialization;

namespace galdanix
{
	public partial class CreditsScreen : Scene
	{
		/// <summary>
		/// Every widget field below is created and named in InitializeWidget(LayoutOrientation);
		/// all except bgPanel_ and topPanel_ become children of bgPanel_, and those two are
		/// attached directly to the scene's RootWidget.
		/// </summary>
		private Label creditsText_;
		private Label titleText_;
		private Panel bottomPanel_;
		private Label managingDirectorTitle_;
		private Label managingDirector_;
		private Label productionManagerTitle_;
		private Label productionManager_;
		private Label artistsTitle_;
		private Label artists_;
		private Label technicalDirectorTitle_;
		private Label technicalDirector_;
		private Label seniorProgrammerTitle_;
		private Label seniorProgrammer_;
		private Label leadProgrammerTitle_;
		private Label leadProgrammer_;
		/// <summary>
		/// screenButton_ gets no icon, text or background images, so it acts as an invisible touch
		/// area laid over the labels; the constructor in CreditsScreenLogic hooks its press and key
		/// events.
		/// </summary>
		private Button screenButton_;
		/// <summary>
		/// Parent of every label, bottomPanel_ and screenButton_, so the positions set for those
		/// are relative to this panel.
		/// </summary>
		private Panel bgPanel_;
		/// <summary>
		/// Solid bar kept outside bgPanel_ and added to RootWidget after it, so it is drawn over
		/// the top strip of bgPanel_ and its children.
		/// </summary>
		private Panel topPanel_;
		// It records what is current orientation.
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Parameterless overload used by the constructor; Horizontal has no case of its own in
		/// SetWidgetLayout, so it falls into the default landscape branch.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Steps run in a fixed order: create and name every widget, style each one, attach
		/// children to bgPanel_, attach bgPanel_ and topPanel_ to RootWidget, subscribe the Showing
		/// and Shown handlers, then lay out and set text. A second call would create a fresh set of
		/// widgets, add them to RootWidget beside the old ones and subscribe both handlers again.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Instantiation
			this.creditsText_ = new Label();
			this.creditsText_.Name = "creditsText_";
			this.titleText_ = new Label();
			this.titleText_.Name = "titleText_";
			this.bottomPanel_ = new Panel();
			this.bottomPanel_.Name = "bottomPanel_";
			this.managingDirectorTitle_ = new Label();
			this.managingDirectorTitle_.Name = "managingDirectorTitle_";
			this.managingDirector_ = new Label();
			this.managingDirector_.Name = "managingDirector_";
			this.productionManagerTitle_ = new Label();
			this.productionManagerTitle_.Name = "productionManagerTitle_";
			this.productionManager_ = new Label();
			this.productionManager_.Name = "productionManager_";
			this.artistsTitle_ = new Label();
			this.artistsTitle_.Name = "artistsTitle_";
			this.artists_ = new Label();
			this.artists_.Name = "artists_";
			this.technicalDirectorTitle_ = new Label();
			this.technicalDirectorTitle_.Name = "technicalDirectorTitle_";
			this.technicalDirector_ = new Label();
			this.technicalDirector_.Name = "technicalDirector_";
			this.seniorProgrammerTitle_ = new Label();
			this.seniorProgrammerTitle_.Name = "seniorProgrammerTitle_";
			this.seniorProgrammer_ = new Label();
			this.seniorProgrammer_.Name = "seniorProgrammer_";
			this.leadProgrammerTitle_ = new Label();
			this.leadProgrammerTitle_.Name = "leadProgrammerTitle_";
			this.leadProgrammer_ = new Label();
			this.leadProgrammer_.Name = "leadProgrammer_";
			this.screenButton_ = new Button();
			this.screenButton_.Name = "screenButton_";
			this.bgPanel_ = new Panel();
			this.bgPanel_.Name = "bgPanel_";
			this.topPanel_ = new Panel();
			this.topPanel_.Name = "topPanel_";
			// creditsText_
			this.creditsText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			// System font at size 28; the CreditsScreen constructor later replaces this font,
			// titleText_'s and those of all twelve role labels with fonts loaded from the
			// application's data folder, so the sizes set here apply only until then.
			this.creditsText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 28, FontStyle.Regular);
			// Character line breaking lets a line wrap between any two characters, not only at
			// spaces.
			this.creditsText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// Black shadow at alpha about 0.7, offset 2 units right and 2 down, drawn behind the
			// white text.
			this.creditsText_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 0.69803923f), HorizontalOffset = 2f, VerticalOffset = 2f };
			// titleText_
			this.titleText_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.titleText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.titleText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// Centred inside its 531-wide box; with x at 214 in landscape the box centre is 214 +
			// 265.5 = 479.5, the middle of the 960-wide design.
			this.titleText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.titleText_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 0.69803923f), HorizontalOffset = 2f, VerticalOffset = 2f };
			// bottomPanel_
			this.bottomPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 1f);
			// Clip keeps anything drawn by the panel inside its own rectangle.
			this.bottomPanel_.Clip = true;
			// managingDirectorTitle_
			this.managingDirectorTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.managingDirectorTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			// Word line breaking lets long titles wrap inside their box at spaces, and Word
			// trimming cuts text that still overflows at a word boundary.
			this.managingDirectorTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.managingDirectorTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.managingDirectorTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// Bottom alignment pushes the title to the lower edge of its box: in landscape the box
			// spans y 142 to 142 + 77 = 219, exactly where managingDirector_ starts.
			this.managingDirectorTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.managingDirectorTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// managingDirector_
			this.managingDirector_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			// Size 22 here, replaced by the constructor's 20-point font for every role label.
			this.managingDirector_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.managingDirector_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.managingDirector_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.managingDirector_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.managingDirector_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// productionManagerTitle_
			this.productionManagerTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.productionManagerTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.productionManagerTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.productionManagerTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.productionManagerTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.productionManagerTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.productionManagerTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// productionManager_
			this.productionManager_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.productionManager_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.productionManager_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.productionManager_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.productionManager_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.productionManager_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// artistsTitle_
			this.artistsTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.artistsTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.artistsTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.artistsTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.artistsTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.artistsTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.artistsTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// artists_
			this.artists_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.artists_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.artists_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.artists_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.artists_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// Top alignment makes the newline-separated artist names start at the top of the
			// 109-tall landscape box and run downward.
			this.artists_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.artists_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// technicalDirectorTitle_
			this.technicalDirectorTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.technicalDirectorTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.technicalDirectorTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.technicalDirectorTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.technicalDirectorTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// In landscape this title box ends at 323 + 77 = 400, seven units above
			// technicalDirector_ at 407.
			this.technicalDirectorTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.technicalDirectorTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// technicalDirector_
			this.technicalDirector_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.technicalDirector_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.technicalDirector_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.technicalDirector_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.technicalDirector_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// Top-aligned like artists_, so the name hugs the top of its box just under the title.
			this.technicalDirector_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.technicalDirector_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// seniorProgrammerTitle_
			this.seniorProgrammerTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.seniorProgrammerTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.seniorProgrammerTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.seniorProgrammerTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.seniorProgrammerTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// In landscape this box ends at 149 + 82 = 231, the y where seniorProgrammer_ begins.
			this.seniorProgrammerTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.seniorProgrammerTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// seniorProgrammer_
			this.seniorProgrammer_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.seniorProgrammer_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.seniorProgrammer_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.seniorProgrammer_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.seniorProgrammer_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.seniorProgrammer_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// leadProgrammerTitle_
			this.leadProgrammerTitle_.TextColor = new UIColor(0.4509804f, 0.8039216f, 1f, 1f);
			this.leadProgrammerTitle_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.leadProgrammerTitle_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.leadProgrammerTitle_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.leadProgrammerTitle_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// In landscape this box ends at 294 + 79 = 373, the y where leadProgrammer_ begins.
			this.leadProgrammerTitle_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Bottom;
			this.leadProgrammerTitle_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// leadProgrammer_
			this.leadProgrammer_.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.leadProgrammer_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 22, FontStyle.Regular);
			this.leadProgrammer_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
			this.leadProgrammer_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.leadProgrammer_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.leadProgrammer_.TextShadow = new TextShadowSettings() { Color = new UIColor(0f, 0f, 0f, 1f), HorizontalOffset = 2f, VerticalOffset = 1f };
			// screenButton_
			this.screenButton_.IconImage = null;
			// Custom style with null background images and zero nine-patch margins, so the button
			// draws no visible frame and only serves as a hit area.
			this.screenButton_.Style = ButtonStyle.Custom;
			this.screenButton_.CustomImage = new CustomButtonImageSettings() { BackgroundNormalImage = null, BackgroundPressedImage = null, BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0), };
			// bgPanel_
			this.bgPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 0.29803923f);
			this.bgPanel_.Clip = true;
			// Children are appended in this order, which is also their stacking order from back to
			// front.
			this.bgPanel_.AddChildLast(this.creditsText_);
			this.bgPanel_.AddChildLast(this.titleText_);
			this.bgPanel_.AddChildLast(this.bottomPanel_);
			this.bgPanel_.AddChildLast(this.managingDirectorTitle_);
			this.bgPanel_.AddChildLast(this.managingDirector_);
			this.bgPanel_.AddChildLast(this.productionManagerTitle_);
			this.bgPanel_.AddChildLast(this.productionManager_);
			this.bgPanel_.AddChildLast(this.artistsTitle_);
			this.bgPanel_.AddChildLast(this.artists_);
			this.bgPanel_.AddChildLast(this.technicalDirectorTitle_);
			this.bgPanel_.AddChildLast(this.technicalDirector_);
			this.bgPanel_.AddChildLast(this.seniorProgrammerTitle_);
			this.bgPanel_.AddChildLast(this.seniorProgrammer_);
			this.bgPanel_.AddChildLast(this.leadProgrammerTitle_);
			this.bgPanel_.AddChildLast(this.leadProgrammer_);
			// Added last, so screenButton_ lies above every label and bottomPanel_ and receives
			// touches over them.
			this.bgPanel_.AddChildLast(this.screenButton_);
			// topPanel_
			this.topPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 1f);
			this.topPanel_.Clip = true;
			// CreditsScreen
			this.RootWidget.AddChildLast(this.bgPanel_);
			this.RootWidget.AddChildLast(this.topPanel_);
			// Both handlers branch on _currentLayoutOrientation, which SetWidgetLayout writes just
			// below, before the scene can be shown.
			this.Showing += OnShowing;
			this.Shown += OnShown;
			// Widget Layout
			this.SetWidgetLayout(orientation);
			this.UpdateLanguage();
		}
		
		/// <summary>
		/// Sets the design resolution and then each widget's position, size, anchors and
		/// visibility, and records the orientation last for OnShowing and OnShown. Only
		/// LayoutOrientation.Vertical has its own branch; every other value, Horizontal included,
		/// takes the default landscape branch.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			default:
				// DesignResolution at landscape
				this.DesignWidth = 960.0f;
				this.DesignHeight = 544.0f;
				// CreditsScreen
				// creditsText_
				this.creditsText_.SetPosition(25.0f, 52.0f);
				this.creditsText_.SetSize(293.0f, 51.0f);
				this.creditsText_.Anchors = Anchors.None;
				// Set visible here, but OnShowing turns it and fifteen other widgets back off just
				// before the scene appears.
				this.creditsText_.Visible = true;
				// titleText_
				this.titleText_.SetPosition(214.0f, 95.0f);
				this.titleText_.SetSize(531.0f, 47.0f);
				this.titleText_.Anchors = Anchors.None;
				this.titleText_.Visible = true;
				// bottomPanel_
				this.bottomPanel_.SetPosition(0.0f, 493.0f);
				this.bottomPanel_.SetSize(960.0f, 51.0f);
				this.bottomPanel_.Anchors = Anchors.None;
				this.bottomPanel_.Visible = true;
				// managingDirectorTitle_
				this.managingDirectorTitle_.SetPosition(30.0f, 142.0f);
				this.managingDirectorTitle_.SetSize(288.0f, 77.0f);
				this.managingDirectorTitle_.Anchors = Anchors.None;
				this.managingDirectorTitle_.Visible = true;
				// managingDirector_
				this.managingDirector_.SetPosition(30.0f, 219.0f);
				this.managingDirector_.SetSize(288.0f, 43.0f);
				this.managingDirector_.Anchors = Anchors.None;
				this.managingDirector_.Visible = true;
				// productionManagerTitle_
				this.productionManagerTitle_.SetPosition(30.0f, 285.0f);
				this.productionManagerTitle_.SetSize(288.0f, 68.0f);
				this.productionManagerTitle_.Anchors = Anchors.None;
				this.productionManagerTitle_.Visible = true;
				// productionManager_
				this.productionManager_.SetPosition(30.0f, 354.0f);
				this.productionManager_.SetSize(288.0f, 46.0f);
				this.productionManager_.Anchors = Anchors.None;
				this.productionManager_.Visible = true;
				// artistsTitle_
				this.artistsTitle_.SetPosition(373.0f, 162.0f);
				this.artistsTitle_.SetSize(214.0f, 36.0f);
				this.artistsTitle_.Anchors = Anchors.None;
				this.artistsTitle_.Visible = true;
				// artists_
				this.artists_.SetPosition(336.0f, 207.0f);
				this.artists_.SetSize(288.0f, 109.0f);
				this.artists_.Anchors = Anchors.None;
				this.artists_.Visible = true;
				// technicalDirectorTitle_
				this.technicalDirectorTitle_.SetPosition(336.0f, 323.0f);
				this.technicalDirectorTitle_.SetSize(288.0f, 77.0f);
				this.technicalDirectorTitle_.Anchors = Anchors.None;
				this.technicalDirectorTitle_.Visible = true;
				// technicalDirector_
				this.technicalDirector_.SetPosition(336.0f, 407.0f);
				this.technicalDirector_.SetSize(288.0f, 43.0f);
				this.technicalDirector_.Anchors = Anchors.None;
				this.technicalDirector_.Visible = true;
				// seniorProgrammerTitle_
				this.seniorProgrammerTitle_.SetPosition(637.0f, 149.0f);
				this.seniorProgrammerTitle_.SetSize(288.0f, 82.0f);
				this.seniorProgrammerTitle_.Anchors = Anchors.None;
				this.seniorProgrammerTitle_.Visible = true;
				// seniorProgrammer_
				this.seniorProgrammer_.SetPosition(637.0f, 231.0f);
				this.seniorProgrammer_.SetSize(288.0f, 43.0f);
				this.seniorProgrammer_.Anchors = Anchors.None;
				this.seniorProgrammer_.Visible = true;
				// leadProgrammerTitle_
				this.leadProgrammerTitle_.SetPosition(637.0f, 294.0f);
				this.leadProgrammerTitle_.SetSize(288.0f, 79.0f);
				this.leadProgrammerTitle_.Anchors = Anchors.None;
				this.leadProgrammerTitle_.Visible = true;
				// leadProgrammer_
				this.leadProgrammer_.SetPosition(637.0f, 373.0f);
				this.leadProgrammer_.SetSize(288.0f, 43.0f);
				this.leadProgrammer_.Anchors = Anchors.None;
				this.leadProgrammer_.Visible = true;
				// screenButton_
				this.screenButton_.SetPosition(0.0f, 30.0f);
				this.screenButton_.SetSize(960.0f, 484.0f);
				this.screenButton_.Anchors = Anchors.None;
				this.screenButton_.Visible = true;
				// bgPanel_
				this.bgPanel_.SetPosition(0.0f, 0.0f);
				// bgPanel_ fills the whole 960 by 544 design area, so its children's coordinates
				// match the scene's.
				this.bgPanel_.SetSize(960.0f, 544.0f);
				this.bgPanel_.Anchors = Anchors.None;
				this.bgPanel_.Visible = true;
				// topPanel_
				this.topPanel_.SetPosition(0.0f, 0.0f);
				// A 52-tall bar across the top of the landscape design.
				this.topPanel_.SetSize(960.0f, 52.0f);
				this.topPanel_.Anchors = Anchors.None;
				this.topPanel_.Visible = true;
				break;
			// Taken only for LayoutOrientation.Vertical; uses a 544 by 960 design space with its
			// own positions and sizes, independent of the landscape branch.
			case LayoutOrientation.Vertical:
				// DesignResolution at portrait
				this.DesignWidth = 544.0f;
				this.DesignHeight = 960.0f;
				// CreditsScreen
				// creditsText_
				this.creditsText_.SetPosition(40.0f, 80.0f);
				this.creditsText_.SetSize(214.0f, 36.0f);
				this.creditsText_.Anchors = Anchors.None;
				this.creditsText_.Visible = true;
				// titleText_
				this.titleText_.SetPosition(560.0f, 130.0f);
				this.titleText_.SetSize(214.0f, 36.0f);
				this.titleText_.Anchors = Anchors.None;
				this.titleText_.Visible = true;
				// bottomPanel_
				this.bottomPanel_.SetPosition(52.0f, 444.0f);
				this.bottomPanel_.SetSize(100.0f, 100.0f);
				this.bottomPanel_.Anchors = Anchors.None;
				this.bottomPanel_.Visible = true;
				// managingDirectorTitle_
				this.managingDirectorTitle_.SetPosition(200.0f, -36.0f);
				this.managingDirectorTitle_.SetSize(214.0f, 36.0f);
				this.managingDirectorTitle_.Anchors = Anchors.None;
				this.managingDirectorTitle_.Visible = true;
				// managingDirector_
				this.managingDirector_.SetPosition(46.0f, 164.0f);
				this.managingDirector_.SetSize(214.0f, 36.0f);
				this.managingDirector_.Anchors = Anchors.None;
				this.managingDirector_.Visible = true;
				// productionManagerTitle_
				this.productionManagerTitle_.SetPosition(200.0f, -36.0f);
				this.productionManagerTitle_.SetSize(214.0f, 36.0f);
				this.productionManagerTitle_.Anchors = Anchors.None;
				this.productionManagerTitle_.Visible = true;
				// productionManager_
				this.productionManager_.SetPosition(46.0f, 164.0f);
				this.productionManager_.SetSize(214.0f, 36.0f);
				this.productionManager_.Anchors = Anchors.None;
				this.productionManager_.Visible = true;
				// artistsTitle_
				this.artistsTitle_.SetPosition(200.0f, -36.0f);
				this.artistsTitle_.SetSize(214.0f, 36.0f);
				this.artistsTitle_.Anchors = Anchors.None;
				this.artistsTitle_.Visible = true;
				// artists_
				this.artists_.SetPosition(46.0f, 164.0f);
				this.artists_.SetSize(214.0f, 36.0f);
				this.artists_.Anchors = Anchors.None;
				this.artists_.Visible = true;
				// technicalDirectorTitle_
				this.technicalDirectorTitle_.SetPosition(200.0f, -36.0f);
				this.technicalDirectorTitle_.SetSize(214.0f, 36.0f);
				this.technicalDirectorTitle_.Anchors = Anchors.None;
				this.technicalDirectorTitle_.Visible = true;
				// technicalDirector_
				this.technicalDirector_.SetPosition(46.0f, 164.0f);
				this.technicalDirector_.SetSize(214.0f, 36.0f);
				this.technicalDirector_.Anchors = Anchors.None;
				this.technicalDirector_.Visible = true;
				// seniorProgrammerTitle_
				this.seniorProgrammerTitle_.SetPosition(200.0f, -36.0f);
				this.seniorProgrammerTitle_.SetSize(214.0f, 36.0f);
				this.seniorProgrammerTitle_.Anchors = Anchors.None;
				this.seniorProgrammerTitle_.Visible = true;
				// seniorProgrammer_
				this.seniorProgrammer_.SetPosition(46.0f, 164.0f);
				this.seniorProgrammer_.SetSize(214.0f, 36.0f);
				this.seniorProgrammer_.Anchors = Anchors.None;
				this.seniorProgrammer_.Visible = true;
				// leadProgrammerTitle_
				this.leadProgrammerTitle_.SetPosition(200.0f, -36.0f);
				this.leadProgrammerTitle_.SetSize(214.0f, 36.0f);
				this.leadProgrammerTitle_.Anchors = Anchors.None;
				this.leadProgrammerTitle_.Visible = true;
				// leadProgrammer_
				this.leadProgrammer_.SetPosition(46.0f, 164.0f);
				this.leadProgrammer_.SetSize(214.0f, 36.0f);
				this.leadProgrammer_.Anchors = Anchors.None;
				this.leadProgrammer_.Visible = true;
				// screenButton_
				this.screenButton_.SetPosition(-47.0f, 99.0f);
				this.screenButton_.SetSize(214.0f, 56.0f);
				this.screenButton_.Anchors = Anchors.None;
				this.screenButton_.Visible = true;
				// bgPanel_
				this.bgPanel_.SetPosition(0.0f, 0.0f);
				this.bgPanel_.SetSize(100.0f, 100.0f);
				this.bgPanel_.Anchors = Anchors.None;
				this.bgPanel_.Visible = true;
				// topPanel_
				this.topPanel_.SetPosition(52.0f, 444.0f);
				this.topPanel_.SetSize(100.0f, 100.0f);
				this.topPanel_.Anchors = Anchors.None;
				this.topPanel_.Visible = true;
				break;
			}
			// Store current orientation
			this._currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Assigns fixed English strings to every label; the button and panels get no text. It runs
		/// last in InitializeWidget, after layout, and is public so it can be called again to reset
		/// the text.
		/// </summary>
		public void UpdateLanguage()
		{
			this.creditsText_.Text = "Credits";
			this.titleText_.Text = "Fendemex";
			this.managingDirectorTitle_.Text = "Managing Director";
			this.managingDirector_.Text = "Sam Porter";
			this.productionManagerTitle_.Text = "Production Manager";
			this.productionManager_.Text = "Dana Reyes";
			this.artistsTitle_.Text = "Artists";
			// The newline characters split the value into three names, each on its own line inside
			// the top-aligned artists_ box.
			this.artists_.Text = "Chris Lane\nJordan Hale\nMorgan Webb";
			this.technicalDirectorTitle_.Text = "Technical Director / Audio";
			this.technicalDirector_.Text = "Taylor Brooks";
			this.seniorProgrammerTitle_.Text = "Senior Programmer";
			this.seniorProgrammer_.Text = "Jamie Ford";
			this.leadProgrammerTitle_.Text = "Lead Programmer";
			this.leadProgrammer_.Text = "Casey Moore";
		}
		
		/// <summary>
		/// Runs as the scene is about to appear and hides sixteen widgets, every one except
		/// bgPanel_ and screenButton_, so that OnShown's effects start from an unseen state. Both
		/// orientation branches hide the same widgets.
		/// </summary>
		private void OnShowing(object sender, EventArgs e)
		{
			switch(this._currentLayoutOrientation)
			{
			default:
				this.creditsText_.Visible = false;
				this.titleText_.Visible = false;
				this.bottomPanel_.Visible = false;
				this.managingDirectorTitle_.Visible = false;
				this.managingDirector_.Visible = false;
				this.productionManagerTitle_.Visible = false;
				this.productionManager_.Visible = false;
				this.artistsTitle_.Visible = false;
				this.artists_.Visible = false;
				this.technicalDirectorTitle_.Visible = false;
				this.technicalDirector_.Visible = false;
				this.seniorProgrammerTitle_.Visible = false;
				this.seniorProgrammer_.Visible = false;
				this.leadProgrammerTitle_.Visible = false;
				this.leadProgrammer_.Visible = false;
				this.topPanel_.Visible = false;
				break;
			// Identical to the default branch; kept as a separate case so portrait could diverge.
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				this.creditsText_.Visible = false;
				this.titleText_.Visible = false;
				this.bottomPanel_.Visible = false;
				this.managingDirectorTitle_.Visible = false;
				this.managingDirector_.Visible = false;
				this.productionManagerTitle_.Visible = false;
				this.productionManager_.Visible = false;
				this.artistsTitle_.Visible = false;
				this.artists_.Visible = false;
				this.technicalDirectorTitle_.Visible = false;
				this.technicalDirector_.Visible = false;
				this.seniorProgrammerTitle_.Visible = false;
				this.seniorProgrammer_.Visible = false;
				this.leadProgrammerTitle_.Visible = false;
				this.leadProgrammer_.Visible = false;
				this.topPanel_.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// Runs once the scene is shown and starts one effect on each widget that OnShowing hid,
		/// calling each effect's Start in turn. Names slide in: creditsText_ and the left column
		/// move down, titleText_ moves up, the middle column moves right and the right column moves
		/// left. Titles and both bars fade in. Both orientation branches start the same effects.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			switch(this._currentLayoutOrientation)
			{
			default:
				(new SlideInEffect() { Widget = this.creditsText_, MoveDirection = FourWayDirection.Down, }).Start();
				(new SlideInEffect() { Widget = this.titleText_, MoveDirection = FourWayDirection.Up, }).Start();
				(new FadeInEffect() { Widget = this.bottomPanel_ }).Start();
				(new FadeInEffect() { Widget = this.managingDirectorTitle_ }).Start();
				(new SlideInEffect() { Widget = this.managingDirector_, MoveDirection = FourWayDirection.Down, }).Start();
				(new FadeInEffect() { Widget = this.productionManagerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.productionManager_, MoveDirection = FourWayDirection.Down, }).Start();
				(new FadeInEffect() { Widget = this.artistsTitle_ }).Start();
				(new SlideInEffect() { Widget = this.artists_, MoveDirection = FourWayDirection.Right, }).Start();
				(new FadeInEffect() { Widget = this.technicalDirectorTitle_ }).Start();
				(new SlideInEffect() { Widget = this.technicalDirector_, MoveDirection = FourWayDirection.Right, }).Start();
				(new FadeInEffect() { Widget = this.seniorProgrammerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.seniorProgrammer_, MoveDirection = FourWayDirection.Left, }).Start();
				(new FadeInEffect() { Widget = this.leadProgrammerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.leadProgrammer_, MoveDirection = FourWayDirection.Left, }).Start();
				(new FadeInEffect() { Widget = this.topPanel_ }).Start();
				break;
			// Same effects as the default branch, applied to the portrait layout.
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				(new SlideInEffect() { Widget = this.creditsText_, MoveDirection = FourWayDirection.Down, }).Start();
				(new SlideInEffect() { Widget = this.titleText_, MoveDirection = FourWayDirection.Up, }).Start();
				(new FadeInEffect() { Widget = this.bottomPanel_ }).Start();
				(new FadeInEffect() { Widget = this.managingDirectorTitle_ }).Start();
				(new SlideInEffect() { Widget = this.managingDirector_, MoveDirection = FourWayDirection.Down, }).Start();
				(new FadeInEffect() { Widget = this.productionManagerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.productionManager_, MoveDirection = FourWayDirection.Down, }).Start();
				(new FadeInEffect() { Widget = this.artistsTitle_ }).Start();
				(new SlideInEffect() { Widget = this.artists_, MoveDirection = FourWayDirection.Right, }).Start();
				(new FadeInEffect() { Widget = this.technicalDirectorTitle_ }).Start();
				(new SlideInEffect() { Widget = this.technicalDirector_, MoveDirection = FourWayDirection.Right, }).Start();
				(new FadeInEffect() { Widget = this.seniorProgrammerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.seniorProgrammer_, MoveDirection = FourWayDirection.Left, }).Start();
				(new FadeInEffect() { Widget = this.leadProgrammerTitle_ }).Start();
				(new SlideInEffect() { Widget = this.leadProgrammer_, MoveDirection = FourWayDirection.Left, }).Start();
				(new FadeInEffect() { Widget = this.topPanel_ }).Start();
				break;
			}
		}
	}
}
