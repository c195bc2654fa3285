/*
 * A phase that renders the UI scene, then reports itself complete.
 */
using Sce.PlayStation.HighLevel.UI;

namespace aqua
{
	public class UIRenderPhase : Phase
	{
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			UISystem.Render();
			
			setState( PhaseState.COMPLETE );
			return getState();
		}
	}
}
