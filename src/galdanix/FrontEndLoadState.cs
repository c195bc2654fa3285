/*
 * A state that hands a PhaseProcessor five phases: the front-end load update, the UI update, then
 * frame start, UI render and frame end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class FrontEndLoadState : State
	{
		private static string FRONT_END_LOAD_STATE_ID = "FRONT_END_LOAD_STATE_ID";
		
		public FrontEndLoadState() : base(FRONT_END_LOAD_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new FrontEndLoadUpdatePhase());
			phases.Add(new UIUpdatePhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
