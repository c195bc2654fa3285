/*
 * A phase that starts the graphics frame, then reports itself complete.
 */
namespace aqua
{
	public class GraphicsSystemStartFramePhase : Phase
	{
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			GraphicsSystem.Instance.startFrame();
			
			setState( PhaseState.COMPLETE );
			return getState();
		}
	}
}
