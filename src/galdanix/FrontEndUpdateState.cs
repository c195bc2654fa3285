/*
 * A state that hands a PhaseProcessor the front end's phases: eight update phases, then seven
 * render phases running from the graphics frame start to its end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class FrontEndUpdateState : State
	{
		private static string FRONT_END_UPDATE_STATE_ID = "FRONT_END_UPDATE_STATE_ID";
		
		public FrontEndUpdateState() : base(FRONT_END_UPDATE_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new FrontEndUpdateShowPhase());
			phases.Add(new FrontEndUpdateInputPhase());
			phases.Add(new ShopDialogUpdateInputPhase());
			phases.Add(new FrontEndUpdateCameraPhase());
			phases.Add(new FrontEndUpdateCurvaturePhase());
			phases.Add(new FrontEndUpdateShipsPhase());
			phases.Add(new FrontEndUIEffectUpdatePhase());
			phases.Add(new UIUpdatePhase());

			// Among the render phases, the blob shadows are listed after the track piece and
			// before the ships. The UI is listed last before the frame ends.
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new GameRenderSetDefaultShaderPhase());
			phases.Add(new FrontEndRenderTrackPiecePhase());
			phases.Add(new FrontEndRenderBlobShadowsPhase());
			phases.Add(new FrontEndRenderShipsPhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
