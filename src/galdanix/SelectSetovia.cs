/*
 * Builds and runs the map screen for the Setovia star system: five city buttons with their name
 * labels, a ship marker, and Back, Skins, Shop and arrow buttons. The constructor builds and
 * positions the widgets through InitializeWidget and SetWidgetLayout. It then maps the city and
 * Back buttons by name in buttonDictionary_, wires the same touch and key handlers to every
 * button, and records each mapped button's centre scaled to screen pixels for getCoordinates.
 * Touches and the Circle key become UIMessage posts or scene changes, chosen by the pressed
 * button's Name. Outside code drives highlighting through setCityFlashState and
 * setShopButtonFlashState, and hiding the scene disposes its widgets and icon assets through
 * cleanUp.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	/// <summary>
	/// Whether a city belongs to this screen is decided by comparing CityData.getCitySystem with
	/// THIS_SYSTEM, and the city buttons are looked up by that same city name.
	/// </summary>
	public class SelectSetovia : Scene
	{
		/// <summary>
		/// Used as the Setovia button's Name, its dictionary key, its label text and the value
		/// getCitySystem results are compared with, so all four stay equal.
		/// </summary>
		private const string THIS_SYSTEM = "Setovia";
		
		private Label text_challenge;
		private Label text_okrom;
		private Label text_setovia;
		private Label text_cragus;
		private Label text_orium;
		private Label text_baiux;
		private ImageBox icon_Setovia;
		private Button Baiux;
		private Button Okrom;
		private Button Cragus;
		private Button Orium;
		private Button Setovia;
		private Button Back;
		private ImageBox Ship;
		private Button Skins;
		private Button Shop;
		private Button ArrowPrevious;
		
		/// <summary>
		/// Last orientation applied by SetWidgetLayout; onShowing and onShown branch on it to pick
		/// which widgets to hide and animate.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Maps each city name and "Back" to its button; names passed in as UserData.CurrentCity or
		/// to setCityFlashState must be keys here, or the lookup throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, Button> buttonDictionary_;
		
		/// <summary>
		/// Defaults to the horizontal 960 by 544 design, which the constructor's coordinate scaling
		/// reads back through DesignWidth and DesignHeight.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Every widget is created and named before any is styled or positioned, because
			// SetWidgetLayout and UpdateLanguage set properties on all of them; the names matter
			// because areaTouched dispatches on Button.Name.
			text_challenge = new Label();
			text_challenge.Name = "text_challenge";
			text_okrom = new Label();
			text_okrom.Name = "text_okrom";
			text_setovia = new Label();
			text_setovia.Name = "text_setovia";
			text_cragus = new Label();
			text_cragus.Name = "text_cragus";
			text_orium = new Label();
			text_orium.Name = "text_orium";
			text_baiux = new Label();
			text_baiux.Name = "text_baiux";
			icon_Setovia = new ImageBox();
			icon_Setovia.Name = "icon_Setovia";
			Baiux = new Button();
			Baiux.Name = "Baiux";
			Okrom = new Button();
			Okrom.Name = "Okrom";
			Cragus = new Button();
			Cragus.Name = "Cragus";
			Orium = new Button();
			Orium.Name = "Orium";
			Setovia = new Button();
			Setovia.Name = THIS_SYSTEM;
			Back = new Button();
			Back.Name = "Back";
			Ship = new ImageBox();
			Ship.Name = "Ship";
			Skins = new Button();
			Skins.Name = "Skins";
			Shop = new Button();
			Shop.Name = "Shop";
			ArrowPrevious = new Button();
			ArrowPrevious.Name = "ArrowPrevious";
			
			// text_challenge
			text_challenge.TextColor = new UIColor(254f / 255f, 160f / 255f, 0f / 255f, 255f / 255f);
			text_challenge.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_challenge.LineBreak = LineBreak.Word;
			text_challenge.HorizontalAlignment = HorizontalAlignment.Center;
			text_challenge.VerticalAlignment = VerticalAlignment.Top;
			
			// text_okrom
			text_okrom.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			text_okrom.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_okrom.LineBreak = LineBreak.Character;
			text_okrom.HorizontalAlignment = HorizontalAlignment.Center;
			text_okrom.VerticalAlignment = VerticalAlignment.Bottom;
			text_okrom.TextShadow = new TextShadowSettings()
			{
				Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};
			
			// text_setovia
			text_setovia.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			text_setovia.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_setovia.LineBreak = LineBreak.Character;
			text_setovia.TextShadow = new TextShadowSettings()
			{
				Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};
			
			// text_cragus
			text_cragus.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			text_cragus.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_cragus.LineBreak = LineBreak.Character;
			text_cragus.HorizontalAlignment = HorizontalAlignment.Right;
			text_cragus.TextShadow = new TextShadowSettings()
			{
				Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};
			
			// text_orium
			text_orium.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			text_orium.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_orium.LineBreak = LineBreak.Character;
			text_orium.TextShadow = new TextShadowSettings()
			{
				Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};
			
			// text_baiux
			text_baiux.TextColor = new UIColor(243f / 255f, 84f / 255f, 64f / 255f, 255f / 255f);
			text_baiux.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			text_baiux.LineBreak = LineBreak.Character;
			text_baiux.VerticalAlignment = VerticalAlignment.Bottom;
			text_baiux.TextShadow = new TextShadowSettings()
			{
				Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 229f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};
			
			// icon_Setovia
			icon_Setovia.Image = new ImageAsset("/Application/assets/missions/mission_icon_setovia.png");
			
			// Baiux
			Baiux.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			// White at zero alpha as the background filter hides the button's own background so
			// only its icon shows; setShopButtonFlashState uses the same property with full alpha.
			Baiux.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// Okrom
			Okrom.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			Okrom.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// Cragus
			Cragus.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			Cragus.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// Orium
			Orium.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			Orium.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// Setovia
			Setovia.TextColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
			Setovia.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Setovia.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// Back
			Back.IconImage = null;
			Back.Style = ButtonStyle.Custom;
			// The nine-patch margins keep the left and right 42-pixel and top and bottom 27-pixel
			// borders of the zoom images unscaled when the button is stretched, for example to 256
			// by 64 in the horizontal layout.
			Back.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/missions/mission_zoom_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/missions/mission_zoom_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};
			
			// Ship
			Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
			Ship.ImageScaleType = ImageScaleType.AspectInside;
			
			// Skins
			Skins.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			Skins.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Skins.Style = ButtonStyle.Custom;
			Skins.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16),
			};
			
			// Shop
			Shop.TextColor = new UIColor(254f / 255f, 249f / 255f, 249f / 255f, 255f / 255f);
			Shop.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Shop.Style = ButtonStyle.Custom;
			Shop.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16),
			};
			
			// ArrowPrevious
			ArrowPrevious.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_down_32x32.png");
			ArrowPrevious.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
			
			// SelectSetovia
			RootWidget.AddChildLast(text_challenge);
			RootWidget.AddChildLast(text_okrom);
			RootWidget.AddChildLast(text_setovia);
			RootWidget.AddChildLast(text_cragus);
			RootWidget.AddChildLast(text_orium);
			RootWidget.AddChildLast(text_baiux);
			RootWidget.AddChildLast(icon_Setovia);
			RootWidget.AddChildLast(Baiux);
			RootWidget.AddChildLast(Okrom);
			RootWidget.AddChildLast(Cragus);
			RootWidget.AddChildLast(Orium);
			RootWidget.AddChildLast(Setovia);
			RootWidget.AddChildLast(Back);
			RootWidget.AddChildLast(Ship);
			RootWidget.AddChildLast(Skins);
			RootWidget.AddChildLast(Shop);
			RootWidget.AddChildLast(ArrowPrevious);
			
			// Attached once; onShowing hides Skins and Shop each time the scene starts showing,
			// and onShown slides them back in.
			Showing += new EventHandler(onShowing);
			Shown += new EventHandler(onShown);
			
			// Layout runs after all children exist and UpdateLanguage runs after layout, since
			// both only set properties on the widgets created above.
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}
		
		/// <summary>
		/// Any value other than Vertical takes the 960 by 544 horizontal layout. Calling this again
		/// resets Ship to its layout position and leaves coordinatesDictionary_ as the constructor
		/// computed it.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
				// In the vertical design many widgets share one position and size, for example all
				// five city buttons at (199, 358), 214 by 56.
				case LayoutOrientation.Vertical:
					DesignWidth = 544;
					DesignHeight = 960;
					
					text_challenge.SetPosition(-14, 0);
					text_challenge.SetSize(214, 36);
					text_challenge.Anchors = Anchors.None;
					text_challenge.Visible = true;
					
					text_okrom.SetPosition(0, 95);
					text_okrom.SetSize(214, 36);
					text_okrom.Anchors = Anchors.None;
					text_okrom.Visible = true;
					
					text_setovia.SetPosition(0, 95);
					text_setovia.SetSize(214, 36);
					text_setovia.Anchors = Anchors.None;
					text_setovia.Visible = true;
					
					text_cragus.SetPosition(0, 95);
					text_cragus.SetSize(214, 36);
					text_cragus.Anchors = Anchors.None;
					text_cragus.Visible = true;
					
					text_orium.SetPosition(0, 95);
					text_orium.SetSize(214, 36);
					text_orium.Anchors = Anchors.None;
					text_orium.Visible = true;
					
					text_baiux.SetPosition(0, 95);
					text_baiux.SetSize(214, 36);
					text_baiux.Anchors = Anchors.None;
					text_baiux.Visible = true;
					
					icon_Setovia.SetPosition(14, 60);
					icon_Setovia.SetSize(200, 200);
					icon_Setovia.Anchors = Anchors.None;
					icon_Setovia.Visible = true;
					
					Baiux.SetPosition(199, 358);
					Baiux.SetSize(214, 56);
					Baiux.Anchors = Anchors.None;
					Baiux.Visible = true;
					
					Okrom.SetPosition(199, 358);
					Okrom.SetSize(214, 56);
					Okrom.Anchors = Anchors.None;
					Okrom.Visible = true;
					
					Cragus.SetPosition(199, 358);
					Cragus.SetSize(214, 56);
					Cragus.Anchors = Anchors.None;
					Cragus.Visible = true;
					
					Orium.SetPosition(199, 358);
					Orium.SetSize(214, 56);
					Orium.Anchors = Anchors.None;
					Orium.Visible = true;
					
					Setovia.SetPosition(199, 358);
					Setovia.SetSize(214, 56);
					Setovia.Anchors = Anchors.None;
					Setovia.Visible = true;
					
					Back.SetPosition(48, 441);
					Back.SetSize(214, 56);
					Back.Anchors = Anchors.None;
					Back.Visible = true;
					
					Ship.SetPosition(627, 136);
					Ship.SetSize(200, 200);
					Ship.Anchors = Anchors.None;
					Ship.Visible = true;
					
					Skins.SetPosition(640, 480);
					Skins.SetSize(214, 56);
					Skins.Anchors = Anchors.None;
					Skins.Visible = true;
					
					Shop.SetPosition(640, 480);
					Shop.SetSize(214, 56);
					Shop.Anchors = Anchors.None;
					Shop.Visible = true;
					
					ArrowPrevious.SetPosition(639, 104);
					ArrowPrevious.SetSize(214, 56);
					ArrowPrevious.Anchors = Anchors.None;
					ArrowPrevious.Visible = true;
					
					break;
					
				default:
					DesignWidth = 960;
					DesignHeight = 544;
					
					text_challenge.SetPosition(0, 0);
					text_challenge.SetSize(960, 72);
					text_challenge.Anchors = Anchors.None;
					// In this orientation, only setCityFlashState makes the challenge label
					// visible, and only when the capital is the current city.
					text_challenge.Visible = false;
					
					text_okrom.SetPosition(160, 352);
					text_okrom.SetSize(182, 53);
					text_okrom.Anchors = Anchors.None;
					text_okrom.Visible = true;
					
					text_setovia.SetPosition(560, 222);
					text_setovia.SetSize(182, 60);
					text_setovia.Anchors = Anchors.None;
					text_setovia.Visible = true;
					
					text_cragus.SetPosition(42, 222);
					text_cragus.SetSize(174, 60);
					text_cragus.Anchors = Anchors.None;
					text_cragus.Visible = true;
					
					text_orium.SetPosition(742, 406);
					text_orium.SetSize(199, 59);
					text_orium.Anchors = Anchors.None;
					text_orium.Visible = true;
					
					text_baiux.SetPosition(530, 55);
					text_baiux.SetSize(159, 47);
					text_baiux.Anchors = Anchors.None;
					text_baiux.Visible = true;
					
					icon_Setovia.SetPosition(450, 200);
					icon_Setovia.SetSize(100, 100);
					icon_Setovia.Anchors = Anchors.None;
					icon_Setovia.Visible = true;
					
					Baiux.SetPosition(382, 40);
					Baiux.SetSize(236, 120);
					Baiux.Anchors = Anchors.None;
					Baiux.Visible = true;
					
					Okrom.SetPosition(130, 368);
					Okrom.SetSize(240, 134);
					Okrom.Anchors = Anchors.None;
					Okrom.Visible = true;
					
					Cragus.SetPosition(125, 175);
					Cragus.SetSize(250, 150);
					Cragus.Anchors = Anchors.None;
					Cragus.Visible = true;
					
					Orium.SetPosition(586, 368);
					Orium.SetSize(250, 134);
					Orium.Anchors = Anchors.None;
					Orium.Visible = true;
					
					// Setovia's centre works out to (375 + 250/2, 162 + 175/2) = (500, 249.5), the
					// point the constructor scales into coordinatesDictionary_ and centres Ship on
					// when the current city is Setovia.
					Setovia.SetPosition(375, 162);
					Setovia.SetSize(250, 175);
					Setovia.Anchors = Anchors.None;
					Setovia.Visible = true;
					
					Back.SetPosition(-30, 480);
					Back.SetSize(256, 64);
					// The Bottom and Left anchors keep Back pinned to the lower left if the root
					// widget is resized; Skins and Shop pin to the lower right the same way.
					Back.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
					Back.Visible = true;
					
					Ship.SetPosition(271, 149);
					Ship.SetSize(64, 64);
					Ship.Anchors = Anchors.None;
					Ship.Visible = true;
					
					Skins.SetPosition(640, 486);
					Skins.SetSize(142, 51);
					Skins.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
					Skins.Visible = true;
					
					Shop.SetPosition(800, 486);
					Shop.SetSize(142, 51);
					Shop.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
					Shop.Visible = true;
					
					ArrowPrevious.SetPosition(400, 480);
					ArrowPrevious.SetSize(64, 64);
					ArrowPrevious.Anchors = Anchors.Bottom;
					ArrowPrevious.Visible = true;
					
					break;
			}
			// Recorded last so that onShowing and onShown see the orientation just applied.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Sets fixed English strings; the title is what buttonPressed and the Back branch of
		/// areaTouched send with SHOW_GALAXY when this is the current scene.
		/// </summary>
		public void UpdateLanguage()
		{
			text_challenge.Text = "Challenge available at Setovia";
			text_okrom.Text = "Okrom";
			text_setovia.Text = THIS_SYSTEM;
			text_cragus.Text = "Cragus";
			text_orium.Text = "Orium";
			text_baiux.Text = "Baiux";
			Skins.Text = "SKINS";
			Shop.Text = "SHOP";
			
			Title = "SelectSetovia";
		}
		
		/// <summary>
		/// Hides Skins and Shop, and in the vertical layout the challenge label too, before the
		/// scene appears, so the slide-in effects in onShown start from hidden widgets. This
		/// overrides the constructor's Skins.Visible = true on every showing.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					text_challenge.Visible = false;
					Skins.Visible = false;
					Shop.Visible = false;
					break;
					
				default:
					Skins.Visible = false;
					Shop.Visible = false;
					break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					new SlideInEffect()
					{
						Widget = text_challenge,
						MoveDirection = FourWayDirection.Down,
					}.Start();
					// The if governs only the Skins effect that follows it; Shop slides in at any
					// ShopSkinLevel, so at level 0 Skins stays hidden from onShowing while Shop
					// still appears.
					if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					new SlideInEffect()
					{
						Widget = Skins,
						MoveDirection = FourWayDirection.Up,
					}.Start();
					new SlideInEffect()
					{
						Widget = Shop,
						MoveDirection = FourWayDirection.Left,
					}.Start();
					break;
					
				default:
					// Same rule as the vertical branch: Skins slides in only when ShopSkinLevel is
					// above 0, and Shop always does.
					if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					new SlideInEffect()
					{
						Widget = Skins,
						MoveDirection = FourWayDirection.Up,
					}.Start();
					new SlideInEffect()
					{
						Widget = Shop,
						MoveDirection = FourWayDirection.Left,
					}.Start();
					break;
			}
		}
		
		public SelectSetovia ()
		{
			// Must exist before the button loop below, which fills it with one entry per
			// buttonDictionary_ key.
			coordinatesDictionary_ = new Dictionary<string, Vector2>();
			
			// Set up graphics
			InitializeWidget( );
			
			// The four icon assets are loaded once and shared by the icon swaps in
			// setCityFlashState; cleanUp and the finalizer dispose them.
			flashingCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic_green.png");
			whiteCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			
			capitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_setovia.png");
			greenCapitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_setovia_green.png");
			
			// Skins, Shop and ArrowPrevious are left out, so they get their handlers separately
			// below and no coordinates entry.
			buttonDictionary_ = new Dictionary<string, Button>()
			{
				{THIS_SYSTEM, Setovia},
				{"Okrom", Okrom},
				{"Orium", Orium},
				{"Cragus", Cragus},
				{"Baiux", Baiux},
				{"Back", Back},
			};
			
			// Iterate through each button, assigning the touch and key handlers
			foreach(var kvp in buttonDictionary_)
			{
				// Every mapped button, Back included, gets the same two handlers. Its centre is
				// taken from the horizontal layout and scaled by screen size over design size on
				// each axis. On a 960 by 544 screen both factors are 1, so Setovia maps to (500,
				// 249.5); a screen twice as wide and tall would give (1000, 499).
				kvp.Value.ButtonAction += new EventHandler<TouchEventArgs>( areaTouched );
				kvp.Value.KeyEventReceived += new EventHandler<KeyEventArgs>( buttonPressed );
				
				// Set up our coordinate dictionary at the same time and scale
				coordinatesDictionary_[kvp.Key] = new Vector2(
					getCentreX(kvp.Value) * ((float)aqua.GraphicsSystem.Instance.Context.Screen.Width / (float)DesignWidth),
					getCentreY(kvp.Value) * ((float)aqua.GraphicsSystem.Instance.Context.Screen.Height / (float)DesignHeight));
			}		
			
			// Replaces the 25-point system fonts set in InitializeWidget with a 28-point TTF for
			// all labels and the Skins and Shop text; the Setovia button keeps its system font.
			var font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, FontStyle.Regular);
			
			text_okrom.Font = font;
			text_orium.Font = font;
			text_setovia.Font = font;
			text_cragus.Font = font;
			text_baiux.Font = font;
			text_challenge.Font = font;
			
			Skins.TextFont = font;
			Shop.TextFont = font;
			
			Skins.ButtonAction += new EventHandler<TouchEventArgs>( areaTouched );
			Skins.KeyEventReceived += new EventHandler<KeyEventArgs>( buttonPressed );
			
			Shop.ButtonAction += new EventHandler<TouchEventArgs>( areaTouched );
			Shop.KeyEventReceived += new EventHandler<KeyEventArgs>( buttonPressed );
			
			ArrowPrevious.ButtonAction += new EventHandler<TouchEventArgs>( areaTouched );
			ArrowPrevious.KeyEventReceived += new EventHandler<KeyEventArgs>( buttonPressed );
			
			// Shows Skins only when ShopSkinLevel is above 0, though onShowing hides it again
			// before the scene appears.
			if ((int)UserData.Instance.ActualData.ShopSkinLevel > 0) Skins.Visible = true;
			
			// The dialog is sized to fill the root widget; areaTouched shows it for Skins and
			// cleanUp disposes it.
			SkinSelectDialog = new SkinSelectDialog();
			SkinSelectDialog.SetSize(RootWidget.Width, RootWidget.Height);
			Back.SetFocus(true);
			
			Ship.Visible = false;
			
			// Places the marker only when the current city belongs to Setovia, and CurrentCity
			// must then be a buttonDictionary_ key. Centring subtracts half the marker size:
			// Cragus at (125, 175), sized 250 by 150, has its centre at (250, 250), so the 64 by
			// 64 ship goes to (218, 218).
			if (CityData.Instance.getCitySystem(UserData.Instance.CurrentCity) == THIS_SYSTEM)
			{
				Ship.Visible = true;
				// Keeps the marker from taking touches meant for the city button under it.
				Ship.TouchResponse = false;
				Ship.X = getCentreX(buttonDictionary_[UserData.Instance.CurrentCity]) - Ship.Width * 0.5f;
				Ship.Y = getCentreY(buttonDictionary_[UserData.Instance.CurrentCity]) - Ship.Height * 0.5f;
			}
			
			// After Hidden fires, this scene's widgets, dialog and icon assets are disposed, so an
			// instance serves one showing.
			Hidden += new EventHandler(cleanUp);
		}
		
		/// <summary>
		/// Disposes only the four icon assets, which cleanUp also disposes when the scene has been
		/// hidden.
		/// </summary>
		~SelectSetovia()
		{
			flashingCityIcon_.Dispose();
			whiteCityIcon_.Dispose();
			
			greenCapitalCityIcon_.Dispose();
			capitalCityIcon_.Dispose();
		}
		
		/// <summary>
		/// Created in the constructor; the private setter keeps outside code from replacing it.
		/// </summary>
		public SkinSelectDialog SkinSelectDialog { get; private set; }
		
		/// <summary>
		/// Disposes the dialog, every widget and the four shared icon assets; after this none of
		/// them may be used, including through setCityFlashState or setShopButtonFlashState.
		/// </summary>
		public void cleanUp(object sender, EventArgs e)
		{
			SkinSelectDialog.Dispose();
			
			text_okrom.Dispose();
			text_setovia.Dispose();
			text_cragus.Dispose();
			text_orium.Dispose();
			text_baiux.Dispose();
			
			text_challenge.Dispose();
			
			icon_Setovia.Dispose();
			Baiux.Dispose();
			Okrom.Dispose();
			Cragus.Dispose();
			Orium.Dispose();
			Setovia.Dispose();
			Back.Dispose();
			Ship.Dispose();
			
			Skins.Dispose();
			Shop.Dispose();
			ArrowPrevious.Dispose();
			
			flashingCityIcon_.Dispose();
			whiteCityIcon_.Dispose();
			greenCapitalCityIcon_.Dispose();
			capitalCityIcon_.Dispose();
	    }
		
		/// <summary>
		/// Names from other systems are skipped. The capital swaps icon_Setovia rather than a
		/// button icon, and it toggles the challenge label only when it is also the current city.
		/// Any other Setovia-system name swaps its button's icon between green and white. For
		/// example, with [Okrom, Setovia], true and current city Okrom, and both in Setovia:
		/// Okrom's icon turns green, icon_Setovia turns green and the label is unchanged.
		/// </summary>
		public void setCityFlashState(List<string> cityNames, Boolean flashState)
		{
			foreach(string buttonName in cityNames)
			{
				if (CityData.Instance.getCitySystem(buttonName) == THIS_SYSTEM)
				{
					if (buttonName == THIS_SYSTEM)
					{
						if (buttonName == UserData.Instance.CurrentCity)
						{
							text_challenge.Visible = flashState;
						}
						
						icon_Setovia.Image = flashState ? greenCapitalCityIcon_ : capitalCityIcon_;
					}
					else buttonDictionary_[buttonName].IconImage = flashState ? flashingCityIcon_ : whiteCityIcon_;
				}
			}
		}

		public void setShopButtonFlashState(Boolean flashState)
		{
			// Flashing tints the Shop background yellow (red and green 1, blue 0); otherwise the
			// filter returns to opaque white, unlike the zero alpha the city buttons use.
			if (flashState) Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 0.0f, 1.0f);
			else Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		/// <summary>
		/// Returns the dictionary itself rather than a copy, so callers see and can change the
		/// scene's centres keyed by city name and "Back".
		/// </summary>
		public Dictionary<string, Vector2> getCoordinates()
		{
			return coordinatesDictionary_;
		}
		
		private Dictionary<string, Vector2> coordinatesDictionary_;
		private ImageAsset flashingCityIcon_;
		private ImageAsset whiteCityIcon_;
		private ImageAsset greenCapitalCityIcon_;
		private ImageAsset capitalCityIcon_;

		/// <summary>
		/// Centre in design coordinates from the widget's current X and width; for example, Back in
		/// the horizontal layout gives -30 + 256 × 0.5 = 98.
		/// </summary>
		private float getCentreX(Button button)
		{
			return button.X + button.Width * 0.5f;
		}
		
		private float getCentreY(Button button)
		{
			return button.Y + button.Height * 0.5f;
		}
		
		private void buttonPressed( object sender, KeyEventArgs e )
		{
			// Only a Circle key release posts SHOW_GALAXY with the current scene's title; all
			// other keys and key presses are ignored, whichever button received them.
			if (e.KeyType == KeyType.Circle && e.KeyEventType == KeyEventType.Up) aqua.MessageSystem.Instance.postMessage(new UIMessage(UIMessage.MessageType.SHOW_GALAXY,  UISystem.CurrentScene.Title));
		}
		
		private void areaTouched( object sender, TouchEventArgs e )
		{
			// The sender must be a Button or the cast throws. Back posts SHOW_GALAXY, Skins opens
			// the dialog, Shop replaces the scene with a new ShopScreen, ArrowPrevious posts
			// GO_TO_SUBSECTION for ImperialCity, and any other name posts SHOW_CITY_SCREEN.
			var name = ((Button)sender).Name;
			
			if (name == "Back")
			{
				GameSoundManager.Instance.playSound("MenuBack");
				var message = new UIMessage (UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title);
				aqua.MessageSystem.Instance.postMessage (message);
			}
			else if (name == "Skins")
			{
				SkinSelectDialog.Show();
				UISystem.FocusActive = false;
				GameSoundManager.Instance.playSound( "MenuShop" );
			}
			else if (name == "Shop")
			{
				UISystem.SetScene(new ShopScreen());
				GameSoundManager.Instance.playSound( "MenuShop" );
			}
			else if (name == "ArrowPrevious")
			{
				var message = new UIMessage(UIMessage.MessageType.GO_TO_SUBSECTION, "ImperialCity");
				aqua.MessageSystem.Instance.postMessage( message );
			}
			else
			{
				// The ship marker stands for the current city
				if (name == "Ship") name = UserData.Instance.CurrentCity;
				
				// Setovia's button is named THIS_SYSTEM, so the capital arrives here as "Setovia",
				// the same key used in buttonDictionary_ and coordinatesDictionary_.
				var message = new UIMessage(UIMessage.MessageType.SHOW_CITY_SCREEN, name);
				aqua.MessageSystem.Instance.postMessage(message);
			}
		}
	}
}
