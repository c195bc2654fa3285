/*
 * Runs the options scene: it wires every button's touch and key handlers, toggles music and sound
 * effects, opens dialogs and leaves for other scenes. All touch actions go through one handler,
 * which picks its behaviour from the widget's Name string. Every toggle updates GameSoundManager,
 * the UserData flag and switch visibility, then writes save data at once. Before the scene
 * appears, all widgets but the backdrop are hidden; once shown, they slide in (landscape) or
 * reappear at once (portrait), with each on or off switch chosen from UserData. Hiding slides them
 * out, and Hidden disposes dialogs and widgets.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
    public partial class OptionsScreen : Scene
    {
		/// <summary>
		/// Both dialogs are created once per scene instance and sized to RootWidget, opened from
		/// handleOptionsButtons and disposed in cleanUp.
		/// </summary>
		public ConfirmPopupDialog ConfirmPopupDialog { get; private set;}
		public HowToPlayDialog HowToPlayDialog { get; private set; }
		
        public OptionsScreen ()
        {
            // This call must come first, because every line below uses the widget fields it
            // creates.
            InitializeWidget();
			
			// PIRULLEN LANGUAGE FONT -- BELOW!
			this.optionsText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 30, FontStyle.Regular);
			
            // All eight buttons share one touch handler, which tells them apart by Name.
            this.backButton_.ButtonAction += handleOptionsButtons;
			
			this.musicOnButton_.ButtonAction += handleOptionsButtons;
			this.musicOffButton_.ButtonAction += handleOptionsButtons;
			this.sfxOnButton_.ButtonAction += handleOptionsButtons;
			this.sfxOffButton_.ButtonAction += handleOptionsButtons;
			
			this.removeSaveDataButton_.ButtonAction += handleOptionsButtons;
			this.howToPlayButton_.ButtonAction += handleOptionsButtons;
			this.creditsButton_.ButtonAction += handleOptionsButtons;
			
			// Back Button
			
			this.backButton_.KeyEventReceived += handleBackButton;
			// Back-key handling is attached to every button, not only backButton_, so the Back key
			// is handled whichever of them receives key events.
			this.musicOnButton_.KeyEventReceived += handleBackButton;
			this.musicOffButton_.KeyEventReceived += handleBackButton;
			this.sfxOnButton_.KeyEventReceived += handleBackButton;
			this.sfxOffButton_.KeyEventReceived += handleBackButton;
			this.removeSaveDataButton_.KeyEventReceived += handleBackButton;
			this.howToPlayButton_.KeyEventReceived += handleBackButton;
			this.creditsButton_.KeyEventReceived += handleBackButton;
			
			// showing runs before shown, and hiding runs before Hidden.
			this.Shown += shown;
			this.Showing += showing;
			this.Hiding += hiding;
			
			this.ConfirmPopupDialog = new ConfirmPopupDialog();
			this.HowToPlayDialog = new HowToPlayDialog();
			
			// Both dialogs take RootWidget's width and height as they stand after InitializeWidget
			// has run.
			this.HowToPlayDialog.SetSize(this.RootWidget.Width, this.RootWidget.Height);
			this.ConfirmPopupDialog.SetSize(this.RootWidget.Width, this.RootWidget.Height);
			
			// Disposal is tied to Hidden, after hiding has started the slide-out effects. Once
			// hidden, this instance's widgets are disposed, so it cannot be shown again.
			this.Hidden += cleanUp;
        }
		
		/// <summary>
		/// Disposes both dialogs and every widget field. After this, none of these fields may be
		/// used.
		/// </summary>
		public void cleanUp(object sender, System.EventArgs e) {
			this.HowToPlayDialog.Dispose();
			this.ConfirmPopupDialog.Dispose();
			this.bgPanel_.Dispose();
			this.sfxOnButton_.Dispose();
			this.musicOnButton_.Dispose();
			this.musicOffButton_.Dispose();
			this.sfxOffButton_.Dispose();
			this.optionsText_.Dispose();
			this.sfxIconImage_.Dispose();
			this.musicIconImage_.Dispose();
			this.removeSaveDataButton_.Dispose();
			this.creditsButton_.Dispose();
			this.howToPlayButton_.Dispose();
			this.backButton_.Dispose();
		}
		
		/// <summary>
		/// Reacts only to the release of the Back key, so one press triggers one return; other keys
		/// and the key-down event are ignored. It plays the back sound and cross-fades to a new
		/// FrontEndTitleScreen over 500 ms, the same as touching backButton_.
		/// </summary>
		private void handleBackButton(object sender, KeyEventArgs e) {
			if (e.KeyType == KeyType.Back && e.KeyEventType == KeyEventType.Up) {
				GameSoundManager.Instance.playSound("MenuBack");
				
				UISystem.SetScene(new FrontEndTitleScreen(), new CrossFadeTransition(500.0f, CrossFadeTransitionInterpolator.Linear));
			}
		}
		
		public void handleOptionsButtons(object sender, TouchEventArgs e)
		{
			// The cast assumes every sender is a Widget, which holds for the eight buttons wired
			// in the constructor. A Name matching no case does nothing.
			var btn = (Sce.PlayStation.HighLevel.UI.Widget)sender;
			
			switch(btn.Name) {
			// BACK BUTTON
				case "backButton_":
					GameSoundManager.Instance.playSound("MenuBack");
					
					UISystem.SetScene(new FrontEndTitleScreen(), new CrossFadeTransition(500.0f, CrossFadeTransitionInterpolator.Linear));
				break;

			// MUSIC ON BUTTON
				case "musicOnButton_":
					// Touching the visible on switch turns music off. The click plays first, then
					// music is muted, the flag is cleared, the switches are swapped and the data
					// is saved.
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					GameSoundManager.Instance.muteMusic();
					
					UserData.Instance.MusicEnabled = false;
								
					musicOnButton_.Visible = false;
					musicOffButton_.Visible = true;
					
					// Each toggle saves immediately, so the setting persists without leaving the
					// screen.
					galdanix.SaveDataUtility.Instance.saveData();
				break;

			// MUSIC OFF BUTTON
				case "musicOffButton_":
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					// The reverse of the case above: unmute, set the flag, and show the on switch
					// again.
					GameSoundManager.Instance.unmuteMusic();
					
					UserData.Instance.MusicEnabled = true;
					
					musicOnButton_.Visible = true;
					musicOffButton_.Visible = false;
					
					galdanix.SaveDataUtility.Instance.saveData();
				break;

			// SFX ON BUTTON
				case "sfxOnButton_":
					// Sound effects are muted here with no click played. Turning them back on
					// unmutes first and then plays the click.
					GameSoundManager.Instance.muteSfx();
					
					UserData.Instance.SfxEnabled = false;
					
					sfxOnButton_.Visible = false;
					sfxOffButton_.Visible = true;
					
					galdanix.SaveDataUtility.Instance.saveData();
				break;
			
			// SFX OFF BUTTON
				case "sfxOffButton_":
					GameSoundManager.Instance.unmuteSfx();
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					
					UserData.Instance.SfxEnabled = true;
					
					sfxOnButton_.Visible = true;
					sfxOffButton_.Visible = false;
					
					galdanix.SaveDataUtility.Instance.saveData();
				break;
			
			// REMOVE SAVE DATA BUTTON
				case "removeSaveDataButton_":
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					
					// No save data is removed here; this only opens the confirmation dialog.
					ConfirmPopupDialog.Show();
				break;
				
			// HOW TO PLAY BUTTON
				case "howToPlayButton_":
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					
					HowToPlayDialog.Show();
				break;
				
			// CREDITS BUTTON
				case "creditsButton_":
					GameSoundManager.Instance.playSound("Teleport");
					
					// Credits opens with no transition argument, unlike the two back actions.
					UISystem.SetScene(new CreditsScreen());
				break;
			}
		}
		
				/// <summary>
				/// Hides every widget except bgPanel_ in both orientations, so that none appears
				/// before shown reveals or animates it.
				/// </summary>
				private void showing (object sender, System.EventArgs e)
		{
			if (_currentLayoutOrientation == LayoutOrientation.Vertical) {
				this.optionsText_.Visible = false;
				this.musicIconImage_.Visible = false;
				this.sfxIconImage_.Visible = false;
				this.musicOnButton_.Visible = false;
				this.musicOffButton_.Visible = false;
				this.sfxOnButton_.Visible = false;
				this.sfxOffButton_.Visible = false;
				this.removeSaveDataButton_.Visible = false;
				this.creditsButton_.Visible = false;
				this.howToPlayButton_.Visible = false;
				this.backButton_.Visible = false;
			} else {
				this.optionsText_.Visible = false;
				this.musicIconImage_.Visible = false;
				this.sfxIconImage_.Visible = false;
				this.musicOnButton_.Visible = false;
				this.musicOffButton_.Visible = false;
				this.sfxOnButton_.Visible = false;
				this.sfxOffButton_.Visible = false;
				this.removeSaveDataButton_.Visible = false;
				this.creditsButton_.Visible = false;
				this.howToPlayButton_.Visible = false;
				this.backButton_.Visible = false;
			}
		}
		
		private void shown (object sender, System.EventArgs e)
		{
			// In landscape, each widget slides in from an edge, with durations staggered from 400
			// to 800 ms. Only one switch of each music and sound-effect pair is animated, chosen
			// from UserData; the other stays hidden from showing.
			if (_currentLayoutOrientation != LayoutOrientation.Vertical) {
				UserData userdata = UserData.Instance;
				
				var optionsTextSlideIn = new SlideInEffect() { Widget = optionsText_, MoveDirection = FourWayDirection.Down, Time = 400.0f };
				optionsTextSlideIn.Start();
				
				var musicIconSlideIn = new SlideInEffect() { Widget = musicIconImage_, MoveDirection = FourWayDirection.Right, Time = 600.0f };
				musicIconSlideIn.Start();
				
				var sfxIconSlideIn = new SlideInEffect() { Widget = sfxIconImage_, MoveDirection = FourWayDirection.Right, Time = 800.0f };
				sfxIconSlideIn.Start();
				
				if(userdata.MusicEnabled) {
					var musicOnButtonSlideIn = new SlideInEffect() { Widget = musicOnButton_, MoveDirection = FourWayDirection.Left, Time = 600.0f };
					musicOnButtonSlideIn.Start();
				} else {
					var musicOffButtonSlideIn = new SlideInEffect() { Widget = musicOffButton_, MoveDirection = FourWayDirection.Left, Time = 600.0f };
					musicOffButtonSlideIn.Start();
				}
				
				if(userdata.SfxEnabled) {
					var sfxOnButtonSlideIn = new SlideInEffect() { Widget = sfxOnButton_, MoveDirection = FourWayDirection.Left, Time = 800.0f };
					sfxOnButtonSlideIn.Start();
				} else {
					var sfxOffButtonSlideIn = new SlideInEffect() { Widget = sfxOffButton_, MoveDirection = FourWayDirection.Left, Time = 800.0f };
					sfxOffButtonSlideIn.Start();
				}
				
				var removeSaveDataButtonSlideIn = new SlideInEffect() { Widget = removeSaveDataButton_, MoveDirection = FourWayDirection.Up, Time = 400.0f };
				removeSaveDataButtonSlideIn.Start();
				
				var creditsButtonSlideIn = new SlideInEffect() { Widget = creditsButton_, MoveDirection = FourWayDirection.Up, Time = 600.0f };
				creditsButtonSlideIn.Start();
				
				var howToPlayButtonSlideIn = new SlideInEffect() { Widget = howToPlayButton_, MoveDirection = FourWayDirection.Up, Time = 700.0f };
				howToPlayButtonSlideIn.Start();
				
				var backButtonSlideIn = new SlideInEffect() { Widget = backButton_, MoveDirection = FourWayDirection.Up, Time = 700.0f };
				backButtonSlideIn.Start();
			} else {
				// In portrait, widgets become visible at once with no animation, and both switches
				// of each pair are shown.
				this.optionsText_.Visible = true;
				this.musicIconImage_.Visible = true;
				this.sfxIconImage_.Visible = true;
				this.musicOnButton_.Visible = true;
				this.musicOffButton_.Visible = true;
				this.sfxOnButton_.Visible = true;
				this.sfxOffButton_.Visible = true;
				this.removeSaveDataButton_.Visible = true;
				this.creditsButton_.Visible = true;
				this.backButton_.Visible = true;
				this.howToPlayButton_.Visible = true;
			}
			
			// Focus goes to backButton_ in both orientations, which gives the key handler a
			// focused widget to receive the Back key.
			backButton_.SetFocus(true);
			UISystem.FocusActive = false;
		}
		
		private void hiding (object sender, System.EventArgs e)
		{
			// UserData is read again here, so the switch animated out matches the flags after any
			// toggles made on this screen.
			UserData userdata = UserData.Instance;
			
			// Slide-outs mirror shown's slide-ins in the opposite direction with the same
			// durations. They run in both orientations, since hiding does not check
			// _currentLayoutOrientation.
			var optionsTextSlideOut = new SlideOutEffect() { Widget = optionsText_, MoveDirection = FourWayDirection.Up, Time = 400.0f };
			optionsTextSlideOut.Start();
			
			var musicIconSlideOut = new SlideOutEffect() { Widget = musicIconImage_, MoveDirection = FourWayDirection.Left, Time = 600.0f };
			musicIconSlideOut.Start();
			
			var sfxIconSlideOut = new SlideOutEffect() { Widget = sfxIconImage_, MoveDirection = FourWayDirection.Left, Time = 800.0f };
			sfxIconSlideOut.Start();
			
			if(userdata.MusicEnabled) {
				var musicOnButtonSlideOut = new SlideOutEffect() { Widget = musicOnButton_, MoveDirection = FourWayDirection.Right, Time = 600.0f };
				musicOnButtonSlideOut.Start();
			} else {
				var musicOffButtonSlideOut = new SlideOutEffect() { Widget = musicOffButton_, MoveDirection = FourWayDirection.Right, Time = 600.0f };
				musicOffButtonSlideOut.Start();
			}
			
			if(userdata.SfxEnabled) {
				var sfxOnButtonSlideOut = new SlideOutEffect() { Widget = sfxOnButton_, MoveDirection = FourWayDirection.Right, Time = 800.0f };
				sfxOnButtonSlideOut.Start();
			} else {
				var sfxOffButtonSlideOut = new SlideOutEffect() { Widget = sfxOffButton_, MoveDirection = FourWayDirection.Right, Time = 800.0f };
				sfxOffButtonSlideOut.Start();
			}
			
			var removeSaveDataButtonSlideOut = new SlideOutEffect() { Widget = removeSaveDataButton_, MoveDirection = FourWayDirection.Down, Time = 400.0f };
			removeSaveDataButtonSlideOut.Start();
			
			var creditsButtonSlideOut = new SlideOutEffect() { Widget = creditsButton_, MoveDirection = FourWayDirection.Down, Time = 600.0f };
			creditsButtonSlideOut.Start();
			
			var howToPlayButtonSlideOut = new SlideOutEffect() { Widget = howToPlayButton_, MoveDirection = FourWayDirection.Down, Time = 700.0f };
			howToPlayButtonSlideOut.Start();
			
			var backButtonSlideOut = new SlideOutEffect() { Widget = backButton_, MoveDirection = FourWayDirection.Down, Time = 700.0f };
			backButtonSlideOut.Start();
		}

    }
} // end of namespace galdanix
