/*
 * Runs once at the start of the game-over state: it kills every particle emitter, pauses the core
 * timer and four named timers, sets the game camera's near and far clip planes, then resumes the
 * same timers.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class GameOverLoadPhase : Phase
	{
		public GameOverLoadPhase() : base()
		{
		}
		
		public override void cleanUp()
		{
			
		}

		public override PhaseState process()
		{
			// RUN_ONCE is both the marker and the return value, so every later call skips this
			// whole block and only reports RUN_ONCE.
			if(getState() != PhaseState.RUN_ONCE)
			{				
				// clear all particle emitters since they are to be reinitialised
				ParticleSystem.Instance.killAllEmitters();
				
				// Hack to ensure all state is synced
				GameSystem.Instance.CoreTimer.pause();
				GameSystem.Instance.getTimer("FRONT_END_TIMER").pause();
				GameSystem.Instance.getTimer("GAME_TIMER").pause();
				GameSystem.Instance.getTimer("CAMERA_TIMER").pause();
				GameSystem.Instance.getTimer("PARTICLE_TIMER").pause();
				
				GraphicsCamera camera = GameSystem.Instance.getCamera("Game3DCamera");
				camera.NearClip = 0.1f;
				camera.FarClip = 1860.0f;
				
				GameSystem.Instance.CoreTimer.resume();
				GameSystem.Instance.getTimer("FRONT_END_TIMER").resume();
				GameSystem.Instance.getTimer("GAME_TIMER").resume();
				GameSystem.Instance.getTimer("CAMERA_TIMER").resume();
				GameSystem.Instance.getTimer("PARTICLE_TIMER").resume();
								
				setState(PhaseState.RUN_ONCE);
			}
			
			return (getState());
		}
	}
}
