/*
 * Builds the New Tandari map screen, where city buttons, a ship marker, shop and skin buttons and
 * two arrows lead to other screens. InitializeWidget creates, styles and places every widget. The
 * constructor then wires the touch and key handlers, computes the screen-space centres of the city
 * buttons and places the ship on the current city. Touches are told apart by widget Name and
 * become messages for MessageSystem, except Skins, which opens an in-scene dialog, and Shop, which
 * swaps the scene. Widgets and icon images are disposed when the scene is hidden.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;
using aqua;

namespace galdanix
{
	/// <summary>
	/// Holds the widget fields, the city lookup tables and the four swappable icon images. The
	/// generated layout code and the custom code below both read and write these fields.
	/// </summary>
	public class SelectNewTandari : Scene
	{
		 // this system' name, as stated in the constructor
        const string THIS_SYSTEM = "NewTandari";

		/// <summary>
		/// Caption shown when a challenge is available. It is hidden in the horizontal layout and
		/// is made visible only through setCityFlashState.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label text_challenge;

		/// <summary>
		/// City name captions; each sits over or near the matching city button in the horizontal
		/// layout.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label text_kribel;

		private Sce.PlayStation.HighLevel.UI.Label text_ragmar;

		private Sce.PlayStation.HighLevel.UI.Label text_abaris;

		private Sce.PlayStation.HighLevel.UI.Label text_thanatos;

		private Sce.PlayStation.HighLevel.UI.Label text_new_tandari;

		/// <summary>
		/// Returns to the galaxy view; its Name "Back" is the key areaTouched matches on.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button Back;

		/// <summary>
		/// Capital-city icon drawn as a separate image; setCityFlashState swaps its image because
		/// the NewTandari button itself carries no icon.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.ImageBox icon_NewTandari;

		/// <summary>
		/// City buttons start with the generic white icon and a fully transparent background
		/// filter, so only the icon shows; their Names double as city keys in messages.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button Ragmar;

		private Sce.PlayStation.HighLevel.UI.Button Abaris;

		private Sce.PlayStation.HighLevel.UI.Button Thanatos;

		private Sce.PlayStation.HighLevel.UI.Button Kribel;

		private Sce.PlayStation.HighLevel.UI.Button NewTandari;

		/// <summary>
		/// Player marker; hidden unless the current city belongs to this system, in which case the
		/// constructor centres it on that city's button.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.ImageBox Ship;

		/// <summary>
		/// Opens SkinSelectDialog; it only slides in when the player's ShopSkinLevel is above zero.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button Skins;

		/// <summary>
		/// Replaces the whole scene with a new ShopScreen when touched.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button Shop;

		/// <summary>
		/// Posts a move to the "Sentellia" subsection; ArrowNext posts "Heliopolis".
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button ArrowPrevious;

		private Sce.PlayStation.HighLevel.UI.Button ArrowNext;

		
		/// <summary>
		/// Orientation last applied by SetWidgetLayout; onShowing and onShown read it to choose
		/// which widgets to hide and animate.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// Maps each city key, plus "Back", to its button. It is used to hook up handlers, compute
		/// centres, place the ship and switch icons, so every city of this system that is looked up
		/// must be a key here.
		/// </summary>
		private Dictionary<string, Button> buttonDictionary_;
		
		/// <summary>
		/// Green generic icon used for a non-capital city while it flashes.
		/// </summary>
		private ImageAsset flashingCityIcon_;
		
		/// <summary>
		/// Plain generic icon restored when a non-capital city stops flashing.
		/// </summary>
		private ImageAsset whiteCityIcon_;
		
		/// <summary>
		/// Green capital icon put on icon_NewTandari while the capital flashes.
		/// </summary>
		private ImageAsset greenCapitalCityIcon_;
		
		/// <summary>
		/// Plain capital icon restored when the capital stops flashing.
		/// </summary>
		private ImageAsset capitalCityIcon_;
		
		/// <summary>
		/// Default entry point; it always builds the landscape (960 x 544) layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Order matters: widgets must exist before they are styled, added to RootWidget or
		/// positioned by SetWidgetLayout, which dereferences every field. UpdateLanguage runs last
		/// so the labels have text.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{						
			// Create all widgets
			this.text_challenge = new Sce.PlayStation.HighLevel.UI.Label();
			// These Names are what areaTouched compares against, so renaming a widget changes
			// which branch handles it.
			this.text_challenge.Name = "text_challenge";
			
			this.text_kribel = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_kribel.Name = "text_kribel";
			
			this.text_ragmar = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_ragmar.Name = "text_ragmar";
			
			this.text_abaris = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_abaris.Name = "text_abaris";
			
			this.text_thanatos = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_thanatos.Name = "text_thanatos";
			
			this.text_new_tandari = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_new_tandari.Name = "text_new_tandari";
			
			this.Back = new Sce.PlayStation.HighLevel.UI.Button();
			this.Back.Name = "Back";
			
			this.icon_NewTandari = new Sce.PlayStation.HighLevel.UI.ImageBox();
			this.icon_NewTandari.Name = "icon_NewTandari";
			
			this.Ragmar = new Sce.PlayStation.HighLevel.UI.Button();
			this.Ragmar.Name = "Ragmar";
			
			this.Abaris = new Sce.PlayStation.HighLevel.UI.Button();
			this.Abaris.Name = "Abaris";
			
			this.Thanatos = new Sce.PlayStation.HighLevel.UI.Button();
			this.Thanatos.Name = "Thanatos";
			
			this.Kribel = new Sce.PlayStation.HighLevel.UI.Button();
			this.Kribel.Name = "Kribel";
			
			this.NewTandari = new Sce.PlayStation.HighLevel.UI.Button();
			this.NewTandari.Name = THIS_SYSTEM;
			
			this.Ship = new Sce.PlayStation.HighLevel.UI.ImageBox();
			this.Ship.Name = "Ship";
			
			this.Skins = new Sce.PlayStation.HighLevel.UI.Button();
			this.Skins.Name = "Skins";
			
			this.Shop = new Sce.PlayStation.HighLevel.UI.Button();
			this.Shop.Name = "Shop";
			
			this.ArrowPrevious = new Sce.PlayStation.HighLevel.UI.Button();
			this.ArrowPrevious.Name = "ArrowPrevious";
			
			this.ArrowNext = new Sce.PlayStation.HighLevel.UI.Button();
			this.ArrowNext.Name = "ArrowNext";
			
			// text_challenge
			this.text_challenge.TextColor = new UIColor(0.996078431372549f, 0.627450980392157f, 0f, 1f);
			this.text_challenge.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_challenge.LineBreak = LineBreak.Word;
			this.text_challenge.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_challenge.VerticalAlignment = VerticalAlignment.Top;
			
			// text_kribel
			this.text_kribel.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_kribel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_kribel.LineBreak = LineBreak.Character;
			this.text_kribel.HorizontalAlignment = HorizontalAlignment.Right;
			this.text_kribel.TextShadow = 
			new TextShadowSettings() {
				Color = new UIColor(0f, 0f, 0f, 0.898039215686275f), 
				HorizontalOffset = 2f, 
				VerticalOffset = 2f
			};
			
			// text_ragmar
			this.text_ragmar.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_ragmar.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_ragmar.LineBreak = LineBreak.Character;
			this.text_ragmar.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_ragmar.TextShadow = 
			new TextShadowSettings() {
				Color = new UIColor(0f, 0f, 0f, 0.898039215686275f), 
				HorizontalOffset = 2f, 
				VerticalOffset = 2f
			};
			
			// text_abaris
			this.text_abaris.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_abaris.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_abaris.LineBreak = LineBreak.Character;
			this.text_abaris.HorizontalAlignment = HorizontalAlignment.Right;
			this.text_abaris.TextShadow = 
			new TextShadowSettings() {
				Color = new UIColor(0f, 0f, 0f, 0.898039215686275f), 
				HorizontalOffset = 2f, 
				VerticalOffset = 2f
			};
			
			// text_thanatos
			this.text_thanatos.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_thanatos.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_thanatos.LineBreak = LineBreak.Character;
			this.text_thanatos.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_thanatos.TextShadow = 
			new TextShadowSettings() {
				Color = new UIColor(0f, 0f, 0f, 0.898039215686275f), 
				HorizontalOffset = 2f, 
				VerticalOffset = 2f
			};
			
			// text_new_tandari
			this.text_new_tandari.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_new_tandari.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_new_tandari.LineBreak = LineBreak.Word;
			this.text_new_tandari.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_new_tandari.VerticalAlignment = VerticalAlignment.Bottom;
			this.text_new_tandari.TextShadow = 
			new TextShadowSettings() {
				Color = new UIColor(0f, 0f, 0f, 0.898039215686275f), 
				HorizontalOffset = 2f, 
				VerticalOffset = 2f
			};
			
			// Back
			this.Back.IconImage = null;
			// Custom style lets the blue and red images below replace the default button look for
			// the normal and pressed states.
			this.Back.Style = ButtonStyle.Custom;
			this.Back.CustomImage = 
			new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/missions/mission_zoom_blue.png"), 
				BackgroundPressedImage = new ImageAsset("/Application/assets/missions/mission_zoom_red.png"), 
				BackgroundDisabledImage = null, 
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
			};
			
			// icon_NewTandari
			this.icon_NewTandari.Image = new ImageAsset("/Application/assets/missions/mission_icon_new_tandari.png");
			
			// Ragmar
			this.Ragmar.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			// An alpha of zero makes the button background invisible, leaving only the icon as the
			// touch target.
			this.Ragmar.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Abaris
			this.Abaris.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Abaris.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Thanatos
			this.Thanatos.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Thanatos.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Kribel
			this.Kribel.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Kribel.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// NewTandari
			this.NewTandari.TextColor = new UIColor(0f, 0f, 0f, 1f);
			this.NewTandari.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.NewTandari.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Ship
			this.Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
			this.Ship.ImageScaleType = ImageScaleType.AspectInside;
			
			// Skins
			this.Skins.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.Skins.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.Skins.Style = ButtonStyle.Custom;
			this.Skins.CustomImage = 
			new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"), 
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"), 
				BackgroundDisabledImage = null, 
				BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16)
			};
			
			// Shop
			this.Shop.TextColor = new UIColor(0.996078431372549f, 0.976470588235294f, 0.976470588235294f, 1f);
			this.Shop.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.Shop.Style = ButtonStyle.Custom;
			this.Shop.CustomImage = 
			new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"), 
				BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"), 
				BackgroundDisabledImage = null, 
				BackgroundNinePatchMargin = new NinePatchMargin(31, 15, 31, 16)
			};
			
			// ArrowPrevious
			this.ArrowPrevious.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_up_32x32.png");
			this.ArrowPrevious.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// ArrowNext
			this.ArrowNext.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_right_32x32.png");
			this.ArrowNext.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Add to root
			this.RootWidget.AddChildLast(this.text_challenge);
			this.RootWidget.AddChildLast(this.text_kribel);
			this.RootWidget.AddChildLast(this.text_ragmar);
			this.RootWidget.AddChildLast(this.text_abaris);
			this.RootWidget.AddChildLast(this.text_thanatos);
			this.RootWidget.AddChildLast(this.text_new_tandari);
			this.RootWidget.AddChildLast(this.Back);
			this.RootWidget.AddChildLast(this.icon_NewTandari);
			this.RootWidget.AddChildLast(this.Ragmar);
			this.RootWidget.AddChildLast(this.Abaris);
			this.RootWidget.AddChildLast(this.Thanatos);
			this.RootWidget.AddChildLast(this.Kribel);
			this.RootWidget.AddChildLast(this.NewTandari);
			this.RootWidget.AddChildLast(this.Ship);
			this.RootWidget.AddChildLast(this.Skins);
			this.RootWidget.AddChildLast(this.Shop);
			this.RootWidget.AddChildLast(this.ArrowPrevious);
			this.RootWidget.AddChildLast(this.ArrowNext);
			
			// Registered before the scene is shown so the hide-then-slide-in sequence in onShowing
			// and onShown runs on every display.
			Showing += onShowing;
			Shown += onShown;
			
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Sets the design resolution and the position, size, anchors and visibility of every
		/// widget for the given orientation. Any value other than Vertical falls to the landscape
		/// branch. Widgets must already exist.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
				// Portrait design size swaps the landscape width and height.
				DesignWidth = 544.0f;
				DesignHeight = 960.0f;
				
				this.text_challenge.SetPosition(-14.0f, 0.0f);
				this.text_challenge.SetSize(214.0f, 36.0f);
				this.text_challenge.Anchors = Anchors.None;
				this.text_challenge.Visible = true;
				
				this.text_kribel.SetPosition(0.0f, 95.0f);
				this.text_kribel.SetSize(214.0f, 36.0f);
				this.text_kribel.Anchors = Anchors.None;
				this.text_kribel.Visible = true;
				
				this.text_ragmar.SetPosition(0.0f, 95.0f);
				this.text_ragmar.SetSize(214.0f, 36.0f);
				this.text_ragmar.Anchors = Anchors.None;
				this.text_ragmar.Visible = true;
				
				this.text_abaris.SetPosition(0.0f, 95.0f);
				this.text_abaris.SetSize(214.0f, 36.0f);
				this.text_abaris.Anchors = Anchors.None;
				this.text_abaris.Visible = true;
				
				this.text_thanatos.SetPosition(0.0f, 95.0f);
				this.text_thanatos.SetSize(214.0f, 36.0f);
				this.text_thanatos.Anchors = Anchors.None;
				this.text_thanatos.Visible = true;
				
				this.text_new_tandari.SetPosition(0.0f, 95.0f);
				this.text_new_tandari.SetSize(214.0f, 36.0f);
				this.text_new_tandari.Anchors = Anchors.None;
				this.text_new_tandari.Visible = true;
				
				this.Back.SetPosition(48.0f, 441.0f);
				this.Back.SetSize(214.0f, 56.0f);
				this.Back.Anchors = Anchors.None;
				this.Back.Visible = true;
				
				this.icon_NewTandari.SetPosition(682.0f, 243.0f);
				this.icon_NewTandari.SetSize(200.0f, 200.0f);
				this.icon_NewTandari.Anchors = Anchors.None;
				this.icon_NewTandari.Visible = true;
				
				this.Ragmar.SetPosition(199.0f, 358.0f);
				this.Ragmar.SetSize(214.0f, 56.0f);
				this.Ragmar.Anchors = Anchors.None;
				this.Ragmar.Visible = true;
				
				this.Abaris.SetPosition(199.0f, 358.0f);
				this.Abaris.SetSize(214.0f, 56.0f);
				this.Abaris.Anchors = Anchors.None;
				this.Abaris.Visible = true;
				
				this.Thanatos.SetPosition(199.0f, 358.0f);
				this.Thanatos.SetSize(214.0f, 56.0f);
				this.Thanatos.Anchors = Anchors.None;
				this.Thanatos.Visible = true;
				
				this.Kribel.SetPosition(199.0f, 358.0f);
				this.Kribel.SetSize(214.0f, 56.0f);
				this.Kribel.Anchors = Anchors.None;
				this.Kribel.Visible = true;
				
				this.NewTandari.SetPosition(199.0f, 358.0f);
				this.NewTandari.SetSize(214.0f, 56.0f);
				this.NewTandari.Anchors = Anchors.None;
				this.NewTandari.Visible = true;
				
				this.Ship.SetPosition(627.0f, 136.0f);
				this.Ship.SetSize(200.0f, 200.0f);
				this.Ship.Anchors = Anchors.None;
				this.Ship.Visible = true;
				
				this.Skins.SetPosition(640.0f, 480.0f);
				this.Skins.SetSize(214.0f, 56.0f);
				this.Skins.Anchors = Anchors.None;
				this.Skins.Visible = true;
				
				this.Shop.SetPosition(640.0f, 480.0f);
				this.Shop.SetSize(214.0f, 56.0f);
				this.Shop.Anchors = Anchors.None;
				this.Shop.Visible = true;
				
				this.ArrowPrevious.SetPosition(331.0f, 8.0f);
				this.ArrowPrevious.SetSize(214.0f, 56.0f);
				this.ArrowPrevious.Anchors = Anchors.None;
				this.ArrowPrevious.Visible = true;
				
				this.ArrowNext.SetPosition(767.0f, 236.0f);
				this.ArrowNext.SetSize(214.0f, 56.0f);
				this.ArrowNext.Anchors = Anchors.None;
				this.ArrowNext.Visible = true;
				break;
				
			default:
				// Landscape design size. The constructor scales button centres against these
				// values, so changing them changes getCoordinates' results.
				DesignWidth = 960.0f;
				DesignHeight = 544.0f;
				
				this.text_challenge.SetPosition(0.0f, 0.0f);
				this.text_challenge.SetSize(960.0f, 72.0f);
				this.text_challenge.Anchors = Anchors.None;
				// The challenge caption starts hidden here and is shown later only by
				// setCityFlashState.
				this.text_challenge.Visible = false;
				
				this.text_kribel.SetPosition(292.0f, 79.0f);
				this.text_kribel.SetSize(189.0f, 56.0f);
				this.text_kribel.Anchors = Anchors.None;
				this.text_kribel.Visible = true;
				
				this.text_ragmar.SetPosition(0.0f, 74.0f);
				this.text_ragmar.SetSize(201.0f, 61.0f);
				this.text_ragmar.Anchors = Anchors.None;
				this.text_ragmar.Visible = true;
				
				this.text_abaris.SetPosition(104.0f, 376.0f);
				this.text_abaris.SetSize(204.0f, 54.0f);
				this.text_abaris.Anchors = Anchors.None;
				this.text_abaris.Visible = true;
				
				this.text_thanatos.SetPosition(393.0f, 374.0f);
				this.text_thanatos.SetSize(213.0f, 56.0f);
				this.text_thanatos.Anchors = Anchors.None;
				this.text_thanatos.Visible = true;
				
				this.text_new_tandari.SetPosition(578.0f, 116.0f);
				this.text_new_tandari.SetSize(243.0f, 79.0f);
				this.text_new_tandari.Anchors = Anchors.None;
				this.text_new_tandari.Visible = true;
				
				this.Back.SetPosition(-30.0f, 480.0f);
				this.Back.SetSize(256.0f, 64.0f);
				// Anchored to the left and bottom edges so the button keeps its corner when the
				// root size differs from the design size.
				this.Back.Anchors = Anchors.Height|Anchors.Width|Anchors.Left|Anchors.Bottom;
				this.Back.Visible = true;
				
				this.icon_NewTandari.SetPosition(650.0f, 200.0f);
				this.icon_NewTandari.SetSize(100.0f, 100.0f);
				this.icon_NewTandari.Anchors = Anchors.None;
				this.icon_NewTandari.Visible = true;
				
				// A negative X lets part of the button extend past the left edge. Its centre is
				// -55 + 310/2 = 100, 74 + 152/2 = 150.
				this.Ragmar.SetPosition(-55.0f, 74.0f);
				this.Ragmar.SetSize(310.0f, 152.0f);
				this.Ragmar.Anchors = Anchors.None;
				this.Ragmar.Visible = true;
				
				this.Abaris.SetPosition(200.0f, 274.0f);
				this.Abaris.SetSize(200.0f, 152.0f);
				this.Abaris.Anchors = Anchors.None;
				this.Abaris.Visible = true;
				
				this.Thanatos.SetPosition(375.0f, 275.0f);
				this.Thanatos.SetSize(250.0f, 150.0f);
				this.Thanatos.Anchors = Anchors.None;
				this.Thanatos.Visible = true;
				
				this.Kribel.SetPosition(400.0f, 75.0f);
				this.Kribel.SetSize(200.0f, 150.0f);
				this.Kribel.Anchors = Anchors.None;
				this.Kribel.Visible = true;
				
				// Centre is (700, 250), which is where the ship is drawn and what getCoordinates
				// reports on a 960 x 544 screen.
				this.NewTandari.SetPosition(600.0f, 175.0f);
				this.NewTandari.SetSize(200.0f, 150.0f);
				this.NewTandari.Anchors = Anchors.None;
				this.NewTandari.Visible = true;
				
				this.Ship.SetPosition(300.0f, 184.0f);
				this.Ship.SetSize(64.0f, 64.0f);
				this.Ship.Anchors = Anchors.None;
				this.Ship.Visible = true;
				
				this.Skins.SetPosition(639.0f, 486.0f);
				this.Skins.SetSize(142.0f, 51.0f);
				// Right and bottom anchors keep Skins and Shop in the lower-right corner.
				this.Skins.Anchors = Anchors.Height|Anchors.Width|Anchors.Right|Anchors.Bottom;
				this.Skins.Visible = true;
				
				this.Shop.SetPosition(800.0f, 486.0f);
				this.Shop.SetSize(142.0f, 51.0f);
				this.Shop.Anchors = Anchors.Height|Anchors.Width|Anchors.Right|Anchors.Bottom;
				this.Shop.Visible = true;
				
				this.ArrowPrevious.SetPosition(400.0f, 21.0f);
				this.ArrowPrevious.SetSize(64.0f, 64.0f);
				this.ArrowPrevious.Anchors = Anchors.Top;
				this.ArrowPrevious.Visible = true;
				
				this.ArrowNext.SetPosition(874.0f, 325.0f);
				this.ArrowNext.SetSize(64.0f, 64.0f);
				this.ArrowNext.Anchors = Anchors.Right;
				this.ArrowNext.Visible = true;
				break;
			}
			
			// Stored last so onShowing and onShown match the layout actually applied.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Update text and locale specific data on scene
		/// </summary>
		public void UpdateLanguage()
		{
			// Fixed English text; Title set here is also the argument posted with SHOW_GALAXY by
			// the Back and Cross handlers.
			text_challenge.Text = "Challenge available at New Tandari";
			text_kribel.Text = "Kribel";
			text_ragmar.Text = "Ragmar";
			text_abaris.Text = "Abaris";
			text_thanatos.Text = "Thanatos";
			text_new_tandari.Text = "New Tandari";
			Skins.Text = "SKINS";
			Shop.Text = "SHOP";
			Title = "SelectNewTandari";
		}
		
		/// <summary>
		/// Hides the widgets that onShown animates, so they start out of view before sliding in.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:

				this.text_challenge.Visible = false;
				this.Skins.Visible = false;
				this.Shop.Visible = false;
				break;
			default:

				// In landscape, text_challenge is left alone because its visibility is driven by
				// setCityFlashState.
				this.Skins.Visible = false;
				this.Shop.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// Starts slide-in effects on the widgets hidden in onShowing. Shop always slides in. Skins
		/// slides in only when ShopSkinLevel &gt; 0, so with level 0 it stays hidden.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
								
				// Only the portrait layout animates the challenge caption, sliding it down from
				// above.
				SlideInEffect text_challenge_effect = new SlideInEffect{Widget = this.text_challenge,
					MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Down
				};
				text_challenge_effect.Start();
								
				SlideInEffect Skins_effect = new SlideInEffect{Widget = this.Skins,
					MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Up
				};
				// The effect object is built either way, but started only for players who have
				// unlocked skins.
				if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					Skins_effect.Start();
								
				SlideInEffect Shop_effect = new SlideInEffect{Widget = this.Shop,
					MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Left
				};
				Shop_effect.Start();
				
				break;
			default:

								
				SlideInEffect Skins_effect1 = new SlideInEffect{Widget = this.Skins,
					MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Up
				};
				if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					Skins_effect1.Start();
								
				SlideInEffect Shop_effect1 = new SlideInEffect{Widget = this.Shop,
					MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Left
				};
				Shop_effect1.Start();
				break;
			}

		}
		
		/// <summary>
		/// Create a SelectNewTandari scene
		/// </summary>
		public SelectNewTandari ()
        {
			coordinatesDictionary_ = new Dictionary<string, Vector2>();
			InitializeWidget();
			
			// Start of CUSTOM CODE REGION
			
			flashingCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic_green.png");
            whiteCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            capitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_new_tandari.png");
            greenCapitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_new_tandari_green.png");
			
			// fill in the dicionary with cities
			buttonDictionary_ = new Dictionary<string, Button>()
			{
				{THIS_SYSTEM, NewTandari},
				{"Kribel", Kribel},
				{"Ragmar", Ragmar},
				{"Abaris", Abaris},
				{"Thanatos", Thanatos},
				{"Back", Back}
			};

			// Each entry gets the touch and key handlers and a centre scaled from design space to
			// the actual screen. For example, NewTandari's design centre (700, 250) on a 1920 x
			// 1088 screen becomes (1400, 500).
			foreach(KeyValuePair<string, Button> button in buttonDictionary_)
			{
				button.Value.ButtonAction += areaTouched;
				button.Value.KeyEventReceived += buttonPressed;
				coordinatesDictionary_[button.Key] = new Vector2(getCentreX(button.Value)*(GraphicsSystem.Instance.Context.Screen.Width/(float)DesignWidth ), 
				                                                 getCentreY(button.Value)*(GraphicsSystem.Instance.Context.Screen.Height/(float)DesignHeight) ); 
			}
			
			// set nicer font
			UIFont font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, FontStyle.Regular);
			text_kribel.Font = font;
			text_ragmar.Font = font;
			text_abaris.Font = font;
			text_thanatos.Font = font;
			text_new_tandari.Font = font;
			text_challenge.Font = font;
			Skins.TextFont = font;
			Shop.TextFont = font;
			
			// Skins, Shop and the arrows are not city buttons, so they are wired separately and
			// get no entry in coordinatesDictionary_.
			Skins.ButtonAction += areaTouched;
			Skins.KeyEventReceived += buttonPressed;
			
			Shop.ButtonAction += areaTouched;
			Shop.KeyEventReceived += buttonPressed;
			
            ArrowNext.ButtonAction += areaTouched;
            ArrowNext.KeyEventReceived += buttonPressed;
            
            ArrowPrevious.ButtonAction += areaTouched;
            ArrowPrevious.KeyEventReceived += buttonPressed;
			
			// onShowing hides Skins again before display; its final visibility comes from the
			// slide-in in onShown.
			if (UserData.Instance.ActualData.ShopSkinLevel > 0)
				Skins.Visible = true;
			
			// dialog to change skins is part of this screen
			SkinSelectDialog = new SkinSelectDialog();
			// The dialog covers the whole root widget; areaTouched shows it when Skins is touched.
			SkinSelectDialog.SetSize(RootWidget.Width, RootWidget.Height);

			// Gives key navigation a starting point on Back.
			Back.SetFocus(true);
			
			Ship.Visible = false;
			
			// The ship is placed only when the current city's system is this one, and then that
			// city must be a key in buttonDictionary_ or the lookup throws. For example, Kribel's
			// centre (500, 150) minus half of 64 x 64 puts the ship at (468, 118).
			if ( CityData.Instance.getCitySystem(UserData.Instance.CurrentCity) == THIS_SYSTEM )
			{
				Ship.Visible = true;
				// Touches on the marker are ignored so they reach the city button beneath.
				Ship.TouchResponse = false;
				Ship.X = getCentreX(buttonDictionary_[UserData.Instance.CurrentCity])-Ship.Width*0.5f;
				Ship.Y = getCentreY(buttonDictionary_[UserData.Instance.CurrentCity])-Ship.Height*0.5f;
			}
			
			// Resources are released when the scene is hidden, so the scene is not meant to be
			// shown again afterwards.
			Hidden += cleanUp;
			
			// End of CUSTOM CODE REGION
        }
				 
		/// <summary>
		/// 	Releases the widgets and images once the scene is hidden
		/// </summary>
		public void cleanUp(object sender, EventArgs e)
		{
			SkinSelectDialog.Dispose();
			text_kribel.Dispose();
			text_ragmar.Dispose();
			text_abaris.Dispose();
			text_thanatos.Dispose();
			text_new_tandari.Dispose();
			text_challenge.Dispose();
			Back.Dispose();
			icon_NewTandari.Dispose();
			Ragmar.Dispose();
			Abaris.Dispose();
			Thanatos.Dispose();
			Kribel.Dispose();
			NewTandari.Dispose();
			Ship.Dispose();
			Skins.Dispose();
			Shop.Dispose();
			ArrowPrevious.Dispose();
			ArrowNext.Dispose();
			
			flashingCityIcon_.Dispose();
            whiteCityIcon_.Dispose();
            greenCapitalCityIcon_.Dispose();
            capitalCityIcon_.Dispose();
		}

        // Start of CUSTOM CODE REGION
		
		/// <summary>
		/// dialog resposible for changing the skins
		/// </summary>
		public SkinSelectDialog SkinSelectDialog { get; private set; }
		
        /// <summary>
        /// Screen-space centres of the city and Back buttons, keyed like buttonDictionary_. Filled
        /// once in the constructor from the landscape layout.
        /// </summary>
        private Dictionary<string, Vector2> coordinatesDictionary_;
		
		/// <summary>
		/// Disposes the four icon assets when the object is collected.
		/// </summary>
		~SelectNewTandari()
		{
			flashingCityIcon_.Dispose();
            whiteCityIcon_.Dispose();
            greenCapitalCityIcon_.Dispose();
            capitalCityIcon_.Dispose();
		}
		
		/// <summary>
		/// For each named city whose system is this one, shows the flashing or the plain icon;
		/// cities of other systems are skipped. The capital swaps icon_NewTandari's image and
		/// toggles the challenge caption only when it is also the current city. Other cities swap
		/// their button's IconImage, which requires a buttonDictionary_ entry.
		/// </summary>
		public void setCityFlashState(List<string> cityNames, bool flashState)
		{
			foreach(string city in cityNames)
			{
				if ( CityData.Instance.getCitySystem(city) != THIS_SYSTEM )
				 continue;
				
				if ( city == THIS_SYSTEM)
				{
					if ( city == UserData.Instance.CurrentCity )
						text_challenge.Visible = flashState;
					
					icon_NewTandari.Image = flashState?greenCapitalCityIcon_:capitalCityIcon_;
				}
				else
					buttonDictionary_[city].IconImage = flashState?flashingCityIcon_:whiteCityIcon_;
			}
		}

		/// <summary>
		/// A true value tints the Shop background yellow by zeroing the blue channel; false
		/// restores a white filter, which leaves the images unchanged.
		/// </summary>
		public void setShopButtonFlashState(bool flashState)
		{
			if (flashState)
                Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 0.0f, 1.0f);
            else
                Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
        /// <summary>
        /// Returns the scene's own dictionary, so changes made by a caller affect later callers
        /// too.
        /// </summary>
        public Dictionary<string, Vector2> getCoordinates()
        {
            return coordinatesDictionary_;
        }
		
        /// <summary>
        /// Centre in design coordinates: Ragmar gives -55 + 310 * 0.5 = 100.
        /// </summary>
        private float getCentreX(Button button)
        {
            return button.X + button.Width*0.5f;
        }

        private float getCentreY(Button button)
        {
            return button.Y + button.Height*0.5f;
        }
		
		/// <summary>
		/// Attached to every wired button, so releasing Cross on any of them posts SHOW_GALAXY with
		/// the current scene's title rather than activating that button.
		/// </summary>
		private void buttonPressed(object sender, KeyEventArgs e)
		{
			if (e.KeyType == KeyType.Cross && e.KeyEventType == KeyEventType.Up)
			{
				UIMessage message = new UIMessage( UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title );
				MessageSystem.Instance.postMessage(message);
			}
		}
		
		/// <summary>
		/// Dispatches on the touched widget's Name. Back, Skins, Shop and the two arrows have fixed
		/// actions, and any other name is treated as a city and posted as SHOW_CITY_SCREEN.
		/// </summary>
		private void areaTouched(object sender, TouchEventArgs e)
		{
            String widgetName = ((Widget)sender).Name;
			
			if( widgetName  == "Back" )
			{
				GameSoundManager.Instance.playSound( "MenuBack" );
				UIMessage message = new UIMessage( UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title );
				MessageSystem.Instance.postMessage(message);
			}
			else if( widgetName  == "Skins")
			{
				SkinSelectDialog.Show();
                // Turning focus off stops key navigation from moving over the scene's buttons
                // while the dialog is open.
                UISystem.FocusActive = false;
				GameSoundManager.Instance.playSound( "MenuShop" );
			}
			else if( widgetName  == "Shop")
			{
				// A new shop scene is created on each touch and replaces this one.
				UISystem.SetScene(new ShopScreen());
				GameSoundManager.Instance.playSound( "MenuShop" );
			}
			else if( widgetName  == "ArrowPrevious")
			{
				UIMessage message = new UIMessage( UIMessage.MessageType.GO_TO_SUBSECTION, "Sentellia" );
				MessageSystem.Instance.postMessage(message);
			}
			else if( widgetName  == "ArrowNext")
			{
				UIMessage message = new UIMessage( UIMessage.MessageType.GO_TO_SUBSECTION, "Heliopolis" );
				MessageSystem.Instance.postMessage(message);
			}
			else
			{
                // The ship marker stands for the current city, so its name is swapped for that
                // city before posting.
                if ( widgetName == "Ship" )
				    widgetName = UserData.Instance.CurrentCity;
                
                UIMessage message = new UIMessage( UIMessage.MessageType.SHOW_CITY_SCREEN, widgetName );
				MessageSystem.Instance.postMessage(message);
			}
		}
		
        // End of CUSTOM CODE REGION
    }
}
