/*
 * Moves the title screen's buttons panel in a repeating diamond while the current UI scene is a
 * FrontEndTitleScreen. Each call shifts the panel diagonally by MOVEMENT_STEP units per second of
 * core-timer time. After MOVEMENT_TIME seconds it switches to the next diagonal. X goes left,
 * left, right, right and Y decreases, increases, increases, decreases, so every four legs the
 * panel returns close to where it began.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	public class FrontEndUIEffectUpdatePhase : Phase
	{

		float MOVEMENT_STEP = 3.5f;
		float MOVEMENT_TIME = 3.0f;

		enum MovementState
		{
			TOP_LEFT = 0,
			BOTTOM_LEFT,
			BOTTOM_RIGHT,
			TOP_RIGHT
		}
		MovementState state_ = MovementState.TOP_LEFT;

		float movementTimer_ = 0.0f;

		public FrontEndUIEffectUpdatePhase()
			: base()
		{
		}

		public override void cleanUp()
		{
		}

		public override Phase.PhaseState process()
		{
			Sce.PlayStation.HighLevel.UI.Scene frontEndScene = Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene;

			if (frontEndScene is FrontEndTitleScreen)
			{

				FrontEndTitleScreen feScene = (FrontEndTitleScreen)Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene;

				float DT = (float)GameSystem.Instance.CoreTimer.DeltaTime;

				movementTimer_ += DT;

				// Each leg covers about 3.5 * 3.0 = 10.5 units per axis; the frame that crosses
				// the limit does not move the panel.
				if (movementTimer_ < MOVEMENT_TIME)
				{
					Vector2 buttonsPanelPos = feScene.getButtonsPanelPosition();

					switch (state_)
					{
						case MovementState.TOP_LEFT:
							buttonsPanelPos.X -= MOVEMENT_STEP * DT;
							buttonsPanelPos.Y -= MOVEMENT_STEP * DT;
							feScene.setButtonsPanelPosition(buttonsPanelPos);
							break;
						case MovementState.TOP_RIGHT:
							buttonsPanelPos.X += MOVEMENT_STEP * DT;
							buttonsPanelPos.Y -= MOVEMENT_STEP * DT;
							feScene.setButtonsPanelPosition(buttonsPanelPos);
							break;
						case MovementState.BOTTOM_LEFT:
							buttonsPanelPos.X -= MOVEMENT_STEP * DT;
							buttonsPanelPos.Y += MOVEMENT_STEP * DT;
							feScene.setButtonsPanelPosition(buttonsPanelPos);
							break;
						case MovementState.BOTTOM_RIGHT:
							buttonsPanelPos.X += MOVEMENT_STEP * DT;
							buttonsPanelPos.Y += MOVEMENT_STEP * DT;
							feScene.setButtonsPanelPosition(buttonsPanelPos);
							break;
					}
				}
				else
				{
					// Incrementing follows the enum order TOP_LEFT, BOTTOM_LEFT, BOTTOM_RIGHT,
					// TOP_RIGHT, and the check below wraps back to TOP_LEFT.
					state_++;
					movementTimer_ = 0.0f;
					if (state_ > MovementState.TOP_RIGHT)
						state_ = MovementState.TOP_LEFT;
				}
			}

			// Reports COMPLETE on every call, whatever the current scene.
			setState(PhaseState.COMPLETE);
			return getState();
		}
	}
}
