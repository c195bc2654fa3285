/*
 * A phase that ends the graphics frame, then reports itself complete.
 */
namespace aqua
{
	public class GraphicsSystemEndFramePhase : Phase
	{
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			GraphicsSystem.Instance.endFrame();
			
			setState( PhaseState.COMPLETE );
			return getState();
		}
	}
}
