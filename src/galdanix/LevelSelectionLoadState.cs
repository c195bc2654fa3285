/*
 * Builds the level-select loading state. Each frame its phases run the loading step and update the
 * UI, then draw the UI between frame start and frame end.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;

using aqua;

namespace galdanix
{
	public class LevelSelectionLoadState : State
	{
		public LevelSelectionLoadState() : base(LEVEL_SELECTION_LOAD_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			
			phases.Add(new LevelSelectLoadUpdatePhase());
			phases.Add(new UIUpdatePhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			setPhaseProcessor(ref phaseProcessor);
		}
		
		private static string LEVEL_SELECTION_LOAD_STATE_ID = "LEVEL_SELECTION_LOAD_STATE_ID";
	}
}
