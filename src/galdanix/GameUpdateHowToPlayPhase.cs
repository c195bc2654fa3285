/*
 * Runs a tutorial on hand-built levels: each call to process looks up to four track pieces ahead
 * of the player ship for a barrier, pickup or enemy whose Shown flag in UserData is still false,
 * and opens an ObjectInfoScreen for the first one found. Opening a screen sets that flag, freezes
 * the ship through freezePlayerShip and flies the camera to the object through setCameraTargets,
 * which also posts a message turning touch control off. The infoShowing_ field links calls: while
 * it is true no new object is searched for, and it clears once the UI scene is a Hud again.
 */
using System;
using aqua;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class GameUpdateHowToPlayPhase : aqua.Phase
	{
		/// <summary>
		/// Number of pickup screens this instance must open before pickUpsInfoShown_ is set;
		/// compared with &gt;= against pickUpShownCount_ after each pickup scan.
		/// </summary>
		uint PICK_UP_COUNT = 12;
		/// <summary>
		/// Same kind of threshold for enemy screens, checked against enemyShownCount after each
		/// enemy scan; three enemy branches below can add to that count.
		/// </summary>
		uint ENEMY_COUNT = 3;
		/// <summary>
		/// Summed CoreTimer.DeltaTime an ObjectInfoScreen must stay up before its continue button
		/// is shown.
		/// </summary>
		float TIME_TILL_CONTINUE = 2.0f;
		
		/// <summary>
		/// Added to the position argument of setCameraTargets to get the camera's fly target; the
		/// look-at point does not use it.
		/// </summary>
		Vector3 CAMERA_POSITION_OFFSET = new Vector3(-4f, 3, -2);
		
		/// <summary>
		/// Counts only screens opened by this instance; it starts at zero for each new phase object
		/// and is not derived from the UserData flags.
		/// </summary>
		uint pickUpShownCount_ = 0;
		uint enemyShownCount = 0;
		
		/// <summary>
		/// Set once the matching counter reaches its threshold; with BarrierShown, these two flags
		/// let process take its early exit.
		/// </summary>
		bool pickUpsInfoShown_ = false;
		bool enemyInfoShown_ = false;
		
		/// <summary>
		/// True from the call that opens an info screen until a later call sees the Hud scene
		/// again; while true, the barrier, pickup and enemy searches are all skipped.
		/// </summary>
		bool infoShowing_ = false;
		
		/// <summary>
		/// Summed DeltaTime spent with an ObjectInfoScreen as the current UI scene; reset to zero
		/// on any call where it is not.
		/// </summary>
		float screenTimer_ = 0.0f;
		
		public GameUpdateHowToPlayPhase()
		{
		}
		
		public override void cleanUp()
		{
		}

		
		/// <summary>
		/// Advances the tutorial by at most one step per call; every return sets the state to
		/// COMPLETE before handing it back.
		/// </summary>
		public override aqua.Phase.PhaseState process()
		{
			// First, get the current scene
			if(GameSceneManager.Instance.getCurrentScene() == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			// If the current scene is not the right one
			GameScene currentScene_ = GameSceneManager.Instance.getCurrentScene();
			
			PlayerShip playerShip = currentScene_.getFirstObjectOfType<PlayerShip>();

			// Random or challenge levels get no tutorial, and without a player ship there is no
			// position to measure look-ahead from.
			if( currentScene_.RandomGeneratedObjects || currentScene_.IsChallenge
				|| playerShip == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			UserData ud = UserData.Instance;

			// While an info screen is up the ship is held still and the timer runs; with DeltaTime
			// 0.5 per call the sum is 2.0 after four calls, which is not greater than
			// TIME_TILL_CONTINUE, so the button appears on the fifth call at 2.5. From then on
			// showContinueButton is called again on every call.
			if(UISystem.CurrentScene is ObjectInfoScreen)
			{
				playerShip.DisableMovement = true;
				
				screenTimer_ += (float)GameSystem.Instance.CoreTimer.DeltaTime;
				
				if(screenTimer_ > TIME_TILL_CONTINUE)
				{
					ObjectInfoScreen oip_ = (ObjectInfoScreen)UISystem.CurrentScene;
					oip_.showContinueButton();
				}
			}
			else
			{
				// Leaving the info screen restarts the count, so the next screen waits its full
				// time.
				screenTimer_ = 0f;
			}

			// If we reach this point in the code, we should process the how to play things
			if(ud.ActualData.BarrierShown && pickUpsInfoShown_ && enemyInfoShown_)
			{
				// We are done.
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			else
			{
				// Waiting on an open screen: only a return to the Hud scene ends the wait, and
				// only then is touch control posted back on, matching the disable sent by
				// setCameraTargets.
				if(infoShowing_)
				{
					// Check if the info screen was closed
					if(UISystem.CurrentScene is Hud)
					{
						// Stop showing also
						infoShowing_ = false;
						
						PlayerControlMessage pcm = new PlayerControlMessage();
						pcm.TouchControlEnabled = true;
				
						MessageSystem.Instance.postMessage<PlayerControlMessage>(pcm);
					}
				}
				else
				{
					// No screen is pending, so the ship may move again; this reverses the
					// DisableMovement set while a screen was up.
					playerShip.DisableMovement = false;
			
					// Check if we can show it. We can show it only if it is in front of the player
					if(playerShip.Position.X > currentScene_.XBeginPosition + 0)
					{
						// Reached only once the ship has passed XBeginPosition, and only the first
						// Barrier in the scene is checked. It qualifies when its X is at most four
						// track pieces past the ship, with no lower bound: with TrackPieceDistance
						// 10 and the ship at X 100, any barrier at X up to 140 qualifies.
						Barrier barrier = currentScene_.getFirstObjectOfType<Barrier>();
						
						if(barrier != null)
						{
							// Check if the barrier is near observable range!
							if(barrier.Position.X <= playerShip.Position.X + currentScene_.TrackPieceDistance * 4f && !infoShowing_)
							{
								// The flag lives in UserData rather than in this phase, so a new
								// phase object will not show the barrier again while the flag
								// stays set.
								if(!ud.ActualData.BarrierShown)
								{
									//OBJECT INFO
									ObjectInfoScreen oip = new ObjectInfoScreen();

									// Set all
									oip.showObjectDescription("Barrier",
										"This is a barrier. You should definitely avoid them!");
												                               
									// Move the scene
									UISystem.SetScene(oip);
									
									freezePlayerShip();
									setCameraTargets(barrier.Position, barrier.Position);
									
									// SET IT
									ud.ActualData.BarrierShown = true;
									// Setting this makes the pickup and enemy scans below, which
									// both require infoShowing_ to be false, skip this call.
									infoShowing_ = true;
								}
							}
						}
						
						// The pickup scan runs only while at least one listed flag is false; the
						// credit and teleport flags are not in this list, though they have their
						// own branches below.
						if(infoShowing_ == false &&
							(!ud.ActualData.PickUpRedPassShown ||
							!ud.ActualData.PickUpGreenPassShown ||
							!ud.ActualData.PickUpBluePassShown ||
							!ud.ActualData.PickUpYellowPassShown ||
							!ud.ActualData.PickUpInvincibleShown ||
							!ud.ActualData.PickUpBoosterShown ||
							!ud.ActualData.PickupStealerShown ||
							!ud.ActualData.PickupBumpShown ||
							!ud.ActualData.PickupBombShown ||
							!ud.ActualData.PickUpInvincibleShown ||
							!ud.ActualData.PickupStealerShown ||
							!ud.ActualData.LanePusherShown))
							
						{
							// Pickups are visited in the order the scene returns them, and those
							// more than four track pieces ahead are skipped; the first one whose
							// type has not been shown opens its screen and the break ends the
							// scan.
							List<GameObject> objs = currentScene_.getObjectsOfType<Pickup>();

							foreach(GameObject obj in objs)
							{
								Pickup p = (Pickup)obj;
								
								if(p.Position.X > playerShip.Position.X + currentScene_.TrackPieceDistance * 4f)
								{
									continue;
								}
								
								// If it is a pick up, check the type
								if(p.Type == Pickup.EffectType.BUMP)
								{
									if(!ud.ActualData.PickupBumpShown)
									{
										ud.ActualData.PickupBumpShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Bumps",
											"Use ramps to get to new places and avoid obstacles.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										setCameraTargets(p.Position, p.Position);
										
										freezePlayerShip();
										infoShowing_ = true;
	
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.BOMB)
								{
									if(!ud.ActualData.PickupBombShown)
									{
										ud.ActualData.PickupBombShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Bomb Pickup", "This makes everything go boom!");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										// The camera is aimed 2 below the pickup; a bomb at (20,
										// 0, 0) gives a fly target of (16, 1, -2) and a look-at of
										// (20, 0, -2) once setCameraTargets adds its offsets.
										setCameraTargets(p.Position + positionOffset,
											p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.BOOST)
								{
									if(!ud.ActualData.PickUpBoosterShown)
									{
										ud.ActualData.PickUpBoosterShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Booster", "Fly over this to get a speed boost.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, 2.5f, 0);
										Vector3 lookAtOffset = new Vector3(4.5f, 0.5f, 0);
										// Position and look-at use different offsets here; a
										// booster at (20, 0, 0) gives a fly target of (16, 5.5,
										// -2) and a look-at of (24.5, 2.5, -2).
										setCameraTargets(p.Position + positionOffset, p.Position + lookAtOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.INVINCIBILITY)
								{
									if(!ud.ActualData.PickUpInvincibleShown)
									{
										ud.ActualData.PickUpInvincibleShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Invincibility",
											"For 10 seconds you're invincible!");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.CREDITS)
								{
									if(!ud.ActualData.PickupCreditShown)
									{
										ud.ActualData.PickupCreditShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Credit",
											"Collect credits to spend on ship upgrades in the store.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.STEALER)
								{
									if(!ud.ActualData.PickupStealerShown)
									{
										ud.ActualData.PickupStealerShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Stealer Pickup",
											"Use this to steal credits from enemy ships.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset,
											p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.TELEPORT)
								{
									if(!ud.ActualData.PickupTeleportShown)
									{
										ud.ActualData.PickupTeleportShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Teleport", "Teleport to unknown places.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, 1.9f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.LANE_PUSHER_LEFT ||
										p.Type == Pickup.EffectType.LANE_PUSHER_RIGHT)
								{
									// Left and right pushers share this one flag, so only the
									// first pusher met gets a screen.
									if(!ud.ActualData.LanePusherShown)
									{
										ud.ActualData.LanePusherShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Lane Pusher",
											"These push you to safety in the direction in which they point.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										setCameraTargets(p.Position, p.Position);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										
										break;
									}
								}
								
								// Barriers also count as pickups
								else if(p.Type == Pickup.EffectType.BARRIER_RED_PASS)
								{
									if(!ud.ActualData.PickUpRedPassShown)
									{
										ud.ActualData.PickUpRedPassShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Red Barrier Pass",
											"Pass through Red barriers for a short time.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.BARRIER_GREEN_PASS)
								{
									if(!ud.ActualData.PickUpGreenPassShown)
									{
										ud.ActualData.PickUpGreenPassShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Green Barrier Pass",
											"Pass through Green barriers for a short time.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset,
											p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.BARRIER_BLUE_PASS)
								{
									if(!ud.ActualData.PickUpBluePassShown)
									{
										ud.ActualData.PickUpBluePassShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Blue Barrier Pass",
											"Pass through Blue barriers for a short time.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
								else if(p.Type == Pickup.EffectType.BARRIER_YELLOW_PASS)
								{
									if(!ud.ActualData.PickUpYellowPassShown)
									{
										ud.ActualData.PickUpYellowPassShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Yellow Barrier Pass",
											"Pass through Yellow barriers for a short time.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(0, -2f, 0);
										setCameraTargets(p.Position + positionOffset, p.Position + positionOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										pickUpShownCount_ ++;
										break;
									}
								}
							}
							
							// Checked only when the pickup scan ran; after twelve screens opened
							// by this instance the flag is set, and screens shown by earlier phase
							// objects add nothing to the count.
							if(pickUpShownCount_ >= PICK_UP_COUNT)
							{
								pickUpsInfoShown_ = true;
							}
						}
						
						// Check enemies too !
						if(infoShowing_ == false &&
							(!ud.ActualData.EnemyNormalShown ||
							!ud.ActualData.EnemySwitcherShown ||
							!ud.ActualData.EnemyHoverShown))
						{
							// Same pattern for enemies, with the same four-track-piece look-ahead
							// and at most one screen per call.
							List<GameObject> objs = currentScene_.getObjectsOfType<EnemyShip>();

							foreach(GameObject obj in objs)
							{
								EnemyShip es = (EnemyShip)obj;
								
								if(es.Position.X > playerShip.Position.X + currentScene_.TrackPieceDistance * 4f)
								{
									continue;
								}
								
								// Check the enemy type
								if(es.Type == EnemyShip.EnemyType.NORMAL)
								{
									if(!ud.ActualData.EnemyNormalShown)
									{
										ud.ActualData.EnemyNormalShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Enemy",
											"Basic enemy that will block your lane, try to avoid them.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(8.5f, -0.5f, 1.5f);
										Vector3 lookAtOffset = new Vector3(0, -1.5f, 5f);
										// An enemy at (0, 0, 0) gives a fly target of (4.5, 2.5,
										// -0.5) and a look-at of (0, 0.5, 3) after
										// setCameraTargets adds its offsets.
										setCameraTargets(es.Position + positionOffset, es.Position + lookAtOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
	
										enemyShownCount ++;
										break;
									}
								}
								else if(es.Type == EnemyShip.EnemyType.LANE_SWITCHER)
								{
									if(!ud.ActualData.EnemySwitcherShown)
									{
										ud.ActualData.EnemySwitcherShown = true;
										
										//OBJECT INFO
										ObjectInfoScreen oip = new ObjectInfoScreen();

										// Set all
										oip.showObjectDescription("Enemy Switcher",
											"Notorious for their ability to change lanes. Avoid them if you can.");
													                               
										// Move the scene
										UISystem.SetScene(oip);
										
										// Set CAM
										Vector3 positionOffset = new Vector3(11f, -0.5f, 1.5f);
										Vector3 lookAtOffset = new Vector3(0, -1.5f, 5f);
										setCameraTargets(es.Position + positionOffset, es.Position + lookAtOffset);
										
										freezePlayerShip();
										infoShowing_ = true;
										
										enemyShownCount ++;
										break;
									}
								}
								else if(es.Type == EnemyShip.EnemyType.LANE_HOVERER)
								{
									// Check if it is a stealer enemy !
									if(es.HoverState == EnemyShip.HoverEnemyState.STEAL_STATE)
									{
										// A hoverer gets a screen only while in STEAL_STATE; in
										// any other hover state it is passed over on this call and
										// checked again on later ones.
										if(!ud.ActualData.EnemyHoverShown)
										{
											ud.ActualData.EnemyHoverShown = true;
											
											//OBJECT INFO
											ObjectInfoScreen oip = new ObjectInfoScreen();

											// Set all
											oip.showObjectDescription("Enemy Hover Stealer",
												"These enemies steal your credits. Stay away from their beam weapons.");
														                               
											// Move the scene
											UISystem.SetScene(oip);
											
											// Set CAM
											Vector3 positionOffset = new Vector3(-2f, -1.5f, -1.5f);
											Vector3 lookAtOffset = new Vector3(0, -2.5f, 0f);
											setCameraTargets(es.Position + positionOffset, es.Position + lookAtOffset);
											
											freezePlayerShip();
											infoShowing_ = true;
											
											enemyShownCount ++;
											break;
										}
									}
								}
							}
							
							// Sets enemyInfoShown_ once three enemy screens were opened by this
							// instance.
							if(enemyShownCount >= ENEMY_COUNT)
							{
								enemyInfoShown_ = true;
							}
						}
					}
				}
			}
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
		
		/// <summary>
		/// Stops the ship's own updates by clearing AllowUpdate, looking the ship up again from the
		/// current scene; it does nothing when there is no scene or no ship.
		/// </summary>
		private void freezePlayerShip()
		{
			GameScene currentScene_ = GameSceneManager.Instance.getCurrentScene();
			if(currentScene_ == null)
			{
				return;
			}

			PlayerShip playerShip = currentScene_.getFirstObjectOfType<PlayerShip>();
			
			if(playerShip != null)
			{
				playerShip.AllowUpdate = false;
			}
		}
		
		/// <summary>
		/// Posts a fly-mode camera message and a touch-disable message. The fly target is position
		/// plus CAMERA_POSITION_OFFSET, and the look-at point is lookAt raised by 2 in Y and moved
		/// by -2 in Z; position and lookAt both (50, 0, 10) give a target of (46, 3, 8) and a
		/// look-at of (50, 2, 8).
		/// </summary>
		private void setCameraTargets(Vector3 position, Vector3 lookAt)
		{
			CameraMessage cm = new CameraMessage();
			
			cm.Mode = CameraMessage.CameraMode.MODE_CAMERA_FLY;
			
			cm.TargetPosition = new Vector3(
				position.X + CAMERA_POSITION_OFFSET.X,
				position.Y + CAMERA_POSITION_OFFSET.Y,
				position.Z + CAMERA_POSITION_OFFSET.Z);
			
			cm.TargetLookAtPosition = new Vector3(lookAt.X, lookAt.Y + 2f, lookAt.Z - 2f);
			
			// Fly and look-at speeds are fixed at 4 for every screen.
			cm.FlySpeed = 4;
			cm.LookAtSpeed = 4;
			
			// Send the messages
			PlayerControlMessage pcm = new PlayerControlMessage();
			pcm.TouchControlEnabled = false;
			
			// The touch-disable message goes out before the camera message; the matching enable is
			// posted by process when the Hud scene returns.
			MessageSystem.Instance.postMessage<PlayerControlMessage>(pcm);
			
			MessageSystem.Instance.postMessage<CameraMessage>(cm);
		}
	}
}
