/*
 * Builds the game-over state's phase list: the one-time load phase, optional player and camera
 * updates, the game-over sequencer, clear-colour and UI updates, then a render pass from frame
 * start to frame end. Which optional phases are included depends on the current scene at
 * construction time, and the list order is the order the phases are handed to the PhaseProcessor.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using aqua;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class GameOverState : State
	{
		private static string GAME_OVER_STATE_ID = "GAME_OVER_STATE_ID";
		
		public GameOverState() : base(GAME_OVER_STATE_ID)
		{
			// Create phases needed for this state
			List<Phase> phases = new List<Phase>();
			phases.Add(new GameOverLoadPhase());
			
			// Player and camera updates are added only when a scene exists and its objects are not
			// randomly generated; with no scene both are left out, and so is the blob shadow pass
			// below.
			if(GameSceneManager.Instance.getCurrentScene() != null)
			{
				if(GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects == false)
				{
					phases.Add(new PlayerUpdatePhase());
					phases.Add(new GameUpdateCameraPhase());
				}
			}
			
			phases.Add(new GameOverUpdatePhase());
			phases.Add(new GameUpdateClearScreenColour());
			phases.Add(new UIUpdatePhase());
			
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new GameRenderSetDefaultShaderPhase());
			phases.Add(new GameRenderSceneryPhase());
			phases.Add(new GameEnvironmentRenderPhase());
			phases.Add(new GameTrackPieceRenderPhase());
			if(GameSceneManager.Instance.getCurrentScene() != null && (GameSceneManager.Instance.getCurrentScene().IsChallenge || GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects))
				phases.Add(new RenderBlobShadowPhase());
			phases.Add(new GameEnemyRenderPhase());
			phases.Add(new GamePickupRenderPhase());
			phases.Add(new GameAlphaObjectsRenderPhase());
			phases.Add(new GamePlayerShipRenderPhase());

			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			// Add phases to phase processor
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			
			// Install phase processor
			setPhaseProcessor(ref phaseProcessor);
		}
 	}
}
