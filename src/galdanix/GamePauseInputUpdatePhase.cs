/*
 * When Back is among the buttons pressed during a game scene, the phase leaves gameplay: it pops
 * the state, then loads the front end for random scenes, or first clears scenes, textures and
 * models and then loads level selection.
 */
using Sce.PlayStation.Core.Input;

using aqua;

namespace galdanix
{
	public class GamePauseInputUpdatePhase : Phase
	{
		public GamePauseInputUpdatePhase ()
		{
		}

		public override void cleanUp ()
		{
		}

		public override PhaseState process ()
		{
			GamePadButtons inputs = PeripheralSystem.Instance.GamePadData.ButtonsDown;
			if((inputs & GamePadButtons.Back) != 0)
			{
				GameScene gameScene = GameSceneManager.Instance.getCurrentScene ();
				if(gameScene != null)
				{
					if(gameScene.RandomGeneratedObjects) { GameSystem.Instance.popState(); GameSystem.Instance.changeState<FrontEndLoadState>(); }
					else 
					{
						GameSceneManager.Instance.clearAllScenes ();
						TextureManager.Instance.clearAllTextures();
						ModelManager.Instance.clearAllModels ();
						
						GameSystem.Instance.popState();
						GameSystem.Instance.changeState<LevelSelectionLoadState>();
					}
				}
			}	
			
			// The phase completes on every call, whether or not Back was pressed.
			setState (PhaseState.COMPLETE);

			return getState ();	
		}
	}
}
