/*
 * A state that hands a PhaseProcessor five phases: the game load update, the UI update, then frame
 * start, UI render and frame end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class GameLoadState : State
	{
		private static string GAME_LOAD_STATE_ID = "GAME_LOAD_STATE_ID";
		
		public GameLoadState() : base(GAME_LOAD_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new GameLoadUpdatePhase());
			phases.Add(new UIUpdatePhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
