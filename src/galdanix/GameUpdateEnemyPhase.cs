using System;
using System.Globalization;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class GameUpdateEnemyPhase : aqua.Phase
	{
		const float HOVER_START_OFFSET = 2.0f;
		const float HOVER_ARRIVE_OFFSET = 10.0f;
		const float HOVER_FACING_TIME = 2.0f;
		const float HOVER_STEALING_TIME = 6.0f;
		const float HOVER_MOVE_SPEED = 1.0f;
		const float HOVER_STEAL_RATE_TIME = 0.15f;
		const float HOVER_CREDITS_STEAL_AMOUNT = 5.0f;
		const float SWITCH_SPEED = 2.5f;
		const float SWITCH_TIME = 1.1f;
		const float SWITCH_Z_ROTATION_SPEED = 2.0f;
		const float SWITCH_RESET_ROLL_TIME = 0.25f;
		const float SWITCH_ROTATION_TARGET = 45.0f;
		/// <summary>
		/// Seeds from the first 8 hex digits of a fresh GUID. Parsing with HexNumber maps these
		/// onto the full 32-bit range, negative values included.
		/// </summary>
		Random numberGenerator_ = new System.Random
            (Int32.Parse(System.Guid.NewGuid().ToString().Substring(0, 8),
                         NumberStyles.HexNumber));
		/// <summary>
		/// This field is shared by every hover enemy this phase updates, as is targetDirection_.
		/// </summary>
		float hoverStealRateTimer_ = 0.0f;
		
		Vector3 targetDirection_;
		float targetZRotation_;
		
		public GameUpdateEnemyPhase ()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		public override aqua.Phase.PhaseState process()
		{
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
			
			if (currentScene == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			List<GameObject> enemies = currentScene.getObjectsOfType<EnemyShip>();
			
			float dt = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			
			PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();
			// No enemy moves while the player is absent or not updating.
			if (playerShip == null || !playerShip.AllowUpdate)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			foreach (EnemyShip enemy in enemies)
			{
				if (!playerShip.Killed)
				{
					// If the player is behind the trigger zone, make it stationary
					// (Also needed for random maps, to prevent enemies from interfering)
					if (enemy.Position.X > playerShip.Position.X + currentScene.TrackPieceDistance &&
						!currentScene.RandomGeneratedObjects)
					{
						enemy.Velocity = playerShip.XVelocity * 0.2f;
						enemy.Acceleration = 0.0f;
					}
					else
					{
						enemy.Velocity = playerShip.XVelocity * 0.7f;
						enemy.Acceleration = UserData.Instance.Acceleration;
					}
				} 
				// Otherwise, just move forward
				else
				{
					// Velocity keeps its last value here, and only the acceleration changes.
					enemy.Acceleration = 0.1f;
				}
				
				if (enemy.Type == EnemyShip.EnemyType.LANE_SWITCHER)
				{
					// Forward motion is applied before the lane logic, so the Z update keeps the
					// new X.
					enemy.Velocity += enemy.Acceleration * dt;
					enemy.Position = new Vector3(enemy.Position.X + enemy.Velocity * dt,
					                                      enemy.Position.Y,
					                                      enemy.Position.Z);
					
					// Special movement for lane switching enemy
					handleSwitcherBehaviour(enemy, currentScene);
				}
				else if (enemy.Type == EnemyShip.EnemyType.LANE_HOVERER)
				{
					// Special movement for hover stealer enemies
					handleHoverBehaviour(enemy, currentScene);
				}
				else
				{
					// Calculate movement for standard enemies
					enemy.Velocity += enemy.Acceleration * dt;
					enemy.Position = new Vector3(enemy.Position.X + enemy.Velocity * dt,
					                                      enemy.Position.Y,
					                                      enemy.Position.Z);
				}
			}
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
		
		private void handleSwitcherBehaviour(EnemyShip enemy, GameScene currentScene)
		{
			// Process the z axis asymptote x = a + (x0 - a)/1 + k(1/k)deltaT where k is the speed, and a is the target destination
			float dt = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			enemy.SwitcherTimer += dt;
			
			// Move from lane to lane when the player has passed
			Vector3 currentPosition = enemy.Position;
			
			// If timer has elapsed, decide whether to move up, down or stay the same
			float originalZ = enemy.TargetZLocation;
			if (enemy.SwitcherTimer >= SWITCH_TIME)
			{
				// Subtracting rather than zeroing carries leftover time forward, so decisions keep
				// a steady 1.1 second cadence.
				enemy.SwitcherTimer -= SWITCH_TIME;
				PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();
				// Lanes change only while the enemy is more than 15 units ahead of the player in
				// X.
				if (enemy.Position.X > playerShip.Position.X + 15.0f)
				{
					// The player has passed by the enemy, move the enemy up and down the two lanes randomly
					int randomTarget = numberGenerator_.Next(1, 9);
					if (randomTarget <= 3)
					{
						enemy.TargetZLocation -= currentScene.LaneSpace;
						enemy.SwitcherTargetXRotation = -SWITCH_ROTATION_TARGET;
						// Check if target z is off the playing field (too far right or too far left)
						if (enemy.TargetZLocation < currentScene.ZLaneStart ||
						    enemy.TargetZLocation > currentScene.ZLaneStart + currentScene.LaneSpace * (currentScene.LaneCount - 1))
						{
							// If so, then put target Z back to its original position
							enemy.TargetZLocation = originalZ;
							enemy.SwitcherTargetXRotation = 0;
						}
						
						// Check for the boundary condition
                        if (!GameUpdatePlayerInputPhase.checkLaneAccess(enemy.Position.X, enemy.TargetZLocation))
						{
							enemy.TargetZLocation = originalZ;
							enemy.SwitcherTargetXRotation = 0;
						}
					}
					else if (randomTarget >= 4 && randomTarget <= 6)
					{
						enemy.TargetZLocation += currentScene.LaneSpace;
						enemy.SwitcherTargetXRotation = SWITCH_ROTATION_TARGET;
						// Check if target z is off the playing field (too far right or too far left)
						if (enemy.TargetZLocation < currentScene.ZLaneStart ||
						    enemy.TargetZLocation > currentScene.ZLaneStart + currentScene.LaneSpace * (currentScene.LaneCount - 1))
						{
							// If so, then put target Z back to its original position
							enemy.TargetZLocation = originalZ;
							enemy.SwitcherTargetXRotation = 0;
						}
						
						// Check for the boundary condition
                        if (!GameUpdatePlayerInputPhase.checkLaneAccess(enemy.Position.X, enemy.TargetZLocation))
						{
							enemy.TargetZLocation = originalZ;
							enemy.SwitcherTargetXRotation = 0;
						}
					}
				}
				// Restarts the roll window on every decision, so the tilt set above is held for
				// SWITCH_RESET_ROLL_TIME before easing back to level.
				enemy.SwitcherRollTimer = 0.0f;
			}
			
			// Asymptote is x = a + (x0 - a)/1 + kt, where a is the target destination
			currentPosition.Z = currentPosition.Z + (enemy.TargetZLocation - currentPosition.Z) * SWITCH_SPEED * dt;
			enemy.Position = new Vector3(currentPosition.X, currentPosition.Y, currentPosition.Z);
			
			// Rotation on the x axis during switch
			enemy.SwitcherCurrentXRotation = enemy.SwitcherCurrentXRotation +
				(enemy.SwitcherTargetXRotation - enemy.SwitcherCurrentXRotation) * (dt * SWITCH_Z_ROTATION_SPEED);
			
			// Enemy ship is rotated on z-axis for switching lanes
			enemy.RotationMatrix = Matrix4.RotationX(FMath.Radians(enemy.SwitcherCurrentXRotation));
			
			// Handle the enemy rolling
			enemy.SwitcherRollTimer += dt;
			if (enemy.SwitcherRollTimer >= SWITCH_RESET_ROLL_TIME)
				enemy.SwitcherTargetXRotation = 0.0f;
		}
		
		private void handleHoverBehaviour(EnemyShip enemy, GameScene currentScene)
		{
			PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();
			if (playerShip == null)
				return;
			
			// The hover stealer will travel to the player and steal credits
			switch (enemy.HoverState)
			{
				case EnemyShip.HoverEnemyState.NOT_SPAWNED:
					// Spawns once the player catches up, placing it 2 units behind and 4 units
					// above the player.
					if (playerShip.Position.X >= enemy.Position.X)
					{
						// Set up hover stealer ship position setup
						enemy.Position = new Vector3(playerShip.Position.X - HOVER_START_OFFSET,
							                                  playerShip.Position.Y + 4.0f,
							                                  enemy.Position.Z);
						enemy.HoverState = EnemyShip.HoverEnemyState.ACTIVE;
						System.Console.WriteLine("Eneny Hover Stealer spawned.");
					}
					break;
					
				case EnemyShip.HoverEnemyState.ACTIVE:
					// HoverTimer runs at half speed, so the lerp reaches endX after about 2
					// seconds. Both ends follow the player each frame.
					enemy.HoverTimer += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * 0.5f;
					float startX = playerShip.Position.X - HOVER_START_OFFSET;
					float endX = playerShip.Position.X + HOVER_ARRIVE_OFFSET;
					float hoverX = FMath.Lerp(startX, endX, enemy.HoverTimer);
					enemy.Position = new Vector3(hoverX, enemy.Position.Y, enemy.Position.Z);
					if (hoverX >= endX)
					{
						enemy.HoverState = EnemyShip.HoverEnemyState.FACING_PLAYER_STATE;
						enemy.HoverTimer = 0.0f;
						
						Vector3 circleOrigin = new Vector3(playerShip.Position.X + HOVER_ARRIVE_OFFSET,
						                                   enemy.Position.Y, enemy.Position.Z);
						Vector3 target = playerShip.Position;
						// The X difference is always -HOVER_ARRIVE_OFFSET, so this normalizes to
						// about (-1, 0, 0.0001).
						targetDirection_ = new Vector3(target.X - circleOrigin.X,
						                               0.0f,
						                               1 / 1000.0f);
						targetDirection_ = targetDirection_.Normalize();
					}
					break;
					
				case EnemyShip.HoverEnemyState.FACING_PLAYER_STATE:
					Vector3 originalDirection = enemy.HoverEnemyDirection;
					Vector3 circleOrigin2 = new Vector3(playerShip.Position.X + HOVER_ARRIVE_OFFSET,
					                                   enemy.Position.Y, enemy.Position.Z);
					
					float theta = FMath.Acos(originalDirection.Dot(targetDirection_));
					Vector3 rotationAxis = originalDirection.Cross(targetDirection_);
					rotationAxis = rotationAxis.Normalize();
					
					// At 0.8 per second the turn takes about 1.25 seconds. The clamp below makes
					// the final frame land exactly on theta.
					enemy.HoverTimer += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * 0.8f;
					if (enemy.HoverTimer >= 1.0f)
					{
						enemy.HoverTimer = 1.0f;
						enemy.HoverState = EnemyShip.HoverEnemyState.STEAL_STATE;
					}
					
					enemy.HoverCurrentYRotation = FMath.Lerp(0.0f, theta, enemy.HoverTimer);
					enemy.RotationMatrix = Matrix4.RotationY(enemy.HoverCurrentYRotation);
					
					// Lerp z
					Vector3 target3 = playerShip.Position;
					Vector3 direction2 = new Vector3(target3.X - circleOrigin2.X, target3.Y - circleOrigin2.Y, 0.0f);
					direction2 = direction2.Normalize();
					Vector3 upVector = -originalDirection;
					targetZRotation_ = FMath.Degrees(FMath.Acos(upVector.Dot(direction2)));
					enemy.RotationMatrix = enemy.RotationMatrix * Matrix4.RotationZ(FMath.Radians(FMath.Lerp(0.0f, -targetZRotation_, enemy.HoverTimer)));
					
					enemy.Position = circleOrigin2;
					
					// Resetting only on the last turning frame lets STEAL_STATE count its stealing
					// time from zero.
					if (enemy.HoverTimer >= 1.0f)
						enemy.HoverTimer = 0.0f;
					
					break;
					
				case EnemyShip.HoverEnemyState.STEAL_STATE:
					// Steal credits from the player
					Vector3 circleOrigin3 = new Vector3(playerShip.Position.X + HOVER_ARRIVE_OFFSET,
					                                   enemy.Position.Y, enemy.Position.Z);
					enemy.Position = circleOrigin3;
					
					enemy.HoverTimer += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
					
					// Check whether type 2 enemies are within a certain distance of player
					Vector2 stealerPos = new Vector2(playerShip.Position.X,
					                                 enemy.Position.Z);
					Vector2 playerPos = new Vector2(playerShip.Position.X,
					                                playerShip.Position.Z);
					
					if (GameUpdateCollisionDetectPhase.pointCircle2DIntersect(stealerPos, HOVER_START_OFFSET, playerPos))
					{
						hoverStealRateTimer_ += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
						if (hoverStealRateTimer_ > HOVER_STEAL_RATE_TIME)
						{
							hoverStealRateTimer_ -= HOVER_STEAL_RATE_TIME;
							// The amount is truncated to an int. For example, ThiefShield 0.5
							// takes 2 credits every 0.15 seconds.
							playerShip.CurrentCredits -= (int)(HOVER_CREDITS_STEAL_AMOUNT * UserData.Instance.ThiefShield);
							// The sound plays only when credits remain after the theft. A clamp to
							// zero is silent.
							if (playerShip.CurrentCredits < 0)
								playerShip.CurrentCredits = 0;
							else
								GameSoundManager.Instance.playSound("CreditsLose");
						}
					}
					
					if (enemy.HoverTimer > HOVER_STEALING_TIME)
						enemy.HoverState = EnemyShip.HoverEnemyState.EXITING_STATE;
					
					break;
					
				case EnemyShip.HoverEnemyState.EXITING_STATE:
					// Fly the stealer off into the distance
					float dt = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
					// No state follows EXITING_STATE, so the ship drifts back and up at 1 unit per
					// second on each axis indefinitely.
					enemy.Position = new Vector3(enemy.Position.X - dt * HOVER_MOVE_SPEED,
					                                      enemy.Position.Y + dt * HOVER_MOVE_SPEED,
					                                      enemy.Position.Z);
					break;
			}
		}
	}
}
