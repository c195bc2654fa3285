/*
 * A start-up phase that creates the front-end, game, camera and particle timers on its first
 * process call and marks itself RUN_ONCE. Later calls only return that state.
 */
namespace galdanix
{
	public class InitialiseGameTimersPhase : aqua.Phase
	{
		
		public InitialiseGameTimersPhase ()
		{
		}
		
		public override void cleanUp ()
		{
			
		}
		
		public override aqua.Phase.PhaseState process ()
		{
			if(getState() != aqua.Phase.PhaseState.RUN_ONCE)
			{
						GameSystem.Instance.createTimer("FRONT_END_TIMER");
						GameSystem.Instance.createTimer("GAME_TIMER");
						GameSystem.Instance.createTimer("CAMERA_TIMER");
						GameSystem.Instance.createTimer("PARTICLE_TIMER");
					
						setState (aqua.Phase.PhaseState.RUN_ONCE);
			}
			
			return getState ();
		}
	}
}
