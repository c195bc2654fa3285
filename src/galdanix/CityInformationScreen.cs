/*
 * Shows one city's picture, name, description and population, and lets the player switch that text
 * to a challenge and reward view and back, posting UIMessage objects through aqua.MessageSystem to
 * ask for a subsection, travel or jump. The constructor builds the widgets, lays them out for
 * landscape, swaps in custom fonts, then hides the travel, challenge and jump controls until
 * callers reveal them with the show methods. The showingChallenge_ flag, shared by the Back and
 * Challenges handlers, decides whether Back returns to the city text or leaves the screen.
 * CityName.Text holds a display name with spaces, which setCityName adds and the handlers strip
 * before building messages. When the screen fires Hidden, all nine widgets are disposed.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using aqua;

namespace galdanix
{
	/// <summary>
	/// Message tagged "UIMessage" that carries a request type and a city string; the parameterless
	/// constructor leaves Type at GO_TO_SUBSECTION, the enum's zero value, and City null.
	/// </summary>
	public class UIMessage : Message
	{
		/// <summary>
		/// Of these values, this screen itself posts only GO_TO_SUBSECTION, TRAVEL_TO and JUMP_TO.
		/// </summary>
		public enum MessageType 
		{ 
			GO_TO_SUBSECTION,
			SHOW_GALAXY,		// mostra a galaxy screen
			SHOW_CITY_SCREEN,	// mostra nossa tela
			TRAVEL_TO,
			JUMP_TO
		};

		/// <summary>
		/// For GO_TO_SUBSECTION this holds the system name returned by CityData.getCitySystem; for
		/// TRAVEL_TO and JUMP_TO it holds the city key without spaces, such as "NewTandari".
		/// </summary>
		private string city_;
		private MessageType messageType_;

		public UIMessage() : base( "UIMessage" ) { }
		public UIMessage( MessageType messageType, string city ) : base( "UIMessage" ) { messageType_ = messageType; city_ = city; }
		public string City { get { return city_; } }
		public MessageType Type { get { return messageType_; } } 
	}

	public class CityInformationScreen : Scene
	{
		private ImageBox CityImage;
		private Label CityInformation;
		private Label CityName;
		private Button ChallengesButton;
		private Button TravelButton;
		private Label CityPopulation;
		private Label text_Challenge;
		private Button Back;
		private Button JumpButton;
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Hides the base member with new and fixes the starting orientation to landscape.
		/// </summary>
		private new void InitializeWidget( ) 
		{
			this.InitializeWidget( LayoutOrientation.Landscape	);
		}

		/// <summary>
		/// Widgets must exist before SetWidgetLayout and UpdateLanguage run, because both
		/// dereference every field without null checks.
		/// </summary>
		private void InitializeWidget( LayoutOrientation orientation )
		{ 
			// Create all widgets
			CityImage = new Sce.PlayStation.HighLevel.UI.ImageBox();
			CityInformation = new Sce.PlayStation.HighLevel.UI.Label();
			CityName = new Sce.PlayStation.HighLevel.UI.Label();
			ChallengesButton = new Sce.PlayStation.HighLevel.UI.Button();
			TravelButton = new Sce.PlayStation.HighLevel.UI.Button();
			CityPopulation = new Sce.PlayStation.HighLevel.UI.Label();
			text_Challenge = new Sce.PlayStation.HighLevel.UI.Label();
			Back = new Sce.PlayStation.HighLevel.UI.Button();
			JumpButton = new Sce.PlayStation.HighLevel.UI.Button();


			// Set properties
			CityImage.Name = "CityImage";
			// Starts with the same image setBackgroundImage picks for "Sentellia" until a caller
			// replaces it.
			CityImage.Image = new ImageAsset("/Application/assets/city_bgs/city_bg01_740x353.png"); // Set the image to use here
			CityInformation.Name = "CityInformation";
			CityInformation.TextColor = new UIColor( 0.38039216f, 0.38039216f, 0.38039216f, 1.00f );
			CityInformation.Font = new UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			CityInformation.LineBreak = LineBreak.Word;
			CityName.Name = "CityName";
			CityName.TextColor = new UIColor( 1.00f, 1.00f, 1.00f, 1.00f );
			CityName.Font = new UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			CityName.LineBreak = LineBreak.Character;
			ChallengesButton.Name = "ChallengesButton";
			ChallengesButton.IconImage = null;
			ChallengesButton.Style = ButtonStyle.Custom;
			// The nine-patch margins keep the image edges unstretched when the button is scaled to
			// the layout size, e.g. 276 by 145 in landscape.
			ChallengesButton.CustomImage = new CustomButtonImageSettings(){ 
				BackgroundNormalImage = new ImageAsset ("/Application/assets/city_info/city_challenge_blue.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/city_info/city_challenge_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};
			TravelButton.Name = "TravelButton";
			TravelButton.IconImage = null;
			TravelButton.Style = ButtonStyle.Custom;
			TravelButton.CustomImage = new CustomButtonImageSettings(){ 
				BackgroundNormalImage = new ImageAsset ("/Application/assets/menus/go_blue.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/menus/go_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};
			CityPopulation.Name = "CityPopulation";
			CityPopulation.TextColor = new UIColor( 0.38039216f, 0.38039216f, 0.38039216f, 1.00f );
			CityPopulation.Font = new UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			CityPopulation.LineBreak = LineBreak.Word;
			text_Challenge.Name = "text_Challenge";
			text_Challenge.TextColor = new UIColor( 1.00f, 1.00f, 1.00f, 1.00f );
			text_Challenge.Font = new UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			text_Challenge.LineBreak = LineBreak.Character;
			text_Challenge.HorizontalAlignment = HorizontalAlignment.Right;
			Back.Name = "Back";
			Back.IconImage = null;
			Back.Style = ButtonStyle.Custom;
			Back.CustomImage = new CustomButtonImageSettings(){ 
				BackgroundNormalImage = new ImageAsset ("/Application/assets/back_button/back_button_blue.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/back_button/back_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};
			JumpButton.Name = "JumpButton";
			JumpButton.IconImage = null;
			JumpButton.Style = ButtonStyle.Custom;
			JumpButton.CustomImage = new CustomButtonImageSettings(){ 
				BackgroundNormalImage = new ImageAsset ("/Application/assets/menus/jump_button_blue.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/menus/jump_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};


			// Add widget hierarchies
			this.RootWidget.AddChildLast( CityImage );
			this.RootWidget.AddChildLast( CityInformation );
			this.RootWidget.AddChildLast( CityName );
			this.RootWidget.AddChildLast( ChallengesButton );
			this.RootWidget.AddChildLast( TravelButton );
			this.RootWidget.AddChildLast( CityPopulation );
			this.RootWidget.AddChildLast( text_Challenge );
			this.RootWidget.AddChildLast( Back );
			this.RootWidget.AddChildLast( JumpButton );


			// Add transitions
			this.Transition = new Sce.PlayStation.HighLevel.UI.SlideTransition();


			// Set layouts
			SetWidgetLayout( orientation );

			// Set up localized text
			UpdateLanguage();
		}

		/// <summary>
		/// Sets the design size and each widget's rectangle, anchors and visibility, then records
		/// the orientation for onShowing and onShown; an orientation matching neither case changes
		/// no widget but is still recorded.
		/// </summary>
		public void SetWidgetLayout( LayoutOrientation orientation )
		{ 
			switch( orientation ) 
			{
				case LayoutOrientation.Landscape:
					this.DesignWidth = 960.00f;
					this.DesignHeight = 544.00f;

					// For all widgets... set their new positions, anchors and visibility
					CityImage.SetPosition( 60.00f, 44.00f );
					CityImage.SetSize( 840.00f, 381.00f );
					CityImage.Anchors = Anchors.None;
					CityImage.Visible = true;

					CityInformation.SetPosition( 67.00f, 142.00f );
					CityInformation.SetSize( 473.00f, 158.00f );
					CityInformation.Anchors = Anchors.None;
					CityInformation.Visible = true;

					CityName.SetPosition( 74.00f, 56.00f );
					CityName.SetSize( 814.00f, 79.00f );
					CityName.Anchors = Anchors.None;
					CityName.Visible = true;

					// ChallengesButton and TravelButton share this rectangle; the challenge and
					// Back handlers keep at most one of them visible so they do not overlap.
					ChallengesButton.SetPosition( 670.00f, 366.00f );
					ChallengesButton.SetSize( 276.00f, 145.00f );
					ChallengesButton.Anchors = Anchors.None;
					ChallengesButton.Visible = true;

					TravelButton.SetPosition( 670.00f, 366.00f );
					TravelButton.SetSize( 276.00f, 145.00f );
					TravelButton.Anchors = Anchors.None;
					TravelButton.Visible = true;

					CityPopulation.SetPosition( 540.00f, 142.00f );
					CityPopulation.SetSize( 349.00f, 158.00f );
					CityPopulation.Anchors = Anchors.None;
					CityPopulation.Visible = true;

					text_Challenge.SetPosition( 549.00f, 56.00f );
					text_Challenge.SetSize( 325.00f, 95.00f );
					text_Challenge.Anchors = Anchors.None;
					// Hidden in landscape until challengesButtonTouched shows it.
					text_Challenge.Visible = false;

					// The negative x places part of the button off the left edge; the Bottom and
					// Left anchors keep it pinned to that corner when the screen resizes.
					Back.SetPosition( -30.00f, 480.00f );
					Back.SetSize( 256.00f, 64.00f );
					Back.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
					Back.Visible = true;

					// Centred horizontally: 352 plus half of 256 gives 480, half of the 960 design
					// width.
					JumpButton.SetPosition( 352.00f, 480.00f );
					JumpButton.SetSize( 256.00f, 64.00f );
					JumpButton.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
					JumpButton.Visible = true;

				break;
				case LayoutOrientation.Portrait:
					this.DesignWidth = 544.00f;
					this.DesignHeight = 960.00f;

					// For all widgets... set their new positions, anchors and visibility
					CityImage.SetPosition( 187.00f, 65.00f );
					CityImage.SetSize( 200.00f, 200.00f );
					CityImage.Anchors = Anchors.None;
					CityImage.Visible = true;

					CityInformation.SetPosition( 34.00f, 38.00f );
					CityInformation.SetSize( 214.00f, 36.00f );
					CityInformation.Anchors = Anchors.None;
					CityInformation.Visible = true;

					CityName.SetPosition( 34.00f, 53.00f );
					CityName.SetSize( 214.00f, 36.00f );
					CityName.Anchors = Anchors.None;
					CityName.Visible = true;

					ChallengesButton.SetPosition( 616.00f, 412.00f );
					ChallengesButton.SetSize( 214.00f, 56.00f );
					ChallengesButton.Anchors = Anchors.None;
					ChallengesButton.Visible = true;

					TravelButton.SetPosition( 438.00f, 413.00f );
					TravelButton.SetSize( 214.00f, 56.00f );
					TravelButton.Anchors = Anchors.None;
					TravelButton.Visible = true;

					CityPopulation.SetPosition( 34.00f, 38.00f );
					CityPopulation.SetSize( 214.00f, 36.00f );
					CityPopulation.Anchors = Anchors.None;
					CityPopulation.Visible = true;

					text_Challenge.SetPosition( 447.00f, 56.00f );
					text_Challenge.SetSize( 214.00f, 36.00f );
					text_Challenge.Anchors = Anchors.None;
					text_Challenge.Visible = true;

					Back.SetPosition( 48.00f, 441.00f );
					Back.SetSize( 214.00f, 56.00f );
					Back.Anchors = Anchors.None;
					Back.Visible = true;

					JumpButton.SetPosition( 438.00f, 413.00f );
					JumpButton.SetSize( 214.00f, 56.00f );
					JumpButton.Anchors = Anchors.None;
					JumpButton.Visible = true;

				break;
			}
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// These placeholder texts stand only until the setters run; the title is set here too.
		/// </summary>
		public void UpdateLanguage()
		{
			CityInformation.Text = "I'm text about the city";
			CityName.Text = "I'm the City Name";
			CityPopulation.Text = "I'm text about the city";
			text_Challenge.Text = "Challenge";
			this.Title = "CityInformationScreen";
		}		
		
		private void onShowing( object sender, EventArgs e )
		{
			switch( _currentLayoutOrientation ) 
			{
				case LayoutOrientation.Landscape:
				break;
				case LayoutOrientation.Portrait:
				break;
			}
		}
		private void onShown( object sender, EventArgs e )
		{
			switch(_currentLayoutOrientation) 
			{
				case LayoutOrientation.Landscape:
				break;
				case LayoutOrientation.Portrait:
				break;
			}
		}



		#region Textures

		/// <summary>
		/// True while CityInformation and CityPopulation show challenge and reward text instead of
		/// the city description; set by challengesButtonTouched and cleared by backButtonTouched.
		/// </summary>
		private bool showingChallenge_ = false;
		
		public CityInformationScreen() : base()
		{

			// The layout marks every button visible, so the visibility changes further down must
			// come after this call.
			InitializeWidget();

			//handle button events
			Back.ButtonAction += backButtonTouched;
			TravelButton.ButtonAction += travelButtonTouched;
			ChallengesButton.ButtonAction += challengesButtonTouched;
			JumpButton.ButtonAction += jumpButtonTouched;
			// All four buttons route key events to backButtonPressed, so the Cancel key acts as
			// Back whichever button has focus.
			Back.KeyEventReceived += backButtonPressed;
			TravelButton.KeyEventReceived += backButtonPressed;
			ChallengesButton.KeyEventReceived += backButtonPressed;
			JumpButton.KeyEventReceived += backButtonPressed;

			// Replaces the system fonts set in InitializeWidget with a custom font at sizes 50 for
			// the name, 30 for the challenge heading and 19 for the two text labels.
			CityName.Font = new UIFont( "/Application/galdanix_data/Fonts/pirulen rg.ttf", 50, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			text_Challenge.Font = new UIFont( "/Application/galdanix_data/Fonts/pirulen rg.ttf", 30, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			CityInformation.Font = new UIFont( "/Application/galdanix_data/Fonts/pirulen rg.ttf", 19, Sce.PlayStation.Core.Imaging.FontStyle.Regular );
			CityPopulation.Font = new UIFont( "/Application/galdanix_data/Fonts/pirulen rg.ttf", 19, Sce.PlayStation.Core.Imaging.FontStyle.Regular );

			// Callers reveal these later with showTravelButton, showChallengesButton and
			// showJumpButton.
			TravelButton.Visible = false;
			ChallengesButton.Visible = false;
			text_Challenge.Visible = false;
			JumpButton.Visible = false;

			//clean up
			this.Hidden += cleanUp;
		}

		/// <summary>
		/// Runs on every Hidden event and disposes all nine widgets, so setters called after that
		/// act on disposed widgets.
		/// </summary>
		public void cleanUp( object sender, EventArgs e )
		{
			CityImage.Dispose( );
			CityInformation.Dispose();
			CityName.Dispose();
			ChallengesButton.Dispose();
			TravelButton.Dispose();
			CityPopulation.Dispose();
			text_Challenge.Dispose();
			Back.Dispose();
			JumpButton.Dispose();
		}

		/// <summary>
		/// Expects the key form without spaces; "New Tandari" would fall through. A name matching
		/// no case leaves the current image in place.
		/// </summary>
		public void setBackgroundImage( string cityName )
		{
			//select the image that matches the given city name
			switch( cityName )
			{
				case "Sentellia":
				{
					CityImage.Image = new ImageAsset ("/Application/assets/city_bgs/city_bg01_740x353.png");				
				}
				break;

				case "NewTandari":
				{
					CityImage.Image = new ImageAsset ("/Application/assets/city_bgs/city_bg02_740x353.png");				
				}
				break;

				case "Heliopolis":
				{
					CityImage.Image = new ImageAsset ("/Application/assets/city_bgs/city_bg03_740x353.png");				
				}
				break;

				case "ImperialCity":
				{
					CityImage.Image = new ImageAsset ("/Application/assets/city_bgs/city_bg04_740x353.png");				
				}
				break;

				case "Setovia":
				{
					CityImage.Image = new ImageAsset ("/Application/assets/city_bgs/city_bg05_740x353.png");				
				}
				break;
			}
		}

		public void showJumpButton()
		{
			JumpButton.Visible = true;
		}

		/// <summary>
		/// Reacts only when the Cancel key is released, and passes an empty touch collection
		/// because backButtonTouched never reads its event argument.
		/// </summary>
		private void backButtonPressed( object sender, KeyEventArgs e )
		{
			if( e.KeyType == KeyType.Cancel && e.KeyEventType == KeyEventType.Up )
				this.backButtonTouched( sender, new TouchEventArgs( new TouchEventCollection() ) );
		}

		/// <summary>
		/// Has two modes: in challenge mode it restores the city text in place, otherwise it asks
		/// other code to leave for the city's system.
		/// </summary>
		private void backButtonTouched( object sender, TouchEventArgs e )
		{
			//sound
			GameSoundManager.Instance.playSound("MenuBack");
			
			if( showingChallenge_ )
			{
				// Rebuilds from UserData's current city rather than from the label text, which
				// needs no space stripping.
				var cityName = UserData.Instance.CurrentCity;

				//update with city information
				setCityName( cityName );
				setCityInformation( CityData.Instance.getCityInformation( cityName ) );
				setCityPopulation( CityData.Instance.getCityPopulation( cityName ) );
				// Undoes the centring that challengesButtonTouched applied.
				CityInformation.HorizontalAlignment = HorizontalAlignment.Left;
				CityPopulation.HorizontalAlignment = HorizontalAlignment.Left;
				TravelButton.Visible = false;
				ChallengesButton.Visible = true;

				showingChallenge_ = false;
			}
			else
			{
				// Turns the display name back into a key, e.g. "Imperial City" becomes
				// "ImperialCity"; any other text passes through unchanged before getCitySystem
				// maps it to the system name sent with the message.
				string cityName = CityName.Text;
				if( cityName == "New Tandari" ) cityName = "NewTandari";
				else if( cityName == "Imperial City" ) cityName = "ImperialCity";

				var uiMsg = new UIMessage( UIMessage.MessageType.GO_TO_SUBSECTION, CityData.Instance.getCitySystem( cityName ) );
				aqua.MessageSystem.Instance.postMessage( uiMsg );
			}
		}

		/// <summary>
		/// Posts TRAVEL_TO with the city key derived from the label, using the same two-name
		/// mapping as the Back handler.
		/// </summary>
		private void travelButtonTouched( object sender, TouchEventArgs e )
		{
			string cityName = CityName.Text;
			if( cityName == "New Tandari" ) cityName = "NewTandari";
			else if( cityName == "Imperial City" ) cityName = "ImperialCity";
			var uiMsg = new UIMessage( UIMessage.MessageType.TRAVEL_TO, cityName );
			aqua.MessageSystem.Instance.postMessage( uiMsg );
		}

		/// <summary>
		/// Switches the labels to the current city's challenge and reward text, centres them, and
		/// swaps the Challenges button for the Travel button in the same spot.
		/// </summary>
		private void challengesButtonTouched( object sender, TouchEventArgs e )
		{
			text_Challenge.Visible = true;
			CityName.Text = CityName.Text;
			// Both texts come from UserData.Instance.CurrentCity, not from the label, so they
			// follow whatever city the user data holds.
			setCityInformation( CityData.Instance.getChallengeText( UserData.Instance.CurrentCity ) );
			setCityPopulation( CityData.Instance.getRewardText( UserData.Instance.CurrentCity ) );
			CityInformation.HorizontalAlignment = HorizontalAlignment.Center;
			CityPopulation.HorizontalAlignment = HorizontalAlignment.Center;

			TravelButton.Visible = true;
			ChallengesButton.Visible = false;

			// Makes the next Back press restore the city text instead of leaving the screen.
			showingChallenge_ = true;

			GameSoundManager.Instance.playSound("MenuOptionChoose");
		}

		/// <summary>
		/// Posts JUMP_TO with the city key derived from the label the same way the travel handler
		/// does.
		/// </summary>
		private void jumpButtonTouched( object sender, TouchEventArgs e )
		{
			string cityName = CityName.Text;
			if( cityName == "New Tandari" ) cityName = "NewTandari";
			else if( cityName == "Imperial City" ) cityName = "ImperialCity";
			var uiMsg = new UIMessage( UIMessage.MessageType.JUMP_TO, cityName );
			aqua.MessageSystem.Instance.postMessage( uiMsg );
		}

		/// <summary>
		/// Accepts any asset path, unlike setBackgroundImage, which only recognises its five city
		/// keys.
		/// </summary>
		public void setCityImage( String assetFileName )
		{
			CityImage.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset( assetFileName );
		}

		public void setCityInformation( String newInformation )
		{
			CityInformation.Text = newInformation;
		}

		public void setCityPopulation( String newInformation )
		{
			CityPopulation.Text = newInformation;
		}

		public void showTravelButton()
		{
			TravelButton.Visible = true;
		}

		public void showChallengesButton()
		{
			ChallengesButton.Visible = true;
		}

		/// <summary>
		/// Inverse of the handlers' mapping: "NewTandari" shows as "New Tandari" and "ImperialCity"
		/// as "Imperial City", while names such as "Sentellia" are shown unchanged.
		/// </summary>
		public void setCityName( String newName )
		{
			if( newName == "NewTandari" ) CityName.Text = "New Tandari";
			else if( newName == "ImperialCity" ) CityName.Text = "Imperial City";
			else CityName.Text = newName;
		}
	#endregion
	}
}
