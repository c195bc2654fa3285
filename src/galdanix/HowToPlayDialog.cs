/*
 * Runs a four-tab help dialog. The constructor builds the widgets through InitializeWidget,
 * restyles labels with a bundled TrueType font, replaces the show and hide effects, and routes the
 * tab buttons, tab captions and back button to one handler. The handler picks its action from the
 * sender's Name string, so it relies on the names set in InitializeWidget. Switching tabs keeps
 * exactly one tab button disabled, marking the active tab, and exactly one info panel visible; the
 * dialog starts on the first tab.
 */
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
		/// <summary>
		/// Orientation last passed to SetWidgetLayout; onShowing and onShown branch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		public HowToPlayDialog ()
		{
			InitializeWidget ();

			// Marks the first tab as active, which matches the default layout where only
			// controlsModePanel_ starts visible.
			button1_.Enabled = false;
			
			// These fonts replace the system fonts that InitializeWidget gave the same labels,
			// because InitializeWidget runs first. The description labels are not reassigned and
			// keep their bold system fonts.
			UIFont buttonFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 23, FontStyle.Regular);
			UIFont infoTitleFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 25, FontStyle.Regular);
			UIFont infoSubFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 15, FontStyle.Regular);

			controlsModesButtonText_.Font = buttonFont;
			mapShopButtonText_.Font = buttonFont;
			obstaclesEnemiesButtonText_.Font = buttonFont;
			pickupsButtonText_.Font = buttonFont;

			// The captions are laid over the tab buttons; with touch response off they do not take
			// the touch, leaving it to the button beneath.
			controlsModesButtonText_.TouchResponse = false;
			mapShopButtonText_.TouchResponse = false;
			obstaclesEnemiesButtonText_.TouchResponse = false;
			pickupsButtonText_.TouchResponse = false;

			controlsText_.Font = infoTitleFont;
			missionText_.Font = infoTitleFont;
			survivalText_.Font = infoTitleFont;
			mapText_.Font = infoTitleFont;
			shopText_.Font = infoTitleFont;
			enemiesText_.Font = infoTitleFont;
			obstaclesText_.Font = infoTitleFont;
			pickupsText_.Font = infoTitleFont;

			creditsText_.Font = infoSubFont;
			bombText_.Font = infoSubFont;
			teleportText_.Font = infoSubFont;
			invincibilityText_.Font = infoSubFont;
			speedUpText_.Font = infoSubFont;
			stealerText_.Font = infoSubFont;
			redBarrierPassText_.Font = infoSubFont;
			blueBarrierPassText_.Font = infoSubFont;
			greenBarrierPassText_.Font = infoSubFont;
			yellowBarrierPassText_.Font = infoSubFont;

			// Set after InitializeWidget, so these fades replace the effects assigned there: a 500
			// fade-in and a shorter 200 fade-out, both cubic.
			var showingEffect_ = new FadeInEffect ();
			showingEffect_.Time = 500;
			showingEffect_.Interpolator = FadeInEffectInterpolator.Cubic;
			ShowEffect = showingEffect_;
			
			var hidingEffect_ = new FadeOutEffect ();
			hidingEffect_.Time = 200;
			hidingEffect_.Interpolator = FadeOutEffectInterpolator.Cubic;
			HideEffect = hidingEffect_;			
			
			backButton_.ButtonAction += handleButtonEvents;	
			// No case in handleButtonEvents matches the captions' names, so their touch events
			// reach the default branch and change nothing.
			controlsModesButtonText_.TouchEventReceived += handleButtonEvents;
			mapShopButtonText_.TouchEventReceived += handleButtonEvents;
			obstaclesEnemiesButtonText_.TouchEventReceived += handleButtonEvents;
			pickupsButtonText_.TouchEventReceived += handleButtonEvents;
			button1_.ButtonAction += handleButtonEvents;
			button2_.ButtonAction += handleButtonEvents;
			button3_.ButtonAction += handleButtonEvents;
			button4_.ButtonAction += handleButtonEvents;
		}
		public void handleButtonEvents(object sender, TouchEventArgs e)
		{
			// The cast relies on every sender being a Widget, which holds for each subscription
			// made in the constructor.
			Widget clickedWidget = (Widget)sender;
			switch (clickedWidget.Name) 
			{
			case "backButton_":
				GameSoundManager.Instance.playSound("MenuBack");
				Hide ();
				break;
			case "button1_":
				GameSoundManager.Instance.playSound("MenuOptionChoose");
				// Enabling all four and then disabling the chosen one leaves exactly one disabled;
				// its disabled image is the red tab, so it reads as the active tab.
				enableAllButtons ();
				button1_.Enabled = false;
				// Hiding every panel before showing one keeps a single panel visible, whichever
				// tab was open before.
				hideAllInfoPanels();
				controlsModePanel_.Visible = true;
				break;
			case "button2_":
				GameSoundManager.Instance.playSound("MenuOptionChoose");
				enableAllButtons ();
				button2_.Enabled = false;
				hideAllInfoPanels();
				mapShopPanel_.Visible = true;
				break;
			case "button3_":
				GameSoundManager.Instance.playSound("MenuOptionChoose");
				enableAllButtons ();
				button3_.Enabled = false;
				hideAllInfoPanels();
				obstaclesEnemiesPanel_.Visible = true;
				break;
			case "button4_":
				GameSoundManager.Instance.playSound("MenuOptionChoose");
				enableAllButtons ();
				button4_.Enabled = false;
				hideAllInfoPanels();
				pickupsPanel_.Visible = true;
				break;
			default:
				break;
			}
		}
		private void enableAllButtons()
		{
			button1_.Enabled = true;
			button2_.Enabled = true;
			button3_.Enabled = true;
			button4_.Enabled = true;
		}
		private void hideAllInfoPanels()
		{
			controlsModePanel_.Visible = false;
			mapShopPanel_.Visible = false;
			obstaclesEnemiesPanel_.Visible = false;
			pickupsPanel_.Visible = false;
		}
	}
}
