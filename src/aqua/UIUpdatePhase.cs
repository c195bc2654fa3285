/*
 * A phase that passes the current touch and gamepad data to the UI system, then reports itself
 * complete.
 */
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace aqua
{
	public class UIUpdatePhase : Phase
	{
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			GamePadData gamePadData = PeripheralSystem.Instance.GamePadData;
			UISystem.Update( PeripheralSystem.Instance.TouchData, ref gamePadData );
			
			setState( PhaseState.COMPLETE );
			return getState();
		}
	}
}
