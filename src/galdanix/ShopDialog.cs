/*
 * Builds a dialog that shows a title label and a message label over a custom background image. The
 * constructor first runs InitializeWidget, which creates the labels, sets the background, lays
 * everything out and fills in default text. It then replaces both fonts with a bundled TTF and
 * swaps in matching slide-down show and hide effects. Callers change the text afterwards through
 * the setter methods.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Imaging;

namespace galdanix
{
	public class ShopDialog : Dialog
	{
		private Label dialogTitleText_;
		private Label dialogText_;

		/// <summary>
		/// Records the orientation last applied by SetWidgetLayout.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Order matters here: both labels must exist before SetWidgetLayout positions them and
		/// before UpdateLanguage sets their text, which is why those two calls come last.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			dialogTitleText_ = new Sce.PlayStation.HighLevel.UI.Label();
			dialogTitleText_.Name = "dialogTitleText_";
			
			dialogText_ = new Sce.PlayStation.HighLevel.UI.Label();
			dialogText_.Name = "dialogText_";
			

			dialogTitleText_.TextColor = new UIColor(0.0f, 0.101960786f, 0.21960784f, 1.0f);
			dialogTitleText_.Font = new UIFont(FontAlias.System, 32, FontStyle.Regular);
			dialogTitleText_.TextTrimming = TextTrimming.Word;
			dialogTitleText_.LineBreak = LineBreak.Word;
			dialogTitleText_.HorizontalAlignment = HorizontalAlignment.Center;
			

			dialogText_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			dialogText_.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			dialogText_.TextTrimming = TextTrimming.Word;
			dialogText_.LineBreak = LineBreak.Word;
			dialogText_.HorizontalAlignment = HorizontalAlignment.Center;
			

			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new ImageAsset("/Application/assets/Shop/upgrade_popup_box.png");
			// With all four margins at zero, no border of the image is held fixed, so the whole
			// picture stretches to the dialog size.
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0);
			this.CustomBackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			this.BackgroundFilterColor = new UIColor(0.30588236f, 0.3372549f, 0.6f, 1.0f);
			
			AddChildLast(dialogTitleText_);
			AddChildLast(dialogText_);

			var showEffect = new SlideInEffect();
			showEffect.MoveDirection = FourWayDirection.Down;
			
			this.ShowEffect = showEffect;
			
			this.HideEffect = new TiltDropEffect();
			
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Only Vertical gets the 544x960 portrait frame. Every other value, Horizontal
			// included, falls to the 960x544 default. Anchors.None keeps each widget at these
			// fixed coordinates.
			switch (orientation)
			{
				case LayoutOrientation.Vertical:
					this.SetPosition(0.0f,0.0f);
					this.SetSize(544.0f,960.0f);
					this.Anchors = Anchors.None;

					dialogTitleText_.SetPosition(387.0f,66.0f);
					dialogTitleText_.SetSize(214.0f,36.0f);
					dialogTitleText_.Anchors = Anchors.None;
					dialogTitleText_.Visible = true;

					dialogText_.SetPosition(375.0f,207.0f);
					dialogText_.SetSize(214.0f,36.0f);
					dialogText_.Anchors = Anchors.None;
					dialogText_.Visible = true;

					break;
				
				default:
					this.SetPosition(0.0f,0.0f);
					this.SetSize(960.0f,544.0f);
					this.Anchors = Anchors.None;

					dialogTitleText_.SetPosition(37.0f,365.0f);
					dialogTitleText_.SetSize(721.0f,89.0f);
					dialogTitleText_.Anchors = Anchors.None;
					dialogTitleText_.Visible = true;

					dialogText_.SetPosition(37.0f,31.0f);
					dialogText_.SetSize(888.0f,334.0f);
					dialogText_.Anchors = Anchors.None;
					dialogText_.Visible = true;

					break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			// These default strings stay until setDialogMessage or setDialogTitle is called.
			// Calling UpdateLanguage again overwrites both labels.
			dialogTitleText_.Text = "Shop";
			dialogText_.Text = "Insufficient credits";
		}
		
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				
				default:
					break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				
				default:
					break;
			}
		}
		public ShopDialog() : base(null, null)
		{
			InitializeWidget();
			// These fonts replace the system fonts set in InitializeWidget, so sizes 30 and 22 are
			// the ones actually displayed.
			dialogTitleText_.Font = new UIFont ("/Application/galdanix_data/Fonts/pirulen rg.ttf", 30, FontStyle.Regular);
			dialogText_.Font = new UIFont ("/Application/galdanix_data/Fonts/pirulen rg.ttf", 22, FontStyle.Regular);

			// Replaces the slide-in and tilt-drop effects set in InitializeWidget, so showing and
			// hiding both use a 300-unit linear slide downward.
			var showEffect = new SlideInEffect ();
			showEffect.Time = 300f;
			showEffect.MoveDirection = FourWayDirection.Down;
			showEffect.Interpolator = SlideInEffectInterpolator.Linear;

			this.ShowEffect = showEffect;
			var hideEffect = new SlideOutEffect ();
			hideEffect.Time = 300f;
			hideEffect.MoveDirection = FourWayDirection.Down;
			hideEffect.Interpolator = SlideOutEffectInterpolator.Linear;
			this.HideEffect = hideEffect;
		}
	
		public void setDialogMessage(String message)
		{
			dialogText_.Text = message;
		}
		public void setDialogTitle(String title)
		{
			dialogTitleText_.Text = title;
		}
		/// <summary>
		/// Returns whatever the title label currently holds: either the default from UpdateLanguage
		/// or the last value passed to setDialogTitle.
		/// </summary>
		public String getDialogTitle()
		{
			return dialogTitleText_.Text;
		}
	}
}
