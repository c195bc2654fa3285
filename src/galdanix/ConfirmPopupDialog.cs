/*
 * Shows a popup that asks whether to delete save game data. InitializeWidget creates the image
 * box, two buttons and a label, lays them out through SetWidgetLayout and sets starting texts
 * through UpdateLanguage. The constructor then replaces the fonts, message and show/hide effects
 * and routes both buttons to handleConfirmButtons. Pressing yes calls deleteData, hides yes,
 * relabels no as OK and shifts it left. Pressing no (or OK) undoes those changes and hides the
 * dialog, so the next show starts in the confirm state.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class ConfirmPopupDialog : Dialog
	{
		private ImageBox ImageBox_1;
		private Button yesButton_;
		private Button noButton_;
		private Label messageText_;
		/// <summary>
		/// Holds the orientation last passed to SetWidgetLayout and is read by onShowing and
		/// onShown.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Defaults to the horizontal (960x544) layout, which is the one the constructor gets.
		/// </summary>
		private void InitializeWidget() {
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Builds up this instance.
		/// </summary>
		private void InitializeWidget(LayoutOrientation layoutOrientation)
		{
			this.ImageBox_1 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this.ImageBox_1.Name = "ImageBox_1";
			this.yesButton_ = new global::Sce.PlayStation.HighLevel.UI.Button();
			// These Name strings must match the case labels in handleConfirmButtons, because the
			// handler picks its branch by widget Name.
			this.yesButton_.Name = "yesButton_";
			this.noButton_ = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.noButton_.Name = "noButton_";
			this.messageText_ = new global::Sce.PlayStation.HighLevel.UI.Label();
			this.messageText_.Name = "messageText_";


			// Set properties
			this.ImageBox_1.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/options/option_popup_box.png");	
			this.yesButton_.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.yesButton_.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 30, FontStyle.Regular);
			this.yesButton_.TextTrimming = global::Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisCharacter;
			this.yesButton_.Style = ButtonStyle.Custom;
			// Both buttons use the same blue normal and red pressed images.
			this.yesButton_.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings
			{
				BackgroundNormalImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/options/option_yesno_blue.png"),
				BackgroundPressedImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/options/option_yesno_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			this.noButton_.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.noButton_.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 30, FontStyle.Regular);
			this.noButton_.Style = ButtonStyle.Custom;
			this.noButton_.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings
			{
				BackgroundNormalImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/options/option_yesno_blue.png"),
				BackgroundPressedImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/options/option_yesno_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			this.messageText_.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.messageText_.Font = new global::Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 30, FontStyle.Regular);
			this.messageText_.TextTrimming = global::Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisCharacter;
			this.messageText_.LineBreak = global::Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			this.messageText_.HorizontalAlignment = global::Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;

			// Dialog Properties
			this.BackgroundStyle = global::Sce.PlayStation.HighLevel.UI.DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = null;
			this.CustomBackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0);
			// Translucent black with alpha about 0.7, which dims whatever lies behind the dialog.
			this.CustomBackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.69803923f);
			this.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);

			// Add children
			this.AddChildLast(this.ImageBox_1);
			// Children added later are drawn over earlier ones, so the popup box image must come
			// first to stay behind the buttons and text.
			this.AddChildLast(this.yesButton_);
			this.AddChildLast(this.noButton_);
			this.AddChildLast(this.messageText_);

			//Set Effects
			this.ShowEffect = new global::Sce.PlayStation.HighLevel.UI.BunjeeJumpEffect();
			// The constructor replaces both effects with short fades after this method returns.
			this.HideEffect = new global::Sce.PlayStation.HighLevel.UI.TiltDropEffect();


			// Set orintation based widget parameters
			this.SetWidgetLayout(layoutOrientation);

			// Update language
			this.UpdateLanguage();
		}

		/// <summary>
		/// Sets the widget properties based on the screen orientation.
		/// </summary>
		/// <param name="orientation">Orientation.</param>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Only Vertical gets the 544x960 portrait layout, and every other value falls to the
			// 960x544 landscape one.
			switch (orientation)
			{
				case LayoutOrientation.Vertical:
				{
					this.SetPosition(0f, 0f);
					this.SetSize(544f, 960f);
					this.Anchors = Anchors.None;
					this.ImageBox_1.SetPosition(173f, 164f);
					this.ImageBox_1.SetSize(200f, 200f);
					this.ImageBox_1.Anchors = Anchors.None;
					this.ImageBox_1.Visible = true;
					this.yesButton_.SetPosition(456f, 275f);
					this.yesButton_.SetSize(214f, 56f);
					this.yesButton_.Anchors = Anchors.None;
					this.yesButton_.Visible = true;
					this.noButton_.SetPosition(456f, 275f);
					this.noButton_.SetSize(214f, 56f);
					this.noButton_.Anchors = Anchors.None;
					this.noButton_.Visible = true;
					this.messageText_.SetPosition(46f, 32f);
					this.messageText_.SetSize(214f, 36f);
					this.messageText_.Anchors = Anchors.None;
					this.messageText_.Visible = true;
					break;
				}
				default:
				{
					this.SetPosition(0f, 0f);
					this.SetSize(960f, 544f);
					this.Anchors = Anchors.None;
					this.ImageBox_1.SetPosition(224f, 144f);
					this.ImageBox_1.SetSize(512f, 256f);
					this.ImageBox_1.Anchors = Anchors.None;
					this.ImageBox_1.Visible = true;
					this.yesButton_.SetPosition(449f, 216f);
					this.yesButton_.SetSize(128f, 128f);
					this.yesButton_.Anchors = Anchors.None;
					this.yesButton_.Visible = true;
					// In landscape, yes spans x 449 to 577 and no starts at 592, leaving a 15
					// pixel gap between the two 128 wide buttons.
					this.noButton_.SetPosition(592f, 216f);
					this.noButton_.SetSize(128f, 128f);
					this.noButton_.Anchors = Anchors.None;
					this.noButton_.Visible = true;
					this.messageText_.SetPosition(247f, 161f);
					this.messageText_.SetSize(460f, 62f);
					this.messageText_.Anchors = Anchors.None;
					this.messageText_.Visible = true;
					break;
				}
			}
			// Saved after the layout is applied, so the stored value always matches what is on
			// screen.
			this._currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Update texts that should be translated.
		/// </summary>
		public void UpdateLanguage()
		{
			// Update Texts
			this.yesButton_.Text = "YES";
			// The constructor overwrites the message label's text afterwards, while the button
			// texts set here remain.
			this.noButton_.Text = "No";
			this.messageText_.Text = "are_you_sure";
		}

		private void onShowing(object sender, System.EventArgs e)
		{
			// Both cases only break, so this handler currently changes nothing.
			switch (this._currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
				{
					break;
				}
				case LayoutOrientation.Horizontal:
				{
					break;
				}
			}
		}

		private void onShown(object sender, System.EventArgs e)
		{
			// As in onShowing, each branch only breaks.
			switch (this._currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
				{
					break;
				}
				case LayoutOrientation.Horizontal:
				{
					break;
				}
			}
		}

		public ConfirmPopupDialog() : base(null, null) {
			// Starts in the confirm state, where no is labelled "No" and sits at its layout
			// position.
			noToOkMode_ = false;
			InitializeWidget ();
			// A single 38 point font object is shared by both buttons, while the message uses the
			// same font file at 24 points.
			UIFont font2 = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 38, FontStyle.Regular);
			this.messageText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 24, FontStyle.Regular);
			this.yesButton_.TextFont = font2;
			this.noButton_.TextFont = font2;

			this.messageText_.Text = "Are you sure you want to delete save game data?";

			// One handler serves both buttons and tells them apart by sender Name.
			this.yesButton_.ButtonAction += handleConfirmButtons;
			this.noButton_.ButtonAction += handleConfirmButtons;
	
			FadeInEffect f = new FadeInEffect ();
			// A Time of 100 with ease-out makes the fade-in short.
			f.Time = 100;
			f.Interpolator = FadeInEffectInterpolator.EaseOutQuad;
			ShowEffect = f;

			FadeOutEffect f1 = new FadeOutEffect ();
			f1.Time = 100;
			f1.Interpolator = FadeOutEffectInterpolator.EaseOutQuad;
			HideEffect = f1;
		}	
		public void handleConfirmButtons(object sender, TouchEventArgs e){
			// The cast assumes the sender is a Widget, which holds for the two buttons subscribed
			// in the constructor.
			Widget widget = (Widget)sender;
			switch (widget.Name) {
			case "yesButton_":
				GameSoundManager.Instance.playSound ("MenuOptionChoose");
				SaveDataUtility.Instance.deleteData();
				setMessageText("Save data has been removed.");
				this.yesButton_.Visible = false;
				this.noButton_.Text = "OK";
					noToOkMode_ = true;
					// Moves no left by half its width to roughly centre it where the two buttons
					// were, e.g. X 592 minus 128*0.5 gives 528.
					this.noButton_.SetPosition(noButton_.X - noButton_.Width*.5f,noButton_.Y);
			
				break;
			case "noButton_":
				GameSoundManager.Instance.playSound ("MenuOptionChoose");
				messageText_.Text = "Are you sure you want to delete save game data?";
					// Shifts back only if the yes branch shifted it, so pressing no in the confirm
					// state leaves its position unchanged (528 back to 592 otherwise).
					if(noToOkMode_){
						this.noButton_.SetPosition(noButton_.X + noButton_.Width*.5f,noButton_.Y);
						noToOkMode_ = false;
					}
				this.noButton_.Text = "No";
				this.yesButton_.Visible = true;
					// Hides only after the text, visibility and position are restored, so the
					// dialog reopens ready to confirm again.
					this.Hide ();
				break;
			// Any other sender Name falls through with no action.
			default:

				break;
			}
		}

		/// <summary>
		/// Sets the label text directly, with no change to layout or button state.
		/// </summary>
		public void setMessageText(string text){
			messageText_.Text = text;
		}

		/// <summary>
		/// True while no is relabelled OK and shifted left; the no branch checks it before moving
		/// the button back.
		/// </summary>
		private bool noToOkMode_;
	}
}
