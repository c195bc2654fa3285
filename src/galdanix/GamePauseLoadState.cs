/*
 * A state that hands a PhaseProcessor five phases: the pause load phase, the UI update, then frame
 * start, UI render and frame end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class GamePauseLoadState : State
	{
		private static string GAME_PAUSE_LOAD_STATE_ID = "GAME_PAUSE_LOAD_STATE_ID";
		
		public GamePauseLoadState() : base(GAME_PAUSE_LOAD_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new GamePauseLoadPhase());
			phases.Add(new UIUpdatePhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
