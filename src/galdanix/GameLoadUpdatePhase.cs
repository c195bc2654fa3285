/*
 * Runs the game's loading sequence as a stepwise state machine: each call to process performs one
 * stage, moves state_ on by one and adds 20 to the loading-screen percentage. The stages first
 * empty the model, texture, shader and scene managers. They then build GameScene objects from the
 * queued GameSceneMessages and load the models, textures and shaders in that order. The last stage
 * switches to GameUpdateState and restarts timers, UI and audio. A scene of the from-file type is
 * built by parsing a text level file line by line: key=value lines set scene settings, and each
 * character of a row line places a track piece, pickup, barrier, enemy, teleport or lane pusher
 * into the scene. The stage order matters, because model loading reads the current scene and the
 * skin and track textures are written into models that must already be loaded.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

using aqua;

////////////////////////////////////////////
// Name: GameLoadUpdatePhase.cs
// Description: Handles the loading of all game specific data
//              including Models, Shaders, and more
////////////////////////////////////////////

namespace galdanix
{
    /// <summary>
    /// A Phase whose whole loading progress lives in instance fields, so process must be called
    /// once per stage. The object counters, the begin-point flag and the random generator carry
    /// over into every scene built by the same instance.
    /// </summary>
    public class GameLoadUpdatePhase : Phase
    {
        /// <summary>
        /// Stages in run order. process advances by adding one to state_, so the declaration order
        /// here is the execution order, and inserting a member shifts every later stage.
        /// </summary>
        private enum LoadingState
        {
            LOAD_LOADING_SCREEN = 0,
            LOAD_DISPLAY_LOADING_SCREEN,
            LOAD_GAME_SCENE,
            LOAD_MODELS,
            LOAD_TEXTURES,
            LOAD_SHADERS,
            LOAD_END
        }

        // General Loading variables
        private const float PLAYER_Y_START_POSITION = 1.5f;                                 // Player start y location

        // Loading Screen variables
        private int loadingPercentage_ = 0;                                                 // Percentage amount to display
        /// <summary>
        /// Current stage. After LOAD_END it is incremented past the last member, so any later
        /// process call matches no case and only raises the loading percentage.
        /// </summary>
        private LoadingState state_ = LoadingState.LOAD_LOADING_SCREEN;                     // State the loader is on

        // Level Loading variables
        private string SCENE_PATH = "/Application/galdanix_data/SceneFiles/";           // Level file directory location
        /// <summary>
        /// Set by a START line and never cleared in this class. While it is false, lane colour and
        /// target time lines are parsed as settings. Once it is true, those lines reach the row
        /// parser instead, and row lines may carry curve data.
        /// </summary>
        private bool beginScenePointRead_ = false;                                          // flag for reading within Begin Points

        // Object Counters
        private uint trackPieceCount_ = 0;                                                  // Total number of track pieces 
        /// <summary>
        /// Each counter is incremented before its value is used, so names start at suffix 1: the
        /// first barrier is BARRIER_1. None is ever reset, so names keep climbing across every
        /// scene this instance parses.
        /// </summary>
        private uint barrierCount_ = 0;                                                     // Total number of Barriers
        private uint creditsCount_ = 0;                                                     // Total number of credit pickups 
        private uint enemyCount_ = 0;                                                       // Total number of enemies                                       
        private uint boosterCount_ = 0;                                                     // Total number of boosters
        private uint bombCount_ = 0;                                                        // Total number of bomb pickups 
        private uint bumpCount_ = 0;                                                        // Total number of bump pickups
        private uint stealerCount_ = 0;                                                     // Total number of stealer pickups
        private uint invincibleCount_ = 0;                                                  // Total number of invincible pickups
        private uint barrierPickupCount_ = 0;                                               // Total number of barrier pass pickups
        private uint lanePusherPickupCount_ = 0;                                            // Total number of lane pushers    
        private List<String> teleportNames_ = new List<String>();                           // List of current teleports in scene

        // Misc
        private Random numberGenerator_ = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), NumberStyles.HexNumber));

        public GameLoadUpdatePhase() : base()
        {
        }

        public override void cleanUp()
        {
        }

        /// <summary>
        /// Performs exactly one stage per call. Whatever the stage, it then adds 20 to
        /// loadingPercentage_, pushes that value to the loading screen and sets the phase state
        /// before returning it. With seven stages the field reads 20, 40, 60, 80 and 100 after the
        /// fifth call, then 120 and 140, which the display clamps to 100.
        /// </summary>
        public override PhaseState process()
        {
            switch (state_)
            {
                // Empties every manager before anything is loaded, so no model, texture, shader or
                // scene already held can be looked up by name in the new level. The scene manager
                // is emptied too, which is why LOAD_GAME_SCENE must run before any stage reads the
                // current scene.
                case LoadingState.LOAD_LOADING_SCREEN: // Load display scene

                    // Clear all previous data before begining the loading
                    ModelManager.Instance.clearAllModels();
                    TextureManager.Instance.clearAllTextures();
                    ShaderManager.Instance.clearAllShaderPrograms();
                    GameSceneManager.Instance.clearAllScenes();

                    // Pause all timers
                    GameSystem.Instance.CoreTimer.pause();
                    // CoreTimer and these four named timers are resumed by the same names in
                    // LOAD_END. A timer added to one list but not the other would stay paused, or
                    // would keep running through the load, so both lists must change together.
                    GameSystem.Instance.getTimer("FRONT_END_TIMER").pause();
                    GameSystem.Instance.getTimer("GAME_TIMER").pause();
                    GameSystem.Instance.getTimer("CAMERA_TIMER").pause();
                    GameSystem.Instance.getTimer("PARTICLE_TIMER").pause();

                    // Set clear colour to end game colour
                    GraphicsSystem.Instance.ClearColour = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);

                    // Initialise loading screen 
                    InitialiseLoadingScreen loadingScreen = new InitialiseLoadingScreen();
                    // Black background with white text, matching the black clear colour set just
                    // above. The percentage text on this screen is written later by
                    // updateLoadingScreenPercent.
                    loadingScreen.setBackgroundColour(0, 0, 0);
                    loadingScreen.setLoadingTextColour(1, 1, 1);
                    // Making this the current UI scene is what lets updateLoadingScreenPercent
                    // find it, because that method writes only to an InitialiseLoadingScreen that
                    // is the current scene.
                    UISystem.SetScene(loadingScreen);

                    // Set camera clip distances
                    GraphicsCamera activeCamera = GameSystem.Instance.getCamera("Game3DCamera");
                    // The Game3DCamera gets a near clip of 0.1 and a far clip of 160 before the
                    // level is built, so geometry beyond 160 units from the camera falls outside
                    // the view volume.
                    activeCamera.NearClip = 0.1f;
                    activeCamera.FarClip = 160.0f;

                    // Update state
                    state_ = state_ + 1;

                    break;

                // Does no loading of its own and only advances. One process call therefore passes
                // between installing the loading screen and the first heavy load in
                // LOAD_GAME_SCENE.
                case LoadingState.LOAD_DISPLAY_LOADING_SCREEN: // Display loading screen

                    // Update state
                    state_ = state_ + 1;

                    break;

                // Turns the queued scene messages into scenes. This stage must precede LOAD_MODELS
                // and LOAD_TEXTURES, because both read GameSceneManager's current scene.
                case LoadingState.LOAD_GAME_SCENE: // Load game scenes

                        // Load all game scenes
                        loadGameScene();

                    // Update state
                    state_ = state_ + 1;

                    break;

                // Must precede LOAD_TEXTURES, which writes textures into slot 0 of
                // PLAYER_SHIP_MODEL and TRACK_LANE_MODEL_MAIN; those models have to exist by then.
                case LoadingState.LOAD_MODELS: // Load models

                    // Load all models
                    loadModels();

                    // Update state
                    state_ = state_ + 1;

                    break;

                case LoadingState.LOAD_TEXTURES: // Load all textures

                    // Load misc textures
                    TextureManager.Instance.loadTexture("RedBarrierTexture", "/Application/galdanix_data/Textures/Barriers/barrier_shield_red.png", false);
                    // Textures are looked up elsewhere by the first argument, so the name string,
                    // not the file path, is what other code depends on. The four barrier names and
                    // the five frames per shield colour follow fixed patterns.
                    TextureManager.Instance.loadTexture("GreenBarrierTexture", "/Application/galdanix_data/Textures/Barriers/barrier_shield_green.png", false);
                    TextureManager.Instance.loadTexture("BlueBarrierTexture", "/Application/galdanix_data/Textures/Barriers/barrier_shield_blue.png", false);
                    TextureManager.Instance.loadTexture("YellowBarrierTexture", "/Application/galdanix_data/Textures/Barriers/barrier_shield_yellow.png", false);

                    TextureManager.Instance.loadTexture("StarBackground2", "/Application/galdanix_data/Textures/Scenery/stars_2.png", false);
                    TextureManager.Instance.loadTexture("Nebula1", "/Application/galdanix_data/Textures/Scenery/nebula_1.png", false);
                    TextureManager.Instance.loadTexture("Nebula2", "/Application/galdanix_data/Textures/Scenery/nebula_2.png", false);
                    TextureManager.Instance.loadTexture("Nebula3", "/Application/galdanix_data/Textures/Scenery/nebula_3.png", false);
                    TextureManager.Instance.loadTexture("Nebula4", "/Application/galdanix_data/Textures/Scenery/nebula_4.png", false);
                    TextureManager.Instance.loadTexture("Planet3", "/Application/galdanix_data/Textures/Scenery/planet_3.png", false);
                    TextureManager.Instance.loadTexture("Planet4", "/Application/galdanix_data/Textures/Scenery/planet_4.png", false);
                    TextureManager.Instance.loadTexture("Planet5", "/Application/galdanix_data/Textures/Scenery/planet_5.png", false);
                    TextureManager.Instance.loadTexture("Planet6", "/Application/galdanix_data/Textures/Scenery/planet_6.png", false);

                    TextureManager.Instance.loadTexture("BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow.png", false);
                    TextureManager.Instance.loadTexture("Enemy1BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_1.png", false);
                    TextureManager.Instance.loadTexture("Enemy2BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_2.png", false);
                    TextureManager.Instance.loadTexture("Enemy3BlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_enemy_3.png", false);
                    TextureManager.Instance.loadTexture("WedgeBlobShadow", "/Application/galdanix_data/Textures/Others/blob_shadow_wedge.png", false);

                    TextureManager.Instance.loadTexture("RedShieldFrame1", "/Application/galdanix_data/Textures/ShipShield/pu_shield_red_frame_1.png", false);
                    TextureManager.Instance.loadTexture("RedShieldFrame2", "/Application/galdanix_data/Textures/ShipShield/pu_shield_red_frame_2.png", false);
                    TextureManager.Instance.loadTexture("RedShieldFrame3", "/Application/galdanix_data/Textures/ShipShield/pu_shield_red_frame_3.png", false);
                    TextureManager.Instance.loadTexture("RedShieldFrame4", "/Application/galdanix_data/Textures/ShipShield/pu_shield_red_frame_4.png", false);
                    TextureManager.Instance.loadTexture("RedShieldFrame5", "/Application/galdanix_data/Textures/ShipShield/pu_shield_red_frame_5.png", false);

                    TextureManager.Instance.loadTexture("GreenShieldFrame1", "/Application/galdanix_data/Textures/ShipShield/pu_shield_green_frame_1.png", false);
                    TextureManager.Instance.loadTexture("GreenShieldFrame2", "/Application/galdanix_data/Textures/ShipShield/pu_shield_green_frame_2.png", false);
                    TextureManager.Instance.loadTexture("GreenShieldFrame3", "/Application/galdanix_data/Textures/ShipShield/pu_shield_green_frame_3.png", false);
                    TextureManager.Instance.loadTexture("GreenShieldFrame4", "/Application/galdanix_data/Textures/ShipShield/pu_shield_green_frame_4.png", false);
                    TextureManager.Instance.loadTexture("GreenShieldFrame5", "/Application/galdanix_data/Textures/ShipShield/pu_shield_green_frame_5.png", false);

                    TextureManager.Instance.loadTexture("BlueShieldFrame1", "/Application/galdanix_data/Textures/ShipShield/pu_shield_blue_frame_1.png", false);
                    TextureManager.Instance.loadTexture("BlueShieldFrame2", "/Application/galdanix_data/Textures/ShipShield/pu_shield_blue_frame_2.png", false);
                    TextureManager.Instance.loadTexture("BlueShieldFrame3", "/Application/galdanix_data/Textures/ShipShield/pu_shield_blue_frame_3.png", false);
                    TextureManager.Instance.loadTexture("BlueShieldFrame4", "/Application/galdanix_data/Textures/ShipShield/pu_shield_blue_frame_4.png", false);
                    TextureManager.Instance.loadTexture("BlueShieldFrame5", "/Application/galdanix_data/Textures/ShipShield/pu_shield_blue_frame_5.png", false);

                    TextureManager.Instance.loadTexture("YellowShieldFrame1", "/Application/galdanix_data/Textures/ShipShield/pu_shield_yellow_frame_1.png", false);
                    TextureManager.Instance.loadTexture("YellowShieldFrame2", "/Application/galdanix_data/Textures/ShipShield/pu_shield_yellow_frame_2.png", false);
                    TextureManager.Instance.loadTexture("YellowShieldFrame3", "/Application/galdanix_data/Textures/ShipShield/pu_shield_yellow_frame_3.png", false);
                    TextureManager.Instance.loadTexture("YellowShieldFrame4", "/Application/galdanix_data/Textures/ShipShield/pu_shield_yellow_frame_4.png", false);
                    TextureManager.Instance.loadTexture("YellowShieldFrame5", "/Application/galdanix_data/Textures/ShipShield/pu_shield_yellow_frame_5.png", false);

                    // Read without a null check, so LOAD_GAME_SCENE must have set a current scene.
                    // Only non-random scenes get a player skin. A random scene keeps whatever
                    // texture the Orig_Craft ship model loaded with.
                    GameScene currentScene = GameSceneManager.Instance.getCurrentScene();

                    // Load player skin for non random generated scene
                    if (!currentScene.RandomGeneratedObjects)
                        setPlayerSkin();

                    // Load track texture (if any)
                    setTrackTexture();

                    // Update state
                    state_ = state_ + 1;
                    break;

                case LoadingState.LOAD_SHADERS: // Load all shaders

                    // Load all shaders
                    loadShaders();

                    // Update state
                    state_ = state_ + 1;

                    break;

                // The state change is requested first, yet every remaining step still runs in this
                // same call. The UI system is torn down and initialised again on the graphics
                // context, the paused timers resume, and music starts looping: BGMusic for
                // challenge or random scenes, BGMusic2 for other scenes. Player effects are reset
                // and leftover particle emitters are removed before play begins.
                case LoadingState.LOAD_END: // Finish loading

                // This was the last loading state, change to the game update state
                GameSystem.Instance.changeState<GameUpdateState>();

                    // Terminate current loading scene
                    UISystem.Terminate();

                    // Reinitialize UI system ready for actual game
                    UISystem.Initialize(aqua.GraphicsSystem.Instance.Context);

                    // Restart all core timers
                    GameSystem.Instance.CoreTimer.resume();
                    // Mirrors the pauses in LOAD_LOADING_SCREEN, using the same timer names.
                    GameSystem.Instance.getTimer("FRONT_END_TIMER").resume();
                    GameSystem.Instance.getTimer("GAME_TIMER").resume();
                    GameSystem.Instance.getTimer("CAMERA_TIMER").resume();
                    GameSystem.Instance.getTimer("PARTICLE_TIMER").resume();

                    // Play the correct background music 
                    if (GameSceneManager.Instance.getCurrentScene().IsChallenge || GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects)
                        GameSoundManager.Instance.playMusic("BGMusic", true);
                    else
                        GameSoundManager.Instance.playMusic("BGMusic2", true);

                    // Start main engine hum
                    GameSoundManager.Instance.setAmplitude("Engine", 0.8f);
                    // Amplitude 0.8 and pitch 0 are set before playSound, so the looping engine
                    // sound begins with these values.
                    GameSoundManager.Instance.setPitch("Engine", 0.0f);
                    GameSoundManager.Instance.playSound("Engine", true);

                    // Make sure all effects are disabled, just in case
                    UserData.Instance.resetPlayerSettings(false);

                    // Make sure there are no residal particle emitters left over
                    ParticleSystem.Instance.killAllEmitters();

                    setState(PhaseState.RUN_ONCE);
                    // Moves state_ past the last member, so further calls cannot run the end stage
                    // a second time.
                    state_ = state_ + 1;

                    break;
            }

            // Update loading percentage
            loadingPercentage_ += 20;
            // Raised once per call, whichever stage ran. The value is clamped only for display, so
            // the field itself goes past 100.
            updateLoadingScreenPercent(loadingPercentage_);

            setState(PhaseState.COMPLETE);

            return getState();
        }

        // Updates the% loading text on the loading screen
        private void updateLoadingScreenPercent(int percentage)
        {
            // Clamp the percentage to 100
            if (percentage > 100)
                percentage = 100;

            // Check if the current scene is the loading screen
            if (UISystem.CurrentScene is InitialiseLoadingScreen)
            {
                // When any other UI scene is current, the call does nothing. The clamp above caps
                // the shown value at 100 even though loadingPercentage_ reaches 140.
                InitialiseLoadingScreen loadingScreen = (InitialiseLoadingScreen)UISystem.CurrentScene;

                // Update text
                loadingScreen.setTextLoadingPercent(percentage);
            }
        }
        
        // Load current game scene data
        private void loadGameScene()
        {
            // Drains the GameSceneMessage queue in order and builds one GameScene per message.
            // Each scene is handed to GameSceneManager under its SceneName, along with the
            // message's SetAsCurrentScene flag.
            MessageSystem messageSystem = MessageSystem.Instance;

            // Load from gameSceneMessages
            while (!messageSystem.queueEmpty<GameSceneMessage>())
            {
                GameSceneMessage currentMessage = messageSystem.getMessage<GameSceneMessage>();

                GameScene newGameScene = new GameScene();
                newGameScene.SortObjects = true;

                // Equal from and to names mark a challenge. RANDOM_GENERATED scenes clear this
                // flag again below, so only scenes of the other types can keep it.
                if (currentMessage.SceneFrom == currentMessage.SceneTo)
                    newGameScene.IsChallenge = true;

                // Check scene type
                if (currentMessage.Type == GameSceneMessage.SceneType.FROM_FILE)
                {
                    // Fills newGameScene in place; the return value is not used. IsChallenge must
                    // already be set before this call, because the parser reads it at the end to
                    // replace the end position.
                    loadSceneFromFile(currentMessage.SceneFrom, currentMessage.SceneTo, newGameScene);

                    newGameScene.SceneFilePath = currentMessage.SceneFilePath;
                    newGameScene.SceneFrom = currentMessage.SceneFrom;
                    newGameScene.SceneTo = currentMessage.SceneTo;
                }
                else if (currentMessage.Type == GameSceneMessage.SceneType.RANDOM_GENERATED)
                {
                    // A random scene takes its layout numbers from the message instead of from a
                    // file, with LaneCount fixed at 4. No objects are added here; only the flags
                    // and the curvature are stored.
                    newGameScene.RandomGeneratedObjects = true;
                    newGameScene.IsChallenge = false;

                    newGameScene.LaneSpace = currentMessage.LaneSpace;
                    newGameScene.TrackPieceDistance = currentMessage.TrackPieceDistance;
                    newGameScene.ZLaneStart = currentMessage.ZLaneStart;
                    newGameScene.LaneCount = 4;

                    newGameScene.CurvatureHorizontal = currentMessage.CurveHorizontal;
                    newGameScene.CurvatureVertical = currentMessage.CurveVertical;

                    newGameScene.SortObjects = true;
                }

                // Add the scene to the manager and wheather to set its focus
                GameSceneManager.Instance.addScene(currentMessage.SceneName, newGameScene, currentMessage.SetAsCurrentScene);
            }
        }

        // Load all game models
        private void loadModels()
        {
            // Branches on the current scene. A random scene gets the Orig_Craft ship and the
            // record marker models. Any other scene gets Craft01 with its outline, the city end,
            // the pickups, the chevron, the lane end blocks and the barrier shield. Everything
            // after the branch is loaded for both, so a name such as BOMB_PICKUP_MODEL has no
            // model in a random scene. clearAllModels repeats the clear already done in
            // LOAD_LOADING_SCREEN.
            ModelManager modelManager = ModelManager.Instance;

            // Clear all previous Models
            modelManager.clearAllModels();

            // Load all scene dependant models

            GameScene currentScene = GameSceneManager.Instance.getCurrentScene();

            // Load all non track dependtant models

            // Differenet ship mode
            if (currentScene.RandomGeneratedObjects)
            {
                modelManager.loadModel("PLAYER_SHIP_MODEL", "/Application/galdanix_data/Models/Orig_Craft/Origcraft.mdx");
                modelManager.loadModel("PLAYER_SHIP_BOOST_MODEL", "/Application/galdanix_data/Models/Orig_Craft/Orig_booster.mdx");

                modelManager.loadModel("RECORD_BANNER_MODEL", "/Application/galdanix_data/Models/RecordMarker/Record.mdx");
                modelManager.loadModel("RECORD_TEXT_MODEL", "/Application/galdanix_data/Models/RecordMarker/Current.mdx");
            }
            else
            {
                modelManager.loadModel("PLAYER_SHIP_MODEL", "/Application/galdanix_data/Models/Craft01/Craft01.mdx");
                modelManager.loadModel("PLAYER_SHIP_BOOST_MODEL", "/Application/galdanix_data/Models/Craft01/Craft01_Booster.mdx");
                modelManager.loadModel("PLAYER_SHIP_OUTLINE_MODEL", "/Application/galdanix_data/Models/Craft01/Craft01_Outline.mdx");

                modelManager.loadModel("CITY_END", "/Application/galdanix_data/Models/capital_city01_entry/capital_city01_entry.mdx");

                modelManager.loadModel("BOMB_PICKUP_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Bombs.mdx");
                modelManager.loadModel("BOOST_PICKUP_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Boost.mdx");
                modelManager.loadModel("BOOST_PICKUP_EXTRA_MODEL", "/Application/galdanix_data/Models/Pickups/speedarrows.mdx");
                modelManager.loadModel("TELEPORT_VORTEX_MODEL", "/Application/galdanix_data/Models/Pickups/teleport_vortex.mdx");
                modelManager.loadModel("BARRIER_PASS_RED_MODEL", "/Application/galdanix_data/Models/Pickups/PU_BarPass_Red.mdx");
                modelManager.loadModel("BARRIER_PASS_GREEN_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Barpass_Green.mdx");
                modelManager.loadModel("BARRIER_PASS_BLUE_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Barpass_blue.mdx");
                modelManager.loadModel("BARRIER_PASS_YELLOW_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Barpass_yellow.mdx");
                modelManager.loadModel("STEALER_PICKUP_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Stealer.mdx");

                modelManager.loadModel("BUMP_PICKUP_MODEL", "/Application/galdanix_data/Models/Tracks/Track01_Ramp02.mdx");
                modelManager.loadModel("CHEVRON", "/Application/galdanix_data/Models/Chevrons/chevron_yellow.mdx");

                modelManager.loadModel("LANE_END_BLOCK_MODEL", "/Application/galdanix_data/Models/Broken Track/broken01.mdx");
                modelManager.loadModel("LANE_END_BLOCK_NEON_MODEL", "/Application/galdanix_data/Models/Broken Track/broken01_neon.mdx");

                modelManager.loadModel("SHIP_BARRIER_SHIELD_MODEL", "/Application/galdanix_data/Models/Shields/PU_Barrier_Shield.mdx");
            }

            // Load all track dependant models

            modelManager.loadModel("TRACK_LANE_MODEL_MAIN", "/Application/galdanix_data/Models/Tracks/Track01_Base.mdx");
            modelManager.loadModel("TRACK_LANE_MODEL_NEON", "/Application/galdanix_data/Models/Tracks/track01_neon.mdx");

            modelManager.loadModel("BARRIER_MODEL", "/Application/galdanix_data/Models/Tracks/barrier_shield.mdx");
            modelManager.loadModel("BARRIER_STAND_MODEL", "/Application/galdanix_data/Models/Tracks/barrier_stand.mdx");

            modelManager.loadModel("ENEMY_SHIP_MODEL", "/Application/galdanix_data/Models/nonswitcher/nonswitcher.mdx");
            // Enemy Types
            modelManager.loadModel("ENEMY_SWITCHER_MODEL", "/Application/galdanix_data/Models/Switcher/Switcher01.mdx");
            modelManager.loadModel("ENEMY_STEALER_MODEL", "/Application/galdanix_data/Models/Thief01/Thief01.mdx");
            modelManager.loadModel("ENEMY_STEALER_BEAM_MODEL", "/Application/galdanix_data/Models/Thief01/Thief01_Beam.mdx");
            modelManager.loadModel("ENEMY_SHIP_BOOSTER_MODEL", "/Application/galdanix_data/Models/nonswitcher/nonswitcher_boost.mdx");
            modelManager.loadModel("ENEMY_SWITCHER_BOOSTER_MODEL", "/Application/galdanix_data/Models/Switcher/Switcher_Boost.mdx");

            modelManager.loadModel("CITY_START", "/Application/galdanix_data/Models/City01_Beginning/City01_Beginning.mdx");

            modelManager.loadModel("CREDIT_MODEL", "/Application/galdanix_data/Models/Credits/Money01.mdx");
            modelManager.loadModel("INVINCIBLE_PICKUP_MODEL", "/Application/galdanix_data/Models/Pickups/PU_Inv.mdx");

            // Load alpha object beams
            modelManager.loadModel("PICKUP_BEAM_BLUE", "/Application/galdanix_data/Models/Beams/beam_blue.mdx");
            modelManager.loadModel("PICKUP_BEAM_CYAN", "/Application/galdanix_data/Models/Beams/beam_cyan.mdx");
            modelManager.loadModel("PICKUP_BEAM_GREEN", "/Application/galdanix_data/Models/Beams/beam_green.mdx");
            modelManager.loadModel("PICKUP_BEAM_MAGENTA", "/Application/galdanix_data/Models/Beams/beam_magenta.mdx");
            modelManager.loadModel("PICKUP_BEAM_RED", "/Application/galdanix_data/Models/Beams/beam_red.mdx");
            modelManager.loadModel("PICKUP_BEAM_YELLOW", "/Application/galdanix_data/Models/Beams/beam_yellow.mdx");
            modelManager.loadModel("PICKUP_BEAM_ORANGE", "/Application/galdanix_data/Models/Beams/beam_orange.mdx");
            modelManager.loadModel("PICKUP_BEAM_WHITE", "/Application/galdanix_data/Models/Beams/beam_white.mdx");

            // Load explosion objects
            modelManager.loadModel("EXPLOSION_SPHERE_MODEL", "/Application/galdanix_data/Models/Explosion/explosion_sphere.mdx");
            modelManager.loadModel("EXPLOSION_PLANE_MODEL", "/Application/galdanix_data/Models/Explosion/explosion_plane.mdx");

            // Load all scenery/environment types
            modelManager.loadModel("BLOCK01_MODEL", "/Application/galdanix_data/Models/Environment/Block01.mdx");
            modelManager.loadModel("BLOCK02_MODEL", "/Application/galdanix_data/Models/Environment/Block02.mdx");
            modelManager.loadModel("BLOCK03_MODEL", "/Application/galdanix_data/Models/Environment/Block03.mdx");
            modelManager.loadModel("BLOCK04_MODEL", "/Application/galdanix_data/Models/Environment/Block04.mdx");
        }

        // Load ALL game specific shaders
        private void loadShaders()
        {
            // Registers six Cg shader programs by name. LOAD_LOADING_SCREEN cleared every program,
            // so these are the programs present when this phase hands over to the game state.
            ShaderManager shaderManager = ShaderManager.Instance;

            // Load all shaders
            shaderManager.loadShaderProgram("DEFAULT_SHADER", "/Application/shaders/Cg/default_shader.cgx");
            shaderManager.loadShaderProgram("DEFAULT_ALPHA_SHADER", "/Application/shaders/Cg/default_alpha_object_shader.cgx");
            shaderManager.loadShaderProgram("SPRITE_SHADER", "/Application/shaders/Cg/sprite_shader.cgx");
            shaderManager.loadShaderProgram("BILLBOARD_SHADER", "/Application/shaders/Cg/billboard_shader.cgx");
            shaderManager.loadShaderProgram("SCENERY_2D_SHADER", "/Application/shaders/Cg/scenery_2d_shader.cgx");
            shaderManager.loadShaderProgram("SHADOW_SHADER", "/Application/shaders/Cg/shadow_shader.cgx");
        }

        // Loads the player's current skin colour
        private void setPlayerSkin()
        {
            // Each skin loads its image under the single name PLAYER_SHIP_SKIN. The texture is
            // then written into slot 0 of PLAYER_SHIP_MODEL, which loadModels must already have
            // loaded for this scene type.
            switch (UserData.Instance.CurrentSkin)
            {
                case UserData.Skin.SKIN_BLUE:
                    TextureManager.Instance.loadTexture("PLAYER_SHIP_SKIN", "/Application/galdanix_data/Textures/Skins/evolver_blue.png", false);
                    break;

                case UserData.Skin.SKIN_GREEN:
                    TextureManager.Instance.loadTexture("PLAYER_SHIP_SKIN", "/Application/galdanix_data/Textures/Skins/evolver_green.png", false);
                    break;

                case UserData.Skin.SKIN_ORANGE:
                    TextureManager.Instance.loadTexture("PLAYER_SHIP_SKIN", "/Application/galdanix_data/Textures/Skins/evolver_orange.png", false);
                    break;

                case UserData.Skin.SKIN_PURPLE:
                    TextureManager.Instance.loadTexture("PLAYER_SHIP_SKIN", "/Application/galdanix_data/Textures/Skins/evolver_purple.png", false);
                    break;

                case UserData.Skin.SKIN_RED:
                    TextureManager.Instance.loadTexture("PLAYER_SHIP_SKIN", "/Application/galdanix_data/Textures/Skins/evolver_red.png", false);
                    break;
            }

            // Update the model's texture
            ModelManager.Instance.getModel("PLAYER_SHIP_MODEL").Textures[0] = TextureManager.Instance.getTexture("PLAYER_SHIP_SKIN");
        }

        // Loads the track texture for the current track level
        private void setTrackTexture()
        {
            // Check if scene is valid
            if (GameSceneManager.Instance.getCurrentScene() != null)
            {
                // TrackTextureType comes from the TRACK_TEXTURE_TYPE line of the level file.
                // Values 1, 2 and 3 load track02, track03 and track04 under TRACK_TEXTURE and
                // write it into slot 0 of TRACK_LANE_MODEL_MAIN. Any other value leaves that
                // model's texture as it was loaded.
                GameScene currentScene = GameSceneManager.Instance.getCurrentScene();

                switch (currentScene.TrackTextureType)
                {
                    // Load variant 1
                    case 1:
                        TextureManager.Instance.loadTexture("TRACK_TEXTURE", "/Application/galdanix_data/Textures/Tracks/track02.png", false);
                        ModelManager.Instance.getModel("TRACK_LANE_MODEL_MAIN").Textures[0] = TextureManager.Instance.getTexture("TRACK_TEXTURE");
                        break;

                    // Load variant 2
                    case 2:
                        TextureManager.Instance.loadTexture("TRACK_TEXTURE", "/Application/galdanix_data/Textures/Tracks/track03.png", false);
                        ModelManager.Instance.getModel("TRACK_LANE_MODEL_MAIN").Textures[0] = TextureManager.Instance.getTexture("TRACK_TEXTURE");
                        break;

                    case 3:
                        TextureManager.Instance.loadTexture("TRACK_TEXTURE", "/Application/galdanix_data/Textures/Tracks/track04.png", false);
                        ModelManager.Instance.getModel("TRACK_LANE_MODEL_MAIN").Textures[0] = TextureManager.Instance.getTexture("TRACK_TEXTURE");
                        break;
                }
            }
        }

        // Load text scene file
        private GameScene loadSceneFromFile(string fromCity, string toCity, GameScene currentScene)
        {
            ////////////////////////

            // Get the filepath from city data
            string citySystem = CityData.Instance.getCitySystem(fromCity);

            // Level file names are the lower-case origin, the digit 2, then the lower-case
            // destination: cities Alpha and Beta give alpha2beta.txt and, reversed,
            // beta2alpha.txt. The lookups try the origin's system folder with the forward name,
            // then with the reverse name, then the destination's system folder with the reverse
            // name, then with the forward name. If all four are missing, default_scene.txt is
            // used.
            string levelFile = fromCity.ToLower() + "2" + toCity.ToLower() + ".txt";
            string levelFileReverse = toCity.ToLower() + "2" + fromCity.ToLower() + ".txt";
            string checkFile = levelFile;

            // Check if level path exists
            if (!System.IO.File.Exists(SCENE_PATH + citySystem + "/" + checkFile))
            {
                // Check Backwards
                checkFile = levelFileReverse;

                // Check if level path exists
                if (!System.IO.File.Exists(SCENE_PATH + citySystem + "/" + checkFile))
                {
                    // Try the other city's system
                    citySystem = CityData.Instance.getCitySystem(toCity);

                    // Check if reserve level exists now
                    if (!System.IO.File.Exists(SCENE_PATH + citySystem + "/" + checkFile))
                    { 
                    
                        // Check forwards again
                        checkFile = levelFile;

                        // Check if forward level path exists
                        if (!System.IO.File.Exists(SCENE_PATH + citySystem + "/" + checkFile))
                        {
                            // Now revert back to defaults
                            System.Console.WriteLine("No path found from " + fromCity + " to " + toCity + ". Using default level data.");

                            // The '.' folder keeps the SCENE_PATH + system + '/' + file pattern
                            // while pointing at SCENE_PATH itself. If even this file is absent,
                            // the StreamReader constructor throws FileNotFoundException.
                            citySystem = ".";
                            checkFile = "default_scene.txt";
                        }
                    }
                }
            }

            ///////////////////////

            // Open the file
            StreamReader streamReader = new System.IO.StreamReader(SCENE_PATH + citySystem + "/" + checkFile);

            string currentLine;

            // Loading line information
            int currentTrackPiece = 0;                                                  // current track number being read
            // Counts the START line plus every row line read, including rows that come before
            // START. The END formula subtracts one for START and then half a piece.
            int endOfLevelPosition = 0;                                                 // the end of level position
            // Both values come from CITY_EXIT_X_START_POSITION and CITY_ENTRY_X_START_POSITION.
            // They are used only after parsing, as the z coordinate of the start and end
            // environment blocks.
            float playerCityExitPosX = 0.0f;                                            // the player's city exit position
            float playerCityEntryPosX = 0.0f;                                           // the player's city entry position

            // Loop while there are no errors and there are more lines to read in
            while ((currentLine = streamReader.ReadLine()) != null)
            {
                // Ingore comment line
                if (currentLine.Length == 0 || currentLine[0] == '#')
                    continue;

                // Check for Begin Point Position
                if (currentLine == "START")
                {
                    // START resets the x origin to 0 and counts itself in endOfLevelPosition. From
                    // here on, lane colour and target time lines are no longer taken as settings,
                    // and row lines longer than LaneCount are parsed for curve data.
                    currentScene.XBeginPosition = 0.0f;
                    endOfLevelPosition++;
                    beginScenePointRead_ = true;
                }

                // Check for End Point Position
                else if (currentLine == "END")
                {
                    // XEndPosition becomes the number of rows times the piece distance, minus half
                    // a piece. With START, 10 rows and TrackPieceDistance 4, endOfLevelPosition is
                    // 11, so the result is 10*4 - 2 = 38, half a piece past row 9's offset of 36.
                    // Reading stops here, so lines after END are ignored. A file without END
                    // leaves XEndPosition at the value it had.
                    currentScene.XEndPosition = (((float)endOfLevelPosition - 1) * currentScene.TrackPieceDistance) - (currentScene.TrackPieceDistance * 0.5f);

                    // End of File
                    break;
                }

                // Non Track object loading

                // Lane Space
                else if (currentLine.Contains("LANE_SPACE"))
                {
                    // Keys are matched by substring, in this else-if order, and the first match
                    // wins. The value is everything after the first '=': LANE_SPACE=2.5 gives 2.5.
                    // A key line with no '=' passes the whole line to Convert, which throws
                    // FormatException.
                    currentScene.LaneSpace = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Track Piece Distance
                else if (currentLine.Contains("TRACK_PIECE_DISTANCE"))
                {
                    currentScene.TrackPieceDistance = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Lane Z Start
                else if (currentLine.Contains("LANE_Z_START"))
                {
                    currentScene.ZLaneStart = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Track Width
                else if (currentLine.Contains("TRACK_WIDTH"))
                {
                    currentScene.TrackWidth = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Lane Count
                else if (currentLine.Contains("LANE_COUNT"))
                {
                    // LaneCount limits how many characters of each row are read, so this line has
                    // to come before the first row. The same holds for LANE_SPACE,
                    // TRACK_PIECE_DISTANCE, LANE_Z_START and TRACK_WIDTH, because each object
                    // reads them at the moment its row is parsed.
                    currentScene.LaneCount = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Player's Exiting City X Offset
                else if (currentLine.Contains("CITY_EXIT_X_START_POSITION"))
                {
                    playerCityExitPosX = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Player's Entering City X Offset
                else if (currentLine.Contains("CITY_ENTRY_X_START_POSITION"))
                {
                    playerCityEntryPosX = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Far 2D Background Texture
                else if (currentLine.Contains("2D_FAR_BACKGROUND"))
                {
                    // Each 2D_FAR_BACKGROUND line adds one entry pairing its integer id with a
                    // random scroll speed. Several lines therefore stack several backgrounds, and
                    // any one of them turns Scene2DBackgroundEnabled on.
                    int texId = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf('=') + 1));

                    // Random.Next(1, 8) returns 1 to 7, so each ratio is 0.2 to 0.8 in steps of
                    // 0.1; a draw of 3 gives 0.4. The generator is seeded from the first eight hex
                    // digits of a new Guid, so the speeds vary from run to run.
                    float xRatio = 0.1f + (0.1f * numberGenerator_.Next(1, 8));
                    float yRatio = 0.1f + (0.1f * numberGenerator_.Next(1, 8));

                    Vector2 scrollSpeed = new Vector2(xRatio, yRatio);

                    Tuple<Vector2, int> current = new Tuple<Vector2, int>(scrollSpeed, texId);
                    currentScene.FarBackgroundsImageInfos.Add(current);

                    currentScene.Scene2DBackgroundEnabled = true;
                }

                // Close 2D Background Texture
                else if (currentLine.Contains("2D_CLOSE_BACKGROUND"))
                {
                    // Works like the far case but adds to CloseBackgroundsImageInfos. Each entry
                    // draws its own pair of random ratios.
                    int texId = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf('=') + 1));

                    float xRatio = 0.1f + (0.1f * numberGenerator_.Next(1, 8));
                    float yRatio = 0.1f + (0.1f * numberGenerator_.Next(1, 8));

                    Vector2 scrollSpeed = new Vector2(xRatio, yRatio);

                    Tuple<Vector2, int> current = new Tuple<Vector2, int>(scrollSpeed, texId);
                    currentScene.CloseBackgroundsImageInfos.Add(current);

                    currentScene.Scene2DBackgroundEnabled = true;
                }

                // Track Texture Type
                else if (currentLine.Contains("TRACK_TEXTURE_TYPE"))
                {
                    // Stored for setTrackTexture, which in LOAD_TEXTURES acts only on the values
                    // 1, 2 and 3.
                    currentScene.TrackTextureType = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf('=') + 1));
                }

                // Check for Lane Colours
                else if ((currentLine.Contains("LANE_1_COLOUR") || currentLine.Contains("LANE_2_COLOUR") || currentLine.Contains("LANE_3_COLOUR") || currentLine.Contains("LANE_4_COLOUR") ||
                    currentLine.Contains("LANE_5_COLOUR") || currentLine.Contains("LANE_6_COLOUR") || currentLine.Contains("LANE_7_COLOUR") || currentLine.Contains("LANE_8_COLOUR")) && !beginScenePointRead_)
                {
                    // Guarded by !beginScenePointRead_, so only lines before START are taken as
                    // lane colours. After START, such a line reaches the row parser below.
                    setLaneColour(currentLine, currentScene);
                }

                //  Check for Target Times
                else if ((currentLine.Contains("GOLD_TARGET_TIME") || currentLine.Contains("SILVER_TARGET_TIME") || currentLine.Contains("BRONZE_TARGET_TIME") || currentLine.Contains("UNLOCK_NEXT_LEVEL_TARGET_TIME")) && !beginScenePointRead_)
                {
                    // Also limited to lines before START. setTargetTimes parses the value and
                    // picks the slot from the key.
                    setTargetTimes(currentLine, currentScene);
                }

                // Check for Scene Objects
                else
                {
                    // Once original file positions has been loaded, the END status begin
                    int currentLength = currentLine.Length;

                    // Make sure the length doesnt exceed the laneCount with extra data
                    if (currentLength > currentScene.LaneCount)
                        currentLength = currentScene.LaneCount;

                    // loop through each lane
                    for (int lane = 0; lane < currentLength; lane++)
                    {
                        // Inverse index to start from lane 1
                        int currentLaneIdx = (currentLength - 1) - lane;

                        // Lanes are read right to left within the first LaneCount characters. With
                        // LaneCount 4 and the row '|$|*H0.5V0.1', lane 0 reads index 3 '*', lane 1
                        // reads '|', lane 2 reads '$' and lane 3 reads '|'. A row shorter than
                        // LaneCount still maps its last character to lane 0. A space, or any
                        // character without a case, leaves that lane with no object and no track
                        // piece.
                        switch (currentLine[currentLaneIdx])
                        {
                            // Normal Track Piece
                            case '|':
                                // Passes no trackType, so the default ' ' builds a
                                // TrackPieceNormal.
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Empty and Collapsable Track Pieces
                            case ':':
                            case '.':
                                // The character itself is passed as trackType: ':' builds a
                                // collapsible TrackPieceBroken and '.' builds a TrackPieceEmpty.
                                createTrackPieceObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                break;

                            // Player Ship
                            case '*':
                                // Each object case also lays a normal piece in the same cell, so
                                // objects sit on solid track. The 'n' case adds an empty piece as
                                // well.
                                createPlayerObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Credits Pickup
                            case '$':
                                createCreditsObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Booster Pickup
                            case '!':
                                createBoosterPickupObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Invincible Pickup
                            case '@':
                                createInvinciblePickupObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Barrier & Barrier Pickups
                            case 'G':
                            case 'Y':
                            case 'R':
                            case 'B':
                                // Upper-case R, G, B and Y make barriers. The lower-case r, g, b
                                // and y below make the matching pass pickups.
                                createBarrierObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Barrier Pass Pickups
                            case 'r':
                            case 'g':
                            case 'y':
                            case 'b':
                                // Create barrier pickups at y = 3 to fake a gap between the barrier and the border
                                createBarrierPickupObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Enemy Ships
                            case '^':
                            case '"':
                            case '?':
                                // The enemy copies the player's speed only if '*' was already
                                // parsed, either in an earlier row or further right on the same
                                // row.
                                createEnemyObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Pickups

                            // Bomb
                            case 'o':
                                createBombPickupObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Bump
                            case 'n':
                                // Create a normal track piece and a bump pickup on top of it
                                createBumpPickupObject(lane, currentTrackPiece, currentScene);
                                // Two pieces share this cell, a normal one and an empty one. Each
                                // gets its own TRACK_PIECE_ name, because the counter advances on
                                // every call.
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene, '.');
                                break;

                            // Stealer
                            case '~':
                                createStealerPickupObject(lane, currentTrackPiece, currentScene);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Teleports
                            case '0':
                            case '1':
                            case '2':
                            case '3':
                                // Digits pair teleports. The first cell with a given digit becomes
                                // the teleport, and a later cell with the same digit only supplies
                                // its destination.
                                createTeleportObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;

                            // Lane Pusher Area
                            case '<':
                            case '>':
                                // '<' and '>' choose the push direction inside
                                // createLanePushObject. A normal piece is laid beneath as usual.
                                createLanePushObject(lane, currentTrackPiece, currentScene, currentLine[currentLaneIdx]);
                                createTrackPieceObject(lane, currentTrackPiece, currentScene);
                                break;
                        }
                    }

                    // Track Curve info 
                    if (currentLine.Length > currentScene.LaneCount && beginScenePointRead_)
                    {
                        // Curve data follows the lane characters as H<horizontal>V<vertical>. In
                        // '||||H0.5V-0.2' the horizontal text runs from after 'H' up to 'V' and
                        // gives 0.5; the text after 'V' gives -0.2. IndexOf searches the whole
                        // line, which works because no lane case uses H or V. A long row missing
                        // either letter makes Substring or Convert throw. The curve distance is
                        // measured from XBeginPosition, whereas object x positions are offset from
                        // XEndPosition.
                        int currentCurveHorPos = currentLine.IndexOf('H') + 1;
                        int currentCurveVerPos = currentLine.IndexOf('V');

                        // Instantiate data structure on the stack
                        GameScene.CurvatureInfo structInfo = new GameScene.CurvatureInfo
                        {
                            Distance = currentScene.XBeginPosition + (currentTrackPiece * currentScene.TrackPieceDistance),
                            CurveHorizontal = Convert.ToSingle(currentLine.Substring(currentCurveHorPos, (currentCurveVerPos - currentCurveHorPos))),
                            CurveVertical = Convert.ToSingle(currentLine.Substring(currentCurveVerPos + 1))
                        };

                        // Add to scene
                        currentScene.addSceneCurveInfo(structInfo);
                    }

                    // Both counters advance on every row line. currentTrackPiece is the row index
                    // used for x placement; endOfLevelPosition feeds the END formula.
                    endOfLevelPosition++;
                    currentTrackPiece++;
                }
            }

            // Close the file
            streamReader.Close();

            // Create the player's start environment block
            Environment startEnvironment = new Environment();
            // Placed half a piece before XBeginPosition, with the city exit value as its z.
            startEnvironment.Type = Environment.EnvironmentType.START_AREA;
            startEnvironment.Position = new Vector3(currentScene.XBeginPosition - (currentScene.TrackPieceDistance * 0.5f), 0.0f, playerCityExitPosX);
            currentScene.addObject<Environment>("StartEnvironment", startEnvironment, false);

            // Create the player's end environment object
            Environment endEnvironment = new Environment();
            // Uses the XEndPosition set by END. For a challenge scene this block keeps that x,
            // because XEndPosition is replaced only after it is placed.
            endEnvironment.Type = Environment.EnvironmentType.END_AREA;
            endEnvironment.Position = new Vector3(currentScene.XEndPosition, 0.0f, playerCityEntryPosX);
            currentScene.addObject<Environment>("EndAreaEnvironment", endEnvironment, false);

            // Check if scene is challenge
            if (currentScene.IsChallenge)
            {
                // Update the difficulty distance
                currentScene.XEndPosition = CityData.Instance.getChallengeDistance(fromCity);
            }

            // The scene was built in place through currentScene, so callers get nothing from the
            // return value.
            return null;
        }

        ////////////////////////////////////////////////////
        //
        // Object Creation
        //
        ////////////////////////////////////////////////////

        // Create player object
        private void createPlayerObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            // Create player object
            PlayerShip tempPlayershipobject = new PlayerShip();

            // Set position of player starting position
            tempPlayershipobject.Position = new Vector3(currentScene.XBeginPosition + currentScene.PlayerStartOffset, PLAYER_Y_START_POSITION, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            // x is XBeginPosition plus PlayerStartOffset rather than a row offset, so the player's
            // row in the file only picks its lane. z is ZLaneStart + LaneSpace*lane: ZLaneStart
            // -3, LaneSpace 2 and lane 2 give 1. Every player uses the fixed name PLAYER_SHIP.
            tempPlayershipobject.Suspended = false;

            // Add object into the list
            currentScene.addObject<PlayerShip>("PLAYER_SHIP", tempPlayershipobject, false);
        }

        // Create track piece object
        private void createTrackPieceObject(int laneIndex, int currentLine, GameScene currentScene, char trackType = ' ')
        {
            // Increment counter
            trackPieceCount_++;

            // This is the grid placement the other create methods repeat: x = XEndPosition +
            // TrackPieceDistance*row, and z as for the player. With XEndPosition 0 and distance 4,
            // row 5 lies at x 20. XEndPosition is set only when END is read, so rows use the value
            // the scene held before it. The counter is bumped first, so the first piece is
            // TRACK_PIECE_1.
            Vector3 position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 0.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

            // Added solid track piece variable
            if (trackType == '.')
            {
                // Create a non collidable none rendered track piece made out of glass
                TrackPieceEmpty tempTrackPieceObject = new TrackPieceEmpty();

                // Set position of new lane object
                tempTrackPieceObject.Position = position;
                tempTrackPieceObject.TrackWidth = currentScene.TrackWidth; // x scale
                tempTrackPieceObject.TrackLength = currentScene.TrackPieceDistance; // z scale 

                currentScene.addObject<TrackPieceEmpty>("TRACK_PIECE_" + trackPieceCount_, tempTrackPieceObject, true);
            }

            // Collapsable Piece
            else if (trackType == ':')
            {
                // Create a collapsable track piece 
                TrackPieceBroken brokenPiece = new TrackPieceBroken();

                // Set position of new lane object
                brokenPiece.Position = position;
                brokenPiece.TrackWidth = currentScene.TrackWidth; // x scale
                brokenPiece.TrackLength = currentScene.TrackPieceDistance; // z scale 

                currentScene.addObject<TrackPieceBroken>("TRACK_PIECE_" + trackPieceCount_, brokenPiece, true);
            }

            // Create default track piece
            else
            {
                // Create a normal track piece
                TrackPieceNormal tempTrackPieceObject = new TrackPieceNormal();

                // Set position of new lane object
                tempTrackPieceObject.Position = position;
                tempTrackPieceObject.TrackWidth = currentScene.TrackWidth; // x scale
                tempTrackPieceObject.TrackLength = currentScene.TrackPieceDistance; // z scale 

                currentScene.addObject<TrackPieceNormal>("TRACK_PIECE_" + trackPieceCount_, tempTrackPieceObject, true);
            }
        }

        // Create an alpha object
        private void createAlphaObject(string namePrefix, int laneIndex, int currentLine, GameScene currentScene, AlphaObject.ObjectType type, float yOffSet = 0.0f)
        {
            // Builds the companion object of a barrier or pickup in the same grid cell, at height
            // yOffSet. Its name is the prefix plus _ALPHA_OBJECT, so BARRIER_3 yields
            // BARRIER_3_ALPHA_OBJECT, a name distinct from the BARRIER_3 object itself.
            AlphaObject alphaObj = new AlphaObject();

            // Set position in scene
            alphaObj.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), yOffSet, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

            // set type
            alphaObj.Type = type;

            currentScene.addObject<AlphaObject>(namePrefix + "_ALPHA_OBJECT", alphaObj, true);
        }

        // Create barrier objects 
        private void createBarrierObject(int laneIndex, int currentLine, GameScene currentScene, char colourType)
        {
            // Bumped first, so the barrier and its alpha object share one number. Only R, G, B and
            // Y reach here. Each sets the colour and adds the alpha object before the barrier
            // itself is added.
            barrierCount_++;

            Barrier tempBarrierObject = new Barrier();

            // Set position of new barrier object
            tempBarrierObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 0.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

            // Find colour
            if (colourType == 'R')
            {
                tempBarrierObject.Colour = Barrier.ColourType.RED;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_" + barrierCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BARRIER_RED, 0.0f);
            }
            else if (colourType == 'G')
            {
                tempBarrierObject.Colour = Barrier.ColourType.GREEN;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_" + barrierCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BARRIER_GREEN, 0.0f);
            }
            else if (colourType == 'B')
            {
                tempBarrierObject.Colour = Barrier.ColourType.BLUE;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_" + barrierCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BARRIER_BLUE, 0.0f);
            }
            else if (colourType == 'Y')
            {
                tempBarrierObject.Colour = Barrier.ColourType.YELLOW;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_" + barrierCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BARRIER_YELLOW, 0.0f);
            }

            currentScene.addObject<Barrier>("BARRIER_" + barrierCount_, tempBarrierObject, true);
        }

        // Create invincible pickup object
        private void createInvinciblePickupObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            invincibleCount_++;

            // Invincibility carries effect value 10. Like the other beam pickups, it sits at
            // height 3 while its white beam object sits at height 0 in the same cell.
            Pickup tempPickupObject = new Pickup(Pickup.EffectType.INVINCIBILITY, 10.0f);

            // Set position of new pickup object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = true;    // Set Beam
            currentScene.addObject<Pickup>("INVINCIBILITY_" + invincibleCount_, tempPickupObject, false);

            // Create alpha object for pickup
            createAlphaObject("INVINCIBILITY_" + invincibleCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_WHITE, 0.0f);
        }

        // Create booster pickup object
        private void createBoosterPickupObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            // Booster: effect value 4 plus 10 seconds in EffectValue2. It lies on the track at
            // height 0, with a TYPE_BOOSTER alpha object instead of a beam.
            boosterCount_++;

            Pickup tempPickupObject = new Pickup(Pickup.EffectType.BOOST, 4.0f);
            tempPickupObject.EffectValue2 = 10.0f; // Time in seconds

            // Set position of new pickup object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 0.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = false;    // Set Beam

            currentScene.addObject<Pickup>("BOOST_" + boosterCount_, tempPickupObject, false);

            // Create alpha object for pickup
            createAlphaObject("BOOST_" + boosterCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BOOSTER, 0.0f);
        }

        // Create bomb pickup object
        private void createBombPickupObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            bombCount_++;

            // Bomb: effect value 250, at height 3 with a cyan beam.
            Pickup tempPickupObject = new Pickup(Pickup.EffectType.BOMB, 250.0f);

            // Set position of new pickup object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = true;    // Set Beam
            currentScene.addObject<Pickup>("BOMB_" + bombCount_, tempPickupObject, false);

            // Create alpha object for pickup
            createAlphaObject("BOMB_" + bombCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_CYAN, 0.0f);
        }

        // Create stealer pickup object
        private void createStealerPickupObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            stealerCount_++;

            // Stealer: effect value 10 and an approach speed of 2, at height 3 with a magenta
            // beam.
            Pickup tempPickupObject = new Pickup(Pickup.EffectType.STEALER, 10.0f);
            tempPickupObject.EffectValue2 = 2.0f; // The speed at which the enemy ship approaches the player           

            // Set position of new pickup object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = true;    // Set Beam
            currentScene.addObject<Pickup>("STEALER_" + stealerCount_, tempPickupObject, false);

            // Create alpha object for pickup
            createAlphaObject("STEALER_" + stealerCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_MAGENTA, 0.0f);
        }

        // Create bump pickup object
        private void createBumpPickupObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            // Bump: effect value 11.5 at height 0. It is the only pickup here with no alpha
            // object.
            bumpCount_++;

            Pickup tempPickupObject = new Pickup(Pickup.EffectType.BUMP, 11.5f);

            // Set position of new bump object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 0.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = false;    // Set no Beam
            currentScene.addObject<Pickup>("BUMP_" + bumpCount_, tempPickupObject, false);
        }

        // Create barrier pickup object
        private void createBarrierPickupObject(int laneIndex, int currentLine, GameScene currentScene, char colourType)
        {
            barrierPickupCount_++;

            // Starts as EffectType.NONE and is retyped by the lower-case colour, which also picks
            // the beam colour. Every colour uses effect value 5.
            Pickup tempPickupObject = new Pickup(Pickup.EffectType.NONE, 5.0f);

            // Find colour
            if (colourType == 'r')
            {
                tempPickupObject.Type = Pickup.EffectType.BARRIER_RED_PASS;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_PICKUP_" + barrierPickupCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_RED, 0.0f);
            }
            else if (colourType == 'g')
            {
                tempPickupObject.Type = Pickup.EffectType.BARRIER_GREEN_PASS;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_PICKUP_" + barrierPickupCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_GREEN, 0.0f);
            }
            else if (colourType == 'b')
            {
                tempPickupObject.Type = Pickup.EffectType.BARRIER_BLUE_PASS;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_PICKUP_" + barrierPickupCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_BLUE, 0.0f);
            }
            else if (colourType == 'y')
            {
                tempPickupObject.Type = Pickup.EffectType.BARRIER_YELLOW_PASS;

                // Create alpha object for barrier
                createAlphaObject("BARRIER_PICKUP_" + barrierPickupCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_YELLOW, 0.0f);
            }

            // Set position of new barrier
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = true;
            currentScene.addObject<Pickup>("BARRIER_PICKUP_" + barrierPickupCount_, tempPickupObject, false);
        }

        // Create credits pickups related to amount
        private void createCreditsObject(int laneIndex, int currentLine, GameScene currentScene)
        {
            creditsCount_++;

            // Each '$' cell makes one credit pickup worth 20, raised to height 3 with an orange
            // beam.
            Pickup tempPickupObject = new Pickup(Pickup.EffectType.CREDITS, 20.0f);

            // Set position of new credits object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempPickupObject.HasBeam = true;    // Set Beam
            currentScene.addObject<Pickup>("CREDITS_" + creditsCount_, tempPickupObject, false);

            // Create alpha object for pickup
            createAlphaObject("CREDITS_" + creditsCount_, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_BEAM_ORANGE, 0.0f);
        }

        // Create teleport pickup object
        private void createTeleportObject(int laneIndex, int currentLine, GameScene currentScene, char teleportType)
        {
            // Check if teleport with of the same name already exists. The new entry will add to the teleportEffectValue and current pickup
            string name = "TELEPORT_" + teleportType;

            // Teleport pickup of that type already exists
            if (currentScene.checkObjectExists<Pickup>(name))
            {
                // Get new value to add
                Vector3 newTeleportPosition = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 3.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

                // Get exist pickup and teleport data and replace with the value
                Pickup currentTeleport = currentScene.getObject<Pickup>(name);
                // A repeated digit creates no object. Instead it writes its own cell's x into
                // EffectValue and its z into EffectValue2 of the existing TELEPORT_<digit>. So '1'
                // at row 2 and again at row 30 gives one teleport at row 2 whose destination is
                // row 30's cell, and a third '1' would overwrite that destination. Until a second
                // occurrence appears, EffectValue stays at 0.
                currentTeleport.EffectValue = newTeleportPosition.X;
                currentTeleport.EffectValue2 = newTeleportPosition.Z;
            }
            // Teleport of that type doesnt exist, create new pickup
            else
            {
                // First occurrence: the teleport lies on the track at height 0 with effect value
                // 0. Its vortex alpha object is raised to 3.376.
                Pickup tempTeleportPickupObject = new Pickup(Pickup.EffectType.TELEPORT, 0.0f);

                // Replacement pickup contains the new value
                tempTeleportPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), 0.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

                // Add to level data
                currentScene.addObject<Pickup>(name, tempTeleportPickupObject, false);

                // Create alpha object for teleport
                createAlphaObject(name, laneIndex, currentLine, currentScene, AlphaObject.ObjectType.TYPE_PICKUP_TELEPORT_VORTEX, 3.376f);
            }

        }

        // Create enemy ship object that spawns behind the player's ship
        private void createEnemyObject(int laneIndex, int currentLine, GameScene currentScene, char enemyType)
        {
            // The type is picked by character: '^' gives NORMAL, '"' gives LANE_HOVERER and '?'
            // gives LANE_SWITCHER. TargetZLocation starts at the spawn lane's z. Speed is copied
            // only if a PlayerShip is already in the scene: acceleration becomes the saved
            // UserData value plus 0.1 and velocity becomes the player's XVelocity. Otherwise both
            // keep EnemyShip's defaults.
            enemyCount_++;

            // Create the enemy ship
            EnemyShip tempEnemyShipObject = new EnemyShip();

            // sets the ship type
            if (enemyType == '^')
                tempEnemyShipObject.Type = EnemyShip.EnemyType.NORMAL;
            else if (enemyType == '"')
                tempEnemyShipObject.Type = EnemyShip.EnemyType.LANE_HOVERER;
            else if (enemyType == '?')
                tempEnemyShipObject.Type = EnemyShip.EnemyType.LANE_SWITCHER;

            // Set position of player starting position
            tempEnemyShipObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine), PLAYER_Y_START_POSITION, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));
            tempEnemyShipObject.TargetZLocation = tempEnemyShipObject.Position.Z;

            // Find Player object
            PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();

            // Check scene has player ship
            if (playerShip != null)
            {
                // Set start accerleration and velocity to be the same as players, but 0.1f more
                tempEnemyShipObject.Acceleration = UserData.Instance.Acceleration + 0.1f;
                tempEnemyShipObject.Velocity = playerShip.XVelocity;
            }

            // Append new ship to the scene
            currentScene.addObject<EnemyShip>("ENEMY_" + enemyCount_, tempEnemyShipObject, false);
        }

        // Create lane pusher pickup
        private void createLanePushObject(int laneIndex, int currentLine, GameScene currentScene, char pusherType)
        {
            // '<' becomes LANE_PUSHER_RIGHT with a right chevron and '>' becomes LANE_PUSHER_LEFT
            // with a left chevron; the LEFT type passed to the constructor is only the starting
            // value. The effect value is LaneSpace, the spacing between lanes. x is pushed 0.4 of
            // a piece forward, 1.6 with distance 4, at height 1, and the chevron shares that exact
            // position. Names take the form LANE_PUSHER_RIGHT_3.
            lanePusherPickupCount_++;

            Pickup tempPickupObject = new Pickup(Pickup.EffectType.LANE_PUSHER_LEFT, currentScene.LaneSpace);

            // Set name of pickup
            string name = "LANE_PUSHER";

            // Set position of new pusher object
            tempPickupObject.Position = new Vector3(currentScene.XEndPosition + (currentScene.TrackPieceDistance * currentLine) + (currentScene.TrackPieceDistance * 0.4f), 1.0f, currentScene.ZLaneStart + (currentScene.LaneSpace * laneIndex));

            // Find type if right pusher
            if (pusherType == '<')
            {
                tempPickupObject.Type = Pickup.EffectType.LANE_PUSHER_RIGHT;
                name += "_RIGHT";

                // Create alpha object for pickup
                AlphaObject toAdd = new AlphaObject();
                toAdd.Position = tempPickupObject.Position;
                toAdd.Type = AlphaObject.ObjectType.TYPE_CHEVRON_RIGHT;
                currentScene.addObject<AlphaObject>(name + "_" + lanePusherPickupCount_ + "_ALPHA_OBJECT", toAdd, true);
            }
            // Create left pusher
            else if (pusherType == '>')
            {
                tempPickupObject.Type = Pickup.EffectType.LANE_PUSHER_LEFT;
                name += "_LEFT";

                // Create alpha object for pickup
                AlphaObject toAdd = new AlphaObject();
                toAdd.Position = tempPickupObject.Position;
                toAdd.Type = AlphaObject.ObjectType.TYPE_CHEVRON_LEFT;
                currentScene.addObject<AlphaObject>(name + "_" + lanePusherPickupCount_ + "_ALPHA_OBJECT", toAdd, true);
            }

            tempPickupObject.Scale = new Vector3(0.5f, 0.6f, 0.5f);

            currentScene.addObject<Pickup>(name + "_" + lanePusherPickupCount_, tempPickupObject, false);
        }

        // Sets the spawning point's track colour
        private void setLaneColour(string currentLine, GameScene currentScene)
        {
            // Expects LANE_n_COLOUR= r g b, with exactly one character between '=' and r and
            // single spaces between the values. The lane digit is the character after the first
            // '_': 'LANE_3_COLOUR= 0.5 0.2 1.0' gives type 3 and stores (0.5, 0.2, 1.0) at
            // LaneColours[2]. Only one digit is read, so LANE_1 to LANE_8 map to indices 0 to 7.
            int type = Convert.ToInt32(currentLine.Substring(currentLine.IndexOf('_') + 1, 1));
            currentLine = currentLine.Substring(currentLine.IndexOf('=') + 2);

            // r
            float r = Convert.ToSingle(currentLine.Substring(0, currentLine.IndexOf(' ')));
            currentLine = currentLine.Substring(currentLine.IndexOf(' ') + 1);

            // g
            float g = Convert.ToSingle(currentLine.Substring(0, currentLine.IndexOf(' ')));
            currentLine = currentLine.Substring(currentLine.IndexOf(' ') + 1);

            // b
            float b = Convert.ToSingle(currentLine.Substring(0));
            Vector3 colour = new Vector3(r, g, b);

            // Set the new lane colour
            currentScene.LaneColours[type - 1] = colour;
        }

        // Sets the level target times
        private void setTargetTimes(string currentLine, GameScene currentScene)
        {
            // Slot layout: 0 is unlock-next-level, 1 gold, 2 silver and 3 bronze. The time is
            // parsed before the key is identified, so a malformed value throws before any slot is
            // written.
            float time = Convert.ToSingle(currentLine.Substring(currentLine.IndexOf('=') + 1));

            if (currentLine.Contains("GOLD_TARGET_TIME"))
                currentScene.TargetTimes[1] = time;
            else if (currentLine.Contains("SILVER_TARGET_TIME"))
                currentScene.TargetTimes[2] = time;
            else if (currentLine.Contains("BRONZE_TARGET_TIME"))
                currentScene.TargetTimes[3] = time;
            else if (currentLine.Contains("UNLOCK_NEXT_LEVEL_TARGET_TIME"))
                currentScene.TargetTimes[0] = time;

        }
    }
}
