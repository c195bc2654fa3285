/*
 * Builds the pause menu scene that GamePauseLoadPhase puts on screen: a translucent backdrop, two
 * black bars, a pause image and four image buttons, laid out for landscape or portrait. The
 * buttons and image are hidden as the scene starts showing and slide in once it is shown. In
 * landscape, either quit or level select appears, depending on whether the current game scene is
 * randomly generated. All four buttons go to one handler that dispatches on the widget Name to
 * resume play, reload the scene, or leave for level select or the front end. The widgets are
 * disposed when the scene is hidden.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using aqua;

namespace galdanix
{
	public class PauseScreen : Scene
	{
		
		private Panel bgPanel_;
        private Panel topPanel_;
        private Panel bottomPanel_;
        private Button quitButton_;
        private Button restartButton_;
        private Button resumeButton_;
        private Button levelSelectButton_;
        private ImageBox pauseImage_;
        /// <summary>
        /// Orientation last applied by SetWidgetLayout; onShowing and onShown read it to choose
        /// which widgets to hide and animate.
        /// </summary>
        LayoutOrientation _currentLayoutOrientation;
		#region Widget initialization

		/// <summary>
		/// Defaults to landscape, which is the layout the constructor gets.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget( LayoutOrientation.Horizontal );
		}

		/// <summary>
		/// Each widget's Name is what handlePauseButtons switches on, so renaming a button here
		/// disconnects it from its action without any error.
		/// </summary>
		private void InitializeWidget( LayoutOrientation orientation )
		{
			bgPanel_ = new Panel();
			bgPanel_.Name = "bgPanel_";
			topPanel_ = new Panel();
			topPanel_.Name = "topPanel_";
			bottomPanel_ = new Panel();
			bottomPanel_.Name = "bottomPanel_";
			quitButton_ = new Button();
			quitButton_.Name = "quitButton_";
			restartButton_ = new Button();
			restartButton_.Name = "restartButton_";
			resumeButton_ = new Button();
			resumeButton_.Name = "resumeButton_";
			levelSelectButton_ = new Button();
			levelSelectButton_.Name = "levelSelectButton_";
			pauseImage_ = new ImageBox();
			pauseImage_.Name = "pauseImage_";

			// Dark blue at 0.4 alpha, so the paused game stays partly visible behind the menu.
			bgPanel_.BackgroundColor = new UIColor(0.1254902f,0.14117648f,0.27058825f,0.4f);
			bgPanel_.Clip = true;
			topPanel_.BackgroundColor = new UIColor(0f,0f,0f,1f);
			topPanel_.Clip = true;
			bottomPanel_.BackgroundColor = new UIColor(0f,0f,0f,1f);
			bottomPanel_.Clip = true;
			quitButton_.IconImage = null;
			quitButton_.Style = ButtonStyle.CustomImage;
			// Each button shows a blue image normally and a red one while pressed; zero nine-patch
			// margins make the whole image scale as one piece.
			quitButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset( "/Application/assets/pause_screen/pause_quit_blue.png" ),
				BackgroundPressedImage = new ImageAsset( "/Application/assets/pause_screen/pause_quit_red.png" ),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 0, 0, 0, 0 ),
			};
			restartButton_.IconImage = null;
			restartButton_.Style = ButtonStyle.CustomImage;
			restartButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset( "/Application/assets/pause_screen/pause_restart_blue.png" ),
				BackgroundPressedImage = new ImageAsset( "/Application/assets/pause_screen/pause_restart_red.png" ),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 0, 0, 0, 0 ),
			};
			resumeButton_.IconImage = null;
			resumeButton_.Style = ButtonStyle.CustomImage;
			resumeButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset( "/Application/assets/pause_screen/pause_resume_blue.png" ),
				BackgroundPressedImage = new ImageAsset( "/Application/assets/pause_screen/pause_resume_red.png" ),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 0, 0, 0, 0 ),
			};
			levelSelectButton_.IconImage = null;
			levelSelectButton_.Style = ButtonStyle.CustomImage;
			levelSelectButton_.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = new ImageAsset( "/Application/assets/pause_screen/pause_levelsel_blue.png" ),
				BackgroundPressedImage = new ImageAsset( "/Application/assets/pause_screen/pause_levelsel_red.png" ),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 0, 0, 0, 0 ),
			};
			pauseImage_.Image = new ImageAsset( "/Application/assets/pause_screen/pause_pause.png" );
			// AspectInside keeps the pause image's aspect ratio inside its box.
			pauseImage_.ImageScaleType = ImageScaleType.AspectInside;

			// Add all top-level widgets to the Scene
			RootWidget.AddChildLast( bgPanel_ );
			// Children added later are drawn over earlier ones, so the backdrop and bars sit
			// beneath the buttons and the image.
			RootWidget.AddChildLast( topPanel_ );
			RootWidget.AddChildLast( bottomPanel_ );
			RootWidget.AddChildLast( quitButton_ );
			RootWidget.AddChildLast( restartButton_ );
			RootWidget.AddChildLast( resumeButton_ );
			RootWidget.AddChildLast( levelSelectButton_ );
			RootWidget.AddChildLast( pauseImage_ );

			// SetWidgetLayout marks every widget visible; onShowing then hides the animated ones
			// so the slide-ins in onShown start from hidden.
			Showing += onShowing;
			Shown += onShown;
			SetWidgetLayout( orientation );
			UpdateLanguage();
		}

		public void SetWidgetLayout( LayoutOrientation orientation )
		{
			switch( orientation ) {
			// Portrait layout
			case LayoutOrientation.Vertical:
				// Portrait swaps the landscape design size to 544 by 960; in this layout all four
				// buttons share one position and size.
				DesignWidth = 544f;

				DesignHeight = 960f;
				bgPanel_.SetPosition(0.0f,0.0f);
				bgPanel_.SetSize(100.0f,100.0f);
				bgPanel_.Anchors = Anchors.None;
				bgPanel_.Visible = true;
				topPanel_.SetPosition(52.0f,444.0f);
				topPanel_.SetSize(100.0f,100.0f);
				topPanel_.Anchors = Anchors.None;
				topPanel_.Visible = true;
				bottomPanel_.SetPosition(52.0f,444.0f);
				bottomPanel_.SetSize(100.0f,100.0f);
				bottomPanel_.Anchors = Anchors.None;
				bottomPanel_.Visible = true;
				quitButton_.SetPosition(413.0f,140.0f);
				quitButton_.SetSize(214.0f,56.0f);
				quitButton_.Anchors = Anchors.None;
				quitButton_.Visible = true;
				restartButton_.SetPosition(413.0f,140.0f);
				restartButton_.SetSize(214.0f,56.0f);
				restartButton_.Anchors = Anchors.None;
				restartButton_.Visible = true;
				resumeButton_.SetPosition(413.0f,140.0f);
				resumeButton_.SetSize(214.0f,56.0f);
				resumeButton_.Anchors = Anchors.None;
				resumeButton_.Visible = true;
				levelSelectButton_.SetPosition(413.0f,140.0f);
				levelSelectButton_.SetSize(214.0f,56.0f);
				levelSelectButton_.Anchors = Anchors.None;
				levelSelectButton_.Visible = true;
				pauseImage_.SetPosition(220.0f,136.0f);
				pauseImage_.SetSize(200.0f,200.0f);
				pauseImage_.Anchors = Anchors.None;
				pauseImage_.Visible = true;
				break;
				default:
				// Landscape layout
				DesignWidth = 960f;

				// Landscape covers 960 by 544: the backdrop fills the screen, and the 30-pixel
				// bars sit at y 0 and y 514 (544 - 30).
				DesignHeight = 544f;
				bgPanel_.SetPosition(0.0f,0.0f);
				bgPanel_.SetSize(960.0f,544.0f);
				bgPanel_.Anchors = Anchors.None;
				bgPanel_.Visible = true;
				topPanel_.SetPosition(0.0f,0.0f);
				topPanel_.SetSize(960.0f,30.0f);
				topPanel_.Anchors = Anchors.None;
				topPanel_.Visible = true;
				bottomPanel_.SetPosition(0.0f,514.0f);
				bottomPanel_.SetSize(960.0f,30.0f);
				bottomPanel_.Anchors = Anchors.None;
				bottomPanel_.Visible = true;
				// Quit and level select share x 536, and the constructor shows only one of them
				// when a scene exists; restart at 268, resume at 402 and 536 step by 134, which is
				// the 128 width plus a 6-pixel gap.
				quitButton_.SetPosition(536.0f,229.0f);
				quitButton_.SetSize(128.0f,128.0f);
				quitButton_.Anchors = Anchors.None;
				quitButton_.Visible = true;
				restartButton_.SetPosition(268.0f,229.0f);
				restartButton_.SetSize(128.0f,128.0f);
				restartButton_.Anchors = Anchors.None;
				restartButton_.Visible = true;
				resumeButton_.SetPosition(402.0f,229.0f);
				resumeButton_.SetSize(128.0f,128.0f);
				resumeButton_.Anchors = Anchors.None;
				resumeButton_.Visible = true;
				levelSelectButton_.SetPosition(536.0f,229.0f);
				levelSelectButton_.SetSize(128.0f,128.0f);
				levelSelectButton_.Anchors = Anchors.None;
				levelSelectButton_.Visible = true;
				// The 395 by 52 pause image ends at y 226 (174 + 52), just above the buttons' top
				// edge at 229.
				pauseImage_.SetPosition(269.0f,174.0f);
				pauseImage_.SetSize(395.0f,52.0f);
				pauseImage_.Anchors = Anchors.None;
				pauseImage_.Visible = true;
				break;
			}
			// Stored so the Showing and Shown handlers follow the same branch as the layout.
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage()
		{
		}
		#endregion
		
		/// <summary>
		/// Both orientations hide the same five widgets; the panels stay visible, so the backdrop
		/// appears at once while the buttons arrive by animation.
		/// </summary>
		private void onShowing( object sender, EventArgs e)
		{
			switch( _currentLayoutOrientation ) {
				
			case LayoutOrientation.Vertical:
				quitButton_.Visible = false;
				restartButton_.Visible = false;
				resumeButton_.Visible = false;
				levelSelectButton_.Visible = false;
				pauseImage_.Visible = false;
				
				break;
				default:
				quitButton_.Visible = false;
				restartButton_.Visible = false;
				resumeButton_.Visible = false;
				levelSelectButton_.Visible = false;
				pauseImage_.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// Starts one slide-in per widget, each from its own direction; portrait animates both quit
		/// and level select, while landscape picks one of them.
		/// </summary>
		private void onShown( object sender, EventArgs e)
		{
			GameScene gs;
			switch( _currentLayoutOrientation ) {
				
			case LayoutOrientation.Vertical:
				var slide_quit = new SlideInEffect();
				slide_quit.Widget = quitButton_;
				slide_quit.MoveDirection = FourWayDirection.Left;
				slide_quit.Start();
				
				var slide_restart = new SlideInEffect();
				slide_restart.Widget = restartButton_;
				slide_restart.MoveDirection = FourWayDirection.Right;
				slide_restart.Start();
				
				var slide_resume = new SlideInEffect();
				slide_resume.Widget = resumeButton_;
				slide_resume.MoveDirection = FourWayDirection.Up;
				slide_resume.Start();
				
				var slide_levelSelect = new SlideInEffect();
				slide_levelSelect.Widget = levelSelectButton_;
				slide_levelSelect.MoveDirection = FourWayDirection.Left;
				slide_levelSelect.Start();
				
				var slide_pause_image = new SlideInEffect();
				slide_pause_image.Widget = pauseImage_;
				slide_pause_image.MoveDirection = FourWayDirection.Down;
				slide_pause_image.Start();
				
				break;
				default:
				var slide_restart_L = new SlideInEffect();
				slide_restart_L.Widget = restartButton_;
				slide_restart_L.MoveDirection = FourWayDirection.Right;
				slide_restart_L.Start();
				
				var slide_resume_L = new SlideInEffect();
				slide_resume_L.Widget = resumeButton_;
				slide_resume_L.MoveDirection = FourWayDirection.Up;
				slide_resume_L.Start();
				
				var slide_pause_image_L = new SlideInEffect();
				slide_pause_image_L.Widget = pauseImage_;
				slide_pause_image_L.MoveDirection = FourWayDirection.Down;
				slide_pause_image_L.Start();
				
				// Same RandomGeneratedObjects test as the constructor; with no current scene
				// neither effect starts, so quit and level select stay hidden from onShowing.
				gs = GameSceneManager.Instance.getCurrentScene();
				if( gs != null )
				{
					if( gs.RandomGeneratedObjects == true )
					{
						var slide_quit_L = new SlideInEffect();
						slide_quit_L.Widget = quitButton_;
						slide_quit_L.MoveDirection = FourWayDirection.Left;
						slide_quit_L.Start();
					}
					else
					{
						var slide_levelSelect_L = new SlideInEffect();
						slide_levelSelect_L.Widget = levelSelectButton_;
						slide_levelSelect_L.MoveDirection = FourWayDirection.Left;
						slide_levelSelect_L.Start();
					}
				}
				
				break;
			}
		}
		
		public PauseScreen()
		{
			InitializeWidget();
			GameScene gs = GameSceneManager.Instance.getCurrentScene();
			// Randomly generated scenes get the quit button, file-based scenes get level select;
			// with no current scene both keep the visibility from SetWidgetLayout.
			if( gs != null )
			{
				if( gs.RandomGeneratedObjects == true )
				{
					quitButton_.Visible = true;
					levelSelectButton_.Visible = false;
				}
				else
				{
					quitButton_.Visible = false;
					levelSelectButton_.Visible = true;
				}
			}
			// One handler serves all four buttons and tells them apart by widget Name.
			restartButton_.ButtonAction += handlePauseButtons;
			resumeButton_.ButtonAction += handlePauseButtons;
			levelSelectButton_.ButtonAction += handlePauseButtons;
			quitButton_.ButtonAction += handlePauseButtons;
			// Every widget is disposed on Hidden, so an instance is not reused; GamePauseLoadPhase
			// creates a new one each time it runs.
			Hidden += cleanUp;
		}
		
		public void cleanUp( object sender, EventArgs e )
		{
			bgPanel_.Dispose();
			topPanel_.Dispose();
			bottomPanel_.Dispose();
			quitButton_.Dispose();
			restartButton_.Dispose();
			resumeButton_.Dispose();
			levelSelectButton_.Dispose();
			pauseImage_.Dispose();
		}
		
		public void handlePauseButtons( object sender, TouchEventArgs e )
		{
			// The sender is one of the buttons subscribed in the constructor, and its Name selects
			// the case.
			Widget w = (Widget)sender;
			switch( w.Name )
			{
				case "restartButton_":
					// Randomly generated scenes are rebuilt from fixed survival settings, while
					// file-based scenes are reloaded from the current scene's own name, file path
					// and endpoints.
					if( GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects == true )
					{
						var gm = new GameSceneMessage();
						gm.SceneName = "Survival_Scene";
						gm.Type = GameSceneMessage.SceneType.RANDOM_GENERATED;
						gm.SetAsCurrentScene = true;
						gm.LaneSpace = 6.0f;
						gm.TrackPieceDistance = 30.0f;
						gm.ZLaneStart = 0.0f;
						gm.SceneFrom = "SurvivalStart";
						gm.SceneTo = "SurvivalEnd";
						// The message is posted before the managers are cleared, so the load state
						// can build the new scene from an empty set of scenes, textures and
						// models.
						MessageSystem.Instance.postMessage<GameSceneMessage>(gm);
						if (GameSystem.Instance.CoreTimer.isPaused()) GameSystem.Instance.CoreTimer.resume();
						GameSystem.Instance.getTimer("GAME_TIMER").resume();
						GameSceneManager.Instance.clearAllScenes();
						TextureManager.Instance.clearAllTextures();
						ModelManager.Instance.clearAllModels();
						// The pause state is popped first, and then changeState moves to
						// GameLoadState.
						GameSystem.Instance.popState();
						GameSystem.Instance.changeState<GameLoadState>();
					}
					else
					{
						// The current scene is read into s before clearAllScenes discards it,
						// because the message copies its fields.
						var s = GameSceneManager.Instance.getCurrentScene();
						var gm = new GameSceneMessage();
						gm.SceneName = s.SceneName;
						gm.SceneFilePath = s.SceneFilePath;
						gm.Type = GameSceneMessage.SceneType.FROM_FILE;
						gm.SetAsCurrentScene = true;
						gm.SceneFrom = s.SceneFrom;
						gm.SceneTo = s.SceneTo;
						MessageSystem.Instance.postMessage<GameSceneMessage>(gm);
						GameSceneManager.Instance.clearAllScenes();
						TextureManager.Instance.clearAllTextures();
						ModelManager.Instance.clearAllModels();
						if (GameSystem.Instance.CoreTimer.isPaused()) GameSystem.Instance.CoreTimer.resume();
						GameSystem.Instance.getTimer("GAME_TIMER").resume();
						GameSystem.Instance.popState();
						GameSystem.Instance.changeState<GameLoadState>();
					}
					// Played after either restart branch has posted its message and changed state.
					GameSoundManager.Instance.playSound("LevelSelectTravelHere");
					break;
				case "resumeButton_":
					// CoreTimer resumes only if paused, as in GamePauseLoadPhase's guard, while
					// GAME_TIMER is resumed unconditionally.
					if (GameSystem.Instance.CoreTimer.isPaused()) GameSystem.Instance.CoreTimer.resume();
					GameSystem.Instance.getTimer("GAME_TIMER").resume();
					GameSoundManager.Instance.resumeMusic();
					GameSoundManager.Instance.playSound("MenuOptionChoose");
					// Restarts the engine sound that GamePauseLoadPhase stopped when pausing.
					GameSoundManager.Instance.playSound("Engine", true);
					// A new Hud replaces this scene before popState returns control to the state
					// that was paused.
					UISystem.SetScene(new Hud());
					GameSystem.Instance.popState();
					break;
				case "levelSelectButton_":
					// Level select releases scene, texture and model data before moving to the
					// selection load state; the timers are not resumed on this path.
					GameSceneManager.Instance.clearAllScenes();
					TextureManager.Instance.clearAllTextures();
					ModelManager.Instance.clearAllModels();
					GameSystem.Instance.popState();
					GameSoundManager.Instance.playSound("MenuBack");
					GameSystem.Instance.changeState<LevelSelectionLoadState>();
					break;
				case "quitButton_":
					// Quit pops the pause state and moves to the front end without clearing the
					// managers here, unlike the restart and level select paths.
					GameSoundManager.Instance.playSound("MenuBack");
					GameSystem.Instance.popState();
					GameSystem.Instance.changeState<FrontEndLoadState>();
					break;
			}
		}
	}
}
