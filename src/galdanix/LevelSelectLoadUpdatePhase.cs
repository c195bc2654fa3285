/*
 * Runs the level-select load one step per call. Each call to process does the work of
 * currentState_, advances it by one and raises the on-screen percentage. The steps pause the
 * timers and show a black loading screen, clear the manager caches, reload shaders, start music
 * and choose the next UI scene. The last step resumes the timers, switches to LevelSelectionState
 * and shows the chosen scene. The phase reports COMPLETE on every call, so progress depends on
 * process being called repeatedly.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	public class LevelSelectLoadUpdatePhase : Phase
	{
		public LevelSelectLoadUpdatePhase()
		{
		}

		public override void cleanUp()
		{

		}
		
		public override PhaseState process()
		{
			// Once LEVEL_SELECT_LOAD_END has advanced past the last value, no case matches and
			// only the percentage update runs.
			switch (currentState_)
			{
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_START:
			{
				GameSoundManager.Instance.stopMusic();
				GameSoundManager.Instance.stopSound("Engine");
				// The timers stay paused for the whole load and are resumed together in the END
				// step.
				GameSystem.Instance.CoreTimer.pause ();
				GameSystem.Instance.getTimer("FRONT_END_TIMER").pause ();
				GameSystem.Instance.getTimer("GAME_TIMER").pause ();
				GameSystem.Instance.getTimer("CAMERA_TIMER").pause ();
				GameSystem.Instance.getTimer("PARTICLE_TIMER").pause ();
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_LOADING_UI:
			{
				GraphicsSystem.Instance.ClearColour = new Vector4 (0.0f, 0.0f, 0.0f, 1.0f);
				// Initialise loading UI

				Scene loadingScene = new InitialiseLoadingScreen ();

				(loadingScene as InitialiseLoadingScreen).setBackgroundColour (0.0f, 0.0f, 0.0f);
				(loadingScene as InitialiseLoadingScreen).setLoadingTextColour (1.0f, 1.0f, 1.0f);

				UISystem.SetScene (loadingScene);
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_MODELS:
			{
				ModelManager.Instance.clearAllModels ();
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_TEXTURES:
			{
				TextureManager.Instance.clearAllTextures ();
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_SCENE:
			{
				GameSceneManager.Instance.clearAllScenes ();
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_SHADERS:
			{
			
				ShaderManager shader_manager = ShaderManager.Instance;
				shader_manager.clearAllShaderPrograms ();
				// The programs are cleared first, then six are loaded by name from the application
				// shader folder.
				shader_manager.loadShaderProgram("DEFAULT_SHADER", "/Application/shaders/Cg/default_shader.cgx");
				shader_manager.loadShaderProgram("CITY_LINK_SHADER", "/Application/shaders/Cg/city_link_shader.cgx");
				shader_manager.loadShaderProgram("DEFAULT_ALPHA_SHADER", "/Application/shaders/Cg/default_alpha_object_shader.cgx");
				shader_manager.loadShaderProgram("SPRITE_SHADER", "/Application/shaders/Cg/sprite_shader.cgx");
				shader_manager.loadShaderProgram("BLUR_HORIZONTAL", "/Application/shaders/Cg/blur_horizontal.cgx");
				shader_manager.loadShaderProgram("BLUR_VERTICAL", "/Application/shaders/Cg/blur_vertical.cgx");
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_SOUNDS:
			{
				GameSoundManager.Instance.playMusic("LevelSelectMusic", true);
				
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_GAME_PROGRESS:
			{
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_UI:
			{
				bool shouldGrantBonus = false;
				string cityName = UserData.Instance.CurrentCity;
				
				if (!UserData.Instance.HasJumpDrive)
				{
					if (cityName == "Baiux")
					{
						UserData.Instance.HasJumpDrive = true;
						SaveDataUtility.Instance.saveData();
						// Without the jump drive, reaching Baiux grants it, saves at once and
						// requests StoryIntroLoadState. The rest of this step still runs.
						GameSystem.Instance.changeState<StoryIntroLoadState>();
					}
				}

				// IndexOf searches the space-separated list as text, so any substring of it counts
				// as a match.
				if (bonusCities_.IndexOf(cityName) > -1)
				{
					// Each bonus city pays out once, because the received flag is set before the
					// reward is granted and then saved.
					if (!UserData.Instance.getBonusReceived(cityName))
					{
						shouldGrantBonus = true;
						UserData.Instance.setBonusReceived(cityName);
					}
				}
							
				if (shouldGrantBonus)
				{
					// Load Bonus Reward Screen
					BonusRewardScreen scene = new BonusRewardScreen();
					scene.setTitleText(cityName + " bonus received");
					string rewardText = CityData.Instance.grantReward(cityName);
					scene.setRewardText(rewardText);
					nextScene_ = scene;
					
					SaveDataUtility.Instance.saveData();
				}
				else
				{
					// Load galaxy selection screen
					nextScene_ = new SelectGalaxy();
				}
				
				currentState_++;
			}
			break;
			case LevelSelectLoadingState.LEVEL_SELECT_LOAD_END:
			{
				GameSystem.Instance.CoreTimer.resume ();
				GameSystem.Instance.getTimer("FRONT_END_TIMER").resume ();
				GameSystem.Instance.getTimer("GAME_TIMER").resume ();
				GameSystem.Instance.getTimer("CAMERA_TIMER").resume ();
				GameSystem.Instance.getTimer("PARTICLE_TIMER").resume ();
				ParticleSystem.Instance.killAllEmitters ();
				GameSystem.Instance.changeState<LevelSelectionState>();
				// nextScene_ was chosen in the UI step, and its own transition is used to replace
				// the loading screen.
				UISystem.SetScene(nextScene_, nextScene_.Transition);
				currentState_++;
			}
			break;
			}
			
			// Update loading percentage

			loadingPercentage_ += 12;
			// Ten steps at 12 each reach 120 by the end; updateLoadingScreenPercent clamps the
			// shown value to 100.
			updateLoadingScreenPercent (loadingPercentage_);
			
			setState(PhaseState.COMPLETE);
			return getState();
		}

		void updateLoadingScreenPercent(int percentage)
		{
			if (percentage > 100)
				percentage = 100;

			// The text is updated only while the loading screen is still the current UI scene.
			if (UISystem.CurrentScene is InitialiseLoadingScreen)
			{
				(UISystem.CurrentScene as InitialiseLoadingScreen).setTextLoadingPercent(percentage);
			}

		}
		
		private Scene nextScene_ = null;
		private string bonusCities_ = "Talsius Abaris Harran Karistos Cragus";
		private enum LevelSelectLoadingState
		{
			LEVEL_SELECT_LOAD_START,
			LEVEL_SELECT_LOAD_LOADING_UI,
			LEVEL_SELECT_LOAD_MODELS,
			LEVEL_SELECT_LOAD_TEXTURES,
			LEVEL_SELECT_LOAD_SCENE,
			LEVEL_SELECT_LOAD_SHADERS,
			LEVEL_SELECT_LOAD_SOUNDS,
			LEVEL_SELECT_LOAD_GAME_PROGRESS,
			LEVEL_SELECT_LOAD_UI,
			LEVEL_SELECT_LOAD_END
		};

		private int loadingPercentage_ = 0;

		private LevelSelectLoadingState currentState_ = LevelSelectLoadingState.LEVEL_SELECT_LOAD_START;

	}
}
