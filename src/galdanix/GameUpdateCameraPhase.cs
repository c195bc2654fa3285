/*
 * Positions and orients the 3D game camera once per call, following the player ship. Each call
 * first drains queued camera messages into the fields, which persist across frames. It then picks
 * one of three regions by the player's X: an intro approach below 0, an end sequence past the
 * scene's XEndPosition, and normal play in between. After that it sets a Z roll from horizontal
 * curvature and eases the field of view. The phase state is set to COMPLETE on every path,
 * including when there is no current scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

using aqua;

namespace galdanix
{
	public class GameUpdateCameraPhase : global::aqua.Phase
	{
		/// <summary>
		/// Per-second easing rate for Z: each frame closes timeDelta * 6.5 of the gap, so at
		/// timeDelta 0.1 it closes 65%.
		/// </summary>
		private const float CAMERA_FOLLOW_Z_SPEED = 6.5f;

		private const float MIN_MAX_Z_CAMERA_ROTATION_DEGREES = 40.0f;

		/// <summary>
		/// Curvature divisor for both roll and Y offset; a curvature of 60 gives a roll of -20
		/// degrees and a vertical Y shift of -0.5.
		/// </summary>
		private const float MIN_MAX_HORIZONTAL_CURVE_VALUE = 120.0f;

		private const float CAMERA_BASE_Y_LOOKAT = 3.75f;

		private const float CAMERA_MIN_MAX_Y_OFFSETS = 1.0f;

		private const float CAMERA_BASE_X_PLAYER_OFFSET = -5.0f;
		private const float CAMERA_BASE_Y_PLAYER_OFFSET = 5.5f;
		private const float CAMERA_BASE_Z_PLAYER_OFFSET = 0.0f;

		/// <summary>
		/// Intro offsets where the blend starts; at curve 1 the blend lands on the base offsets
		/// (-20+15=-5, -4.5+10=5.5, 14-14=0).
		/// </summary>
		private const float CAMERA_BEGIN_X_PLAYER_OFFSET = 15.0f;
		private const float CAMERA_BEGIN_Y_PLAYER_OFFSET = 10.0f;
		private const float CAMERA_BEGIN_Z_PLAYER_OFFSET = -14.0f;

		/// <summary>
		/// Fraction per second that the end sequence closes toward its targets, giving a slow
		/// exponential drift.
		/// </summary>
		private const float CAMERA_END_VELOCITY = 0.1f;

		private const float CAMERA_END_X_TARGET_OFFSET = 250.0f;
		private const float CAMERA_END_Y_TARGET_OFFSET = 50.0f;
		private const float CAMERA_END_LOOK_OFFSET = 5.0f;

		/// <summary>
		/// Curve shapes understood by getCurve.
		/// </summary>
		private enum SmoothMode { NO_SMOOTHING, SMOOTH_IN_1, SMOOTH_IN_2, SMOOTH_OUT_1, SMOOTH_OUT_2, SMOOTH_IN_OUT }

		private const SmoothMode CAMERA_X_SMOOTHING_MODE = SmoothMode.SMOOTH_IN_OUT;
		private const SmoothMode CAMERA_Y_SMOOTHING_MODE = SmoothMode.SMOOTH_IN_OUT;
		private const SmoothMode CAMERA_Z_SMOOTHING_MODE = SmoothMode.SMOOTH_IN_1;

		/// <summary>
		/// Mode, fly targets and fly speeds change only through CameraMessage; they are read only
		/// in MODE_CAMERA_FLY.
		/// </summary>
		private CameraMessage.CameraMode cameraMode_ = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
		private Vector3 cameraTargetPosition_ = new Vector3(0.0f);
		private Vector3 cameraTargetLookAt_ = new Vector3(0.0f);
		private float cameraFlySpeed_ = 0.0f;
		private float cameraLookAtSpeed_ = 0.0f;

		/// <summary>
		/// A negative timer means no shake; while it is zero or more it counts down by timeDelta
		/// and the offset flips sign each frame.
		/// </summary>
		private float cameraShakeTimer_ = -1.0f;
		private float cameraShakeOffset_ = 0.1f;

		/// <summary>
		/// Degrees; currentFOV_ eases toward targetFOV_ and is converted to radians when applied.
		/// </summary>
		private float targetFOV_ = 80.0f;
		private float currentFOV_ = 80.0f;
		private float targetFOVChangeSpeed_ = 1.0f;

		public GameUpdateCameraPhase()
		{
		}

		public override void cleanUp()
		{

		}

		public override aqua.Phase.PhaseState process()
		{
			if (GameSceneManager.Instance.getCurrentScene() == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}

			// Each update flag copies only its own field, so a later message in the same frame
			// overwrites earlier values for the same field.
			while (!MessageSystem.Instance.queueEmpty<CameraMessage>())
			{
				CameraMessage cameraMessage = MessageSystem.Instance.getMessage<CameraMessage>();

				if (cameraMessage.ModeUpdate)
					cameraMode_ = cameraMessage.Mode;

				if (cameraMessage.TargetPositionUpdate)
					cameraTargetPosition_ = cameraMessage.TargetPosition;

				if (cameraMessage.TargetLookAtUpdate)
					cameraTargetLookAt_ = cameraMessage.TargetLookAtPosition;

				if (cameraMessage.FlySpeedUpdate)
					cameraFlySpeed_ = cameraMessage.FlySpeed;

				if (cameraMessage.LookAtSpeedUpdate)
					cameraLookAtSpeed_ = cameraMessage.LookAtSpeed;

				if (cameraMessage.ScreenShakeTimeUpdate)
					cameraShakeTimer_ = cameraMessage.ScreenShakeTime;

				if (cameraMessage.ScreenShakeAmountUpdate)
					cameraShakeOffset_ = cameraMessage.ScreenShakeAmount;

				if (cameraMessage.TargetFOVUpdate)
					targetFOV_ = cameraMessage.TargetFOV;

				if (cameraMessage.TargetFOVChangeSpeedUpdate)
					targetFOVChangeSpeed_ = cameraMessage.TargetFOVChangeSpeed;
			}

			GameScene gameScene = GameSceneManager.Instance.getCurrentScene();

			PlayerShip playerShip = gameScene.getFirstObjectOfType<PlayerShip>();

			if (playerShip != null)
			{
				GraphicsCamera camera = GameSystem.Instance.getCamera("Game3DCamera");

				if (camera != null)
				{
					Vector3 playerPosition = playerShip.Position;
					Vector3 cameraPosition = camera.Position;

					float timeDelta = (float)GameSystem.Instance.getTimer("CAMERA_TIMER").DeltaTime;

					// Intro blend: percentage is 1 - X / PlayerStartOffset. For a start of -100
					// and X of -50 this gives 0.5, and SMOOTH_IN_OUT maps that to 0.5625.
					if (playerPosition.X < 0.0f)
					{
						float percentage = 1.0f - (playerPosition.X / gameScene.PlayerStartOffset);

						float xOffset = -20.0f;
						float yOffset = -4.5f;
						float zOffset = 14.0f;

						cameraPosition.X = xOffset * getCurve(percentage, SmoothMode.SMOOTH_IN_OUT) + CAMERA_BEGIN_X_PLAYER_OFFSET + playerPosition.X;
						cameraPosition.Y = yOffset * getCurve(percentage, SmoothMode.SMOOTH_IN_OUT) + CAMERA_BEGIN_Y_PLAYER_OFFSET;
						cameraPosition.Z = zOffset * getCurve(percentage, SmoothMode.SMOOTH_IN_1) + CAMERA_BEGIN_Z_PLAYER_OFFSET + playerPosition.Z;

						camera.Position = cameraPosition;
						camera.LookAt = new Vector3(playerPosition.X, CAMERA_BASE_Y_LOOKAT, playerPosition.Z);
					}

					else if (playerPosition.X > gameScene.XEndPosition)
					{
						// Outside challenges the camera drifts to a fixed point past the end; in a
						// challenge it trails the player as when killed.
						if (!gameScene.IsChallenge)
						{
							// Z aims at 40% of the lane span beyond ZLaneStart.
							Vector3 cameraTargetPosition = new Vector3(gameScene.XEndPosition + CAMERA_END_X_TARGET_OFFSET, CAMERA_END_Y_TARGET_OFFSET, gameScene.ZLaneStart + (gameScene.LaneSpace * gameScene.LaneCount) * 0.4f);
							cameraPosition += (cameraTargetPosition - cameraPosition) * (timeDelta * CAMERA_END_VELOCITY);
							camera.Position = cameraPosition;

							Vector3 cameraTargetLookAt = new Vector3(cameraTargetPosition.X + CAMERA_END_LOOK_OFFSET, cameraTargetPosition.Y, cameraTargetPosition.Z);
							camera.LookAt += (cameraTargetLookAt - camera.LookAt) * (timeDelta * CAMERA_END_VELOCITY);
						}
						else
						{
							cameraPosition.X = playerPosition.X + CAMERA_BASE_X_PLAYER_OFFSET;
							cameraPosition.Y = CAMERA_BASE_Y_PLAYER_OFFSET + ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS);
							// Y is rebuilt from the base every frame, so this blends toward player
							// Y + 1 by timeDelta * 0.98 rather than accumulating; Z keeps last
							// frame's value and eases toward player Z + 6.
							cameraPosition.Y += (playerPosition.Y + 1.0f - cameraPosition.Y) * (timeDelta * 0.98f);
							cameraPosition.Z += (playerPosition.Z + 6.0f - cameraPosition.Z) * (timeDelta * 0.99f);

							camera.Position = cameraPosition;
							camera.LookAt = new Vector3(playerPosition.X, CAMERA_BASE_Y_LOOKAT - ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS), playerPosition.Z);
						}
					}
					else
					{
						if (!playerShip.Killed)
						{
							if (cameraMode_ == CameraMessage.CameraMode.MODE_SHIP_FOLLOW)
							{
								cameraPosition.X = playerPosition.X + CAMERA_BASE_X_PLAYER_OFFSET;
								cameraPosition.Y = CAMERA_BASE_Y_PLAYER_OFFSET + ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS);

								// While teleporting, Z snaps to the player so the camera does not
								// slide across the jump.
								if (!playerShip.Teleporting)
									cameraPosition.Z += (playerPosition.Z - cameraPosition.Z) * (timeDelta * CAMERA_FOLLOW_Z_SPEED);
								else
									cameraPosition.Z = playerPosition.Z;

								// SCREEN SHAKE
								if (cameraShakeTimer_ >= 0.0f)
								{
									cameraShakeTimer_ -= timeDelta;

									cameraShakeOffset_ *= -1.0f;
									cameraPosition.Z += cameraShakeOffset_;
								}
								else
								{
									// Pins an expired timer at exactly -1 after the last decrement
									// may have left it slightly below zero.
									cameraShakeTimer_ = -1.0f;
								}

								camera.Position = cameraPosition;
								camera.LookAt = new Vector3(playerPosition.X,
									CAMERA_BASE_Y_LOOKAT - ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS),
									cameraPosition.Z);
							}
							else if (cameraMode_ == CameraMessage.CameraMode.MODE_CAMERA_FLY)
							{
								// Reads camera.Position directly, so the fly easing continues from
								// wherever the camera is; a speed of 0 holds it still.
								camera.Position += (cameraTargetPosition_ - camera.Position) * (timeDelta * cameraFlySpeed_);
								camera.LookAt += (cameraTargetLookAt_ - camera.LookAt) * (timeDelta * cameraLookAtSpeed_);
							}
						}
						else
						{
							cameraPosition.X = playerPosition.X + CAMERA_BASE_X_PLAYER_OFFSET;
							cameraPosition.Y = CAMERA_BASE_Y_PLAYER_OFFSET + ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS);
							cameraPosition.Y += (playerPosition.Y + 1.0f - cameraPosition.Y) * (timeDelta * 0.98f);
							cameraPosition.Z += (playerPosition.Z + 6.0f - cameraPosition.Z) * (timeDelta * 0.99f);

							camera.Position = cameraPosition;
							camera.LookAt = new Vector3(playerPosition.X, CAMERA_BASE_Y_LOOKAT - ((gameScene.CurvatureVertical / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * CAMERA_MIN_MAX_Y_OFFSETS), playerPosition.Z);
						}
					}

					// ROTATE CAMERA THROUGH Z-AXIS WHEN MOVING VERTICALLY
					float zRotationOffset = (gameScene.CurvatureHorizontal / -MIN_MAX_HORIZONTAL_CURVE_VALUE) * MIN_MAX_Z_CAMERA_ROTATION_DEGREES;

					// Replaced each frame, not accumulated, so roll tracks the current curvature
					// only.
					Matrix4 rotation = Matrix4.RotationZ(FMath.Radians(zRotationOffset));
					camera.RotationMatrix = rotation;

					// CAMERA FOV
					currentFOV_ += (targetFOV_ - currentFOV_) * (timeDelta * targetFOVChangeSpeed_);
					// Exponential easing at targetFOVChangeSpeed_ per second, then converted to
					// radians for the camera.
					camera.FOV = FMath.Radians(currentFOV_);
				}
			}

			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}

		/// <summary>
		/// Maps a value expected in 0..1 to a shaped curve with 0 -&gt; 0 and 1 -&gt; 1. At 0.5,
		/// SMOOTH_IN_1 gives 0.25, SMOOTH_OUT_1 gives 0.75, and SMOOTH_IN_OUT, computed as (1 -
		/// (x-1)^2)^2, gives 0.5625. NO_SMOOTHING and any unlisted mode return the input unchanged.
		/// </summary>
		private float getCurve(float normalisedValue, SmoothMode smoothMode)
		{
			float smoothedValue;

			switch (smoothMode)
			{
				case SmoothMode.SMOOTH_IN_1:
					return normalisedValue * normalisedValue;
				case SmoothMode.SMOOTH_IN_2:
					return normalisedValue * normalisedValue * normalisedValue;
				case SmoothMode.SMOOTH_OUT_1:
					smoothedValue = normalisedValue - 1;
					return -(smoothedValue * smoothedValue) + 1;
				case SmoothMode.SMOOTH_OUT_2:
					smoothedValue = normalisedValue - 1;
					return -(smoothedValue * smoothedValue * smoothedValue * smoothedValue) + 1;
				case SmoothMode.SMOOTH_IN_OUT:
					smoothedValue = normalisedValue - 1;
					smoothedValue = (-(smoothedValue * smoothedValue)) + 1;
					return smoothedValue * smoothedValue;
				default:
					break;
			}

			return normalisedValue;
		}
	}
}
