/*
 * Runs once when the game pauses: it shows a new PauseScreen, freezes the core timer, GAME_TIMER
 * and music, stops the engine sound unless already paused, then moves to the pause update state.
 */
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;
using aqua;

namespace galdanix
{
	public class GamePauseLoadPhase : Phase
	{
		public GamePauseLoadPhase()
		{
		}

		public override void cleanUp()
		{

		}

		public override Phase.PhaseState process() {
			if( getState() != PhaseState.RUN_ONCE )
			{
				UISystem.SetScene(new PauseScreen());
				if (!GameSystem.Instance.CoreTimer.isPaused())
				{
					GameSystem.Instance.CoreTimer.pause();
					GameSystem.Instance.getTimer("GAME_TIMER").pause();
					GameSoundManager.Instance.pauseMusic();
					GameSoundManager.Instance.stopSound("Engine");
				}
				GameSystem.Instance.changeState<GamePauseUpdateState>();
				setState( PhaseState.RUN_ONCE );
			}
            return getState();
		}
	}
}
