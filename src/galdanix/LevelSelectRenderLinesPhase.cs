/*
 * Draws the galaxy level-select map each frame: a textured background quad, coloured city-link
 * lines with a drop shadow, an optional blurred glow over the visited links, and flashing lines
 * for links that touch the current city. process() compares the active UI scene's title with
 * currentLinesTitle_. When the title changes, beginZoomTransition sets start and target positions
 * and scales plus a countdown, and later frames interpolate those into the current values that
 * drawBackground and drawLines pass to the shaders. generateLines builds one quad per city link
 * from CityData coordinates laid out on a 3x3 grid of screens, and records the capital and ship
 * icon positions that are handed to the SelectGalaxy scene. updateFlashing toggles one shared
 * flash state that drives both the local-line drawing and the city and shop-button flashing in
 * sector scenes.
 */
using System;
using System.Collections.Generic;
using Polenter.Serialization;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.Model;
using Math = System.Math;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class LevelSelectRenderLinesPhase : aqua.Phase
	{	
		/// <summary>
		/// Sizes are in normalised device units. LINE_MARGIN is negative, so generateLines
		/// lengthens each link by 0.0025 at both ends instead of shortening it.
		/// </summary>
		private const float LINE_THICKNESS = 0.007f;
		private const float LINE_MARGIN = -0.0025f;
		private const float SHADOW_OFFSET = -0.005f;
		private const float ZOOMED_OUT_SCALE = 1.0f;
		private const float ZOOMED_IN_SCALE = 3.0f;
		private const float LINES_ZOOMED_OUT_Y_SCALE = 0.885f;
		/// <summary>
		/// Durations are compared against the per-frame delta times subtracted in process and
		/// updateFlashing.
		/// </summary>
		private const double ZOOM_DURATION = 0.6f;
		private const double FLASH_TIME = 0.4f;
		
		/// <summary>
		/// RGBA line colours. The shadow colour is drawn with blending enabled, while the flash
		/// colour is drawn after blending is disabled.
		/// </summary>
		private Vector4 VISITED_COLOR = new Vector4(0.4f, 0.5f, 0.6f, 1.0f);
		private Vector4 GOLDED_COLOR = new Vector4(0.6f, 0.5f, 0.0f, 1.0f);
		private Vector4 UNVISITED_COLOR = new Vector4(0.4f, 0.4f, 0.4f, 1.0f);
		private Vector4 LOCAL_FLASH_COLOR = new Vector4(0.4f, 1.0f, 0.4f, 0.8f);
		private Vector4 SHADOW_COLOR = new Vector4(0.0f, 0.0f, 0.0f, 0.75f);
		
		/// <summary>
		/// Counts down from ZOOM_DURATION to zero. Any positive value means a zoom is in progress
		/// and process keeps interpolating.
		/// </summary>
		private double zoomTimer_ = 0.0;
		
		/// <summary>
		/// Pixel position of the current city after the 3x3 canvas is divided by 3 onto one screen;
		/// the Y value is scaled again before it reaches the galaxy UI.
		/// </summary>
		private Vector2 shipCoordinates_;
		private Vector2 backgroundStartPosition_ = new Vector2(0.0f, 0.0f);
		private Vector2 backgroundTargetPosition_ = new Vector2(0.0f, 0.0f);
		private Vector2 backgroundCurrentPosition_ = new Vector2(0.0f, 0.0f);
		
		/// <summary>
		/// Equals 1 at scale 1 and 0 at scale 3, so the vertical line offset in process fades out
		/// as the view zooms in.
		/// </summary>
		private float normalisedScaleAmount_ = 0.0f;
		private float startScale_ = ZOOMED_OUT_SCALE;
		private float targetScale_ = ZOOMED_OUT_SCALE;
		private float currentScale_ = ZOOMED_OUT_SCALE;
		
		private float startYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
		private float targetYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
		private float currentYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
		
		/// <summary>
		/// Title of the scene the view was last set up for. It starts as "None", so the first real
		/// title always differs and triggers a transition.
		/// </summary>
		private string currentLinesTitle_ = "None";
		
		/// <summary>
		/// Every link buffer lands in exactly one of the unvisited, visited or golded lists.
		/// linesLocal_ holds references to those same buffer objects.
		/// </summary>
		private List<VertexBuffer> linesUnvisited_ = new List<VertexBuffer>();
		private List<VertexBuffer> linesVisited_ = new List<VertexBuffer>();
		private List<VertexBuffer> linesGolded_ = new List<VertexBuffer>();
		private List<VertexBuffer> linesLocal_ = new List<VertexBuffer>();
		private VertexBuffer backgroundVertexBuffer_;
		
		private Texture2D galaxyTexture_;
		
		/// <summary>
		/// Offscreen targets keyed "fullResolution", "blurHorizontal" and "blur"; setRenderTo and
		/// the bloom pass look them up by these names.
		/// </summary>
		private Dictionary<string, TextureBuffer> textureBuffers_ = new Dictionary<string, TextureBuffer>();
		/// <summary>
		/// A frame buffer that renders into a texture, plus a sprite that draws that texture back.
		/// </summary>
		private struct TextureBuffer
		{
			public FrameBuffer frameBuffer;
			public Texture2D texture;
			public aqua.Sprite sprite;
		}
		
		/// <summary>
		/// renderBloom_ is a one-shot request consumed by process. zooming_ stays true from the
		/// start of a transition until a bloom pass has run, and while both are off the blur buffer
		/// is not composited.
		/// </summary>
		private bool firstRun_ = true;
		private bool renderBloom_ = false;
		private bool zooming_ = true;
		private bool maybeXperiaPlay_ = false;
		
		private Dictionary<string, Vector2> capitalCityCoordinates_ = new Dictionary<string, Vector2>();
		
		private Dictionary<string, Vector2> linesOffsets_ = new Dictionary<string, Vector2>();
		
		/// <summary>
		/// Grid cell (column, row) of each section in a 3x3 layout of screen-sized areas. Keys
		/// match scene titles with the "Select" prefix removed; for example Heliopolis (1,2)
		/// becomes a pixel offset of (W, 2H).
		/// </summary>
		private Dictionary<string, Vector2> sectionOffsets_ = new Dictionary<string, Vector2>()
		{
			{ "Sentellia", new Vector2(0.0f, 0.0f) },
			{ "NewTandari", new Vector2(0.0f, 2.0f) },
			{ "Heliopolis", new Vector2(1.0f, 2.0f) },
			{ "ImperialCity", new Vector2(2.0f, 2.0f) },
			{ "Setovia", new Vector2(2.0f, 0.0f) }
		};
		
		/// <summary>
		/// Holds the title of the sector scene that was open when the shop was entered, or empty if
		/// the shop was entered from the galaxy.
		/// </summary>
		private string lastZoomedSector_ = "";
		private bool flashState_ = false;
		private double timer_ = 0.0;
		

		/// <summary>
		/// The background, the three offscreen targets and the line buffers are all built up front,
		/// sized from the current screen.
		/// </summary>
		public LevelSelectRenderLinesPhase() : base()
		{	
			makeGalaxyObject();
			makeTextureBuffer("fullResolution", 1);
			makeTextureBuffer("blurHorizontal", 4); 
			makeTextureBuffer("blur", 4);
			
			generateLines();
			
			// On an 854x480 screen maybeXperiaPlay_ is set, and process and beginZoomTransition
			// then never arm the bloom pass.
			if(aqua.GraphicsSystem.Instance.Context.Screen.Width == 854 && aqua.GraphicsSystem.Instance.Context.Screen.Height == 480)
				maybeXperiaPlay_ = true;

		}
		
		/// <summary>
		/// Releases only the background texture and vertex buffer and empties the line lists.
		/// cleanUp performs the full release of line buffers and offscreen targets.
		/// </summary>
		~LevelSelectRenderLinesPhase()
		{
			galaxyTexture_.Dispose();
			backgroundVertexBuffer_.Dispose();
			linesUnvisited_.Clear();
			linesVisited_.Clear();
			linesGolded_.Clear();
			linesLocal_.Clear();
		}

		/// <summary>
		/// Disposes every GPU resource made by the constructor and generateLines, empties the
		/// lists, then forces a garbage collection.
		/// </summary>
		public override void cleanUp()
		{
			galaxyTexture_.Dispose();
			backgroundVertexBuffer_.Dispose();
			
			foreach(VertexBuffer vertexBuffer in linesUnvisited_)
				vertexBuffer.Dispose();
				
			foreach(VertexBuffer vertexBuffer in linesVisited_)
				vertexBuffer.Dispose();
				
			foreach(VertexBuffer vertexBuffer in linesGolded_)
				vertexBuffer.Dispose();
				
			foreach(VertexBuffer vertexBuffer in linesLocal_)
				vertexBuffer.Dispose();
				
			foreach(KeyValuePair<string, TextureBuffer> textureBufferKeyValue in textureBuffers_)
			{
				textureBufferKeyValue.Value.frameBuffer.Dispose();
				textureBufferKeyValue.Value.texture.Dispose();
				textureBufferKeyValue.Value.sprite.Dispose();
			}
			
			linesUnvisited_.Clear();
			linesVisited_.Clear();
			linesGolded_.Clear();
			linesLocal_.Clear();
			
			System.GC.Collect();
		}

		public override aqua.Phase.PhaseState process()
		{	
			// With no title or on the bonus reward screen, nothing is drawn this frame and the
			// phase simply reports completion.
			Scene currentUiScene = UISystem.CurrentScene;
			if(currentUiScene.Title == null || currentUiScene.Title == "BonusRewardScreen")
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}
			
			// The first frame only places the galaxy icons and the ship, posts a GO_TO_SUBSECTION
			// message for the current city's system, and returns before drawing anything.
			if(firstRun_)
			{
				firstRun_ = false;
				
				zoomTimer_ = ZOOM_DURATION;
				
				// The first scene is cast to SelectGalaxy; the cast throws if it is some other
				// scene type.
				SelectGalaxy currentGalaxyUi = (SelectGalaxy) currentUiScene;
				
				foreach(KeyValuePair<string, Vector2> sectionKeyValue in sectionOffsets_)
				{	
					Vector2 iconPosition = new Vector2(capitalCityCoordinates_[sectionKeyValue.Key].X,
													   capitalCityCoordinates_[sectionKeyValue.Key].Y * LINES_ZOOMED_OUT_Y_SCALE);
					currentGalaxyUi.setIconPosition(sectionKeyValue.Key, iconPosition);
				}
				currentGalaxyUi.setShipPosition(new Vector2(shipCoordinates_.X, shipCoordinates_.Y * LINES_ZOOMED_OUT_Y_SCALE));
				UIMessage message = new UIMessage(UIMessage.MessageType.GO_TO_SUBSECTION, CityData.Instance.getCitySystem(UserData.Instance.CurrentCity));
				aqua.MessageSystem.Instance.postMessage(message);
				return getState();
			}
			
			// On a title change, a zoom is started, except when leaving the shop toward a sector
			// that was open before it.
			if(currentUiScene.Title != currentLinesTitle_)
			{
				// Entering the shop from a non-galaxy screen remembers that screen's title so the
				// same sector can be restored on exit.
				if(currentUiScene.Title == "ShopUpgradeScreen")
				{
					if(currentLinesTitle_ != "SelectGalaxy")
					{
						lastZoomedSector_ = currentLinesTitle_;
						beginZoomTransition(currentUiScene);
					}
					else
					{
						lastZoomedSector_ = "";
						beginZoomTransition(currentUiScene);
					}
				}
				else if(currentLinesTitle_ == "ShopUpgradeScreen" && currentUiScene.Title == "SelectGalaxy")
				{
					switch(lastZoomedSector_)
					{
						case "SelectSentellia":
							UISystem.SetScene(new SelectSentellia());
							currentLinesTitle_ = "SelectSentellia";
							break;
						case "SelectNewTandari":
							UISystem.SetScene(new SelectNewTandari());
							currentLinesTitle_ = "SelectNewTandari";
							break;
						case "SelectHeliopolis":
							UISystem.SetScene(new SelectHeliopolis());
							currentLinesTitle_ = "SelectHeliopolis";
							break;
						case "SelectImperialCity":
							UISystem.SetScene(new SelectImperialCity());
							currentLinesTitle_ = "SelectImperialCity";
							break;
						case "SelectSetovia":
							UISystem.SetScene(new SelectSetovia());
							currentLinesTitle_ = "SelectSetovia";
							break;
						default:
							lastZoomedSector_ = "";
							beginZoomTransition(currentUiScene);
							break;
					}
				}
				else
				{
					lastZoomedSector_ = "";
					beginZoomTransition(currentUiScene);
				}
			}
			
			updateFlashing();
			
			// The normalised camera and the disabled culling and depth test apply to the
			// background and line draws below.
			aqua.GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCameraNormalised");
			aqua.GraphicsSystem.Instance.Context.Disable(EnableMode.CullFace);
			aqua.GraphicsSystem.Instance.Context.Disable(EnableMode.DepthTest);

			// While counting down, UI focus and key events are suppressed. When the timer reaches
			// zero, the UI is shown, bloom is armed and the galaxy sector outline appears.
			if(zoomTimer_ > 0.0)
			{
				zoomTimer_ -= GameSystem.Instance.CoreClock.getDeltaTime();
				if(zoomTimer_ <= 0.0)
				{
					zoomTimer_ = 0.0;
					
					currentUiScene.Visible = true;
					
					if(!maybeXperiaPlay_)
						renderBloom_ = true;
					
					if(currentUiScene.Title == "SelectGalaxy")
						((SelectGalaxy)currentUiScene).showSectorOutline();
				}
				else
				{
					UISystem.FocusActive = false;
				}
				// Ease-out curve: remaining fraction t, clamped because beginZoomTransition can
				// add time above the duration, becomes 1 - t². For example, 0.3 of 0.6 left gives
				// t = 0.5, then 0.25, then 0.75 of the way to the target.
				float lerpValue = (float)(zoomTimer_ * (1f / ZOOM_DURATION));
				if(lerpValue > 1.0f) lerpValue = 1.0f;
				lerpValue *= lerpValue;
				lerpValue = 1.0f - lerpValue;

				backgroundCurrentPosition_ = backgroundStartPosition_.Lerp(backgroundTargetPosition_, lerpValue);
				currentScale_ = floatLerp(startScale_, targetScale_, lerpValue);
				currentYScale_ = floatLerp(startYScale_, targetYScale_, lerpValue);
				
				UISystem.CancelKeyEvents();
			}
			
			// Converts the grid offset to clip-space translation. The Heliopolis target (0,1)
			// becomes (0,2), which at scale 3 moves the bottom third of the background, y from -3
			// to -1, onto the screen.
			Vector2 position = backgroundCurrentPosition_ * new Vector2(-2f, 2f);
			
			drawBackground(position);

			// At scale 1 the amount is 1 and the full 0.115 vertical shift applies; at scale 3 it
			// is 0 and no shift applies.
			normalisedScaleAmount_ = 1.0f - ((currentScale_ - 1.0f) / 2.0f);
			position += new Vector2(0f, 0.115f * normalisedScaleAmount_);

			// Shadows go first, with blending on, and are offset in proportion to the zoom. The
			// coloured lines are then drawn over them with blending off.
			aqua.GraphicsSystem.Instance.Context.Enable(EnableMode.Blend);
			drawLines(linesUnvisited_, SHADOW_COLOR, position + SHADOW_OFFSET * currentScale_ );
			drawLines(linesVisited_, SHADOW_COLOR, position + SHADOW_OFFSET * currentScale_ );
			drawLines(linesGolded_, SHADOW_COLOR, position + SHADOW_OFFSET * currentScale_ );
			aqua.GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);
			drawLines(linesUnvisited_, UNVISITED_COLOR, position);
			drawLines(linesVisited_, VISITED_COLOR, position);
			drawLines(linesGolded_, GOLDED_COLOR, position);

			// Bloom pass: only visited and golded lines are redrawn into the cleared full-size
			// target. They are then blurred horizontally into a quarter-size buffer and vertically
			// into a second one.
			if(renderBloom_)
			{
				setRenderTo("fullResolution", true);
				drawLines(linesVisited_, VISITED_COLOR, position);
				drawLines(linesGolded_, GOLDED_COLOR, position);
				
				aqua.GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");
				
				BasicProgram blurHorizontal = aqua.ShaderManager.Instance.getShaderProgram("BLUR_HORIZONTAL");
				BasicProgram blurVertical = aqua.ShaderManager.Instance.getShaderProgram("BLUR_VERTICAL");
				// texScaler is one texel step in each direction; for example, a 960-pixel-wide
				// screen gives a 240-wide buffer and a step of 1/240.
				blurHorizontal.SetUniformValue(blurHorizontal.FindUniform("texScalerX"), 1.0f / textureBuffers_["blurHorizontal"].frameBuffer.Width);
				blurHorizontal.SetUniformValue(blurHorizontal.FindUniform("texScalerY"), 1.0f / textureBuffers_["blurHorizontal"].frameBuffer.Height);

				setRenderTo("blurHorizontal", true);
				textureBuffers_["fullResolution"].sprite.drawSprite(blurHorizontal);
				
				blurVertical.SetUniformValue(blurVertical.FindUniform("texScalerX"), 1.0f / textureBuffers_["blur"].frameBuffer.Width);
				blurVertical.SetUniformValue(blurVertical.FindUniform("texScalerY"), 1.0f / textureBuffers_["blur"].frameBuffer.Height);
				setRenderTo("blur", true);
				textureBuffers_["blurHorizontal"].sprite.drawSprite(blurVertical);
			}

			// Additive blending with factors DstColor and One gives src*dst + dst, so the glow
			// brightens what is already on screen.
			aqua.GraphicsSystem.Instance.Context.Enable(EnableMode.Blend);
			aqua.GraphicsSystem.Instance.Context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.DstColor, BlendFuncFactor.One);

			// The blur buffer keeps its last contents, so after one bloom pass the glow is
			// composited every frame until beginZoomTransition clears it and sets zooming_ again.
			if(renderBloom_ || !zooming_)
			{
				aqua.GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");
				BasicProgram spriteProgram = aqua.ShaderManager.Instance.getShaderProgram("SPRITE_SHADER");
				setRenderTo("screen", false);
				textureBuffers_["blur"].sprite.drawSprite(spriteProgram);
			}

			// Bloom is rendered once per request, and it ends the zooming state.
			if(renderBloom_)
			{
				renderBloom_ = false;	
				zooming_ = false;
			}
			
			aqua.GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);

			// Local links are drawn last, on alternate flash periods only.
			if(flashState_) drawLines(linesLocal_, LOCAL_FLASH_COLOR, position);
			
			// The phase reports completion every frame it draws.
			setState(PhaseState.COMPLETE);
			return getState();
		}
		
		/// <summary>
		/// A distance of 0 returns fromFloat and 1 returns toFloat; values in between are linear.
		/// </summary>
		private float floatLerp(float fromFloat, float toFloat, float distance)
		{
			float diff = toFloat - fromFloat;
			return fromFloat + (diff * distance);
		}
		
		/// <summary>
		/// Builds a quad per link, as a pixel position on a 3W x 3H canvas mapped to -1..1. A city
		/// at (W/2, H/2) in Heliopolis becomes (1.5W, 2.5H), then (1.5, 2.5), times 2 is (3, 5),
		/// minus 3 is (0, 2), and after /3 with Y negated it is (0, -0.667).
		/// </summary>
		private void generateLines()
		{
			Vector2 screenDimensions = new Vector2(aqua.GraphicsSystem.Instance.Context.Screen.Width, aqua.GraphicsSystem.Instance.Context.Screen.Height);
			// Link keys hold two city names separated by a space. A key listed twice produces two
			// quads.
			List<string> counted = new List<string>();
			// Dictionary.Add throws if the same city name appears in two sections.
			Dictionary<string, Vector2> vertexMapNormalised = new Dictionary<string, Vector2>();
			
			linesUnvisited_.Clear();
			linesVisited_.Clear();
			linesGolded_.Clear();
			linesLocal_.Clear();
			
			foreach(KeyValuePair<string, Vector2> sectionKeyValue in sectionOffsets_)
			{
				// Pixel offset of each section on the 3x3 canvas, kept in linesOffsets_.
				linesOffsets_[sectionKeyValue.Key] = new Vector2(screenDimensions.X * sectionKeyValue.Value.X, screenDimensions.Y * sectionKeyValue.Value.Y);
				
				foreach(KeyValuePair<string, Vector2> keyValue in CityData.Instance.getCoordinates(sectionKeyValue.Key))
				{
					Vector2 coordinates = keyValue.Value;
					coordinates = coordinates + linesOffsets_[sectionKeyValue.Key];
					
					// find capital cities
					if(CityData.Instance.isCapital(keyValue.Key))
						capitalCityCoordinates_[keyValue.Key] = coordinates / 3f;
					
					// find coordinates for the galaxy ship icon
					if(UserData.Instance.CurrentCity == keyValue.Key)
						shipCoordinates_ = coordinates / 3f;
					
					// The /3 brings the -3..3 range back to -1..1, and negating Y matches clip
					// space, where Y points up while pixel rows grow downward.
					vertexMapNormalised.Add
					(
						keyValue.Key, (((coordinates / screenDimensions) * 2.0f) - new Vector2(3f, 3f)) * new Vector2(1.0f/3.0f, (1.0f/3.0f) * -1)
					);
				}

				foreach(string cityLinksKey in CityData.Instance.getCityLinks(sectionKeyValue.Key))
					counted.Add(cityLinksKey);
			}
			
			foreach(string edgeKey in counted)
			{
				// The key is split at its first space; a key with no space makes IndexOf return
				// -1, and Substring then throws.
				int splitIndex = edgeKey.IndexOf(' ');
				string cityNameStart = edgeKey.Substring(0, splitIndex);
				string cityNameEnd = edgeKey.Substring((splitIndex + 1));
				
				// X is multiplied by the aspect ratio so that the perpendicular and the thickness
				// are computed in square units, then divided back when the vertices are written.
				float aspect = (float)screenDimensions.X / (float)screenDimensions.Y;

				Vector2 startPosition = new Vector2(vertexMapNormalised[cityNameStart].X * aspect, vertexMapNormalised[cityNameStart].Y);
				Vector2 endPosition = new Vector2(vertexMapNormalised[cityNameEnd].X * aspect, vertexMapNormalised[cityNameEnd].Y);

				// The negative margin along the start-to-end direction pushes the start away from
				// the end and the end away from the start.
				Vector2 diff = startPosition - endPosition;
				Vector2 marginNormal = diff.Normalize() * LINE_MARGIN;
				startPosition = startPosition - marginNormal;
				endPosition = endPosition + marginNormal;
				
				diff = startPosition - endPosition;
				// Perpendicular to the link, scaled to LINE_THICKNESS, so the quad is twice that
				// wide.
				Vector2 normal = new Vector2(diff.Y, -diff.X);
				normal = normal.Normalize() * LINE_THICKNESS;
				
				// Vertex position
				Vector2 pos0 = new Vector2((startPosition.X + normal.X) / aspect, startPosition.Y + normal.Y);
				Vector2 pos1 = new Vector2((startPosition.X - normal.X) / aspect, startPosition.Y - normal.Y);
				Vector2 pos2 = new Vector2((endPosition.X + normal.X) / aspect, endPosition.Y + normal.Y);
				Vector2 pos3 = new Vector2((endPosition.X - normal.X) / aspect, endPosition.Y - normal.Y);
				
				// Vertices go in the order pos0, pos1, pos3, pos2 so the four-vertex triangle fan
				// walks around the quad's outline.
				VertexBuffer vertexBuffer = new VertexBuffer(4, new VertexFormat[]{VertexFormat.Float3});
				vertexBuffer.SetVertices(0, new float[]
				{ 
					pos0.X, pos0.Y, 0f,
					pos1.X, pos1.Y, 0f,
		   			pos3.X, pos3.Y, 0f,
					pos2.X, pos2.Y, 0f
				});
				
				// A link with zero recorded time is unvisited. Otherwise the gold flag chooses
				// between the golded and visited lists.
				if(UserData.Instance.getCityLinkTime(cityNameStart, cityNameEnd) == 0f)
					linesUnvisited_.Add(vertexBuffer);
				else
				{
					if(UserData.Instance.getCityLinkGold(cityNameStart, cityNameEnd) == true)
						linesGolded_.Add(vertexBuffer);
					else
						linesVisited_.Add(vertexBuffer);
				}
					
				// The same buffer is also kept in linesLocal_ when either end is the current city.
				if(cityNameStart == UserData.Instance.CurrentCity || cityNameEnd == UserData.Instance.CurrentCity)
					linesLocal_.Add(vertexBuffer);
			}
		}
		
		
		/// <summary>
		/// Sets up the animation for a scene change and records the new title in
		/// currentLinesTitle_.
		/// </summary>
		private void beginZoomTransition(Scene currentUiScene)
		{	
			// Leaving the city information screen never animates. Returning to the galaxy resets
			// to zoomed-out values, repositions the icons and rebuilds the lines from current user
			// data.
			if(currentLinesTitle_ == "CityInformationScreen")
			{
				if(currentUiScene.Title == "SelectGalaxy")
				{
					backgroundStartPosition_ = new Vector2(0.0f, 0.0f);
					backgroundTargetPosition_ = new Vector2(0.0f, 0.0f);
					backgroundCurrentPosition_ = new Vector2(0.0f, 0.0f);
					
					normalisedScaleAmount_ = 0.0f;
					startScale_ = ZOOMED_OUT_SCALE;
					targetScale_ = ZOOMED_OUT_SCALE;
					currentScale_ = ZOOMED_OUT_SCALE;
					
					startYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
					targetYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
					currentYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
					
					SelectGalaxy currentGalaxyUi = (SelectGalaxy) currentUiScene;
					
					foreach(KeyValuePair<string, Vector2> sectionKeyValue in sectionOffsets_)
					{
						Vector2 iconPosition = new Vector2(capitalCityCoordinates_[sectionKeyValue.Key].X,
														   capitalCityCoordinates_[sectionKeyValue.Key].Y * LINES_ZOOMED_OUT_Y_SCALE);
						currentGalaxyUi.setIconPosition(sectionKeyValue.Key, iconPosition);
					}
					currentGalaxyUi.setShipPosition(new Vector2(shipCoordinates_.X, shipCoordinates_.Y * LINES_ZOOMED_OUT_Y_SCALE));

					generateLines();
					
					// In this branch currentLinesTitle_ is always "CityInformationScreen", so
					// firstRun_ is always set and the next frame repeats the first-run setup.
					if(currentLinesTitle_ != "ShopUpgradeScreen")
						firstRun_ = true;
				}
				
				currentLinesTitle_ = currentUiScene.Title;
				currentUiScene.Visible = true;
				
				return;
			}

			// Clearing the blur target and setting zooming_ hides the glow until the next bloom
			// pass.
			setRenderTo("blur", true);
			setRenderTo("screen", false);
			zooming_ = true;
		
			if(currentUiScene.Title != "CityInformationScreen" && currentUiScene.Title != "ShopUpgradeScreen")
			{	
				// Removes the six-character "Select" prefix, so "SelectHeliopolis" becomes
				// "Heliopolis", a key of sectionOffsets_. A title shorter than six characters
				// throws.
				string sceneName = currentUiScene.Title.Substring(6);
				// The extra frame delta is subtracted again by this same frame's countdown in
				// process. Time left from an interrupted zoom is added on top.
				zoomTimer_ += ZOOM_DURATION + GameSystem.Instance.CoreClock.getDeltaTime();
				if(sceneName == "Galaxy")
				{
					SelectGalaxy currentGalaxyUi = (SelectGalaxy) currentUiScene;
					foreach(KeyValuePair<string, Vector2> sectionKeyValue in sectionOffsets_)
					{
						Vector2 iconPosition = new Vector2(capitalCityCoordinates_[sectionKeyValue.Key].X,
														   capitalCityCoordinates_[sectionKeyValue.Key].Y * LINES_ZOOMED_OUT_Y_SCALE);
						currentGalaxyUi.setIconPosition(sectionKeyValue.Key, iconPosition);
					}
					currentGalaxyUi.setShipPosition(new Vector2(shipCoordinates_.X, shipCoordinates_.Y * LINES_ZOOMED_OUT_Y_SCALE));
					
					// Coming from a sector, the view zooms out from scale 3 to the origin. Coming
					// from the shop, there is no animation and the UI shows at once.
					if(currentLinesTitle_ != "ShopUpgradeScreen")
					{
						startScale_ = ZOOMED_IN_SCALE;
						targetScale_ = ZOOMED_OUT_SCALE;
						
						startYScale_ = ZOOMED_IN_SCALE;
						targetYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
						
						backgroundTargetPosition_ = new Vector2(0.0f, 0.0f);
						backgroundStartPosition_ = backgroundCurrentPosition_;
					}
					else
					{
						zoomTimer_ = 0d;
						currentUiScene.Visible = true;
					}
				}
				else
				{
					// Zooms into a sector. The target is the grid cell minus (1,1); Sentellia
					// gives (-1,-1), which process turns into a translation of (2,-2).
					startScale_ = ZOOMED_OUT_SCALE;
					targetScale_ = ZOOMED_IN_SCALE;
					
					startYScale_ = LINES_ZOOMED_OUT_Y_SCALE;
					targetYScale_ = ZOOMED_IN_SCALE;
					
					backgroundTargetPosition_ = sectionOffsets_[sceneName] - new Vector2(1f, 1f);
					backgroundStartPosition_ = backgroundCurrentPosition_;
				}
			}
			else
			{
				// For the city information and shop screens no countdown runs, the UI shows at
				// once and bloom is armed.
				zoomTimer_ = 0f;
				targetScale_ = ZOOMED_IN_SCALE;
				targetYScale_ = ZOOMED_IN_SCALE;
				
				currentUiScene.Visible = true;
				
				if(!maybeXperiaPlay_)
					renderBloom_ = true;
			}
			
			currentLinesTitle_ = currentUiScene.Title;
		}
		
		/// <summary>
		/// Shader uniforms are set once per call, then each buffer is drawn as a four-vertex fan
		/// with the same colour, position and scales.
		/// </summary>
		private void drawLines(List<VertexBuffer> vertexBuffers, Vector4 color, Vector2 position)
		{
			ShaderProgram cityLinkProgram = aqua.ShaderManager.Instance.getShaderProgram("CITY_LINK_SHADER");
			cityLinkProgram.SetUniformValue(cityLinkProgram.FindUniform("u_scaley"), currentYScale_);
			cityLinkProgram.SetUniformValue(cityLinkProgram.FindUniform("u_scalex"), currentScale_);
			cityLinkProgram.SetUniformValue(cityLinkProgram.FindUniform("u_color"), ref color);
			cityLinkProgram.SetUniformValue(cityLinkProgram.FindUniform("u_position"), ref position);
			aqua.GraphicsSystem.Instance.Context.SetShaderProgram(cityLinkProgram);
			
			foreach(VertexBuffer vertexBuff in vertexBuffers)
			{
				aqua.GraphicsSystem.Instance.Context.SetVertexBuffer(0, vertexBuff);			
				aqua.GraphicsSystem.Instance.Context.DrawArrays(DrawMode.TriangleFan, 0, 4);
			}
		}
		
		/// <summary>
		/// The -1..1 quad is scaled uniformly by currentScale_, so at scale 3 it spans -3..3, a 3x3
		/// block of screens. M41 and M42 hold the translation.
		/// </summary>
		private void drawBackground(Vector2 position)
		{
			Vector4 color = new Vector4(1.0f,  1.0f, 1.0f, 1.0f);
			Matrix4 world= new Matrix4();
			world = Matrix4.Identity;
			world.M11 = currentScale_;
			world.M22 = currentScale_;
			world.M33 = currentScale_;
			world.M41 = position.X;
			world.M42 = position.Y;
			
			ShaderProgram spriteProgram = aqua.ShaderManager.Instance.getShaderProgram("SPRITE_SHADER");
			spriteProgram.SetUniformValue(spriteProgram.FindUniform("u_worldViewProjection"), ref world);
			spriteProgram.SetUniformValue(spriteProgram.FindUniform("u_color"), ref color);
			spriteProgram.SetAttributeBinding(1, "a_TexCoord");
			aqua.GraphicsSystem.Instance.Context.SetShaderProgram(spriteProgram);
			aqua.GraphicsSystem.Instance.Context.SetVertexBuffer(0, backgroundVertexBuffer_);
			aqua.GraphicsSystem.Instance.Context.SetTexture(0, galaxyTexture_);
			aqua.GraphicsSystem.Instance.Context.DrawArrays(DrawMode.TriangleFan, 0, 4);
		}
		
		/// <summary>
		/// Stream 0 holds positions and stream 1 holds UVs. Corners run top-left, top-right,
		/// bottom-right, bottom-left, with v = 0 at the top.
		/// </summary>
		private void makeGalaxyObject()
		{
			backgroundVertexBuffer_ = new VertexBuffer(4, new VertexFormat[]{VertexFormat.Float3, VertexFormat.Float2});
			backgroundVertexBuffer_.SetVertices(0, new float[]
			{
				-1.0f, 1.0f, 0f,
				 1.0f, 1.0f, 0f,
				 1.0f,-1.0f, 0f,
				-1.0f,-1.0f, 0f
			});
			backgroundVertexBuffer_.SetVertices(1, new float[]
			{
				0.0f, 0.0f,
				1.0f, 0.0f,
				1.0f, 1.0f,
				0.0f, 1.0f
			});
			
			System.GC.Collect();
			
			galaxyTexture_ = new Texture2D("/Application/assets/missions/mission_map_bg.png", false);
		}

		/// <summary>
		/// Integer division sets the size, so an 854-pixel width with downscale 4 gives 213. The
		/// sprite is flipped vertically and moved by 1 so the flipped image lands in the same
		/// place.
		/// </summary>
		private void makeTextureBuffer(string name, int textureDownscale)
		{
			int imageWidth = aqua.GraphicsSystem.Instance.Context.Screen.Width;
			int imageHeight = aqua.GraphicsSystem.Instance.Context.Screen.Height;
			
			TextureBuffer textureBuffer = new TextureBuffer();
			textureBuffer.frameBuffer = new FrameBuffer();
			textureBuffer.texture = new Texture2D(imageWidth / textureDownscale, imageHeight / textureDownscale, false, PixelFormat.Rgba4444, PixelBufferOption.Renderable);
			textureBuffer.frameBuffer.SetColorTarget(textureBuffer.texture, 0);
			textureBuffer.sprite = new aqua.Sprite(textureBuffer.texture, 0f, 0f);
			textureBuffer.sprite.ScaleY = -1.0f;
			textureBuffer.sprite.PositionY = 1.0f;
			textureBuffers_[name] = textureBuffer;
		}
		
		/// <summary>
		/// "screen" selects the display. Any other name must be a key in textureBuffers_. The
		/// viewport always matches the target's size, so quarter-size buffers are fully covered.
		/// </summary>
		private void setRenderTo(string name, bool clear)
		{
			aqua.GraphicsSystem manager = aqua.GraphicsSystem.Instance;
			GraphicsContext context = manager.Context;
			FrameBuffer frameBuffer;
			
			if(name == "screen")
				frameBuffer = context.Screen;
			else
				frameBuffer = textureBuffers_[name].frameBuffer;
			manager.setRenderTarget(frameBuffer);
			context.SetViewport(0, 0, frameBuffer.Width, frameBuffer.Height);

			if(clear)
			{
				context.SetClearColor(0.0f, 0.0f, 0.0f, 0.0f);
				context.Clear(ClearMask.Color);
			}
		}
		
		/// <summary>
		/// Accumulates frame time and toggles flashState_ once per FLASH_TIME. A 0.9 delta toggles
		/// twice and leaves 0.1. Sector UI state is pushed only when at least one toggle happened.
		/// </summary>
		private void updateFlashing()
		{
			Scene currentUiScene = UISystem.CurrentScene;
			
			timer_ += GameSystem.Instance.CoreTimer.DeltaTime;
			if(timer_ > FLASH_TIME)
			{
				while(timer_ > FLASH_TIME)
				{
					timer_ -= FLASH_TIME;
					flashState_ = !flashState_;
				}
				
				if(currentUiScene is SelectSentellia)
				{
					((SelectSentellia)currentUiScene).setCityFlashState(CityData.Instance.getCurrentCityLinks(), flashState_);
					// When the current city's name equals its system name and no bonus has been
					// received for it, that city flashes as well.
					if(UserData.Instance.CurrentCity == CityData.Instance.getCitySystem(UserData.Instance.CurrentCity))
					{
						if(!UserData.Instance.getBonusReceived(UserData.Instance.CurrentCity))
						{
							List<string> currentCity = new List<string>();
							currentCity.Add(UserData.Instance.CurrentCity);
							((SelectSentellia)currentUiScene).setCityFlashState(currentCity, flashState_);
						}
					}
					// The shop button flashes only while credits exceed 1000; otherwise it is held
					// off.
					if(UserData.Instance.Credits > 1000.0f)
						((SelectSentellia)currentUiScene).setShopButtonFlashState(flashState_);
					else
						((SelectSentellia)currentUiScene).setShopButtonFlashState(false);
				}
				else if(currentUiScene is SelectNewTandari)
				{
					((SelectNewTandari)currentUiScene).setCityFlashState(CityData.Instance.getCurrentCityLinks(), flashState_);
					// The same city rule as the Sentellia branch, applied to this scene type.
					if(UserData.Instance.CurrentCity == CityData.Instance.getCitySystem(UserData.Instance.CurrentCity))
					{
						if(!UserData.Instance.getBonusReceived(UserData.Instance.CurrentCity))
						{
							List<string> currentCity = new List<string>();
							currentCity.Add(UserData.Instance.CurrentCity);
							((SelectNewTandari)currentUiScene).setCityFlashState(currentCity, flashState_);
						}
					}
					// Shop button rule as above.
					if(UserData.Instance.Credits > 1000.0f)
						((SelectNewTandari)currentUiScene).setShopButtonFlashState(flashState_);
					else
						((SelectNewTandari)currentUiScene).setShopButtonFlashState(false);
				}
				else if(currentUiScene is SelectHeliopolis)
				{
					((SelectHeliopolis)currentUiScene).setCityFlashState(CityData.Instance.getCurrentCityLinks(), flashState_);
					if(UserData.Instance.CurrentCity == CityData.Instance.getCitySystem(UserData.Instance.CurrentCity))
					{
						if(!UserData.Instance.getBonusReceived(UserData.Instance.CurrentCity))
						{
							List<string> currentCity = new List<string>();
							currentCity.Add(UserData.Instance.CurrentCity);
							((SelectHeliopolis)currentUiScene).setCityFlashState(currentCity, flashState_);
						}
					}
					if(UserData.Instance.Credits > 1000.0f)
						((SelectHeliopolis)currentUiScene).setShopButtonFlashState(flashState_);
					else
						((SelectHeliopolis)currentUiScene).setShopButtonFlashState(false);
				}
				else if(currentUiScene is SelectImperialCity)
				{
					((SelectImperialCity)currentUiScene).setCityFlashState(CityData.Instance.getCurrentCityLinks(), flashState_);
					if(UserData.Instance.CurrentCity == CityData.Instance.getCitySystem(UserData.Instance.CurrentCity))
					{
						if(!UserData.Instance.getBonusReceived(UserData.Instance.CurrentCity))
						{
							List<string> currentCity = new List<string>();
							currentCity.Add(UserData.Instance.CurrentCity);
							((SelectImperialCity)currentUiScene).setCityFlashState(currentCity, flashState_);
						}
					}
					if(UserData.Instance.Credits > 1000.0f)
						((SelectImperialCity)currentUiScene).setShopButtonFlashState(flashState_);
					else
						((SelectImperialCity)currentUiScene).setShopButtonFlashState(false);
				}
				else if(currentUiScene is SelectSetovia)
				{
					((SelectSetovia)currentUiScene).setCityFlashState(CityData.Instance.getCurrentCityLinks(), flashState_);
					// The same city rule, for the last sector scene type.
					if(UserData.Instance.CurrentCity == CityData.Instance.getCitySystem(UserData.Instance.CurrentCity))
					{
						if(!UserData.Instance.getBonusReceived(UserData.Instance.CurrentCity))
						{
							List<string> currentCity = new List<string>();
							currentCity.Add(UserData.Instance.CurrentCity);
							((SelectSetovia)currentUiScene).setCityFlashState(currentCity, flashState_);
						}
					}
					// Shop button rule as above. Scenes of any other type are left untouched.
					if(UserData.Instance.Credits > 1000.0f)
						((SelectSetovia)currentUiScene).setShopButtonFlashState(flashState_);
					else
						((SelectSetovia)currentUiScene).setShopButtonFlashState(false);
				}
			}
		}
	}
}
