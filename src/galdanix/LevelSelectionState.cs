using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using aqua;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class LevelSelectionState : State
	{
		private static string LEVEL_SELECTION_STATE_ID = "LEVEL_SELECTION_STATE_ID";
		
		public LevelSelectionState() : base(LEVEL_SELECTION_STATE_ID)
		{
			// Create phases needed for this state
			List<Phase> phases = new List<Phase>();
			
			// Add phases to phase processor
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			
			// Update to handle user input
			phases.Add(new ShopDialogUpdateInputPhase());
			phases.Add(new UIUpdatePhase());
			// The message phase runs after the UI update. Nothing is drawn until the frame start
			// phase below.
			phases.Add(new LevelSelectMessagePhase());
			
			// Render
			phases.Add(new GraphicsSystemStartFramePhase());
			// The default shader is set before the line phase, and the UI is drawn after the lines
			// within the same frame.
			phases.Add(new GameRenderSetDefaultShaderPhase());
			phases.Add(new LevelSelectRenderLinesPhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			// Install phase processor
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
