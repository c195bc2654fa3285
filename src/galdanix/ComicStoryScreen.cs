/*
 * Plays the game's story as a series of seven comic panels on a 960x544 scene, each panel an image
 * with a caption, behind a full-screen black overlay. The constructor builds every widget and lays
 * them out with the horizontal layout. It then swaps the label fonts for a font file and
 * subscribes cleanUp, so all widgets are disposed when the scene is hidden. Callers drive the
 * sequence: fade the overlay away, call showNextComicPanel to advance panelIndex_ and fade the
 * next panel in, then call fadeOutCurrentPanel to fade that same panel out. PanelIndex and
 * PanelEnd expose the shared position and end flag, and the skip-text methods pulse or hide the
 * prompt label.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Imaging;

namespace galdanix 
{
	/// <summary>
	/// A Scene whose RootWidget holds seven comic images stacked in one rectangle, a caption label,
	/// a prompt label and a black overlay. The panel methods fade one image in or out at a time.
	/// </summary>
	public class ComicStoryScreen : Scene
	{
		/// <summary>
		/// Images for panels 1 to 6. With endComic_ they share one position and size, so each panel
		/// appears in the same place.
		/// </summary>
		private ImageBox comicImage1_;
		private ImageBox comicImage2_;
		private ImageBox comicImage3_;
		private ImageBox comicImage4_;
		private ImageBox comicImage5_;
		private ImageBox comicImage6_;
		/// <summary>
		/// Image for panel 7. It is faded in and out by the same panel methods as the other six.
		/// </summary>
		private ImageBox endComic_;
		/// <summary>
		/// Prompt label. showSkipText pulses it and hideSkipText fades it away.
		/// </summary>
		private Label skipText_;
		/// <summary>
		/// Caption label shared by every panel. Its text is replaced each time showNextComicPanel
		/// advances.
		/// </summary>
		private Label panelText_;
		/// <summary>
		/// Opaque black panel over everything. fadeInScreen and fadeOutScreen fade it to uncover or
		/// cover the scene.
		/// </summary>
		private Panel blackOverlayPanel_;
		/// <summary>
		/// Orientation last applied by SetWidgetLayout.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Used by the constructor, so a new screen always starts with the horizontal 960x544
		/// layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		/// <summary>
		/// Creates every widget, loads the seven panel images, styles the labels and overlay and
		/// attaches them to RootWidget. Layout and text are applied last because both touch widgets
		/// that must already exist.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Each asset name carries 773x427, the same size the horizontal layout gives every
			// image box.
			comicImage1_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage1_.Name = "comicImage1_";

			comicImage2_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage2_.Name = "comicImage2_";

			comicImage3_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage3_.Name = "comicImage3_";

			comicImage4_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage4_.Name = "comicImage4_";

			comicImage5_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage5_.Name = "comicImage5_";

			comicImage6_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			comicImage6_.Name = "comicImage6_";

			endComic_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
			endComic_.Name = "endComic_";

			skipText_ = new Sce.PlayStation.HighLevel.UI.Label();
			skipText_.Name = "skipText_";

			panelText_ = new Sce.PlayStation.HighLevel.UI.Label();
			panelText_.Name = "panelText_";

			blackOverlayPanel_ = new Sce.PlayStation.HighLevel.UI.Panel();
			blackOverlayPanel_.Name = "blackOverlayPanel_";

			// 
			// comicImage1_
			// 
			comicImage1_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_1_512" + "_773x427.png"
			);

			// 
			// comicImage2_
			// 
			comicImage2_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_2_512" + "_773x427.png"
			);

			// 
			// comicImage3_
			// 
			comicImage3_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_3_512" + "_773x427.png"
			);

			// 
			// comicImage4_
			// 
			comicImage4_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_4_512" + "_773x427.png"
			);

			// 
			// comicImage5_
			// 
			comicImage5_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_5_512" + "_773x427.png"
			);

			// 
			// comicImage6_
			// 
			comicImage6_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_6_512" + "_773x427.png"
			);
			// 
			// endComic_
			// 
			endComic_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset(
				"/Application/assets/comic/" + "part_7_512" + "_773x427.png"
			);

			// 
			// skipText_
			// 
			skipText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1.0f);
			// The constructor replaces this system font with a font file at size 16, so size 25 is
			// not what ends up on screen.
			skipText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 25, FontStyle.Regular);
			skipText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisCharacter;
			skipText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			// Right alignment keeps the prompt against the right edge of its box, which the
			// horizontal layout places in the bottom-right corner.
			skipText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;

			// 
			// panelText_
			// 
			panelText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1.0f);
			panelText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 20, FontStyle.Regular);
			panelText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisCharacter;
			panelText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
			// Captions are centered, start at the top of the box and wrap by word. Text longer
			// than the box ends in an ellipsis.
			panelText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			panelText_.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;

			// 
			// blackOverlayPanel_
			// 
			blackOverlayPanel_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 1.0f);
			// Alpha 1 makes the overlay fully opaque, so while it is shown nothing beneath it is
			// visible.
			blackOverlayPanel_.Clip = true;

			// Children added later draw over earlier ones. The overlay, added last, covers the
			// labels and images, and the labels sit above the images.
			this.RootWidget.AddChildLast(comicImage1_);
			this.RootWidget.AddChildLast(comicImage2_);
			this.RootWidget.AddChildLast(comicImage3_);
			this.RootWidget.AddChildLast(comicImage4_);
			this.RootWidget.AddChildLast(comicImage5_);
			this.RootWidget.AddChildLast(comicImage6_);
			this.RootWidget.AddChildLast(endComic_);
			this.RootWidget.AddChildLast(skipText_);
			this.RootWidget.AddChildLast(panelText_);
			this.RootWidget.AddChildLast(blackOverlayPanel_);

			// Layout must come before UpdateLanguage only in the sense that both need the widgets
			// created above.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Places and sizes every widget for the given orientation and records that orientation.
		/// Vertical is the only explicit case; any other value takes the default, horizontal
		/// branch.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
		
				// Portrait design size 544x960. Every widget in this branch is left visible.
				this.DesignWidth = 544.0f;
				this.DesignHeight = 960.0f;
			
				// 
				// comicImage1_
				// 
				comicImage1_.SetPosition(109.0f, -95.0f);
				comicImage1_.SetSize(200.0f, 200.0f);
				comicImage1_.Anchors = Anchors.None;
				comicImage1_.Visible = true;
			
				// 
				// comicImage2_
				// 
				comicImage2_.SetPosition(109.0f, -95.0f);
				comicImage2_.SetSize(200.0f, 200.0f);
				comicImage2_.Anchors = Anchors.None;
				comicImage2_.Visible = true;
			
				// 
				// comicImage3_
				// 
				comicImage3_.SetPosition(109.0f, -95.0f);
				comicImage3_.SetSize(200.0f, 200.0f);
				comicImage3_.Anchors = Anchors.None;
				comicImage3_.Visible = true;
			
				// 
				// comicImage4_
				// 
				comicImage4_.SetPosition(109.0f, -95.0f);
				comicImage4_.SetSize(200.0f, 200.0f);
				comicImage4_.Anchors = Anchors.None;
				comicImage4_.Visible = true;
			
				// 
				// comicImage5_
				// 
				comicImage5_.SetPosition(109.0f, -95.0f);
				comicImage5_.SetSize(200.0f, 200.0f);
				comicImage5_.Anchors = Anchors.None;
				comicImage5_.Visible = true;
			
				// 
				// comicImage6_
				// 
				comicImage6_.SetPosition(109.0f, -95.0f);
				comicImage6_.SetSize(200.0f, 200.0f);
				comicImage6_.Anchors = Anchors.None;
				comicImage6_.Visible = true;
			
				// 
				// endComic_
				// 
				endComic_.SetPosition(109.0f, -95.0f);
				endComic_.SetSize(200.0f, 200.0f);
				endComic_.Anchors = Anchors.None;
				endComic_.Visible = true;
			
				// 
				// skipText_
				// 
				skipText_.SetPosition(738.0f, 9.0f);
				skipText_.SetSize(214.0f, 36.0f);
				skipText_.Anchors = Anchors.None;
				skipText_.Visible = true;
			
				// 
				// panelText_
				// 
				panelText_.SetPosition(27.0f, 445.0f);
				panelText_.SetSize(214.0f, 36.0f);
				panelText_.Anchors = Anchors.None;
				panelText_.Visible = true;
			
				// 
				// blackOverlayPanel_
				// 
				blackOverlayPanel_.SetPosition(-13.0f, 0.0f);
				blackOverlayPanel_.SetSize(100.0f, 100.0f);
				blackOverlayPanel_.Anchors = Anchors.None;
				blackOverlayPanel_.Visible = true;
			
				break;
			// Landscape 960x544. All images and labels start hidden and only the overlay is
			// visible, so the scene opens fully black and content appears through the fade-in
			// effects started later.
			default:
		
				this.DesignWidth = 960.0f;
				this.DesignHeight = 544.0f;
			
				// 
				// comicImage1_
				// 
				comicImage1_.SetPosition(93.0f, 9.0f);
				// (960 - 773) / 2 = 93.5, so x 93 centers the image horizontally. It spans y 9 to
				// 436, ending where the caption box begins.
				comicImage1_.SetSize(773.0f, 427.0f);
				comicImage1_.Anchors = Anchors.None;
				comicImage1_.Visible = false;
			
				// 
				// comicImage2_
				// 
				comicImage2_.SetPosition(93.0f, 9.0f);
				comicImage2_.SetSize(773.0f, 427.0f);
				comicImage2_.Anchors = Anchors.None;
				comicImage2_.Visible = false;
			
				// 
				// comicImage3_
				// 
				comicImage3_.SetPosition(93.0f, 9.0f);
				comicImage3_.SetSize(773.0f, 427.0f);
				comicImage3_.Anchors = Anchors.None;
				comicImage3_.Visible = false;
			
				// 
				// comicImage4_
				// 
				comicImage4_.SetPosition(93.0f, 9.0f);
				comicImage4_.SetSize(773.0f, 427.0f);
				comicImage4_.Anchors = Anchors.None;
				comicImage4_.Visible = false;
			
				// 
				// comicImage5_
				// 
				comicImage5_.SetPosition(93.0f, 9.0f);
				comicImage5_.SetSize(773.0f, 427.0f);
				comicImage5_.Anchors = Anchors.None;
				comicImage5_.Visible = false;
			
				// 
				// comicImage6_
				// 
				comicImage6_.SetPosition(93.0f, 9.0f);
				comicImage6_.SetSize(773.0f, 427.0f);
				comicImage6_.Anchors = Anchors.None;
				comicImage6_.Visible = false;
			
				// 
				// endComic_
				// 
				endComic_.SetPosition(93.0f, 9.0f);
				endComic_.SetSize(773.0f, 427.0f);
				endComic_.Anchors = Anchors.None;
				endComic_.Visible = false;
			
				// 
				// skipText_
				// 
				skipText_.SetPosition(660.0f, 508.0f);
				// 660 + 298 = 958 and 508 + 36 = 544, so the prompt sits in the bottom-right
				// corner of the screen.
				skipText_.SetSize(298.0f, 36.0f);
				skipText_.Anchors = Anchors.None;
				skipText_.Visible = false;
			
				// 
				// panelText_
				// 
				panelText_.SetPosition(12.0f, 436.0f);
				// 12 + 934 = 946 wide and 436 + 108 = 544 tall, so the caption fills the strip
				// under the images to the bottom edge.
				panelText_.SetSize(934.0f, 108.0f);
				panelText_.Anchors = Anchors.None;
				panelText_.Visible = false;
			
				// 
				// blackOverlayPanel_
				// 
				blackOverlayPanel_.SetPosition(0.0f, 0.0f);
				// Covers the whole 960x544 design area.
				blackOverlayPanel_.SetSize(960.0f, 544.0f);
				blackOverlayPanel_.Anchors = Anchors.None;
				blackOverlayPanel_.Visible = true;
			
				break;
			}

			// Stored after the switch, so it always matches the layout just applied.
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Sets fixed English strings. panelText_ keeps this text only until showNextComicPanel
		/// writes the first caption.
		/// </summary>
		public void UpdateLanguage()
		{
			skipText_.Text = "Touch to continue";

			panelText_.Text = "PANEL_TEXT";

			// 
			// ComicScreen
			// 
			this.Title = "ComicScreen";
		}

		private void onShowing (object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				return;
			default:
				return;
			}
		}

		private void onShown (object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				return;
			default:
				return;
			}
		}
		
		/**********\
		 * PUBLIC *
		\**********/

		private FadeInEffect skipTextFade_ = null;

		/// <summary>
		/// Starts at 0 and is incremented before use, so the first showNextComicPanel call shows
		/// panel 1 and the seventh shows the last.
		/// </summary>
		private int panelIndex_ = 0;

		/// <summary>
		/// Set true by fadeOutCurrentPanel at panel 6 or 7. Only the PanelEnd setter clears it.
		/// </summary>
		private bool panelEnd_ = false;

		/// <summary>
		/// Builds the widgets first, because the font lines that follow dereference labels created
		/// in InitializeWidget.
		/// </summary>
		public ComicStoryScreen()
		{
			InitializeWidget();
			// Replaces the system fonts set in InitializeWidget: 20 for captions, 16 for the
			// prompt.
			panelText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 20, FontStyle.Regular);
			skipText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 16, FontStyle.Regular);

			// Ties disposal to the scene being hidden. After that, the panel, fade and skip-text
			// methods would act on disposed widgets.
			this.Hidden += cleanUp;
		}

		/* Clean up resources when leaving this screen */
		public void cleanUp(object sender, EventArgs e)
		{
			// Disposes all ten widgets created in InitializeWidget, in no required order.
			comicImage1_.Dispose();
			comicImage2_.Dispose();
			comicImage3_.Dispose();
			comicImage4_.Dispose();
			comicImage5_.Dispose();
			comicImage6_.Dispose();
			endComic_.Dispose();
			panelText_.Dispose();
			skipText_.Dispose();
			blackOverlayPanel_.Dispose();
		}

		/* Is panel animation over? */
		public bool PanelEnd
		{
			// Plain read of panelEnd_, so a caller can poll whether the last fade-out has started.
			get
			{
				return panelEnd_;
			}
			set 
			{
				panelEnd_ = value;
			}
		}

		/* Panel index is consistent across classes */
		public int PanelIndex
		{
			// Plain access to panelIndex_. Setting 3 makes the next showNextComicPanel show panel
			// 4. Setting -1 makes it hit case 0, which shows nothing.
			get
			{
				return panelIndex_;
			}
			set
			{
				panelIndex_ = value;
			}
		}

		/* Fade in animation on comic screen transition screen */
		public void fadeInScreen(float milliseconds)
		{
			//Fade out
			FadeOutEffect screenFadeOut = new FadeOutEffect();
			// A fade-out on the black overlay uncovers the scene, so "fade in the screen" is done
			// by fading the overlay away. The parameter becomes the effect's duration.
			screenFadeOut.Widget = blackOverlayPanel_;
			screenFadeOut.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
			screenFadeOut.Time = milliseconds;
			screenFadeOut.Start();
		}

		/* Fade out animation on comic screen transition screen */
		public void fadeOutScreen(float milliseconds)
		{
			//Fade in
			FadeInEffect screenFadeIn = new FadeInEffect();
			// A fade-in on the black overlay covers the scene again, which is how the screen fades
			// out.
			screenFadeIn.Widget = blackOverlayPanel_;
			screenFadeIn.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
			screenFadeIn.Time = milliseconds;
			screenFadeIn.Start();
		}

		/* Show flashing text */
		public void showSkipText()
		{
			// Each call creates a new effect and keeps only the latest in skipTextFade_, which
			// hideSkipText later stops.
			skipTextFade_ = new FadeInEffect();
			skipTextFade_.Widget = skipText_;
			// With Repeating on, the label fades in from transparent over 1000 ms again and again,
			// so the prompt appears to flash once a second.
			skipTextFade_.Time = 1000f;
			skipTextFade_.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
			skipTextFade_.Start();
			skipTextFade_.Repeating = true;
		}

		/* Hide text */
		public void hideSkipText()
		{
			// Null until showSkipText has run, so hideSkipText can be called first without
			// failing. Only the effect last stored is stopped.
			if(skipTextFade_ != null)
				skipTextFade_.Stop();

			// After the pulse stops, the prompt fades away over 600 ms.
			FadeOutEffect skipTextFadeOut = new FadeOutEffect();
			skipTextFadeOut.Widget = skipText_;
			skipTextFadeOut.Time = 600f;
			skipTextFadeOut.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
			skipTextFadeOut.Start();
		}

		/* Show the next comic on the panel. panelIndex_ stores the current panel. */
		public void showNextComicPanel()
		{
			// Incrementing before the switch means the value after the call is the panel now
			// showing. fadeOutCurrentPanel relies on that to pick the same image.
			panelIndex_++;
		
			// Values above 7 match no case and show nothing. Case 0 is reached only if PanelIndex
			// was set to -1.
			switch(panelIndex_) {
			case 0:
				break;
			case 1:
				panelText_.Text = "Out of 1 million applicants, Dakur Technology have chosen you to test pilot an experimental ship they call 'The Evolver', equipped with supposedly the fastest engine in the galaxy.";
			
				// Image fades in over 1800 ms and caption over 2100 ms, so the text settles 300 ms
				// after the picture. Every case uses these timings. The effects are locals, so
				// nothing here can stop them once started.
				FadeInEffect fadein1Image = new FadeInEffect();
				fadein1Image.Widget = comicImage1_;
				fadein1Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein1Image.Time = 1800;
				fadein1Image.Start();
				FadeInEffect fadein1Text = new FadeInEffect();
				fadein1Text.Widget = panelText_;
				fadein1Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein1Text.Time = 2100;
				fadein1Text.Start();
				break;
			case 2:
				panelText_.Text = "Dakur Technology have secretly developed a jump drive enabling instant travel to any point, but require a large amount of Tantalum to complete the design.";
				FadeInEffect fadein2Image = new FadeInEffect();
				fadein2Image.Widget = comicImage2_;
				fadein2Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein2Image.Time = 1800;
				fadein2Image.Start();
				FadeInEffect fadein2Text = new FadeInEffect();
				fadein2Text.Widget = panelText_;
				fadein2Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein2Text.Time = 2100;
				fadein2Text.Start();
				break;
			case 3:
				panelText_.Text = "Tantalum is an obscure material that can only be created at very high speeds. The Evolver can travel fast enough to harvest relatively large amounts of it.";
		
				FadeInEffect fadein3Image = new FadeInEffect();
				fadein3Image.Widget = comicImage3_;
				fadein3Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein3Image.Time = 1800;
				fadein3Image.Start();
				FadeInEffect fadein3Text = new FadeInEffect();
				fadein3Text.Widget = panelText_;
				fadein3Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein3Text.Time = 2100;
				fadein3Text.Start();
				break;
			case 4:
				panelText_.Text = "Credits will be paid by Dakur Technology based on your speed and therefore the time taken to reach each city, with a bonus paid for reaching the gold threshold at each city.";
				
				FadeInEffect fadein4Image = new FadeInEffect();
				fadein4Image.Widget = comicImage4_;
				fadein4Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein4Image.Time = 1800;
				fadein4Image.Start();
				FadeInEffect fadein4Text = new FadeInEffect();
				fadein4Text.Widget = panelText_;
				fadein4Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein4Text.Time = 2100;
				fadein4Text.Start();
				break;
			case 5:
				panelText_.Text = "Their secret research station is on Baiux. Your mission is to journey across the galaxy picking up as much Tantalum as possible on the way.";
				
				FadeInEffect fadein5Image = new FadeInEffect();
				fadein5Image.Widget = comicImage5_;
				fadein5Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein5Image.Time = 1800;
				fadein5Image.Start();
				FadeInEffect fadein5Text = new FadeInEffect();
				fadein5Text.Widget = panelText_;
				fadein5Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein5Text.Time = 2100;
				fadein5Text.Start();
				break;
			case 6:
				panelText_.Text = "On reaching Baiux and delivering enough Tantalum to Dakur Technology, The Evolver will be equpped with the jump drive, allowing you to instantly jump to any city in the galaxy.";
				
				FadeInEffect fadein6Image = new FadeInEffect();
				fadein6Image.Widget = comicImage6_;
				fadein6Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein6Image.Time = 1800;
				fadein6Image.Start();
				FadeInEffect fadein6Text = new FadeInEffect();
				fadein6Text.Widget = panelText_;
				fadein6Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein6Text.Time = 2100;
				fadein6Text.Start();
				break;
			case 7:
				panelText_.Text = "With the Tantalum offloaded, the Dakur Technology scientists get to work. After two weeks of waiting, the jump drive is installed into The Evolver. Just choose a city and press the jump button.";
				
				FadeInEffect fadein7Image = new FadeInEffect();
				// Panel 7 uses endComic_ rather than a numbered image, with the same timings as
				// the other panels.
				fadein7Image.Widget = endComic_;
				fadein7Image.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein7Image.Time = 1800;
				fadein7Image.Start();
				FadeInEffect fadein7Text = new FadeInEffect();
				fadein7Text.Widget = panelText_;
				fadein7Text.Interpolator = Sce.PlayStation.HighLevel.UI.FadeInEffectInterpolator.Linear;
				fadein7Text.Time = 2100;
				fadein7Text.Start();
				break;
			}
		}

		/* Fade away current comic */
		public void fadeOutCurrentPanel()
		{
			// Reads panelIndex_ without changing it, so it must run before the next
			// showNextComicPanel to fade the panel now shown. Index 0 or above 7 does nothing.
			switch(panelIndex_) {
			
			case 1:
				FadeOutEffect fadeout1Image2 = new FadeOutEffect();
				fadeout1Image2.Widget = comicImage1_;
				fadeout1Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				// Image fades out over 2300 ms and caption over 2600 ms, each 500 ms longer than
				// its fade-in. The caption is again the last to finish.
				fadeout1Image2.Time = 2300;
				fadeout1Image2.Start();
				FadeOutEffect fadeout1Text2 = new FadeOutEffect();
				fadeout1Text2.Widget = panelText_;
				fadeout1Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout1Text2.Time = 2600;
				fadeout1Text2.Start();
				break;
			case 2:
				
				FadeOutEffect fadeout2Image2 = new FadeOutEffect();
				fadeout2Image2.Widget = comicImage2_;
				fadeout2Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout2Image2.Time = 2300;
				fadeout2Image2.Start();
				FadeOutEffect fadeout2Text2 = new FadeOutEffect();
				fadeout2Text2.Widget = panelText_;
				fadeout2Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout2Text2.Time = 2600;
				fadeout2Text2.Start();
				break;
			case 3:
				FadeOutEffect fadeout3Image2 = new FadeOutEffect();
				fadeout3Image2.Widget = comicImage3_;
				fadeout3Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout3Image2.Time = 2300;
				fadeout3Image2.Start();
				FadeOutEffect fadeout3Text2 = new FadeOutEffect();
				fadeout3Text2.Widget = panelText_;
				fadeout3Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout3Text2.Time = 2600;
				fadeout3Text2.Start();
				break;
			case 4:
				FadeOutEffect fadeout4Image2 = new FadeOutEffect();
				fadeout4Image2.Widget = comicImage4_;
				fadeout4Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout4Image2.Time = 2300;
				fadeout4Image2.Start();
				FadeOutEffect fadeout4Text2 = new FadeOutEffect();
				fadeout4Text2.Widget = panelText_;
				fadeout4Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout4Text2.Time = 2600;
				fadeout4Text2.Start();
				break;
			case 5:
				FadeOutEffect fadeout5Image2 = new FadeOutEffect();
				fadeout5Image2.Widget = comicImage5_;
				fadeout5Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout5Image2.Time = 2300;
				fadeout5Image2.Start();
				FadeOutEffect fadeout5Text2 = new FadeOutEffect();
				fadeout5Text2.Widget = panelText_;
				fadeout5Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout5Text2.Time = 2600;
				fadeout5Text2.Start();
				break;
			case 6:
				FadeOutEffect fadeout6Image2 = new FadeOutEffect();
				fadeout6Image2.Widget = comicImage6_;
				fadeout6Image2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout6Image2.Time = 2300;
				fadeout6Image2.Start();
				FadeOutEffect fadeout6Text2 = new FadeOutEffect();
				fadeout6Text2.Widget = panelText_;
				fadeout6Text2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeout6Text2.Time = 2600;
				fadeout6Text2.Start();
				/* If panel 6 is last panel, panel animation is completed */
				panelEnd_ = true;
				// The flag is set as soon as the fade-outs start, not when they finish.
				break;
			case 7:
				FadeOutEffect fadeoutEndImage2 = new FadeOutEffect();
				fadeoutEndImage2.Widget = endComic_;
				fadeoutEndImage2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeoutEndImage2.Time = 2300;
				fadeoutEndImage2.Start();
				FadeOutEffect fadeoutEndText2 = new FadeOutEffect();
				fadeoutEndText2.Widget = panelText_;
				fadeoutEndText2.Interpolator = Sce.PlayStation.HighLevel.UI.FadeOutEffectInterpolator.Linear;
				fadeoutEndText2.Time = 2600;
				fadeoutEndText2.Start();
				// Fading out panel 7 sets the same flag, so PanelEnd is true after either of the
				// last two panels begins to fade.
				panelEnd_ = true;
				break;
			}

		}
	}
}
