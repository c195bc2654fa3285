/*
 * Closes the shop screen's dialog on input. While the dialog is visible, any touch going down or a
 * Back press hides it. Other scenes are ignored, and COMPLETE is always reported.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	public class ShopDialogUpdateInputPhase : Phase
	{
		public ShopDialogUpdateInputPhase()
		{
		}

		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			Scene scene = UISystem.CurrentScene;
			if (scene is ShopScreen)
			{
				ShopScreen shopScene = (scene as ShopScreen);
				if (shopScene.ShopDialog.Visible)
				{
					List<TouchData> touches = PeripheralSystem.Instance.TouchData;
						
					GamePadButtons pad = PeripheralSystem.Instance.GamePadData.ButtonsDown;
					
					// Hide can be called several times in one frame if several touches go down or
					// Back is pressed too.
					foreach (TouchData touch in touches)
					{
						if (touch.Status == TouchStatus.Down)
							shopScene.ShopDialog.Hide();
					}
					
					if ((pad & GamePadButtons.Back)!=0)
						shopScene.ShopDialog.Hide();
				}	
			}
					
			setState(PhaseState.COMPLETE);
			return getState();
		}
	}
}
