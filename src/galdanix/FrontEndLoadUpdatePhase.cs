/*
 * Runs the front-end loading sequence as a state machine that moves one step per call to process,
 * while state_ carries progress between calls. One-time setup (UI system and loading screen,
 * sound, save data, city data) runs only while GameSystem's PostInitialisationComplete flag is
 * false. The loading-UI step sets that flag, so later entries skip that setup and only reset
 * particles, timer and sound. Every entry then reloads models, builds the title scene's track,
 * reloads textures and shaders, and waits LOAD_END_FRAME_COUNT calls. It then picks a dark random
 * clear colour and switches to FrontEndUpdateState with title music, updating the loading text on
 * each call.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class FrontEndLoadUpdatePhase : aqua.Phase
	{
		/// <summary>
		/// Distance along x between successive segment positions; the layout starts half a segment
		/// from the origin.
		/// </summary>
		private const float SEGMENT_LENGTH=30.0f;
		private const float LANE_SPACING=6.0f;
		/// <summary>
		/// Lanes per segment; lanes below NUM_LANES/2 sit at negative z and are turned 180 degrees.
		/// </summary>
		private const uint NUM_LANES=6;
		/// <summary>
		/// Total segments, placed in mirrored pairs on either side of x=0, so the layout loop makes
		/// NUM_SEGMENTS/2 passes.
		/// </summary>
		private const uint NUM_SEGMENTS=12;
		private enum LoadingState{
			LOAD_INIT_UI_SYSTEM,
			LOAD_INIT_SOUND_SYSTEM,
			LOAD_INITIAL_LOAD_DATA,
			LOAD_CACHE_LEVEL_SELECT_LINES,
			LOAD_LOADING_UI,
			LOAD_MODELS,
			LOAD_TEXTURES,
			LOAD_SHADERS,
			LOAD_MAIN_UI,
			LOAD_END
	}
		/// <summary>
		/// Raised by 12 on each process call and capped at 100 only for display, so the text
		/// reaches its last band after 9 calls (9 x 12 = 108).
		/// </summary>
		private int loadingPercentage_=0;
		/// <summary>
		/// Number of process calls spent in LOAD_MAIN_UI before moving on.
		/// </summary>
		private int LOAD_END_FRAME_COUNT=20;
		private int loadFrameCounter_=0;
		private LoadingState state_=LoadingState.LOAD_INIT_UI_SYSTEM;
		public FrontEndLoadUpdatePhase()
		{
		}
		public override void cleanUp()
		{
		}
		public override aqua.Phase.PhaseState process()
		{
			// Read once per call; it stays false on a first run until the LOAD_LOADING_UI step
			// sets it.
			bool gameInitialised=GameSystem.Instance.PostInitialisationComplete;
			InitialiseLoadingScreen loadingScene;
			switch(state_){
			case LoadingState.LOAD_INIT_UI_SYSTEM:
				if(!gameInitialised){
					Sce.PlayStation.HighLevel.UI.UISystem.Initialize(aqua.GraphicsSystem.Instance.Context);
					loadingScene=new InitialiseLoadingScreen();
					Sce.PlayStation.HighLevel.UI.UISystem.SetScene(loadingScene);
				}
				++state_;
				break;
			case LoadingState.LOAD_INIT_SOUND_SYSTEM:
				if(!gameInitialised)GameSoundManager.Instance.initialise();
				++state_;
				break;
			case LoadingState.LOAD_INITIAL_LOAD_DATA:
				if(!gameInitialised)
				{
					SaveDataUtility.Instance.loadData();
					// Mute settings are applied after loadData so they follow the stored user
					// choices.
					if(!UserData.Instance.MusicEnabled)GameSoundManager.Instance.muteMusic();
					if(!UserData.Instance.SfxEnabled)GameSoundManager.Instance.muteSfx();
					// When loading finds no save data, the current data is saved straight away.
					if(SaveDataUtility.Instance.Status==SaveDataUtility.SaveDataStatus.STATUS_LOAD_NO_SAVE_DATA)SaveDataUtility.Instance.saveData();
				}
				++state_;
				break;
			case LoadingState.LOAD_CACHE_LEVEL_SELECT_LINES:
				if(!gameInitialised)
				{
					// The returned coordinates are not kept; the call is made only for the work it
					// does inside CityData.
					CityData.Instance.getCoordinates("Sentellia");
				}
				++state_;
				break;
			case LoadingState.LOAD_LOADING_UI:
				// These resets run on every entry, not just the first, clearing particles and
				// sound and resuming the core timer.
				aqua.ParticleSystem.Instance.killAllEmitters();
				GameSystem.Instance.CoreTimer.resume();
				GameSoundManager.Instance.stopMusic();
				GameSoundManager.Instance.stopSound("Engine");
                // On a first run the loading screen was already set in LOAD_INIT_UI_SYSTEM; later
                // entries build a new one, since each InitialiseLoadingScreen disposes its widgets
                // once hidden.
                if (gameInitialised)
                {
                    loadingScene = new InitialiseLoadingScreen();
                    Sce.PlayStation.HighLevel.UI.UISystem.SetScene(loadingScene);
                }
                // Set here so every later entry into this phase skips the one-time setup steps.
                GameSystem.Instance.PostInitialisationComplete = true;
                aqua.GraphicsCamera camera=GameSystem.Instance.getCamera("Game3DCamera");
                camera.NearClip=0.1f;
                camera.FarClip=160.0f;
				++state_;
				break;
			case LoadingState.LOAD_MODELS:
				loadModels();
				++state_;
				break;
			case LoadingState.LOAD_TEXTURES:
				loadTextures();
				++state_;
				break;
			case LoadingState.LOAD_SHADERS:
				loadShaders();
				++state_;
				break;
			case LoadingState.LOAD_MAIN_UI:
				// The counter is raised before the test, so the state advances on the 20th call.
				++loadFrameCounter_;
				if(loadFrameCounter_>=LOAD_END_FRAME_COUNT)
					++state_;
				break;
			case LoadingState.LOAD_END:
				Random rand=new Random();
				// Each colour channel is random in [0, 0.2), giving a dark background; alpha stays
				// 1.
				aqua.GraphicsSystem.Instance.ClearColour=new Vector4((float)rand.NextDouble()*0.2f,(float)rand.NextDouble()*0.2f,(float)rand.NextDouble()*0.2f,1.0f);
				GameSystem.Instance.changeState<FrontEndUpdateState>();
				if(GameSystem.Instance.CoreTimer.isPaused())GameSystem.Instance.CoreTimer.resume();
				GameSoundManager.Instance.playMusic("TitleMusic",true);
				// After this the value lies past LOAD_END and matches no case, so further calls
				// only update the percentage.
				++state_;
				break;
			}
			// Added on every call whatever the state, including each waiting call in LOAD_MAIN_UI.
			loadingPercentage_+=12;
            updateLoadingScreenPercent(loadingPercentage_);
			// COMPLETE is returned on every call; whether loading is finished is held in state_,
			// not in this result.
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
		private void updateLoadingScreenPercent(int percentage)
		{
            // Clamps only the displayed value; loadingPercentage_ itself keeps growing.
            if (percentage > 100) percentage = 100;
            // The text changes only while the loading screen is the current UI scene; otherwise
            // the call does nothing.
            if (Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene is galdanix.InitialiseLoadingScreen)
            {
                InitialiseLoadingScreen loadingScreen = (InitialiseLoadingScreen)Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene;
                loadingScreen.setTextLoadingPercent(percentage);
            }
		}
		private void loadModels()
		{
			ModelManager modelManager=ModelManager.Instance;
			// Clearing first means only the models loaded below remain afterwards.
			modelManager.clearAllModels();
			//Background
			modelManager.loadModel("BUILDINGS01","/Application/galdanix_data/Models/City_Farbuildings/City_Farbuildings.mdx");
			//Player
            modelManager.loadModel("PLAYER_SHIP_MISSION_MODEL", "/Application/galdanix_data/Models/Craft01/Craft01.mdx");
            modelManager.loadModel("PLAYER_SHIP_SURVIVAL_MODEL", "/Application/galdanix_data/Models/Orig_Craft/Origcraft.mdx");
			//Enemies
            modelManager.loadModel("ENEMY_STRAIGHT_MODEL", "/Application/galdanix_data/Models/nonswitcher/nonswitcher.mdx");
            modelManager.loadModel("ENEMY_SWITCHER_MODEL", "/Application/galdanix_data/Models/Switcher/Switcher01.mdx");
            modelManager.loadModel("ENEMY_STEALER_MODEL", "/Application/galdanix_data/Models/Thief01/Thief01.mdx");
            //Track
            modelManager.loadModel("TRACK_LANE_MODEL_MAIN", "/Application/galdanix_data/Models/Tracks/Track01_Base.mdx");
            modelManager.loadModel("TRACK_LANE_MODEL_NEON", "/Application/galdanix_data/Models/Tracks/track01_neon.mdx");
            // Scenes are cleared and the title scene rebuilt on each entry, so each entry starts
            // from an empty scene list.
            GameSceneManager.Instance.clearAllScenes();
            GameScene titleScene = new GameScene();
            titleScene.LaneSpace = LANE_SPACING;
            titleScene.ZLaneStart = 1;
            titleScene.CurvatureHorizontal = 50.0f;
            titleScene.CurvatureVertical = 50.0f;
            titleScene.FogRange = new Sce.PlayStation.Core.Vector2(-20.00f, 100.00f);
            GameSceneManager.Instance.addScene("TitleScene", titleScene, true);
            // With SEGMENT_LENGTH 30, pass i places six lanes at x = 15+30i named segment 2i, then
            // at x = -(15+30i) as segment 2i+1, giving x = ±15, ±45 ... ±165 and 72 pieces in all.
            float xPos = SEGMENT_LENGTH / 2;
            for (uint i = 0; i < NUM_SEGMENTS / 2; ++i)
            {
                for (uint j = 0; j < NUM_LANES; j++)
                {
                    TrackPiece leftScreen = new TrackPiece();
                    leftScreen.Position = new Sce.PlayStation.Core.Vector3(xPos, 0.0f, getLaneZ(j, LANE_SPACING));
                    // Lanes 0 to 2 (negative z) are rotated 180 degrees about Y so they face the
                    // other way from lanes 3 to 5.
                    if (j < NUM_LANES / 2)
                        leftScreen.RotationMatrix = Matrix4.RotationY(FMath.Radians(180.0f));
                    titleScene.addObject<TrackPiece>("TRACK_SEGMENT_" + (i * 2) + "_" + j, leftScreen);
                }
                // Switches to the mirrored side; it is switched back below before advancing by one
                // segment length.
                xPos *= -1;
                for (uint j = 0; j < NUM_LANES; j++)
                {
                    TrackPiece rightScreen = new TrackPiece();
                    rightScreen.Position = new Sce.PlayStation.Core.Vector3(xPos, 0.0f, getLaneZ(j, LANE_SPACING));
                    if (j < NUM_LANES / 2)
                        rightScreen.RotationMatrix = Matrix4.RotationY(FMath.Radians(180.0f));
                    titleScene.addObject<TrackPiece>("TRACK_SEGMENT_" + (i * 2 + 1) + "_" + j, rightScreen);
                }
                xPos *= -1;
                xPos += SEGMENT_LENGTH;
            }
		}

		private void loadTextures()
		{
			// Clearing first means only these five textures remain afterwards.
			aqua.TextureManager.Instance.clearAllTextures();
			aqua.TextureManager.Instance.loadTexture("BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow.png", false);
			aqua.TextureManager.Instance.loadTexture("Enemy1BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_1.png", false);
            aqua.TextureManager.Instance.loadTexture("Enemy2BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_2.png", false);
            aqua.TextureManager.Instance.loadTexture("Enemy3BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_3.png", false);
            aqua.TextureManager.Instance.loadTexture("WedgeBlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_wedge.png", false);
        }
		private void loadShaders()
		{
			aqua.ShaderManager shaderManager=aqua.ShaderManager.Instance;
			// Clearing first means only these two shader programs remain afterwards.
			shaderManager.clearAllShaderPrograms();
			shaderManager.loadShaderProgram("DEFAULT_SHADER","/Application/shaders/Cg/default_shader.cgx");
			shaderManager.loadShaderProgram("SHADOW_SHADER","/Application/shaders/Cg/shadow_shader.cgx");
		}
		private float getLaneZ(uint laneNumber,float laneSpacing)
		{
			// Centres the lanes on z=0: with spacing 6 and NUM_LANES/2 = 3, lane j gets -18 + 3 +
			// 6j, giving -15, -9, -3, 3, 9, 15.
			return -laneSpacing*(NUM_LANES/2)+laneSpacing/2.0f+(float)laneNumber*laneSpacing;
		}

	}
}
