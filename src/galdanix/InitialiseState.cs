/*
 * A state that hands a PhaseProcessor the game timer setup phase and the logo load phase, then
 * frame start and end with no phase listed between them.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class InitialiseState : State
	{
		private static string INITIALISE_STATE_ID = "INITIALISE_STATE_ID";
		
		public InitialiseState() : base(INITIALISE_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new InitialiseGameTimersPhase());
			phases.Add(new LogoUpdateLoadPhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
