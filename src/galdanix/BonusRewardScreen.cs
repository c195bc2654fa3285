/*
 * Builds an overlay scene with a dimmed full-screen panel, a reward image, title and reward text,
 * a map button and a retry button. The constructor lays the widgets out, swaps in custom fonts and
 * sends both buttons to one handler. That handler asks for the galaxy view, or, inside a challenge
 * scene, either restarts the same level or returns to level selection. Callers fill the text
 * through setTitleText and setRewardText and can reveal Retry with showRetryButton. Every widget
 * is disposed as soon as the scene is hidden.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class BonusRewardScreen : Scene
	{
		private Panel sceneBackgroundPanel;
		private ImageBox RewardImage;
		private Label RewardInformation;
		private Label TitleText;
		private Button MapButton;
		private Button Retry;
		
		/// <summary>
		/// Orientation last applied by SetWidgetLayout; the Showing and Shown handlers branch on
		/// it.
		/// </summary>
		LayoutOrientation _currentLayoutOrientation;
		
		void InitializeWidget()
		{
			// The parameterless form always starts with the landscape (Horizontal) layout.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		void InitializeWidget(LayoutOrientation orientation)
		{
			sceneBackgroundPanel = new Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			RewardImage = new ImageBox();
			RewardImage.Name = "RewardImage";
			RewardInformation = new Label();
			RewardInformation.Name = "RewardInformation";
			TitleText = new Label();
			TitleText.Name = "TitleText";
			MapButton = new Button();
			MapButton.Name = "MapButton";
			Retry = new Button();
			Retry.Name = "Retry";
			// Black at 60% opacity, so the panel dims whatever is drawn beneath the overlay.
			sceneBackgroundPanel.BackgroundColor = new UIColor(0.00f, 0.00f, 0.00f, 0.60f);
			RewardImage.Image = new ImageAsset ("/Application/assets/menus/challenge_complete_bg_740x353.png");
			RewardInformation.TextColor = new UIColor(0.38f, 0.38f, 0.38f, 1.00f);
			RewardInformation.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			RewardInformation.LineBreak = LineBreak.Word;
			TitleText.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
			TitleText.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			TitleText.LineBreak = LineBreak.Character;
			MapButton.IconImage = null;
			MapButton.Style = ButtonStyle.Custom;
			// The nine-patch margins keep 42 px side borders and 27 px top and bottom borders
			// unstretched when the map art is scaled to the button size; Retry uses zero margins,
			// so its art stretches uniformly.
			MapButton.CustomImage = new CustomButtonImageSettings() { BackgroundNormalImage = new ImageAsset("/Application/assets/menus/map_blue.png"), BackgroundPressedImage = new ImageAsset("/Application/assets/menus/map_red.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27) };
			Retry.TextColor = new UIColor(0.00f, 0.00f, 0.00f, 1.00f);
			Retry.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Retry.Style = ButtonStyle.Custom;
			Retry.CustomImage = new CustomButtonImageSettings() { BackgroundNormalImage = new ImageAsset("/Application/assets/menus/retry_blue.png"), BackgroundPressedImage = new ImageAsset("/Application/assets/menus/retry_red.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0) };
			
			// Children are added in draw order: the dimming panel sits at the back, the text lies
			// over the image, and the buttons are on top.
			RootWidget.AddChildLast(sceneBackgroundPanel);
			RootWidget.AddChildLast(RewardImage);
			RootWidget.AddChildLast(RewardInformation);
			RootWidget.AddChildLast(TitleText);
			RootWidget.AddChildLast(MapButton);
			RootWidget.AddChildLast(Retry);
			
			// The constructor later replaces this with a one-second linear cross fade.
			Transition = new CrossFadeTransition();
			
			// onShowing hides MapButton, and onShown runs after it to start the slide-in effect on
			// that button.
			Showing += onShowing;
			Shown += onShown;
			
			SetWidgetLayout(orientation);

			UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Any orientation other than Vertical, including Horizontal, takes the 960x544
			// landscape layout.
			switch(orientation)
			{
				case LayoutOrientation.Vertical:
					DesignWidth = 544f;
					DesignHeight = 960f;
					
					sceneBackgroundPanel.SetPosition(0.00f, 0.00f);
					sceneBackgroundPanel.SetSize(544.00f, 960.00f);
					sceneBackgroundPanel.Anchors = Anchors.All;
					sceneBackgroundPanel.Visible = true;
					RewardImage.SetPosition(187.00f, 65.00f);
					RewardImage.SetSize(200.00f, 200.00f);
					RewardImage.Anchors = Anchors.None;
					RewardImage.Visible = true;
					RewardInformation.SetPosition(34.00f, 38.00f);
					RewardInformation.SetSize(214.00f, 36.00f);
					RewardInformation.Anchors = Anchors.None;
					RewardInformation.Visible = true;
					TitleText.SetPosition(34.00f, 53.00f);
					TitleText.SetSize(214.00f, 36.00f);
					TitleText.Anchors = Anchors.None;
					TitleText.Visible = true;
					MapButton.SetPosition(48.00f, 441.00f);
					MapButton.SetSize(214.00f, 56.00f);
					MapButton.Anchors = Anchors.None;
					MapButton.Visible = true;
					Retry.SetPosition(49.00f, 355.00f);
					Retry.SetSize(214.00f, 56.00f);
					Retry.Anchors = Anchors.None;
					Retry.Visible = true;
					break;
				default:
					DesignWidth = 960f;
					DesignHeight = 544f;
					
					sceneBackgroundPanel.SetPosition(0.00f, 0.00f);
					sceneBackgroundPanel.SetSize(960.00f, 544.00f);
					sceneBackgroundPanel.Anchors = Anchors.All;
					sceneBackgroundPanel.Visible = true;
					RewardImage.SetPosition(60.00f, 44.00f);
					RewardImage.SetSize(840.00f, 342.00f);
					RewardImage.Anchors = Anchors.None;
					RewardImage.Visible = true;
					RewardInformation.SetPosition(69.00f, 124.00f);
					RewardInformation.SetSize(593.00f, 145.00f);
					RewardInformation.Anchors = Anchors.None;
					RewardInformation.Visible = true;
					TitleText.SetPosition(78.00f, 44.00f);
					TitleText.SetSize(804.00f, 74.00f);
					TitleText.Anchors = Anchors.None;
					TitleText.Visible = true;
					MapButton.SetPosition(668.00f, 332.00f);
					MapButton.SetSize(284.00f, 144.00f);
					MapButton.Anchors = Anchors.None;
					MapButton.Visible = true;
					Retry.SetPosition(-30.00f, 480.00f);
					Retry.SetSize(256.00f, 64.00f);
					Retry.Anchors = Anchors.None;
					// In landscape Retry starts hidden and appears only once showRetryButton is
					// called; in portrait it is visible from the start.
					Retry.Visible = false;
					break;
			}
			// The orientation is stored after the layout is applied, so the show handlers act on
			// the layout actually in use.
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			TitleText.Text = "I'm the Title"; 
			// While this screen is the current UI scene, areaTouched forwards this Title with its
			// SHOW_GALAXY messages.
			Title = "BonusRewardScreen";
		}
		
		void onShowing(object sender, EventArgs e)
		{
			// Both branches hide MapButton, so the orientation does not change the result here.
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					MapButton.Visible = false; 
					break;
				default:
					MapButton.Visible = false; 
					break;
			}
		}

		void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
				{
					// Both layouts use the same leftward slide; MapButton stays hidden from
					// onShowing until this effect brings it in.
					SlideInEffect slideInEffect = new SlideInEffect();
					slideInEffect.Widget = MapButton;
					slideInEffect.MoveDirection = FourWayDirection.Left;
					slideInEffect.Start();
					break;
				}
				default:
				{
					SlideInEffect slideInEffect = new SlideInEffect();
					slideInEffect.Widget = MapButton;
					slideInEffect.MoveDirection = FourWayDirection.Left;
					slideInEffect.Start();
					break;
				}
			}
		}
		
		public BonusRewardScreen() : base()
		{
			// This must run first, because it creates the widgets that the lines below restyle and
			// subscribe to.
			InitializeWidget();	
			
			// These fonts replace the system fonts assigned in InitializeWidget.
			TitleText.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 40, FontStyle.Regular);
			RewardInformation.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 21, FontStyle.Regular);
			
            // Touch and key input from both buttons go to the same handler, which tells the
            // buttons apart by their widget Name.
            MapButton.ButtonAction += areaTouched;
			MapButton.KeyEventReceived += buttonPressed;
			
			Retry.ButtonAction += areaTouched;
			Retry.KeyEventReceived += buttonPressed;
			
			Transition = new CrossFadeTransition(1.0f, CrossFadeTransitionInterpolator.Linear);
			
            Hidden += cleanUp;
		}
		
		public void cleanUp(object sender, EventArgs e)
		{
			sceneBackgroundPanel.Dispose();
			RewardImage.Dispose();
			RewardInformation.Dispose();
			TitleText.Dispose();
			MapButton.Dispose();
			Retry.Dispose();
		}
		
		public void setTitleText( string text )
		{
			TitleText.Text = text;
		}
		
		public void setRewardText( string text )
		{
			RewardInformation.Text = text;
		}
		
		public void showRetryButton()
		{
			Retry.Visible = true;
		}
		
		private void buttonPressed(object sender, KeyEventArgs e) 
		{
			// Only the release of the Back key counts, so a press fires once. It is passed on as
			// an empty touch with the original sender, so pressing Back on Retry still reaches the
			// Retry branch.
			if(e.KeyType == KeyType.Back && e.KeyEventType == KeyEventType.Up)
				areaTouched(sender, new TouchEventArgs( new TouchEventCollection() ));
		}
		
		private void areaTouched(object sender, TouchEventArgs e)
		{
			// If there is no current game scene, or the scene is not a challenge, the galaxy view
			// is requested; only challenges treat Retry and the map button differently.
			GameScene current = GameSceneManager.Instance.getCurrentScene();
			
			if(current == null)			
				aqua.MessageSystem.Instance.postMessage<UIMessage> ( new UIMessage( UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title ));
			else if(GameSceneManager.Instance.getCurrentScene().IsChallenge)
			{
				if(((Widget)sender).Name == "Retry")
				{	
					// Start the same scene again
					GameSceneMessage message = new GameSceneMessage();
					// Name, file path and from/to data are copied out of the current scene before
					// clearAllScenes discards it, so the reload request names the same level.
					message.SceneName = current.SceneName;
					message.SceneFilePath = current.SceneFilePath;
					message.Type = GameSceneMessage.SceneType.FROM_FILE;
					message.SetAsCurrentScene = true;
					message.SceneFrom = current.SceneFrom;
					message.SceneTo = current.SceneTo;
					aqua.MessageSystem.Instance.postMessage<GameSceneMessage>( message );
					// A paused core timer is resumed so the reloaded level does not start frozen.
					if( GameSystem.Instance.CoreTimer.isPaused() )
						GameSystem.Instance.CoreTimer.resume();
					GameSceneManager.Instance.clearAllScenes();	// We don't want to keep level info around
					aqua.TextureManager.Instance.clearAllTextures();
					ModelManager.Instance.clearAllModels();
					// The current state is popped before switching to GameLoadState.
					GameSystem.Instance.popState();
					GameSystem.Instance.changeState<GameLoadState>();	// Loads the level on top of this one
				}
				else
				{
					// Any button other than Retry, here MapButton, drops the scenes and goes to
					// level selection.
					GameSceneManager.Instance.clearAllScenes();
					GameSystem.Instance.changeState<LevelSelectionLoadState>();
				}
			}
			else
				aqua.MessageSystem.Instance.postMessage<UIMessage> ( new UIMessage( UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title ));
		}
	}
}
