/*
 * A state that hands a PhaseProcessor five phases: the story intro update, the UI update, then
 * frame start, UI render and frame end.
 */
using System.Collections.Generic;
using aqua;

namespace galdanix
{
	public class StoryIntroLoadState : State
	{
		private static string STORY_INTRO_LOAD_STATE_ID = "STORY_INTRO_LOAD_STATE_ID";
		
		public StoryIntroLoadState() : base(STORY_INTRO_LOAD_STATE_ID)
		{
			List<Phase> phases = new List<Phase>();
			
			phases.Add(new StoryIntroUpdatePhase());
			phases.Add(new UIUpdatePhase());
			phases.Add(new GraphicsSystemStartFramePhase());
			phases.Add(new UIRenderPhase());
			phases.Add(new GraphicsSystemEndFramePhase());
			
			PhaseProcessor phaseProcessor = new PhaseProcessor(phases);
			setPhaseProcessor(ref phaseProcessor);
		}
	}
}
