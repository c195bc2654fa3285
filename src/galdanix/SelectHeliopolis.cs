/*
 * A scene for a star-system map: it builds the widgets, lays them out for portrait or landscape,
 * and routes touches and key presses to game messages or scene changes. The constructor first
 * calls InitializeWidget, which lays everything out in landscape, then files the city buttons and
 * "Back" in buttonDictionary_, stores their centres scaled to screen pixels for getCoordinates,
 * and puts the ship marker on the current city when that city lies in this system.
 * setCityFlashState and setShopButtonFlashState are called from outside to swap icons and tints at
 * runtime. When the scene is hidden, cleanUp disposes the dialog, every widget and the icon
 * assets.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class SelectHeliopolis : Scene
	{
		private Sce.PlayStation.HighLevel.UI.Label text_challenge;
		private Sce.PlayStation.HighLevel.UI.Label text_xyrgon;
		private Sce.PlayStation.HighLevel.UI.Label text_meresti;
		private Sce.PlayStation.HighLevel.UI.Label text_heliopolis;
		private Sce.PlayStation.HighLevel.UI.Label text_harran;
		private Sce.PlayStation.HighLevel.UI.Label text_tilurium;
		private Sce.PlayStation.HighLevel.UI.Button Back;
		private Sce.PlayStation.HighLevel.UI.ImageBox icon_Heliopolis;
		private Sce.PlayStation.HighLevel.UI.Button Meresti;
		private Sce.PlayStation.HighLevel.UI.Button Xyrgon;
		private Sce.PlayStation.HighLevel.UI.Button Tilurium;
		private Sce.PlayStation.HighLevel.UI.Button Harran;
		private Sce.PlayStation.HighLevel.UI.Button Heliopolis;
		private Sce.PlayStation.HighLevel.UI.ImageBox Ship;
		private Sce.PlayStation.HighLevel.UI.Button Skins;
		private Sce.PlayStation.HighLevel.UI.Button Shop;
		private Sce.PlayStation.HighLevel.UI.Button ArrowPrevious;
		private Sce.PlayStation.HighLevel.UI.Button ArrowNext;
		/// <summary>
		/// Holds the orientation last passed to SetWidgetLayout; onShowing and onShown read it to
		/// pick which widgets to hide and animate.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Keys are the button Names, which for cities are the city names compared against
		/// CityData, plus "Back". Indexing with a name that is not a key throws
		/// KeyNotFoundException, both in the constructor's ship placement and in setCityFlashState.
		/// </summary>
		private Dictionary<string, Button > buttonDictionary_;
		/// <summary>
		/// These four assets are loaded once in the constructor, so a flash toggle only swaps
		/// references instead of reloading files; cleanUp and the finalizer dispose them.
		/// </summary>
		private ImageAsset flashingCityIcon_;
		private ImageAsset whiteCityIcon_;
		private ImageAsset greenCapitalCityIcon_;
		private ImageAsset capitalCityIcon_;

		/// <summary>
		/// The parameterless overload the constructor uses is landscape, so DesignWidth and
		/// DesignHeight are 960 by 544 when the constructor scales button centres.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		/// <summary>
		/// Each widget's Name is what areaTouched dispatches on, so renaming one changes which
		/// branch a touch takes. The widgets must all exist before SetWidgetLayout and
		/// UpdateLanguage run at the end.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			this.text_challenge = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_challenge.Name = "text_challenge";
			this.text_xyrgon = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_xyrgon.Name = "text_xyrgon";
			this.text_meresti = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_meresti.Name = "text_meresti";
			this.text_heliopolis = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_heliopolis.Name = "text_heliopolis";
			this.text_harran = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_harran.Name = "text_harran";
			this.text_tilurium = new Sce.PlayStation.HighLevel.UI.Label();
			this.text_tilurium.Name = "text_tilurium";
			this.Back = new Sce.PlayStation.HighLevel.UI.Button();
			this.Back.Name = "Back";
			this.icon_Heliopolis = new Sce.PlayStation.HighLevel.UI.ImageBox();
			this.icon_Heliopolis.Name = "icon_Heliopolis";
			this.Meresti = new Sce.PlayStation.HighLevel.UI.Button();
			this.Meresti.Name = "Meresti";
			this.Xyrgon = new Sce.PlayStation.HighLevel.UI.Button();
			this.Xyrgon.Name = "Xyrgon";
			this.Tilurium = new Sce.PlayStation.HighLevel.UI.Button();
			this.Tilurium.Name = "Tilurium";
			this.Harran = new Sce.PlayStation.HighLevel.UI.Button();
			this.Harran.Name = "Harran";
			this.Heliopolis = new Sce.PlayStation.HighLevel.UI.Button();
			// Named with THIS_SYSTEM so its Name, its dictionary key and the SHOW_CITY_SCREEN
			// argument built from it in areaTouched are the same string.
			this.Heliopolis.Name = THIS_SYSTEM;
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
			this.text_challenge.TextColor = new UIColor(0.9960784f, 0.627451f, 0f, 1f);
			// This 25-point system font only lasts until the constructor replaces it with the
			// shared font loaded from file.
			this.text_challenge.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_challenge.LineBreak = LineBreak.Word;
			this.text_challenge.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_challenge.VerticalAlignment = VerticalAlignment.Top;
			
			// text_xyrgon
			this.text_xyrgon.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_xyrgon.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_xyrgon.LineBreak = LineBreak.Character;
			this.text_xyrgon.HorizontalAlignment = HorizontalAlignment.Right;
			this.text_xyrgon.VerticalAlignment = VerticalAlignment.Bottom;
			this.text_xyrgon.TextShadow = new TextShadowSettings{Color = new UIColor(0f, 0f, 0f, 0.8980392f), HorizontalOffset = 2f, VerticalOffset = 2f};
			
			// text_meresti
			this.text_meresti.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_meresti.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_meresti.LineBreak = LineBreak.Character;
			this.text_meresti.TextShadow = new TextShadowSettings{Color = new UIColor(0f, 0f, 0f, 0.8980392f), HorizontalOffset = 2f, VerticalOffset = 2f};
			
			// text_heliopolis
			this.text_heliopolis.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_heliopolis.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_heliopolis.LineBreak = LineBreak.Character;
			this.text_heliopolis.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_heliopolis.VerticalAlignment = VerticalAlignment.Top;
			this.text_heliopolis.TextShadow = new TextShadowSettings{Color = new UIColor(0f, 0f, 0f, 0.8980392f), HorizontalOffset = 2f, VerticalOffset = 2f};
			
			// text_harran
			this.text_harran.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_harran.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_harran.LineBreak = LineBreak.Character;
			this.text_harran.HorizontalAlignment = HorizontalAlignment.Center;
			this.text_harran.VerticalAlignment = VerticalAlignment.Top;
			this.text_harran.TextShadow = new TextShadowSettings{Color = new UIColor(0f, 0f, 0f, 0.8980392f), HorizontalOffset = 2f, VerticalOffset = 2f};
			
			// text_tilurium
			this.text_tilurium.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.text_tilurium.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.text_tilurium.LineBreak = LineBreak.Character;
			this.text_tilurium.VerticalAlignment = VerticalAlignment.Bottom;
			this.text_tilurium.TextShadow = new TextShadowSettings{Color = new UIColor(0f, 0f, 0f, 0.8980392f), HorizontalOffset = 2f, VerticalOffset = 2f};
			
			// Back
			this.Back.IconImage = null;
			// With the custom style, the nine-patch margins leave the image's outer 42 by 27 pixel
			// borders unstretched when the button is sized.
			this.Back.Style = ButtonStyle.Custom;
			this.Back.CustomImage = new CustomButtonImageSettings{BackgroundNormalImage = new ImageAsset("/Application/assets/missions/mission_zoom_blue.png"), BackgroundPressedImage = new ImageAsset("/Application/assets/missions/mission_zoom_red.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin{Left = 42, Top = 27, Right = 42, Bottom = 27}};
			
			// icon_Heliopolis
			this.icon_Heliopolis.Image = new ImageAsset("/Application/assets/missions/mission_icon_heliopolis.png");
			
			// Meresti
			this.Meresti.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			// A filter alpha of zero hides the button background, so only the city icon is seen;
			// the same holds for the other city buttons and the arrows.
			this.Meresti.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Xyrgon
			this.Xyrgon.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Xyrgon.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Tilurium
			this.Tilurium.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Tilurium.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Harran
			this.Harran.IconImage = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
			this.Harran.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Heliopolis
			this.Heliopolis.TextColor = new UIColor(0f, 0f, 0f, 1f);
			this.Heliopolis.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.Heliopolis.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// Ship
			this.Ship.Image = new ImageAsset("/Application/assets/menus/player_marker64_red.png");
			this.Ship.ImageScaleType = ImageScaleType.AspectInside;
			
			// Skins
			this.Skins.TextColor = new UIColor(1f, 1f, 1f, 1f);
			this.Skins.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.Skins.Style = ButtonStyle.Custom;
			this.Skins.CustomImage = new CustomButtonImageSettings{BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"), BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin{Left = 31, Top = 15, Right = 31, Bottom = 16}};
			
			// Shop
			this.Shop.TextColor = new UIColor(0.9960784f, 0.9764706f, 0.9764706f, 1f);
			this.Shop.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this.Shop.Style = ButtonStyle.Custom;
			this.Shop.CustomImage = new CustomButtonImageSettings{BackgroundNormalImage = new ImageAsset("/Application/assets/menus/menu_button_blue.png"), BackgroundPressedImage = new ImageAsset("/Application/assets/menus/menu_button_red.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new NinePatchMargin{Left = 31, Top = 15, Right = 31, Bottom = 16}};
			
			// ArrowPrevious
			this.ArrowPrevious.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_left_32x32.png");
			this.ArrowPrevious.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			
			// ArrowNext
			this.ArrowNext.IconImage = new ImageAsset("/Application/assets/sector_arrow/green_arrow_right_32x32.png");
			this.ArrowNext.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
			// Adding children to RootWidget is what makes them part of the scene; SetWidgetLayout
			// below then positions them.
			this.RootWidget.AddChildLast(this.text_challenge);
			this.RootWidget.AddChildLast(this.text_xyrgon);
			this.RootWidget.AddChildLast(this.text_meresti);
			this.RootWidget.AddChildLast(this.text_heliopolis);
			this.RootWidget.AddChildLast(this.text_harran);
			this.RootWidget.AddChildLast(this.text_tilurium);
			this.RootWidget.AddChildLast(this.Back);
			this.RootWidget.AddChildLast(this.icon_Heliopolis);
			this.RootWidget.AddChildLast(this.Meresti);
			this.RootWidget.AddChildLast(this.Xyrgon);
			this.RootWidget.AddChildLast(this.Tilurium);
			this.RootWidget.AddChildLast(this.Harran);
			this.RootWidget.AddChildLast(this.Heliopolis);
			this.RootWidget.AddChildLast(this.Ship);
			this.RootWidget.AddChildLast(this.Skins);
			this.RootWidget.AddChildLast(this.Shop);
			this.RootWidget.AddChildLast(this.ArrowPrevious);
			this.RootWidget.AddChildLast(this.ArrowNext);
			// These handlers run on every show and depend on _currentLayoutOrientation, which
			// SetWidgetLayout sets next.
			this.Showing += onShowing;
			this.Shown += onShown;
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Coordinates are design units inside DesignWidth by DesignHeight: Vertical uses 544 by
		/// 960, and every other orientation falls to the 960 by 544 landscape case.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			// Portrait stacks the city labels at (0,95) and the city buttons at (199,358), so
			// those widgets overlap in this layout.
			case LayoutOrientation.Vertical:
				this.DesignWidth  = 544.0f;
				this.DesignHeight = 960.0f;
				
				// text_challenge
				this.text_challenge.SetPosition(-14.0f, 0.0f);
				this.text_challenge.SetSize( 214.0f, 36.0f);
				this.text_challenge.Anchors = Anchors.None;
				this.text_challenge.Visible = true;
				
				// text_xyrgon
				this.text_xyrgon.SetPosition(0.0f, 95.0f);
				this.text_xyrgon.SetSize( 214.0f, 36.0f);
				this.text_xyrgon.Anchors = Anchors.None;
				this.text_xyrgon.Visible = true;
				
				// text_meresti
				this.text_meresti.SetPosition(0.0f, 95.0f);
				this.text_meresti.SetSize( 214.0f, 36.0f);
				this.text_meresti.Anchors = Anchors.None;
				this.text_meresti.Visible = true;
				
				// text_heliopolis
				this.text_heliopolis.SetPosition(0.0f, 95.0f);
				this.text_heliopolis.SetSize( 214.0f, 36.0f);
				this.text_heliopolis.Anchors = Anchors.None;
				this.text_heliopolis.Visible = true;
				
				// text_harran
				this.text_harran.SetPosition(0.0f, 95.0f);
				this.text_harran.SetSize( 214.0f, 36.0f);
				this.text_harran.Anchors = Anchors.None;
				this.text_harran.Visible = true;
				
				// text_tilurium
				this.text_tilurium.SetPosition(0.0f, 95.0f);
				this.text_tilurium.SetSize( 214.0f, 36.0f);
				this.text_tilurium.Anchors = Anchors.None;
				this.text_tilurium.Visible = true;
				
				// Back
				this.Back.SetPosition(48.0f, 441.0f);
				this.Back.SetSize( 214.0f, 56.0f);
				this.Back.Anchors = Anchors.None;
				this.Back.Visible = true;
				
				// icon_Heliopolis
				this.icon_Heliopolis.SetPosition(361.0f, 146.0f);
				this.icon_Heliopolis.SetSize( 200.0f, 200.0f);
				this.icon_Heliopolis.Anchors = Anchors.None;
				this.icon_Heliopolis.Visible = true;
				
				// Meresti
				this.Meresti.SetPosition(199.0f, 358.0f);
				this.Meresti.SetSize( 214.0f, 56.0f);
				this.Meresti.Anchors = Anchors.None;
				this.Meresti.Visible = true;
				
				// Xyrgon
				this.Xyrgon.SetPosition(199.0f, 358.0f);
				this.Xyrgon.SetSize( 214.0f, 56.0f);
				this.Xyrgon.Anchors = Anchors.None;
				this.Xyrgon.Visible = true;
				
				// Tilurium
				this.Tilurium.SetPosition(199.0f, 358.0f);
				this.Tilurium.SetSize( 214.0f, 56.0f);
				this.Tilurium.Anchors = Anchors.None;
				this.Tilurium.Visible = true;
				
				// Harran
				this.Harran.SetPosition(199.0f, 358.0f);
				this.Harran.SetSize( 214.0f, 56.0f);
				this.Harran.Anchors = Anchors.None;
				this.Harran.Visible = true;
				
				// Heliopolis
				this.Heliopolis.SetPosition(199.0f, 358.0f);
				this.Heliopolis.SetSize( 214.0f, 56.0f);
				this.Heliopolis.Anchors = Anchors.None;
				this.Heliopolis.Visible = true;
				
				// Ship
				this.Ship.SetPosition(627.0f, 136.0f);
				this.Ship.SetSize( 200.0f, 200.0f);
				this.Ship.Anchors = Anchors.None;
				this.Ship.Visible = true;
				
				// Skins
				this.Skins.SetPosition(640.0f, 480.0f);
				this.Skins.SetSize( 214.0f, 56.0f);
				this.Skins.Anchors = Anchors.None;
				this.Skins.Visible = true;
				
				// Shop
				this.Shop.SetPosition(640.0f, 480.0f);
				this.Shop.SetSize( 214.0f, 56.0f);
				this.Shop.Anchors = Anchors.None;
				this.Shop.Visible = true;
				
				// ArrowPrevious
				this.ArrowPrevious.SetPosition(-17.0f, 350.0f);
				this.ArrowPrevious.SetSize( 214.0f, 56.0f);
				this.ArrowPrevious.Anchors = Anchors.None;
				this.ArrowPrevious.Visible = true;
				
				// ArrowNext
				this.ArrowNext.SetPosition(767.0f, 236.0f);
				this.ArrowNext.SetSize( 214.0f, 56.0f);
				this.ArrowNext.Anchors = Anchors.None;
				this.ArrowNext.Visible = true;
				break;
			
			// text_challenge starts hidden here; setCityFlashState shows it only when Heliopolis
			// is the current city and the flash state is on.
			default:
				this.DesignWidth  = 960.0f;
				this.DesignHeight = 544.0f;
				
				// text_challenge
				this.text_challenge.SetPosition(0.0f, 0.0f);
				this.text_challenge.SetSize( 960.0f, 72.0f);
				this.text_challenge.Anchors = Anchors.None;
				this.text_challenge.Visible = false;
				
				// text_xyrgon
				this.text_xyrgon.SetPosition(2.0f, 162.0f);
				this.text_xyrgon.SetSize( 169.0f, 56.0f);
				this.text_xyrgon.Anchors = Anchors.None;
				this.text_xyrgon.Visible = true;
				
				// text_meresti
				this.text_meresti.SetPosition(483.0f, 52.0f);
				this.text_meresti.SetSize( 198.0f, 56.0f);
				this.text_meresti.Anchors = Anchors.None;
				this.text_meresti.Visible = true;
				
				// text_heliopolis
				this.text_heliopolis.SetPosition(309.0f, 300.0f);
				this.text_heliopolis.SetSize( 281.0f, 53.0f);
				this.text_heliopolis.Anchors = Anchors.None;
				this.text_heliopolis.Visible = true;
				
				// text_harran
				this.text_harran.SetPosition(335.0f, 480.0f);
				this.text_harran.SetSize( 230.0f, 61.0f);
				this.text_harran.Anchors = Anchors.None;
				this.text_harran.Visible = true;
				
				// text_tilurium
				this.text_tilurium.SetPosition(750.0f, 162.0f);
				this.text_tilurium.SetSize( 181.0f, 56.0f);
				this.text_tilurium.Anchors = Anchors.None;
				this.text_tilurium.Visible = true;
				
				// Back
				this.Back.SetPosition(-30.0f, 480.0f);
				this.Back.SetSize( 256.0f, 64.0f);
				// Anchoring to bottom and left with fixed width and height keeps the button pinned
				// to the bottom-left corner if the root is resized.
				this.Back.Anchors = Anchors.Bottom|Anchors.Height|Anchors.Left|Anchors.Width;
				this.Back.Visible = true;
				
				// icon_Heliopolis
				this.icon_Heliopolis.SetPosition(400.0f, 200.0f);
				this.icon_Heliopolis.SetSize( 100.0f, 100.0f);
				this.icon_Heliopolis.Anchors = Anchors.None;
				this.icon_Heliopolis.Visible = true;
				
				// Meresti
				this.Meresti.SetPosition(325.0f, 32.0f);
				this.Meresti.SetSize( 250.0f, 117.0f);
				this.Meresti.Anchors = Anchors.None;
				this.Meresti.Visible = true;
				
				// Xyrgon
				this.Xyrgon.SetPosition(25.0f, 175.0f);
				this.Xyrgon.SetSize( 250.0f, 150.0f);
				this.Xyrgon.Anchors = Anchors.None;
				this.Xyrgon.Visible = true;
				
				// Tilurium
				this.Tilurium.SetPosition(625.0f, 175.0f);
				this.Tilurium.SetSize( 250.0f, 150.0f);
				this.Tilurium.Anchors = Anchors.None;
				this.Tilurium.Visible = true;
				
				// Harran
				this.Harran.SetPosition(325.0f, 375.0f);
				this.Harran.SetSize( 250.0f, 150.0f);
				this.Harran.Anchors = Anchors.None;
				this.Harran.Visible = true;
				
				// Heliopolis
				this.Heliopolis.SetPosition(300.0f, 154.0f);
				this.Heliopolis.SetSize( 300.0f, 191.0f);
				this.Heliopolis.Anchors = Anchors.None;
				this.Heliopolis.Visible = true;
				
				// Ship
				this.Ship.SetPosition(695.0f, 330.0f);
				this.Ship.SetSize( 64.0f, 64.0f);
				this.Ship.Anchors = Anchors.None;
				this.Ship.Visible = true;
				
				// Skins
				this.Skins.SetPosition(640.0f, 486.0f);
				this.Skins.SetSize( 142.0f, 51.0f);
				// Skins and Shop are pinned to the bottom-right corner in the same way, at x = 640
				// and 800, each 142 wide.
				this.Skins.Anchors = Anchors.Bottom|Anchors.Height|Anchors.Right|Anchors.Width;
				this.Skins.Visible = true;
				
				// Shop
				this.Shop.SetPosition(800.0f, 486.0f);
				this.Shop.SetSize( 142.0f, 51.0f);
				this.Shop.Anchors = Anchors.Bottom|Anchors.Height|Anchors.Right|Anchors.Width;
				this.Shop.Visible = true;
				
				// ArrowPrevious
				this.ArrowPrevious.SetPosition(0.0f, 324.0f);
				this.ArrowPrevious.SetSize( 64.0f, 64.0f);
				this.ArrowPrevious.Anchors = Anchors.None;
				this.ArrowPrevious.Visible = true;
				
				// ArrowNext
				this.ArrowNext.SetPosition(874.0f, 324.0f);
				this.ArrowNext.SetSize( 64.0f, 64.0f);
				// Anchored to the right only, so the arrow keeps its distance from the right edge;
				// at 874 plus 64 wide it ends at 938 of 960.
				this.ArrowNext.Anchors = Anchors.Right;
				this.ArrowNext.Visible = true;
				break;
			}
			// Stored after the layout is applied, so the show handlers always match the layout on
			// screen.
			this._currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Fixed English strings; Title matters beyond display, because the SHOW_GALAXY messages
		/// carry UISystem.CurrentScene.Title.
		/// </summary>
		public void UpdateLanguage()
		{
			// Set each widget's text.
			this.text_challenge.Text = "Challenge available at Heliopolis";
			this.text_xyrgon.Text = "Xyrgon";
			this.text_meresti.Text = "Meresti";
			// Uses the same constant as the button name and dictionary key, so the label cannot
			// drift from them.
			this.text_heliopolis.Text = THIS_SYSTEM;
			this.text_harran.Text = "Harran";
			this.text_tilurium.Text = "Tilurium";
			this.Skins.Text = "SKINS";
			this.Shop.Text = "SHOP";
			this.Title = "SelectHeliopolis";
		}
		
		// Show event handler (attached to the Showing event).
		private void onShowing(object sender, EventArgs e)
		{
			// Skins and Shop are hidden before the scene appears, so onShown can slide them in; in
			// portrait the challenge text is hidden too, since that layout leaves it visible.
			switch(this._currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				this.text_challenge.Visible = false;
				this.Skins.Visible = false;
				this.Shop.Visible = false;
				break;
			default:
				this.Skins.Visible = false;
				this.Shop.Visible = false;
				break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch(this._currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				// In portrait the challenge text slides in on every show, whatever the flash
				// state.
				SlideInEffect slideInEffect = new SlideInEffect();
				slideInEffect.Widget = this.text_challenge;
				slideInEffect.MoveDirection = FourWayDirection.Down;
				slideInEffect.Start();
				SlideInEffect slideInEffect2 = new SlideInEffect();
				slideInEffect2.Widget = this.Skins;
				slideInEffect2.MoveDirection = FourWayDirection.Up;
				// When ShopSkinLevel is 0 this effect never starts, so Skins stays hidden after
				// onShowing, even though the constructor may have set it visible.
				if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					slideInEffect2.Start();
				SlideInEffect slideInEffect3 = new SlideInEffect();
				slideInEffect3.Widget = this.Shop;
				slideInEffect3.MoveDirection = FourWayDirection.Left;
				slideInEffect3.Start();
				break;
			// In landscape only Skins and Shop animate, with the same ShopSkinLevel gate on Skins.
			default:
				SlideInEffect slideInEffect4 = new SlideInEffect();
				slideInEffect4.Widget = this.Skins;
				slideInEffect4.MoveDirection = FourWayDirection.Up;
				if (UserData.Instance.ActualData.ShopSkinLevel > 0)
					slideInEffect4.Start();
				SlideInEffect slideInEffect5 = new SlideInEffect();
				slideInEffect5.Widget = this.Shop;
				slideInEffect5.MoveDirection = FourWayDirection.Left;
				slideInEffect5.Start();
				break;
			}
		}
		
		/// <summary>
		/// This system's name, used as a button Name, a dictionary key, label text, and the value
		/// compared with CityData.getCitySystem results.
		/// </summary>
		private const string THIS_SYSTEM = "Heliopolis";
		/// <summary>
		/// Button centres in screen pixels, keyed like buttonDictionary_ and "Back" included; they
		/// are computed once in the constructor and not refreshed if the layout changes later.
		/// </summary>
		private Dictionary<string,Vector2 >  		coordinatesDictionary_ = new Dictionary<string, Vector2 >();
		
		/// <summary>
		/// Order matters here: InitializeWidget must run first because the dictionaries, fonts and
		/// ship placement below read the widgets and their landscape positions.
		/// </summary>
		public 			SelectHeliopolis ()
		{
			InitializeWidget();
			
			//Initialize state var
			flashingCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic_green.png");
			whiteCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");

			greenCapitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_heliopolis_green.png");
			capitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_heliopolis.png");
						
			// "Back" is included so it gets the handlers and a stored centre; Skins, Shop and the
			// arrows are wired separately below and get no centre.
			buttonDictionary_ = new Dictionary<string, Button >()
			{ {THIS_SYSTEM , Heliopolis},
			  {"Xyrgon" , Xyrgon},
			  {"Meresti" , Meresti},
			  {"Harran" , Harran},
			  {"Tilurium" , Tilurium},
			  {"Back" , Back} };
			
			foreach (var button in buttonDictionary_)
			{
				button.Value.ButtonAction += new EventHandler<TouchEventArgs>(this.areaTouched);
				button.Value.KeyEventReceived += new EventHandler<Sce.PlayStation.HighLevel.UI.KeyEventArgs>(this.buttonPressed);
				// scale centres
				coordinatesDictionary_[button.Key] = new Sce.PlayStation.Core.Vector2(getCentreX(button.Value)*(aqua.GraphicsSystem.Instance.Context.Screen.Width/(float)this.DesignWidth), getCentreY(button.Value)*(aqua.GraphicsSystem.Instance.Context.Screen.Height/(float)this.DesignHeight));
			}
			
			// One 28-point font loaded from file replaces the system font on every label and on
			// the Skins and Shop buttons.
			UIFont uiFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, FontStyle.Regular);
			// add new font
			text_heliopolis.Font = uiFont;
			text_xyrgon.Font = uiFont;
			text_meresti.Font = uiFont;
			text_harran.Font = uiFont;
			text_tilurium.Font = uiFont;
			text_challenge.Font = uiFont;
			Skins.TextFont = uiFont;
			Shop.TextFont = uiFont;

			// These four buttons are not in buttonDictionary_, so they are hooked up here;
			// areaTouched tells them apart by Name.
			Skins.ButtonAction += new EventHandler<TouchEventArgs>(this.areaTouched);
			Skins.KeyEventReceived += new EventHandler<Sce.PlayStation.HighLevel.UI.KeyEventArgs>(this.buttonPressed);
			Shop.ButtonAction += new EventHandler<TouchEventArgs>(this.areaTouched);
			Shop.KeyEventReceived += new EventHandler<Sce.PlayStation.HighLevel.UI.KeyEventArgs>(this.buttonPressed);

			ArrowNext.ButtonAction += new EventHandler<TouchEventArgs>(this.areaTouched);
			ArrowNext.KeyEventReceived += new EventHandler<Sce.PlayStation.HighLevel.UI.KeyEventArgs>(this.buttonPressed);

			ArrowPrevious.ButtonAction += new EventHandler<TouchEventArgs>(this.areaTouched);
			ArrowPrevious.KeyEventReceived += new EventHandler<Sce.PlayStation.HighLevel.UI.KeyEventArgs>(this.buttonPressed);

			// This setting is overridden when the scene is shown: onShowing hides Skins, and only
			// the ShopSkinLevel-gated slide-in in onShown brings it back.
			if(UserData.Instance.ActualData.ShopSkinLevel > 0)
				Skins.Visible = true;
			// The dialog covers the whole root; areaTouched opens it from the Skins branch, and
			// cleanUp disposes it.
			SkinSelectDialog = new SkinSelectDialog();
			this.SkinSelectDialog.SetSize(this.RootWidget.Width, this.RootWidget.Height);
			
			// Back starts with focus, so a key event received there reaches buttonPressed from the
			// start.
			Back.SetFocus(true);
			Ship.Visible = false;
			// The current city must be a key of buttonDictionary_ whenever its system is this one.
			// The marker is centred on that button in design units; for Harran the centre is (450,
			// 450), so the 64 by 64 marker goes to (418, 418).
			if (CityData.Instance.getCitySystem(UserData.Instance.CurrentCity) == THIS_SYSTEM)
			{
				Ship.Visible = true;
				// With touch response off, touches on the marker are not taken by it, so the city
				// button under it can respond.
				Ship.TouchResponse = false;
				Ship.X = getCentreX(buttonDictionary_[UserData.Instance.CurrentCity])-Ship.Width*0.5f;
				Ship.Y = getCentreY(buttonDictionary_[UserData.Instance.CurrentCity])-Ship.Height*0.5f;
			}
			
			// Clean-up is tied to the Hidden event, so leaving this scene releases its widgets and
			// assets.
			this.Hidden += new EventHandler(cleanUp);
		}
		
		/// <summary>
		/// Disposes the skin dialog, every widget this scene created, and the four icon assets;
		/// none of them can be used after this runs.
		/// </summary>
		public void cleanUp( object sender, EventArgs e )
		{
			this.SkinSelectDialog.Dispose();
			
			text_xyrgon.Dispose();
			text_meresti.Dispose();
			text_heliopolis.Dispose();
			text_harran.Dispose();
			text_tilurium.Dispose();
			text_challenge.Dispose();
			Back.Dispose();
			icon_Heliopolis.Dispose();
			Meresti.Dispose();
			Xyrgon.Dispose();
			Tilurium.Dispose();
			Harran.Dispose();
			Heliopolis.Dispose();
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
		
        // Gets or sets the SkinSelectDialog.
        public SkinSelectDialog SkinSelectDialog { get; private set; }
				
		/// <summary>
		/// Releases the four icon assets when the scene object is collected.
		/// </summary>
		~SelectHeliopolis()
		{
			flashingCityIcon_.Dispose();
			whiteCityIcon_.Dispose();

			greenCapitalCityIcon_.Dispose();
			capitalCityIcon_.Dispose();
		}
		/// <summary>
		/// Names whose system is not this one are ignored, and an empty list changes nothing. For
		/// example, with ["Harran", a city of another system] and true, only Harran's icon turns
		/// green. Heliopolis itself changes icon_Heliopolis, and the challenge text when it is the
		/// current city. Every other matching name must be a key of buttonDictionary_.
		/// </summary>
		public void setCityFlashState(List<string> cityNames, bool flashState)
		{
			foreach(string name in cityNames)
				if (CityData.Instance.getCitySystem(name)==THIS_SYSTEM)
				{
					// check cases where will not flash, and skip
					if (name == THIS_SYSTEM)
					{
						// The challenge text follows the flash state only while the player is at
						// Heliopolis; otherwise its visibility is left as it is.
						if(name == UserData.Instance.CurrentCity)
							text_challenge.Visible = flashState;
						icon_Heliopolis.Image = flashState ? greenCapitalCityIcon_ : capitalCityIcon_;
					}
					else
						buttonDictionary_[name].IconImage = flashState ? flashingCityIcon_ : whiteCityIcon_;
				}
		}
		/// <summary>
		/// A yellow filter (1,1,0,1) marks the Shop button; white (1,1,1,1) restores the normal
		/// tint.
		/// </summary>
		public void setShopButtonFlashState(bool flashState)
		{
			if(flashState)
				Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 0.0f, 1.0f);
			else
				Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
		}
		/// <summary>
		/// Returns the field itself rather than a copy, so a caller that changes it changes the
		/// stored centres too.
		/// </summary>
		public Dictionary<string,Vector2 >  getCoordinates() { return coordinatesDictionary_; }
		/// <summary>
		/// Centre in design units, from position plus half the size; Xyrgon in landscape gives 25 +
		/// 250 × 0.5 = 150, and getCentreY gives 175 + 75 = 250.
		/// </summary>
		private float getCentreX(Button button)
		{
			return button.X+button.Width*0.5f;
		}
		private float getCentreY(Button button)
		{
			return button.Y+button.Height*0.5f;
		}
		/// <summary>
		/// Attached to every button, but it acts only when the Back key is released, not when it is
		/// pressed. It posts the same SHOW_GALAXY message as touching Back, without the sound.
		/// </summary>
		private void buttonPressed(object sender, Sce.PlayStation.HighLevel.UI.KeyEventArgs e)
		{
			if (e.KeyType == Sce.PlayStation.HighLevel.UI.KeyType.Back && e.KeyEventType == Sce.PlayStation.HighLevel.UI.KeyEventType.Up)
				aqua.MessageSystem.Instance.postMessage(new UIMessage(UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title));
		}
		
		/// <summary>
		/// Dispatches on the sender's Name. Back, the arrows and the city buttons post messages for
		/// other code to act on, while Shop switches scenes directly and Skins opens the dialog.
		/// </summary>
		private void areaTouched(object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e)
		{
			string senderName = ((Widget)sender).Name;
			if (senderName == "Back")
			{
				GameSoundManager.Instance.playSound("MenuBack");
				var msg = new UIMessage(UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title);
				aqua.MessageSystem.Instance.postMessage(msg);
			}
			else if(senderName == "Skins")
			{
				this.SkinSelectDialog.Show();
				// Focus is turned off while the skin dialog is open.
				UISystem.FocusActive = false;
				GameSoundManager.Instance.playSound("MenuShop");
			}
			else if(senderName == "Shop")
			{
				UISystem.SetScene(new ShopScreen());
				GameSoundManager.Instance.playSound("MenuShop");
			}
			else if(senderName == "ArrowPrevious")
			{
				// The arrows move to fixed neighbouring subsections: "NewTandari" before this one
				// and "ImperialCity" after it.
				var msg = new UIMessage(UIMessage.MessageType.GO_TO_SUBSECTION, "NewTandari");
				aqua.MessageSystem.Instance.postMessage(msg);
			}			
			else if(senderName == "ArrowNext")
			{
				var msg = new UIMessage(UIMessage.MessageType.GO_TO_SUBSECTION, "ImperialCity");
				aqua.MessageSystem.Instance.postMessage(msg);
			}
			else
			{
				// Any other sender is treated as a city whose name is its Name; a sender named
				// "Ship" is mapped to the current city.
				if (senderName == "Ship")
					senderName = UserData.Instance.CurrentCity;
				var msg = new UIMessage(UIMessage.MessageType.SHOW_CITY_SCREEN, senderName);
				aqua.MessageSystem.Instance.postMessage(msg);
			}
		}
	}
}
