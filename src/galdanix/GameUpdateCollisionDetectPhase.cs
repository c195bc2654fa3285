/*
 * Runs once per update as a phase that tests the player ship against barriers, enemy ships,
 * pickups and broken track. It reports what happens by posting messages, playing sounds and
 * changing scene objects and user data. Each call stores the ship's previous and current positions
 * in fields, so a hit is judged along the segment travelled since the last call rather than at a
 * single point. Barrier and enemy handling depends on the invincibility and teleporting state.
 * Pickups are handled in either state: each type applies its own effect before a shared removal
 * step. The phase reports COMPLETE on every return path.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using aqua;

namespace galdanix
{
	public class GameUpdateCollisionDetectPhase : aqua.Phase
	{
		
		/// <summary>
		/// Together with lastPlayerPosition_, this forms the segment swept by the ship between two
		/// calls of process; both start at the origin, so the first segment begins there.
		/// </summary>
		Vector3 currentPlayerPosition_ = Vector3.Zero;
		Vector3 lastPlayerPosition_ = Vector3.Zero;
		/// <summary>
		/// GAME_TIMER time of the last CreditsReceive sound, used so the sound plays at most once
		/// per 0.3 seconds.
		/// </summary>
		float lastCreditsSoundTime_ = 0.0f;
		
		public GameUpdateCollisionDetectPhase ()
		{
		}
	
		 public override void cleanUp()
		 {
		 }
		 
		 public override Phase.PhaseState process()
	     {
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
			// With no scene, no ship or a suspended ship there is nothing to test, so the phase
			// completes at once without touching the stored positions.
			if(currentScene == null)
			{
				setState(Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			galdanix.PlayerShip playerShip = currentScene.getFirstObjectOfType<galdanix.PlayerShip>();
			if(playerShip == null || playerShip.Suspended)
			{
				setState(Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			// Shifted before the X check below, so the segment stays one call long even on calls
			// that stop there.
			lastPlayerPosition_ = currentPlayerPosition_;
			currentPlayerPosition_ = playerShip.Position;
			
			// The ship has not yet reached the scene's starting X, so no collisions of any kind
			// are tested.
			if(currentPlayerPosition_.X < currentScene.XBeginPosition)
			{
				setState(Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			List<GameObject> barriers = currentScene.getObjectsOfType<galdanix.Barrier>();
			List<GameObject> pickups = currentScene.getObjectsOfType<galdanix.Pickup>();
			
			// Runs whether or not the ship is invincible; it only sets deceleration and shows a
			// warning.
			checkBrokenLaneCollisions(playerShip, currentScene);
			
			List<GameObject> enemyShips = currentScene.getObjectsOfType<galdanix.EnemyShip>();
			  
			//
			// If we are invincible, we cannot take damage
			//
			if(!UserData.Instance.Invincible && !playerShip.Teleporting)
			{
				//
				// Barrier Collision
				//
				foreach ( Barrier barrier in barriers)
				{
					// A disabled barrier is skipped; Collidable is cleared on the first hit, so
					// one barrier can affect the ship only once.
					if(barrier.Collidable)
					{
						// Check against the last and current pos
						Vector3 barrierPos = barrier.Position;
						
						bool CollisionDetected = lineCircle3DIntersect(
							new Vector3(barrierPos.X, barrierPos.Y, barrierPos.Z),
							3.5f,
							new Vector3(lastPlayerPosition_.X, lastPlayerPosition_.Y, lastPlayerPosition_.Z), 
							new Vector3(currentPlayerPosition_.X, currentPlayerPosition_.Y, currentPlayerPosition_.Z));

						if(CollisionDetected)
						{
							Console.WriteLine("Collided with object: " + barrier.Name);
							barrier.Collidable = false;
							GameSoundManager.Instance.playSound("HitBarrier");
							
							// Removes the companion object named with the _ALPHA_OBJECT suffix
							// when one exists; the barrier object itself stays in the scene.
							if(currentScene.getObject<AlphaObject>(barrier.Name + "_ALPHA_OBJECT") != null)
								currentScene.removeObjectOfType<AlphaObject>(barrier.Name + "_ALPHA_OBJECT");
							
							// Issue a Message
							if(GameSceneManager.Instance.getCurrentScene().RandomGeneratedObjects || GameSceneManager.Instance.getCurrentScene().IsChallenge)
							{
								// In randomly generated or challenge scenes any barrier hit is
								// fatal, and passes are not consulted.
								PlayerMessage pmsg = new PlayerMessage(PlayerMessage.MessageType.KILL);
								MessageSystem.Instance.postMessage<PlayerMessage>(pmsg);
							}
							else
							{
								// Only loose path if we dont' have the pass
								if(UserData.Instance.hasPass(barrier.Colour) == false && barrier.Colour != UserData.Instance.PermanentBarrierPass)
								{
									// Damage applies a velocity multiplier of 0.5 and costs 20
									// coins. A held temporary pass, or the permanent pass for the
									// barrier's colour, skips all of this, although the barrier is
									// still disabled and its sound has already played.
									PlayerMessage pmsg = new PlayerMessage(PlayerMessage.MessageType.DAMAGE);
									pmsg.VelocityMultiplier = 0.5f;
									pmsg.CoinReduction = 20;
									MessageSystem.Instance.postMessage<PlayerMessage>(pmsg);
									
									HudMessage hudMessage = new HudMessage();
									hudMessage.ShakeHud = true;
									hudMessage.TimerValue = 0.2f;
									hudMessage.ShakeMultiplier = 0.2f;
									MessageSystem.Instance.postMessage<HudMessage>(hudMessage);
									
									CameraMessage cameraMessage = new CameraMessage();
									cameraMessage.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
									cameraMessage.ScreenShakeTime = 0.5f;
									cameraMessage.ScreenShakeAmount = 0.06f;
									MessageSystem.Instance.postMessage<CameraMessage>(cameraMessage);
									
									// Each of the four colours maps to its matching glass emitter;
									// a NONE barrier posts no particle message.
									if(barrier.Colour != Barrier.ColourType.NONE)
									{
										ParticleEmitterMessage peMsg = new ParticleEmitterMessage();
										switch(barrier.Colour)
										{
											case Barrier.ColourType.RED:
												peMsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_RED_GLASS;
												break;
											case Barrier.ColourType.GREEN:
												peMsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_GREEN_GLASS;
												break;
											case Barrier.ColourType.BLUE:
												peMsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_BLUE_GLASS;
												break;
											case Barrier.ColourType.YELLOW:
												peMsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_YELLOW_GLASS;
												break;
										}
										MessageSystem.Instance.postMessage<ParticleEmitterMessage>(peMsg);
									}
								}
							}
						}
					}
				}
				
				//
				// Enemy collision
				//
				foreach ( EnemyShip enemy in enemyShips)
				{
					if(enemy.Collidable)
					{
						// Check against the last and current pos
						Vector3 enemyPos = enemy.Position;
						
						// Only LANE_SWITCHER and NORMAL enemies are tested here; enemies of other
						// types are neither hit nor stolen from.
						if(enemy.Type == EnemyShip.EnemyType.LANE_SWITCHER || enemy.Type == EnemyShip.EnemyType.NORMAL)
						{
							// Enemies use a smaller hit radius of 2.5, against 3.5 for barriers.
							bool CollisionDetected = lineCircle3DIntersect(
								new Vector3(enemyPos.X, enemyPos.Y, enemyPos.Z),
								2.5f,
								new Vector3(lastPlayerPosition_.X, lastPlayerPosition_.Y, lastPlayerPosition_.Z), 
								new Vector3(currentPlayerPosition_.X, currentPlayerPosition_.Y, currentPlayerPosition_.Z));
							if(CollisionDetected)
							{
								Console.WriteLine("Collided with object: " + enemy.Name);
								enemy.Collidable = false;
								GameSoundManager.Instance.playSound("HitShip");
								
								ParticleEmitterMessage pemsg = new ParticleEmitterMessage();
								pemsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_SPARK;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg);
								
								// Randomly generated scenes kill the player. Otherwise the hit
								// applies a velocity multiplier of 0.7 with no coin loss.
								if(currentScene.RandomGeneratedObjects)
								{
									PlayerMessage pmsg = new PlayerMessage(PlayerMessage.MessageType.KILL);
									MessageSystem.Instance.postMessage<PlayerMessage>(pmsg);
								}
								else
								{
									PlayerMessage pmsg = new PlayerMessage(PlayerMessage.MessageType.DAMAGE);
									pmsg.VelocityMultiplier = 0.7f;
									pmsg.CoinReduction = 0;
									MessageSystem.Instance.postMessage<PlayerMessage>(pmsg);
									
									HudMessage hudMessage = new HudMessage();
									hudMessage.ShakeHud = true;
									hudMessage.TimerValue = 0.2f;
									hudMessage.ShakeMultiplier = 0.2f;
									MessageSystem.Instance.postMessage<HudMessage>(hudMessage);
								
									CameraMessage cameraMessage = new CameraMessage();
									cameraMessage.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
									cameraMessage.ScreenShakeTime = 0.5f;
									cameraMessage.ScreenShakeAmount = 0.06f;
									MessageSystem.Instance.postMessage<CameraMessage>(cameraMessage);
								}
								
								// The enemy leaves the scene after a hit in both cases.
								currentScene.removeObjectOfType<galdanix.EnemyShip>(enemy.Name);
							}
							
							// Check collection radius
							 if(UserData.Instance.StealerAmount > 0)
							 {
								// The stealer test runs for each tested enemy, including one just
								// hit, using the wider 6.5 radius. Credits are added on every call
								// while the segment stays in range, so an enemy that stays near
								// the ship for several frames pays several times.
								bool stealerCollectionDetected = lineCircle3DIntersect(
									new Vector3(enemyPos.X, enemyPos.Y, enemyPos.Z),
									6.5f,
									new Vector3(lastPlayerPosition_.X, lastPlayerPosition_.Y, lastPlayerPosition_.Z), 
									new Vector3(currentPlayerPosition_.X, currentPlayerPosition_.Y, currentPlayerPosition_.Z));
								if(stealerCollectionDetected)
								{
									// StealerAmount is truncated to an int; for example, 2.9 gives
									// 2 credits.
									int addCredits = (int)UserData.Instance.StealerAmount;
									playerShip.CurrentCredits += addCredits;
									
									float time = (float)GameSystem.Instance.getTimer("GAME_TIMER").Time;
									// Example: with the last sound at 5.0 s, a time of 5.2 s gives
									// a gap of 0.2, so no sound plays; at 5.4 s the sound plays
									// and the mark moves to 5.4.
									if((time - lastCreditsSoundTime_) > 0.3f)
									{
										lastCreditsSoundTime_ = time;
										GameSoundManager.Instance.playSound("CreditsReceive");
									}
								}
							 }
						}
					}
				}
			}
			else
			{
				//
				// Enemy collision
				//
				foreach ( EnemyShip enemy in enemyShips)
				{
					// While invincible or teleporting, barriers are not tested at all. A hit enemy
					// is simply destroyed with sounds and sparks: no damage message is posted and
					// no stealer credits are paid.
					if(enemy.Collidable)
					{
						// Check against the last and current pos
						Vector3 enemyPos = enemy.Position;
						
						if(enemy.Type == EnemyShip.EnemyType.LANE_SWITCHER || enemy.Type == EnemyShip.EnemyType.NORMAL)
						{
							bool CollisionDetected = lineCircle3DIntersect(
								new Vector3(enemyPos.X, enemyPos.Y, enemyPos.Z),
								2.5f,
								new Vector3(lastPlayerPosition_.X, lastPlayerPosition_.Y, lastPlayerPosition_.Z), 
								new Vector3(currentPlayerPosition_.X, currentPlayerPosition_.Y, currentPlayerPosition_.Z));
							if(CollisionDetected)
							{
								Console.WriteLine("Collided with object: " + enemy.Name);
								enemy.Collidable = false;
								GameSoundManager.Instance.playSound("HitShip");
								GameSoundManager.Instance.playSound("TechExplosion");
								
								currentScene.removeObjectOfType<galdanix.EnemyShip>(enemy.Name);
							
								ParticleEmitterMessage pemsg = new ParticleEmitterMessage();
								pemsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_SPARK;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg);
							}
						}
					}
				}
			}
			  
			//
			// Pickups
			//
			UserData userData = UserData.Instance;
			// Pickups are tested in every state, invincible or not.
			foreach ( Pickup pickup in pickups)
			{
				if(pickup.Collidable)
				{
					// Check against the last and current pos
					Vector3 pos = pickup.Position;
					bool CollisionDetected = false;
					
					// Lane pushers are tested in the X–Z plane only, ignoring height, so a ship
					// passing above one still triggers it. Every other pickup uses the 3D test;
					// all pickups use radius 3.0.
					if(pickup.Type == Pickup.EffectType.LANE_PUSHER_LEFT || 
					   pickup.Type == Pickup.EffectType.LANE_PUSHER_RIGHT)
						CollisionDetected = lineCircle2DIntersect(
							new Vector2(pos.X, pos.Z),
							3.0f,
							new Vector2(lastPlayerPosition_.X, lastPlayerPosition_.Z), 
							new Vector2(currentPlayerPosition_.X, currentPlayerPosition_.Z));
					else
						CollisionDetected = lineCircle3DIntersect(
							new Vector3(pos.X, pos.Y, pos.Z),
							3.0f,
							new Vector3(lastPlayerPosition_.X, lastPlayerPosition_.Y, lastPlayerPosition_.Z), 
							new Vector3(currentPlayerPosition_.X, currentPlayerPosition_.Y, currentPlayerPosition_.Z));
						
						
					if(CollisionDetected)
					{
						Console.WriteLine("Collided with object: " + pickup.Name);
						
						// BOOST, the lane pushers and BUMP clear Collidable in their cases, which
						// skips the shared removal step below, so those pickups stay in the scene
						// but inert. Every other type is removed by that step.
						switch(pickup.Type)
						{
							case Pickup.EffectType.BOOST:
								userData.startTemporaryBoost(pickup.EffectValue, pickup.EffectValue2);
								GameSoundManager.Instance.playSound("Boost");
								pickup.Collidable = false;

								ParticleEmitterMessage pemsg = new ParticleEmitterMessage();
								pemsg.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_BLUE_BOOST;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg);
								break;
							
							case Pickup.EffectType.LANE_PUSHER_LEFT:
							case Pickup.EffectType.LANE_PUSHER_RIGHT:
								handleLanePusher(pickup.Type);
								GameSoundManager.Instance.playSound("GameCantMove");
								pickup.Collidable = false;
								break;
							
							case Pickup.EffectType.BUMP:
								handleBumpPickup(pos, pickup.EffectValue, currentScene);
								GameSoundManager.Instance.playSound("HitShip");
								pickup.Collidable = false;
								break;
							
							case Pickup.EffectType.CREDITS:
								// EffectValue is truncated to an int before it is added to the
								// ship's credits.
								playerShip.CurrentCredits += (int)pickup.EffectValue;
								GameSoundManager.Instance.playSound("Pickup");
							
								ParticleEmitterMessage pemsg2 = new ParticleEmitterMessage();
								pemsg2.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_GENERIC_PICKUP;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg2);
								break;
							
							case Pickup.EffectType.INVINCIBILITY:
								userData.startInvincibility(pickup.EffectValue);
								GameSoundManager.Instance.playSound("Invincibility");
							
								ParticleEmitterMessage pemsg3 = new ParticleEmitterMessage();
								pemsg3.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_GENERIC_PICKUP;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg3);
								break;
							
							case Pickup.EffectType.TELEPORT:
								// Moves both stored positions to X = EffectValue and Z =
								// EffectValue2 at the current height. Any later pickup in this
								// loop, and the next call's segment, therefore start from the
								// target rather than the old path.
								lastPlayerPosition_ = new Vector3(pickup.EffectValue, playerShip.Position.Y, pickup.EffectValue2);
								currentPlayerPosition_ = lastPlayerPosition_;
							
								TeleportEffectMessage teleMsg = new TeleportEffectMessage();
								// StartPosition is read from the ship, which this method has not
								// moved.
								teleMsg.StartPosition = playerShip.Position;
								teleMsg.TeleportPosition = lastPlayerPosition_;
								MessageSystem.Instance.postMessage<TeleportEffectMessage>(teleMsg);
							
								CameraMessage cameraMessage = new CameraMessage();
								cameraMessage.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
								cameraMessage.TargetFOV = 100.0f;
								cameraMessage.TargetFOVChangeSpeed = 10.0f;
								cameraMessage.ScreenShakeTime = 1.0f;
								cameraMessage.ScreenShakeAmount = 0.135f;
								MessageSystem.Instance.postMessage<CameraMessage>(cameraMessage);
							
								ParticleEmitterMessage pemsg4 = new ParticleEmitterMessage();
								pemsg4.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_TELEPORT;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg4);
								
								GameSoundManager.Instance.playSound("Teleport");
								break;
							
							case Pickup.EffectType.STEALER:
								userData.startStealer(pickup.EffectValue, pickup.EffectValue2);
								GameSoundManager.Instance.playSound("Pickup");
							
								ParticleEmitterMessage pemsg5 = new ParticleEmitterMessage();
								pemsg5.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_STEALER_PICKUP;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg5);
								break;
							
							case Pickup.EffectType.BOMB:
								// EffectValue serves as the blast radius.
								handleBombPickup(pos, pickup.EffectValue, currentScene);
								GameSoundManager.Instance.playSound("TechExplosion");
							
								playerShip.BombActivated = true;
							
								CameraMessage cameraMessage2 = new CameraMessage();
								cameraMessage2.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
								cameraMessage2.ScreenShakeTime = 1.0f;
								cameraMessage2.ScreenShakeAmount = 0.235f;
								MessageSystem.Instance.postMessage<CameraMessage>(cameraMessage2);
							
								GameSoundManager.Instance.playSound("Explosion");
							
								ParticleEmitterMessage pemsg6 = new ParticleEmitterMessage();
								pemsg6.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_BOMB;
								MessageSystem.Instance.postMessage<ParticleEmitterMessage>(pemsg6);
								break;
							
							case Pickup.EffectType.BARRIER_RED_PASS:
								GameSoundManager.Instance.playSound("BarrierPass");
								// Passes EffectValue with the matching colour; the barrier check
								// reads this pass back through hasPass.
								userData.setTemporaryPass(pickup.EffectValue, Barrier.ColourType.RED);
								break;
							case Pickup.EffectType.BARRIER_GREEN_PASS:
								GameSoundManager.Instance.playSound("BarrierPass");
								userData.setTemporaryPass(pickup.EffectValue, Barrier.ColourType.GREEN);
								break;
							case Pickup.EffectType.BARRIER_BLUE_PASS:
								GameSoundManager.Instance.playSound("BarrierPass");
								userData.setTemporaryPass(pickup.EffectValue, Barrier.ColourType.BLUE);
								break;
							case Pickup.EffectType.BARRIER_YELLOW_PASS:
								GameSoundManager.Instance.playSound("BarrierPass");
								userData.setTemporaryPass(pickup.EffectValue, Barrier.ColourType.YELLOW);
								break;
						}

						// Following are common actions to take when a pickup collision has occured:
						if(pickup.Collidable)
						{
							// Shared removal for every type that left Collidable set: the pickup
							// and its _ALPHA_OBJECT companion, if present, leave the scene.
							pickup.Collidable = false;
							currentScene.removeObjectOfType<Pickup>(pickup.Name);
							if(currentScene.getObject<AlphaObject>(pickup.Name + "_ALPHA_OBJECT") != null)
								currentScene.removeObjectOfType<AlphaObject>(pickup.Name + "_ALPHA_OBJECT");
						}
					}
				}
			}
			
			setState(Phase.PhaseState.COMPLETE);
			return getState();
		}		
		
		#region Helpers
		
		/// <summary>
		/// Adds the pickup's EffectValue to the ship's vertical velocity, after looking the ship up
		/// again in the scene.
		/// </summary>
		private void handleBumpPickup(Vector3 bumpPosition, float jumpVelocity, GameScene currentScene)
		{
			galdanix.PlayerShip playerShip = currentScene.getFirstObjectOfType<galdanix.PlayerShip>();
			playerShip.YVelocity += jumpVelocity;
		}
		
		/// <summary>
		/// Clears everything within bombRadius of the bomb in the X–Z plane, with height ignored.
		/// Enemies are removed from the scene; barriers stay but are made non-collidable and lose
		/// their _ALPHA_OBJECT companion.
		/// </summary>
		private void handleBombPickup(Vector3 bombPosition, float bombRadius, GameScene currentScene)
		{
			// Get radius for each object
			List<GameObject> barriers = currentScene.getObjectsOfType<galdanix.Barrier>();
			List<GameObject> enemyShips = currentScene.getObjectsOfType<galdanix.EnemyShip>();	
			
			foreach ( EnemyShip enemy in enemyShips)
			{
				Vector2 enemyPos = new Vector2(enemy.Position.X, enemy.Position.Z);
				if(pointCircle2DIntersect(new Vector2(bombPosition.X, bombPosition.Z), bombRadius, enemyPos))
				{
					currentScene.removeObjectOfType<EnemyShip>(enemy.Name);
				}
			}
			
			foreach ( Barrier barrier in barriers)
			{
				Vector2 barrierPos = new Vector2(barrier.Position.X, barrier.Position.Z);
				if(pointCircle2DIntersect(new Vector2(bombPosition.X, bombPosition.Z), bombRadius, barrierPos))
				{
					barrier.Collidable = false;
					currentScene.removeObjectOfType<AlphaObject>(barrier.Name + "_ALPHA_OBJECT");
				}
			}
		}
	
		/// <summary>
		/// Turns a lane pusher into a MOVE_LEFT or MOVE_RIGHT control message, the same kind a
		/// steering input would post; any other type posts nothing.
		/// </summary>
		private void handleLanePusher(Pickup.EffectType type)
		{
			if(type == Pickup.EffectType.LANE_PUSHER_LEFT)
			{
				PlayerControlMessage pmsg = new PlayerControlMessage(PlayerControlMessage.ControlType.MOVE_LEFT);
				MessageSystem.Instance.postMessage<PlayerControlMessage>(pmsg);
			}
			else if(type == Pickup.EffectType.LANE_PUSHER_RIGHT)
			{
				PlayerControlMessage pmsg = new PlayerControlMessage(PlayerControlMessage.ControlType.MOVE_RIGHT);
				MessageSystem.Instance.postMessage<PlayerControlMessage>(pmsg);
			}
		}
		
		/// <summary>
		/// Only when the ship is below a height of 1.5 is its X–Z position tested against each
		/// broken piece's footprint. Each footprint spans TrackPieceDistance along X and TrackWidth
		/// along Z; for example, a piece at X 100 with distance 10 covers X 95 to 105.
		/// </summary>
		private void checkBrokenLaneCollisions(galdanix.PlayerShip playerShip, GameScene currentScene)
		{
			if(playerShip == null || currentScene == null)
				return;
			
			if(playerShip.Position.Y < 1.5f)
			{
				List<GameObject> trackPieces = currentScene.getObjectsOfType<galdanix.TrackPieceBroken>();
				
				float half_lane_width_ = currentScene.TrackWidth * 0.5f;
				float half_lane_depth_ = currentScene.TrackPieceDistance * 0.5f;
				Vector3 playerPos = playerShip.Position;
				
				// Reset on each low call, so deceleration lasts only while the ship is over a
				// broken piece; at a height of 1.5 or more the flag keeps its previous value.
				playerShip.Decelerating = false;
				foreach ( GameObject piece in trackPieces)
				{
					float xMin = piece.Position.X - half_lane_depth_;
					float xMax = piece.Position.X + half_lane_depth_;
					float zMin = piece.Position.Z - half_lane_width_;
					float zMax = piece.Position.Z + half_lane_width_;
					
					if(playerPos.X >= xMin && playerPos.X <= xMax
						&& playerPos.Z >= zMin && playerPos.Z <= zMax)
					{
						// A warning HUD message is posted for each overlapping piece, so two
						// overlapping pieces post two messages.
						playerShip.Decelerating = true;
						
						HudMessage hudMessage = new HudMessage();
						hudMessage.ShowWarningIcon = true;
						hudMessage.WarningText = "Slowing Down";
						MessageSystem.Instance.postMessage<HudMessage>(hudMessage);

					}
				}
			}
		}
		
		#endregion Helpers
		
		#region Math Helpers
		
		/// <summary>
		/// The boundary counts as inside: a point exactly circleRadius away returns true.
		/// </summary>
		public static bool pointCircle2DIntersect(Vector2 circleCenter, float circleRadius, Vector2 point)
		{
			float dist = circleCenter.Distance(point);
			return (dist <= circleRadius);
		}
		
		/// <summary>
		/// Both the direction and the centre offset are normalized, so for a non-zero direction u
		/// is the cosine of the angle between them and the divisor is 1. The tested point therefore
		/// lies at most one unit from linePoint1. Example: segment (0,0,0) to (10,0,0) with centre
		/// (5,0,1) gives u ≈ 0.98, a point ≈ (0.98,0,0) and a distance ≈ 4.1, so radius 3.5 returns
		/// false.
		/// </summary>
		private bool lineCircle3DIntersect(Vector3 circleCentre, float circleRadius, Vector3 linePoint1, Vector3 linePoint2)
		{
			bool retVal = false;
			
			Vector3 normToLine = (linePoint2 - linePoint1);
			normToLine.Normalize();
			
			Vector3 centreToPoint1 = (circleCentre - linePoint1);
			centreToPoint1.Normalize();
			
            float u = (centreToPoint1.Dot(normToLine)) / normToLine.Dot(normToLine);
            if (u < 0.0f)
                u = 0.0f;
            else if (u > 1.0f)
                u = 1.0f;

            Vector3 intersection = linePoint1 + (u * normToLine);
			float distance = intersection.Distance(circleCentre);
			if(distance <= circleRadius)
				retVal = true;
			
			return retVal;
		}
		
		/// <summary>
		/// Performs the same computation as lineCircle3DIntersect in the plane; callers pass X and
		/// Z as the two components.
		/// </summary>
		private bool lineCircle2DIntersect(Vector2 circleCentre, float circleRadius, Vector2 linePoint1, Vector2 linePoint2)
		{
			bool retVal = false;
			
			Vector2 normToLine = (linePoint2 - linePoint1);
			normToLine.Normalize();
			
			Vector2 centreToPoint1 = (circleCentre - linePoint1);
			centreToPoint1.Normalize();
			
            float u = (centreToPoint1.Dot(normToLine)) / normToLine.Dot(normToLine);
            if (u < 0.0f)
                u = 0.0f;
            else if (u > 1.0f)
                u = 1.0f;

            Vector2 intersection = linePoint1 + (u * normToLine);
			float distance = intersection.Distance(circleCentre);
			if(distance <= circleRadius)
				retVal = true;
			
			return retVal;
		}
		#endregion Math Helpers
	}
}
