/*
 * Builds a UI scene in code that overlays an object's name and description on the game and waits
 * for a touch to return to the HUD. The constructor first calls InitializeWidget, which creates,
 * styles and attaches seven widgets, wires the Showing and Shown handlers, applies the landscape
 * layout and sets placeholder text. The constructor then swaps in bundled TTF fonts, hides the
 * info panel and hooks the full-screen button and the Hidden event. Callers fill the panel and
 * slide it in with showObjectDescription, and reveal the touch target with showContinueButton. The
 * touch switches to the HUD, re-enables the player ship and posts a ship-follow camera message.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using aqua;

namespace galdanix
{
	public class ObjectInfoScreen : Scene
	{
		private Label objectNameText_;
		private Label objectDescriptionText_;
		private Button continueButton_;
		private Panel infoPanel_;
		private Button fullScreenButton_;
		private Panel topPanel_;
		private Panel bottomPanel_;
		#region Widget Building

		/// <summary>
		/// SetWidgetLayout records this so the Showing and Shown handlers can branch on the layout
		/// last applied.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// This overload always yields the landscape layout, because Horizontal falls into
		/// SetWidgetLayout's default branch.
		/// </summary>
		private void InitializeWidget ()
		{
			InitializeWidget (LayoutOrientation.Horizontal);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			objectNameText_ = new Label ();
			objectNameText_.Name = "objectNameText_";
            
			objectDescriptionText_ = new Label ();
			objectDescriptionText_.Name = "objectDescriptionText_";

            continueButton_ = new Button();
            continueButton_.Name = "continueButton_";
            
			infoPanel_ = new Panel ();
			infoPanel_.Name = "infoPanel_";

            fullScreenButton_ = new Button();
            fullScreenButton_.Name = "fullScreenButton_";

            topPanel_ = new Panel();
            topPanel_.Name = "topPanel_";
			
            bottomPanel_ = new Panel();
            bottomPanel_.Name = "bottomPanel_";
            
			objectNameText_.TextColor = new UIColor (1f, 1f, 1f, 1f);
			// The constructor replaces this font with the TTF font as soon as InitializeWidget
			// returns.
			objectNameText_.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			objectNameText_.TextTrimming = TextTrimming.Word;
			objectNameText_.LineBreak = LineBreak.Word;
			objectNameText_.HorizontalAlignment = HorizontalAlignment.Center;

			objectDescriptionText_.TextColor = new UIColor (1f, 1f, 1f, 1f);
			objectDescriptionText_.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			objectDescriptionText_.TextTrimming = TextTrimming.Word;
			objectDescriptionText_.LineBreak = LineBreak.Word;
			objectDescriptionText_.HorizontalAlignment = HorizontalAlignment.Center;

			continueButton_.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            continueButton_.TextFont = new UIFont(FontAlias.System, 20, FontStyle.Regular);
            continueButton_.Style = ButtonStyle.Custom;
            continueButton_.CustomImage = new CustomButtonImageSettings {
                BackgroundNormalImage   = null,
                BackgroundPressedImage  = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin (42, 27, 42, 27),
            };

			// Dark blue at about half opacity, so the game stays visible behind the text; Clip
			// keeps its three children from drawing outside its bounds.
			infoPanel_.BackgroundColor = new UIColor (32 / 255f, 36 / 255f, 69 / 255f, 0.498039246f);
            infoPanel_.Clip = true;
			infoPanel_.AddChildLast (objectNameText_);
			infoPanel_.AddChildLast (objectDescriptionText_);
			infoPanel_.AddChildLast (continueButton_);

            fullScreenButton_.TextColor = new UIColor(0f, 0f, 0f, 1f);
            fullScreenButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            fullScreenButton_.Style = ButtonStyle.Custom;
            fullScreenButton_.CustomImage = new CustomButtonImageSettings {
                BackgroundNormalImage   = null,
                BackgroundPressedImage  = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin (0, 0, 0, 0),
            };
            fullScreenButton_.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 1f);

            topPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 1f);
            topPanel_.Clip = true;

            bottomPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 1f);
            bottomPanel_.Clip = true;

			// Later children draw over earlier ones, so the full-screen button and both black bars
			// sit above the info panel.
			this.RootWidget.AddChildLast (infoPanel_);
            this.RootWidget.AddChildLast(fullScreenButton_);
            this.RootWidget.AddChildLast(topPanel_);
			this.RootWidget.AddChildLast(bottomPanel_);
			// Showing hides the bars and Shown fades them back in, so the bars fade in each time
			// the scene appears.
			this.Showing += onShowing;
            this.Shown += onShown;
			// Every widget must already exist here, because SetWidgetLayout and UpdateLanguage
			// dereference all of them without null checks.
			SetWidgetLayout (orientation);
            UpdateLanguage();
		}

		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation) {
			        
			case LayoutOrientation.Vertical:
				// Change to Portrait Layout		        
				this.DesignWidth = 544.0f;
				this.DesignHeight = 960.0f;

                objectNameText_.SetPosition (74.0f, 46.0f);
                objectNameText_.SetSize (214.0f, 36.0f);
                objectNameText_.Anchors = Anchors.None;
                objectNameText_.Visible = true;

                objectDescriptionText_.SetPosition(74.0f, 46.0f);
                objectDescriptionText_.SetSize(214.0f, 36.0f);
                objectDescriptionText_.Anchors = Anchors.None;
                objectDescriptionText_.Visible = true;

                continueButton_.SetPosition(70.0f, 447.0f);
                continueButton_.SetSize(214.0f, 56.0f);
                continueButton_.Anchors = Anchors.None;
                continueButton_.Visible = true;
                // Info panel
                infoPanel_.SetPosition (0.0f, 0.0f);
                infoPanel_.SetSize (100.0f, 100.0f);
                infoPanel_.Anchors = Anchors.None;
                infoPanel_.Visible = true;

                // Full screen button
                fullScreenButton_.SetPosition(69.0f, 71.0f);
                fullScreenButton_.SetSize(214.0f, 56.0f);
                fullScreenButton_.Anchors = Anchors.None;
                fullScreenButton_.Visible = true;

                // More panels
                topPanel_.SetPosition(52.0f, 444.0f);
                topPanel_.SetSize(100.0f, 100.0f);
                topPanel_.Anchors = Anchors.None;
                topPanel_.Visible = true;

                bottomPanel_.SetPosition(52.0f, 444.0f);
                bottomPanel_.SetSize(100.0f, 100.0f);
                bottomPanel_.Anchors = Anchors.None;
                bottomPanel_.Visible = true;

                break;
			        
			// Used for any orientation other than Vertical. The info panel is a 363-wide column on
			// the left of the 960 by 544 area. The black bars are 30 high, at y 0 and at y 514
			// (544 - 30). The hidden full-screen button fills the band between them, from y 30
			// with height 484 (30 + 484 = 514).
			default:
				// Change to Landscape Layout		        
				this.DesignWidth = 960.0f;
				this.DesignHeight = 544.0f;

                //Info
                objectNameText_.SetPosition (3.0f, 44.0f);
                objectNameText_.SetSize (356.0f, 36.0f);
                objectNameText_.Anchors = Anchors.None;
                objectNameText_.Visible = true;

                objectDescriptionText_.SetPosition(3.0f, 91.0f);
                objectDescriptionText_.SetSize(357.0f, 356.0f);
                objectDescriptionText_.Anchors = Anchors.None;
                objectDescriptionText_.Visible = true;

                // Stays hidden until showContinueButton runs; its y of 472 plus height 42 ends at
                // 514 inside the 544-high info panel.
                continueButton_.SetPosition(0.0f, 472.0f);
                continueButton_.SetSize(360.0f, 42.0f);
                continueButton_.Anchors = Anchors.None;
                continueButton_.Visible = false;


				infoPanel_.SetPosition (0.0f, 0.0f);
				infoPanel_.SetSize (363.0f, 544.0f);
				infoPanel_.Anchors = Anchors.None;
				infoPanel_.Visible = true;
                // Full screen button
                fullScreenButton_.SetPosition(0.0f, 30.0f);
                fullScreenButton_.SetSize(960.0f, 484.0f);
                fullScreenButton_.Anchors = Anchors.None;
                fullScreenButton_.Visible = false;

                // More panels
                topPanel_.SetPosition(0.0f, 0.0f);
                topPanel_.SetSize(960.0f, 30.0f);
                topPanel_.Anchors = Anchors.None;
                topPanel_.Visible = true;

                bottomPanel_.SetPosition(0.0f, 514.0f);
                bottomPanel_.SetSize(960.0f, 30.0f);
                bottomPanel_.Anchors = Anchors.None;
                bottomPanel_.Visible = true;
	                          
	                break;
			}

			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// These are fixed placeholders; showObjectDescription later overwrites the name and
		/// description.
		/// </summary>
		public void UpdateLanguage()
		{
			objectNameText_.Text = "object_name";
			objectDescriptionText_.Text = "object_description";
            continueButton_.Text = "Touch to continue";
			
		}
		
		/// <summary>
		/// Hides both bars before the scene appears, so they are not drawn fully before onShown
		/// fades them in; both branches do the same.
		/// </summary>
		private void onShowing (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			        
			case LayoutOrientation.Vertical:
				// Change to Portrait Layout		
				topPanel_.Visible = false;
				bottomPanel_.Visible = false;
                break;
			
			default:
				// Change to Landscape Layout		        
                topPanel_.Visible = false;
                bottomPanel_.Visible = false;
                break;
			}
		}
		
        /// <summary>
        /// Starts a separate FadeInEffect on each bar once the scene is shown; the portrait and
        /// landscape branches are identical.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {

                case LayoutOrientation.Vertical:
                    // Change to Portrait Layout

					FadeInEffect topFadeInEffect2 = new FadeInEffect();
					topFadeInEffect2.Widget = topPanel_;
					topFadeInEffect2.Start();
					
					FadeInEffect bottomFadeInEffect2 = new FadeInEffect();
					bottomFadeInEffect2.Widget = bottomPanel_;
					bottomFadeInEffect2.Start ();

                    break;

                default:
                    // Change to Landscape Layout

					FadeInEffect topFadeInEffect = new FadeInEffect();
					topFadeInEffect.Widget = topPanel_;
					topFadeInEffect.Start();
					
					FadeInEffect bottomFadeInEffect = new FadeInEffect();
					bottomFadeInEffect.Widget = bottomPanel_;
					bottomFadeInEffect.Start ();

                    break;
            }
        }
		#endregion // Widget Building

		public ObjectInfoScreen ()
		{
			// This must come first, since every following line uses the widgets that
			// InitializeWidget creates.
			InitializeWidget ();
			
			// All three fonts load from the bundled TTF file; only the size-25 and size-16 fonts
			// are applied below.
			UIFont objectTextFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 25, FontStyle.Regular);
			UIFont objectLabelFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 19, FontStyle.Regular);
			UIFont continueFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 16, FontStyle.Regular);
					
			objectNameText_.Font = objectTextFont;
			objectDescriptionText_.Font = objectTextFont;
			continueButton_.TextFont = continueFont;
			// Only the full-screen button is wired to handleContinueButton; the continue button
			// supplies the visible label.
			fullScreenButton_.ButtonAction += handleContinueButton;
            // Neither button takes focus, so key navigation cannot select them.
            continueButton_.Focusable = false;
            fullScreenButton_.Focusable = false;
			// SetWidgetLayout had made the panel visible; hiding it keeps it off screen until
			// showObjectDescription slides it in.
			infoPanel_.Visible = false;
			this.Hidden += cleanUp;
		}

		/// <summary>
		/// Reveals the touch target and its label. The landscape layout leaves both hidden, so the
		/// screen cannot be dismissed until this is called.
		/// </summary>
		public void showContinueButton()
		{
			continueButton_.Visible = true;
			fullScreenButton_.Visible = true;
		}

		/// <summary>
		/// Runs on the Hidden event and disposes each of the seven widgets; the fields still
		/// reference them afterwards.
		/// </summary>
		public void cleanUp(object sender, EventArgs e)
		{
			objectNameText_.Dispose ();
			objectDescriptionText_.Dispose ();
			continueButton_.Dispose();
			infoPanel_.Dispose ();
			fullScreenButton_.Dispose();
			topPanel_.Dispose ();
			bottomPanel_.Dispose ();
		
		}
		
		
		/// <summary>
		/// Switches the UI to a new Hud and lets the first PlayerShip in the current game scene
		/// update again when both exist. It then posts a camera message in which only the mode flag
		/// is raised, requesting ship-follow mode.
		/// </summary>
		public void handleContinueButton(object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e)
		{
			UISystem.SetScene(new galdanix.Hud());
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
			if(currentScene != null)
			{
				PlayerShip pl = currentScene.getFirstObjectOfType<PlayerShip>();
				if(pl != null)
					pl.AllowUpdate = true;
			}
			
			CameraMessage cameraMessage = new CameraMessage();
			cameraMessage.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
			MessageSystem.Instance.postMessage<CameraMessage>(cameraMessage);
		
		}
		
		
		/// <summary>
		/// Fills both labels and slides the info panel in, moving right, with a Time of 600. It
		/// does not reveal the touch controls; showContinueButton does that separately.
		/// </summary>
		public void showObjectDescription(string objectName, string objectDescription)
		{
			objectNameText_.Text=objectName;
			objectDescriptionText_.Text=objectDescription;
			SlideInEffect slideinEffect= new SlideInEffect();
			slideinEffect.Widget=infoPanel_;
			slideinEffect.MoveDirection = FourWayDirection.Right;
			slideinEffect.Time=600.0f;
			slideinEffect.Start();
			
					
		}
	}
}
