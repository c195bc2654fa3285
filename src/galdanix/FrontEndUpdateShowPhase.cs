/*
 * Waits FRAME_UNTIL_SCENE_SHOWN process calls, then sets FrontEndTitleScreen as the UI scene once;
 * later calls only report COMPLETE.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class FrontEndUpdateShowPhase : aqua.Phase
	{
		private int FRAME_UNTIL_SCENE_SHOWN=20;
		private int showFrame_ = 0;
        private bool sceneShown_ = false;
		public FrontEndUpdateShowPhase()
		{
		}
		public override void cleanUp()
		{
		}
		public override aqua.Phase.PhaseState process()
		{
            if (!sceneShown_)
            {
                // showFrame_ goes from 0 to 20 over the first 20 calls, so the scene is set on the
                // 21st.
                if (showFrame_ < FRAME_UNTIL_SCENE_SHOWN)
                {
                    ++showFrame_;
                }
                else
                {
                    Sce.PlayStation.HighLevel.UI.UISystem.SetScene(new galdanix.FrontEndTitleScreen());
                    sceneShown_ = true;
                }
            }
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
