/*
 * Draws the pickups that lie near the player, choosing one model per pickup effect type and
 * drawing it opaque with the default shader. The loop resumes from pickupStartIndex_, which is
 * kept between calls and moved forward to the latest pickup found behind the visible window. It
 * stops at the first pickup beyond the window, so it walks the scene's pickup list as if it were
 * ordered by increasing X. The window runs from one track piece behind the player to five ahead;
 * without a player it collapses to X 0.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using aqua;

namespace galdanix
{
	public class GamePickupRenderPhase : aqua.Phase
	{
		/// <summary>
		/// Degrees per second added to pickupYRotation_.
		/// </summary>
		float PICKUP_ROTATION_SPEED = 45.0f;
		/// <summary>
		/// Accumulated spin angle in degrees, kept between calls and wrapped once it passes 360.
		/// </summary>
		float pickupYRotation_ = 0.0f;
		/// <summary>
		/// Index at which the next call starts scanning; it is only ever set to an index at or
		/// after its current value.
		/// </summary>
		int pickupStartIndex_ = 0;
		public GamePickupRenderPhase ()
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
			
			List<GameObject> pickups = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<Pickup>();
			BasicModel creditModel = ModelManager.Instance.getModel("CREDIT_MODEL");
			BasicModel invincibilityPickupModel = ModelManager.Instance.getModel("INVINCIBLE_PICKUP_MODEL");
			
			BasicModel barrierPassRedModel = ModelManager.Instance.getModel("BARRIER_PASS_RED_MODEL");
			BasicModel barrierPassGreenModel = ModelManager.Instance.getModel("BARRIER_PASS_GREEN_MODEL");
			BasicModel barrierPassBlueModel = ModelManager.Instance.getModel("BARRIER_PASS_BLUE_MODEL");
			BasicModel barrierPassYellowModel = ModelManager.Instance.getModel("BARRIER_PASS_YELLOW_MODEL");
			
			BasicModel bombPickupModel = ModelManager.Instance.getModel("BOMB_PICKUP_MODEL");
			BasicModel boostPickupModel = ModelManager.Instance.getModel("BOOST_PICKUP_MODEL");
			BasicModel bumpPickupModel = ModelManager.Instance.getModel("BUMP_PICKUP_MODEL");
			BasicModel stealerPickupModel = ModelManager.Instance.getModel("STEALER_PICKUP_MODEL");
			
			// Visibility to render, behind and ahead
			float maxVisibilityX = 0f, minVisibilityX = 0f;
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();
			if (playerShip != null)
			{
				maxVisibilityX = playerShip.Position.X + GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 5.0f;
				minVisibilityX = playerShip.Position.X - GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 1.0f;
			}
			
			// Blending is turned off so pickups are drawn opaque, whatever an earlier phase left
			// enabled.
			GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);
			
			BasicProgram textureShader = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
			
			// Example: at 45 degrees per second and a 0.5 second frame, the angle grows by 22.5; a
			// value of 370 then becomes 10.
			pickupYRotation_ += PICKUP_ROTATION_SPEED * (float)GameSystem.Instance.CoreTimer.DeltaTime;
			if (pickupYRotation_ > 360.0f)
				pickupYRotation_ -= 360.0f;
			
			// Only render the pickups within range
			for (int i = pickupStartIndex_; i < pickups.Count; ++i)
			{
				Pickup pickup = (Pickup)pickups[i];
				Matrix4 matrix = pickup.getTransformMatrix();
				if (matrix.M41 < minVisibilityX)
				{
					// A pickup behind the window moves the start index up to itself, so the next
					// call skips everything before it.
					pickupStartIndex_ = i;
					continue;
				}
				if (matrix.M41 > maxVisibilityX)
				{
					// Every pickup after the first one past the window is left undrawn on this
					// call.
					break;
				}
				
				switch (pickup.Type)
				{
						// Credits pickups
					case Pickup.EffectType.CREDITS:
						{
							// Each case sets the shared model's world matrix and calls Update
							// before Draw, since one model serves every pickup of that type.
							creditModel.SetWorldMatrix(ref matrix);
							creditModel.Update();
							creditModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BOMB:
						{
							// Bomb power up
							bombPickupModel.SetWorldMatrix(ref matrix);
							bombPickupModel.Update();
							bombPickupModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BOOST:
						{
							// Boost power up
							matrix = pickup.getTransformMatrix();
							// The boost model is drawn 9 units behind the pickup's X; the culling
							// above used the unshifted position.
							matrix.M41 = matrix.M41 - 9.0f;
							boostPickupModel.SetWorldMatrix(ref matrix);
							boostPickupModel.Update();
							boostPickupModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BUMP:
						{
							// Bump power up
							matrix = pickup.getTransformMatrix();
							bumpPickupModel.SetWorldMatrix(ref matrix);
							bumpPickupModel.Update();
							bumpPickupModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.INVINCIBILITY:
						{
							// Invincibility power up
							invincibilityPickupModel.SetWorldMatrix(ref matrix);
							invincibilityPickupModel.Update();
							invincibilityPickupModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.STEALER:
						{
							// Stealers power up
							stealerPickupModel.SetWorldMatrix(ref matrix);
							stealerPickupModel.Update();
							stealerPickupModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BARRIER_RED_PASS:
						{
							barrierPassRedModel.SetWorldMatrix(ref matrix);
							barrierPassRedModel.Update();
							barrierPassRedModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BARRIER_GREEN_PASS:
						{
							barrierPassGreenModel.SetWorldMatrix(ref matrix);
							barrierPassGreenModel.Update();
							barrierPassGreenModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BARRIER_BLUE_PASS:
						{
							barrierPassBlueModel.SetWorldMatrix(ref matrix);
							barrierPassBlueModel.Update();
							barrierPassBlueModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
						
					case Pickup.EffectType.BARRIER_YELLOW_PASS:
						{
							barrierPassYellowModel.SetWorldMatrix(ref matrix);
							barrierPassYellowModel.Update();
							barrierPassYellowModel.Draw(GraphicsSystem.Instance.Context, textureShader);
						}
						break;
				}
			}
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
