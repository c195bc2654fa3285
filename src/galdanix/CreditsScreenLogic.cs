/*
 * Completes the credits scene: it builds the widgets, swaps their fonts for one TrueType file at
 * sizes 28, 25 and 20, and wires screenButton_ so a tap or a released key replaces this scene with
 * a new OptionsScreen through a cross-fade. When the scene is hidden, cleanUp disposes every
 * widget.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Polenter.Serialization;

namespace galdanix
{
    public partial class CreditsScreen
    {
        public CreditsScreen()
        {
			// Must run first, since the font assignments and event hookups below use the widgets
			// it creates.
			this.InitializeWidget();
			
			UIFont font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, FontStyle.Regular);
			UIFont titleFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 25, FontStyle.Regular);
			UIFont itemFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 20, FontStyle.Regular);
			
			creditsText_.Font = font;
			titleText_.Font = titleFont;
			managingDirectorTitle_.Font = itemFont;
			managingDirector_.Font = itemFont;
			productionManagerTitle_.Font = itemFont;
			productionManager_.Font = itemFont;
			artistsTitle_.Font = itemFont;
			artists_.Font = itemFont;
			technicalDirectorTitle_.Font = itemFont;
			technicalDirector_.Font = itemFont;
			seniorProgrammerTitle_.Font = itemFont;
			seniorProgrammer_.Font = itemFont;
			leadProgrammerTitle_.Font = itemFont;
			leadProgrammer_.Font = itemFont;

			// Turns off the UI system's focus handling while this scene is active.
			UISystem.FocusActive = false;

			screenButton_.ButtonAction += handleScreenButton;
			screenButton_.KeyEventReceived += handleBackButton;
			// Widgets are released once the scene has been hidden; after that the instance's
			// widgets are disposed.
			this.Hidden += this.cleanUp;
        }
        
        public void cleanUp(object sender, EventArgs e)
        {
			this.creditsText_.Dispose();
			this.titleText_.Dispose();
			this.bottomPanel_.Dispose();
			this.managingDirectorTitle_.Dispose();
			this.managingDirector_.Dispose();
			this.productionManagerTitle_.Dispose();
			this.productionManager_.Dispose();
			this.artistsTitle_.Dispose();
			this.artists_.Dispose();
			this.technicalDirectorTitle_.Dispose();
			this.technicalDirector_.Dispose();
			this.seniorProgrammerTitle_.Dispose();
			this.seniorProgrammer_.Dispose();
			this.leadProgrammerTitle_.Dispose();
			this.leadProgrammer_.Dispose();
			this.screenButton_.Dispose();
			this.bgPanel_.Dispose();
			this.topPanel_.Dispose();
		}

		private void handleBackButton(object sender, KeyEventArgs e)
		{
			// Reacts only to key release, so one press changes scene once, not on both down and
			// up.
			if (e.KeyEventType == KeyEventType.Up)
				UISystem.SetScene(new OptionsScreen(), new CrossFadeTransition());
		}
        
        public void handleScreenButton(object sender, TouchEventArgs e)
        {
        	UISystem.SetScene(new OptionsScreen(), new CrossFadeTransition());
        }
        
    }
}
