/*
 * A state for the paused game. It hands a PhaseProcessor just two update phases, pause input and
 * UI, followed by the game scene's render phases and the UI between frame start and frame end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class GamePauseUpdateState : State
	{
		private static string GAME_PAUSE_UPDATE_STATE_ID = "GAME_PAUSE_UPDATE_STATE_ID";
		
		public GamePauseUpdateState() : base(GAME_PAUSE_UPDATE_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new GamePauseInputUpdatePhase());
			phases.Add(new UIUpdatePhase());

			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new GameRenderSetDefaultShaderPhase());
			phases.Add(new GameRenderSceneryPhase());
			phases.Add(new GameEnvironmentRenderPhase());
			phases.Add(new GameTrackPieceRenderPhase());
			// Blob shadows are listed after the track pieces and before the ships that cast them.
			phases.Add(new RenderBlobShadowPhase());
			phases.Add(new GameEnemyRenderPhase());
			phases.Add(new GamePickupRenderPhase());
			phases.Add(new GamePlayerShipRenderPhase());
			phases.Add(new GameAlphaObjectsRenderPhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
