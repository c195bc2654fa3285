/*
 * A state that hands a PhaseProcessor three phases, with the logo phase listed between the
 * graphics frame start and end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class LogoUpdateState : State
	{
		private static string LOGO_UPDATE_STATE_ID = "LOGO_UPDATE_STATE_ID";
		
		public LogoUpdateState() : base(LOGO_UPDATE_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new LogoUpdatePhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
