/*
 * Drives the in-game HUD once per call: it loads a Hud UI scene on first use, then each pass
 * copies the player ship's distance or time, credits and survival figures into it, eases a movable
 * panel toward targets set by the ship's speed and by HudMessages, and steps a timed mission
 * briefing. Pickup, warning, shake and credit-reward messages are drained from the MessageSystem
 * queue every pass, and the pickup panel blinks while any pickup timer in that pass is at two
 * seconds or less. All progress lives in fields across calls, so the same instance must be
 * processed each frame; process always reports COMPLETE.
 */
using galdanix;
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class GameUpdateHudPhase : Phase
	{
		/// <summary>
		/// The panel's Z target is clamped to this range; it starts at the far end, 40, and moves
		/// toward -20 as the ship speeds up.
		/// </summary>
		private const float MIN_Z_HUD_POSITION = -20.0f;
		private const float MAX_Z_HUD_POSITION = 40.0f;
		
		private const float MIN_MAX_X_HUD_POSITION = 30.0f;
		
		/// <summary>
		/// Easing rates: each pass closes deltaTime times the rate of the remaining gap, so at
		/// deltaTime 0.016 the Z position closes 16% and X only 0.64%.
		/// </summary>
		private const float HUD_X_MOVEMENT_SPEED = 0.4f;
		private const float HUD_Z_MOVEMENT_SPEED = 10.0f;
		private const float MIN_PLAYER_X_VELOCITY = 20.0f;
		
		private const float TARGET_BAR_HEIGHT_SPEED  = 1.0f;
	
		private float targetXPosition_ = 0.0f;
		private float targetZPosition_ = 0.0f;
		private Vector3 bgPanelPosition_;
		
		private float shakeTimer_ = 0.0f;
		private float shakeMultiplier_ = 0.0f;
		/// <summary>
		/// Flipped in sign on every shaking pass, so the panel's X alternates between +40 and -40
		/// times shakeMultiplier_.
		/// </summary>
		private float shakeHudOffset_ = 40.0f;
		
		private bool hudShaking_ = false;
		
		/// <summary>
		/// Seconds since the last briefing step; every step resets it to zero.
		/// </summary>
		private float missionInfoTime_ = 0.0f;
		
		/// <summary>
		/// Steps advance in declared order by incrementing the enum; after MISSION_INTRO_END the
		/// value moves past every case and the switch stops acting.
		/// </summary>
		private enum MissionIntroState
		{
			MISSION_INTRO_INIT_WAIT,
			MISSION_INTRO_WAITING_FOR_PANEL_SHOWN,
			MISSION_INTRO_WAITING_FOR_DESCRIPTION_SHOWN,
			MISSION_INTRO_WAITING_FOR_DESCRIPTION_HIDDEN,
			MISSION_INTRO_WAITING_FOR_TIME_SHOWN,
			MISSION_INTRO_WAITING_FOR_TIME_HIDDEN,
			MISSION_INTRO_END
		};
		
		private MissionIntroState missionIntroState_ = MissionIntroState.MISSION_INTRO_INIT_WAIT;
		
		/// <summary>
		/// Kept so the per-pass visibility calls can resend the current text.
		/// </summary>
		private string missionDescriptionLastText_ = "";
		private string missionTimeLastText_ = "";
		
		private bool missionBGShown_ = false;
		private bool missionDescriptionShown_ = false;
		private bool missionTimeShown_ = false;
		
		private bool survivalInfoShown_ = false;
		
		/// <summary>
		/// Targets are fractions of the maximums below; the current heights ease toward them and
		/// are what the bars show.
		/// </summary>
		private float targetBarSpeedHeight_ = 0.0f;
		private float targetBarAccelerationHeight_ = 0.0f;
		
		private float currentBarAccelerationHeight_ = 0.0f;
		private float currentBarSpeedHeight_ = 0.0f;
		
		/// <summary>
		/// Speed bar divisor: an XVelocity of 50 gives a target height of 0.5.
		/// </summary>
		private float maxVelocity_ = 100.0f;
		/// <summary>
		/// Zero until the first HUD pass computes it from the player's upgrade level.
		/// </summary>
		private float maxAcceleration_ = 0.0f;
		
		/// <summary>
		/// Blink cycle for the pickup panel: 0.3 s shown, then 0.2 s hidden.
		/// </summary>
		private bool flashPickupPanel_ = false;
		private float pickupPanelFlashTimer_ = 0.0f;
		private const float PICKUP_PANEL_HIDDEN_TIME = 0.2f;
		private const float PICKUP_PANEL_DISPLAY_TIME = 0.3f;
		
		private bool pickupPanelVisible_ = true;
		
		/// <summary>
		/// Gates the one-time panel setup inside the first pass where a Hud is current.
		/// </summary>
		bool initialPositionRetrieved_ = false;
		
		/// <summary>
		/// Ensures the Hud scene is set only once.
		/// </summary>
		bool hudLoaded_ = false;
		
		public GameUpdateHudPhase()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			// Without a game scene the phase finishes at once and touches no HUD state.
			if(GameSceneManager.Instance.getCurrentScene() == null)
			{
				// Error!
				setState(PhaseState.COMPLETE);
				return getState();
			}
		
			// Get the current scene
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
			
			// Get the player
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().
					getFirstObjectOfType<PlayerShip>();
			
			if(!hudLoaded_)
			{
				UISystem.SetScene(new Hud(), new CrossFadeTransition(100.0f, CrossFadeTransitionInterpolator.Linear));
				hudLoaded_ = true;
			}
				
			Scene currentUIScene = UISystem.CurrentScene;
			
			// On passes where the current UI scene is not a Hud, the whole update below is
			// skipped.
			if(currentUIScene is Hud)
			{
				Hud hud = currentUIScene as Hud;

				// Update distance
				if(currentScene.RandomGeneratedObjects || currentScene.IsChallenge)
				{
					// Random-generated and challenge runs show distance, truncated to an integer;
					// other runs show elapsed time.
					hud.setDistance((int)playerShip.Distance);
				}
				else
				{
					hud.setTime(playerShip.Time);
				}
				hud.setCredits(playerShip.CurrentCredits);
				
				// Hide the pickup icon
				hud.hidePickupIcon();
				// Pickup and warning icons are hidden and the blue HUD restored every pass;
				// messages and shaking later in the same pass turn them back on, so they stay up
				// only while still requested.
				hud.hideWarningIcon();
				
				hud.showBlueHud();
				
				hud.setRecordDistanceText(UserData.Instance.ActualData.SurvivalMaxDistance.ToString() + "m");
				hud.setTargetDistanceText(playerShip.SurvivalTargetDistance.ToString() + "m");
				
				// The HUD is hidden while the ship is teleporting.
				if(!playerShip.Teleporting)
				{
					hud.showAll();
				}
				else
				{
					hud.hideAll();	
				}
				
				if(!initialPositionRetrieved_)
				{
					// The panel starts at the far Z limit and the mission panel hidden, so the
					// first passes ease it in.
					bgPanelPosition_ = hud.getMoveablePanelPosition();
					
					initialPositionRetrieved_ = true;
					
					bgPanelPosition_.Z = MAX_Z_HUD_POSITION;
					
					targetZPosition_ = 0.0f;
					
					hud.setMoveablePanelPosition(bgPanelPosition_);
					
					hud.hideMissionPanel();
					
					// Example: a default of 10, upgrade level 5 and increase 0.1 give 10 × 1.5 =
					// 15.
					maxAcceleration_ = UserData.Instance.DefaultAccelerationAmount * 
						(1.0f + (UserData.Instance.MaxShopAccelerationUpgradeLevel * UserData.Instance.AccelerationIncreaseAmount));
				}
				

				// Update the hud panel position
				float deltaTime = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
				
				// Calculate the target distance based off the players speed
				targetZPosition_ = -(playerShip.XVelocity * 0.7f) + MAX_Z_HUD_POSITION;
				
				// Example: XVelocity 50 gives 40 - 35 = 5; 100 gives -30, clamped to -20.
				if(targetZPosition_ > MAX_Z_HUD_POSITION)
				{
					targetZPosition_ = MAX_Z_HUD_POSITION;
				}
				if(targetZPosition_ < MIN_Z_HUD_POSITION)
				{
					targetZPosition_ = MIN_Z_HUD_POSITION;
				}
				
				if(hudShaking_)
				{
					// Counts down the shake time; the panel flips sides each pass and the HUD
					// stays red until the timer goes negative.
					if(shakeTimer_ >= 0.0f)
					{
						shakeTimer_ -= deltaTime;
						shakeHudOffset_ *= -1.0f;
						
						bgPanelPosition_.X = shakeHudOffset_ * shakeMultiplier_;
						
						hud.showRedHud();
					}
					else
					{
						hudShaking_ = false;
						// Setting -1 ends the shake and recentres the panel.
						shakeTimer_ = -1.0f;
						
						bgPanelPosition_.X = 0.0f;
						
						hud.showBlueHud();
					}
				}
				else
				{
					// When not shaking, X eases toward the last target sent by a message.
					bgPanelPosition_.X += ((targetXPosition_ - bgPanelPosition_.X) * (deltaTime * HUD_X_MOVEMENT_SPEED));
				}
				// Z keeps easing even while the panel is shaking.
				bgPanelPosition_.Z += ((targetZPosition_ - bgPanelPosition_.Z) * (deltaTime * HUD_Z_MOVEMENT_SPEED));
				hud.setMoveablePanelPosition(bgPanelPosition_);
				
				updateMissionIntroBriefing(hud, currentScene, deltaTime);
					
				// Once past the begin position, show the pause button
				if(playerShip.Position.X >= currentScene.XBeginPosition)
				{
					// The pause button appears only once the ship reaches the scene's begin
					// position.
					hud.showPauseButton();
				}
				else
				{
					hud.hidePauseButton();	
				}
			
				if(!survivalInfoShown_)
				{
					if(playerShip.Position.X >= currentScene.XBeginPosition)
					{
						if(currentScene.RandomGeneratedObjects)
						{
							// The first pass past the begin position in a random-generated run
							// passes true; every later pass in such a run passes false.
							hud.showSurvivalInfo(true);
							survivalInfoShown_ = true;
						}
					}
				}
				else
				{
					if(currentScene.RandomGeneratedObjects)
					{
						hud.showSurvivalInfo(false);
					}
				}
				
				updateHudBars(hud, currentScene, playerShip, deltaTime);
				
				// Process any messages that we might have
				HudMessage currentMessage;
				
				// Reset each pass, so blinking goes on only while messages keep reporting a low
				// timer.
				flashPickupPanel_ = false;
				
				// Drains the whole queue; one message may set several flags, and each is applied
				// in order.
				while(!MessageSystem.Instance.queueEmpty<HudMessage>())
				{
					currentMessage = MessageSystem.Instance.getMessage<HudMessage>();
					
					// Invincibility
					if(currentMessage.ShowInvincibleIcon)
					{
						hud.showPickup("Invincibility");
						// "F02" gives two decimals, so 1.5 shows as "1.50".
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					// Stealer
					if(currentMessage.ShowStealerIcon)
					{
						hud.showPickup("Stealer");
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					if(currentMessage.ShowRedBarrierPassIcon)
					{
						hud.showPickup("RedPass");
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					if(currentMessage.ShowGreenBarrierPassIcon)
					{
						hud.showPickup("GreenPass");
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					if(currentMessage.ShowBlueBarrierPassIcon)
					{
						hud.showPickup("BluePass");
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					if(currentMessage.ShowYellowBarrierPassIcon)
					{
						hud.showPickup("YellowPass");
						hud.setPickupTime(currentMessage.TimerValue.ToString("F02"));
						
						if(currentMessage.TimerValue <= 2.0f && !flashPickupPanel_)
						{
							flashPickupPanel_ = true;
						}
					}
					
					// Let the player know of something important
					if(currentMessage.ShowWarningIcon)
					{
						hud.showWarningIcon(currentMessage.WarningText);
						hud.showRedHud();
					}
					
					if(currentMessage.UpdateHudXPosition)
					{
						// The X target persists until another message replaces it.
						targetXPosition_ = currentMessage.HudXTargetPosition;
					}
					
					if(currentMessage.UpdateHudZPosition)
					{
						targetZPosition_ = currentMessage.HudZTargetPosition;
					}
					
					if(currentMessage.ShakeHud)
					{
						// TimerValue doubles as the shake duration in seconds.
						shakeTimer_ = currentMessage.TimerValue;
						hudShaking_ = true;
						shakeMultiplier_ = currentMessage.ShakeMultiplier;
					}
					
					if(currentMessage.ShowCreditsReward)
					{
						hud.showCreditsRewardText(false,200.0f);
						hud.setCreditsRewardText(currentMessage.CreditsRewardText);
					}
					
					if(currentMessage.ShowCreditsRewardWithEffect)
					{
						hud.showCreditsRewardText(true,200.0f);
						hud.setCreditsRewardText(currentMessage.CreditsRewardText);
					}
					
					if(currentMessage.HideCreditsReward)
					{
						hud.hideCreditsRewardText(false,100.0f);
					}
					
					if(currentMessage.HideCreditsRewardWithEffect)
					{
						hud.hideCreditsRewardText(true,100.0f);
					}
				}
				
				if(flashPickupPanel_)
				{
					// The timer is not reset when blinking stops, so a later blink resumes
					// mid-cycle.
					pickupPanelFlashTimer_ += deltaTime;
						
					if(pickupPanelVisible_)
					{
						if(pickupPanelFlashTimer_ >= PICKUP_PANEL_DISPLAY_TIME)
						{
							pickupPanelVisible_ = false;
							hud.setPickupPanelVisible(pickupPanelVisible_);
							pickupPanelFlashTimer_ = 0.0f;
						}
					}
					else
					{
						if(pickupPanelFlashTimer_ >= PICKUP_PANEL_HIDDEN_TIME)
						{
							pickupPanelVisible_ = true;
							hud.setPickupPanelVisible(pickupPanelVisible_);
							pickupPanelFlashTimer_ = 0.0f;
						}
					}
				}
				else
				{
					// While not blinking the panel is forced visible, but pickupPanelVisible_
					// keeps its last value.
					hud.setPickupPanelVisible(true);
				}

			}
			
			setState(PhaseState.COMPLETE);
			return getState();
		}
		
		/// <summary>
		/// For non-random scenes this runs a fixed timeline: 1 s wait, show background; 0.5 s, show
		/// description; 1.5 s, hide it; 0.5 s, show time; 1.5 s, hide it; 0.5 s, hide background;
		/// 0.5 s, clear its flag.
		/// </summary>
		private void updateMissionIntroBriefing(Hud hud, GameScene currentScene, float deltaTime)
		{
			if(!currentScene.RandomGeneratedObjects)
			{
				missionInfoTime_ += deltaTime;
				
				switch(missionIntroState_)
				{
					case MissionIntroState.MISSION_INTRO_INIT_WAIT:
						if(missionInfoTime_ > 1.0f)
						{
							hud.setMissionBGVisibility(true, 500.0f);
							missionBGShown_ = true;
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_WAITING_FOR_PANEL_SHOWN:
						if(missionInfoTime_ > 0.5f)
						{
							if(currentScene.IsChallenge)
							{
								missionDescriptionLastText_ = "Target distance";
							}
							else
							{
								string cityName = UserData.Instance.TargetCity;
								// Two known city ids get spaces inserted; any other id is shown as
								// stored.
								if(cityName == "NewTandari")
								{
									cityName = "New Tandari";
								}
								else if(cityName == "ImperialCity")
								{
									cityName = "Imperial City";
								}
								
								missionDescriptionLastText_ = "Target: " + cityName;
							}
							
							hud.setMissionDescriptionVisibility(true, missionDescriptionLastText_, 500.0f);
							missionDescriptionShown_ = true;
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_WAITING_FOR_DESCRIPTION_SHOWN:
						if(missionInfoTime_ > 1.5f)
						{
							hud.setMissionDescriptionVisibility(false, missionDescriptionLastText_, 500.0f);
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_WAITING_FOR_DESCRIPTION_HIDDEN:
						if(missionInfoTime_ > 0.5f)
						{
							if(currentScene.IsChallenge)
							{
								missionTimeLastText_ = 
									CityData.Instance.getChallengeDistance(UserData.Instance.TargetCity).ToString();
							}
							else
							{
								// Needs at least one entry in TargetTimes.
								missionTimeLastText_ = currentScene.TargetTimes[0].ToString() + " seconds";
							}
							hud.setMissionTimeVisibility(true, missionDescriptionLastText_, 500.0f);
							missionDescriptionShown_ = false;
							missionTimeShown_ = true;
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_WAITING_FOR_TIME_SHOWN:
						if(missionInfoTime_ > 1.5f)
						{
							hud.setMissionTimeVisibility(false, missionDescriptionLastText_, 500.0f);
							missionInfoTime_ = 0.0f;
							missionDescriptionLastText_ = "";
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_WAITING_FOR_TIME_HIDDEN:
						if(missionInfoTime_ > 0.5f)
						{
							missionTimeShown_ = false;
							hud.setMissionBGVisibility(false, 500.0f);
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
					case MissionIntroState.MISSION_INTRO_END:
						if(missionInfoTime_ > 0.5f)
						{
							missionBGShown_ = false;
							missionInfoTime_ = 0.0f;
							missionIntroState_++;
						}
						break;
				}
				
				// Flags and texts are resent every pass, so the HUD matches the state between
				// steps.
				hud.descriptionVisible(missionDescriptionShown_, missionDescriptionLastText_);
				hud.timeVisible(missionTimeShown_, missionTimeLastText_);
				hud.missionBGVisible(missionBGShown_);
			}
			else
			{
				// Random-generated runs never show the briefing.
				hud.descriptionVisible(false, "");
				hud.timeVisible(false, "");
				hud.missionBGVisible(false);		
			}
		}
		
		// Bars
		private void updateHudBars(Hud hud, GameScene currentScene, PlayerShip playerShip, float deltaTime)
		{		
			// With no player ship or scene the bars keep their last heights.
			if(playerShip == null || currentScene == null)
			{
				return;
			}
			
				
			targetBarAccelerationHeight_ = UserData.Instance.Acceleration/maxAcceleration_;
			// Not clamped, so a speed above 100 gives a target above 1.
			targetBarSpeedHeight_ = playerShip.XVelocity/maxVelocity_;
				
			// Determine the boost heights
			currentBarAccelerationHeight_ += 
				(targetBarAccelerationHeight_ - currentBarAccelerationHeight_) * (deltaTime * TARGET_BAR_HEIGHT_SPEED);
			
			// At rate 1 and deltaTime 0.016 each bar closes 1.6% of its gap per pass.
			currentBarSpeedHeight_ += 
				(targetBarSpeedHeight_ - currentBarSpeedHeight_) * (deltaTime * TARGET_BAR_HEIGHT_SPEED);
			
			hud.setSpeedBarUnitLength(currentBarSpeedHeight_);
			hud.setAccelerationBarUnitLength(currentBarAccelerationHeight_);
		}
	}
}
