using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

using galdanix;
using aqua;

namespace galdanix
{
	/// <summary>
	/// A state whose phase list is built once here and handed to its phase processor; the phases
	/// are never added to or removed afterwards.
	/// </summary>
	public class GameUpdateState : State
	{
		private static string GAME_UPDATE_STATE_ID = "GAME_UPDATE_STATE_ID";
		
		public GameUpdateState() : base(GAME_UPDATE_STATE_ID)
		{
			// Create the phases to process
			List<Phase> phaseList = new List<Phase>();

			phaseList.Add(new GameUpdatePlayerInputPhase());
			phaseList.Add(new GameUpdateCollisionDetectPhase());
			phaseList.Add(new PlayerUpdatePhase());
			phaseList.Add(new GameUpdateEnemyPhase());
			phaseList.Add(new GameUpdateCameraPhase());

			// Shader Curvature Phase - Need to make sure this happens
			// right after the camera phase as we need to set the new
			// view matrix as a parameter in the shader
			phaseList.Add(new GameUpdateShaderCurvaturePhase());
			phaseList.Add(new GameUpdateSceneRandomObjectsPhase());
			phaseList.Add(new GameUpdateHudPhase());
			phaseList.Add(new GameUpdateClearScreenColour());
			phaseList.Add(new GameUpdateHowToPlayPhase());
			phaseList.Add(new GameUpdateTeleportEffectPhase());

			phaseList.Add (new ParticleUpdatePhase ());

			phaseList.Add (new UIUpdatePhase ());
			
			// All update phases come before the frame is started, so the render phases below draw
			// this frame's input, camera, enemy and particle results.
			phaseList.Add(new GraphicsSystemStartFramePhase());
			phaseList.Add(new GameRenderSetDefaultShaderPhase());
			
			phaseList.Add(new GameRenderSceneryPhase());		

			phaseList.Add(new GameEnvironmentRenderPhase());

			phaseList.Add(new GameTrackPieceRenderPhase());
			
			phaseList.Add(new RenderBlobShadowPhase());
			phaseList.Add(new GameEnemyRenderPhase());
			phaseList.Add(new GamePickupRenderPhase());
			phaseList.Add(new GamePlayerShipRenderPhase());
			// Alpha objects follow every opaque 3D pass and come before the 2D passes, so blended
			// geometry is drawn over the scene and under the UI.
			phaseList.Add(new GameAlphaObjectsRenderPhase());			

			phaseList.Add(new Particle3dRenderPhase());
			
			phaseList.Add(new UIRenderPhase());
			phaseList.Add(new Particle2dRenderPhase());
			// Ending the frame stays last so every render phase above falls inside the same frame.
			phaseList.Add(new GraphicsSystemEndFramePhase());

			// When we are done constructing, create the phase proc with the phases to process
			PhaseProcessor proc = new PhaseProcessor(phaseList);
			setPhaseProcessor(ref proc);
		}		
	}
}
