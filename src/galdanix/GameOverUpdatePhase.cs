/*
 * Drives the game-over screen frame by frame: each call eases the scene's fog outward, clears the
 * UI once, and after a start delay brings up a results screen, while challenge scenes get a bonus
 * reward screen instead. On the results screen a state machine moves one stage at a time, sliding
 * in widgets, counting displayed figures up to the player's results, moving earned credits into
 * the running total, saving, and finally showing buttons. All timing uses the GAME_TIMER delta.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;
using aqua;
using Sce.PlayStation.HighLevel.Model;

namespace galdanix
{
	public class GameOverUpdatePhase : Phase
	{
		private bool uiCleared_ = false;
		
		private enum UpdateState
		{
			STATE_UI_DISPLAY_WAIT = 0,
			STATE_SHOW_TITLE_WAIT,
			STATE_SHOW_TIME_TAKE_TEXT_WAIT,
			STATE_SHOW_DISTANCE_TEXT_WAIT,
			STATE_SHOW_AVERAGE_SPEED_TEXT_WAIT,
			STATE_SHOW_CREDITS_TEXT_WAIT,
			STATE_SHOW_TANTALUM_GENERATED,
			STATE_EXTRA_CREDITS_SHOW,
			STATE_INCREMENT_VALUES,
			STATE_SHOW_TOTAL_CREDITS_WAIT,
			STATE_SHOW_CREDIT_INCREMENT_TEXT_WAIT,
			STATE_INCREMENT_TOTAL_CREDITS,
			STATE_SAVE_DATA,
			STATE_SHOW_BUTTONS
		}
		
		/// <summary>
		/// Durations are seconds of GAME_TIMER delta; INCREMENT_AMOUNT is a per-second count rate,
		/// applied ten times faster to distance.
		/// </summary>
		const float START_WAIT = 3.0f;
		const float START_WAIT_SURVIVAL = 0.5f;
		const float UI_DISPLAY_WAIT_TIME = 0.1f;
		const float UI_SHOW_TEXT_WAIT_TIME = 0.2f;
		const float UI_SHOW_TOTAL_CREDITS_WAIT_TIME = 0.1f;
		const float UI_SHOW_INCREMENT_CREDITS_WAIT_TIME = 0.1f;
		const float INCREMENT_AMOUNT = 1000.0f;
		const float FOG_INCREASE_SPEED = 0.2f;
		const int CREDITS_INCREMENT_DECREMENT_AMOUNT = 70;
		const int GOLD_TIME_CREDITS_REWARD = 80;
		const int SMALLEST_SHOP_PRICE = 300;

		/// <summary>
		/// One-shot flags, like uiCleared_: updateStarted_ is set once the start wait elapses and
		/// challengeShown_ once the bonus screen is built; none is ever cleared, so each instance
		/// runs its sequence once.
		/// </summary>
		private bool updateStarted_ = false;
		private bool challengeShown_ = false;
		private bool levelFailed_ = false; // used when time hasn't been made

		/// <summary>
		/// Stages advance by adding 1, so the enum's declaration order, not the order of the switch
		/// cases, sets the sequence.
		/// </summary>
		private UpdateState currentState_ = UpdateState.STATE_UI_DISPLAY_WAIT;
		/// <summary>
		/// Shared by the start wait and every timed stage; each timed wait resets it to 0 when it
		/// finishes so the next wait starts fresh.
		/// </summary>
		private float activeTimer_ = 0.0f;

		private float targetFogRange_ = 1800.0f;

		private int distanceIncrementValue_ = 0;
		private float timeTakenIncrementValue_ = 0.0f;
		private int averageSpeedIncrementValue_ = 0;
		private int creditsIncrementValue_ = 0;
		private int creditsDecrementValue_ = 0;
		private int extraCreditsValue_ = 0;
		private int totalCreditsValue_ = 0;

		public GameOverUpdatePhase() : base()
		{
		}
		
		public override void cleanUp()
		{
		}

		public override PhaseState process()
		{
			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			
			if(scene == null)
			{
				setState(PhaseState.COMPLETE);
				return (getState());
			}
			
			float deltaTime = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;

			// Increase fog range around player
			Vector2 fogRange = scene.FogRange;
			// The fog keeps its width while its centre moves 0.2 * deltaTime of the way to 1800
			// each frame, clamped at 1800: range (100, 500) has half-width 200 and centre 300, so
			// at deltaTime 0.5 the centre moves 1500 * 0.1 to 450, giving (250, 650).
			float fogHalfRange = (fogRange.Y - fogRange.X) * 0.5f;
			float nextFogCentre = fogRange.Y - fogHalfRange;
			nextFogCentre += (targetFogRange_ - nextFogCentre) * (FOG_INCREASE_SPEED * deltaTime);
			if(nextFogCentre > targetFogRange_)
				nextFogCentre = targetFogRange_;
			fogRange.X = nextFogCentre - fogHalfRange;
			fogRange.Y = nextFogCentre + fogHalfRange;

			scene.FogRange = fogRange;
			
			// Update start wait time
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// Survival runs wait 0.5 s before the results screen; challenges wait 3 s only if the
			// player reached the scene's end X position; every other scene waits 3 s.
			float waitTime = 0.0f;
			
			if(scene.RandomGeneratedObjects)
				waitTime = START_WAIT_SURVIVAL;
			else if(scene.IsChallenge)
			{
				if(player.Position.X >= scene.XEndPosition)
					waitTime = START_WAIT;
				else
					waitTime = START_WAIT_SURVIVAL;
			}
			else
				waitTime = START_WAIT;
			
			// Handle UI slide off
			if(!uiCleared_)
			{
				// clear ui to reveal cutscene
				UISystem.SetScene(null, new CrossFadeTransition());
				uiCleared_ = true;
			}
			
			// handle UI slide-in
			if(!updateStarted_)
			{
				// Challenge scenes never get a results screen here; their screen comes from the
				// challenge branch below, which does not wait for this timer.
				activeTimer_ += deltaTime;
				if(activeTimer_ >= waitTime)
				{
					activeTimer_ = 0.0f;
					updateStarted_ = true;
					if(!scene.IsChallenge)
						UISystem.SetScene(new GameOverScreen(), new CrossFadeTransition(600.0f, CrossFadeTransitionInterpolator.Linear));
				}
			}
			
			// The results sequence advances only while GameOverScreen is the current UI scene, so
			// none of it runs during the start wait.
			if(UISystem.CurrentScene is GameOverScreen)
			{				
				GameOverScreen gameOver = (GameOverScreen)UISystem.CurrentScene;
				
				switch(currentState_)
				{
					case UpdateState.STATE_UI_DISPLAY_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_DISPLAY_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							// Survival runs never fail; other levels succeed when the player's
							// time is at or under TargetTimes[0], and a time at or under
							// TargetTimes[1] also earns the gold link.
							if(scene.RandomGeneratedObjects)
							{
								gameOver.setLevelCompleteText("Game Over");
								GameSoundManager.Instance.playMusic("LevelSuccess", true);
							}
							else
							{
								string nameString;
								
								if(player.Time <= scene.TargetTimes[0])
								{
									// display city reached based on city target was set to
									if(UserData.Instance.TargetCity == "NewTandari")
										nameString = "Arrived at New Tandari";
									else if(UserData.Instance.TargetCity == "ImperialCity")
										nameString = "Arrived at Imperial City";
									else
										nameString = "Arrived at " + UserData.Instance.TargetCity;
									
									gameOver.hideRestartButton();
									
									// update city link
									float cityLinkTime = UserData.Instance.getCityLinkTime(UserData.Instance.CurrentCity, UserData.Instance.TargetCity);
									
									// The stored link time is replaced only by a faster run; a
									// stored 0 is handled by its own branch, which stores the new
									// time.
									if(player.Time < cityLinkTime)
										UserData.Instance.setCityLinkTime(UserData.Instance.CurrentCity, UserData.Instance.TargetCity, player.Time);
									else if(cityLinkTime == 0.0f)
									{
										if(player.Time <= scene.TargetTimes[0])
											UserData.Instance.setCityLinkTime(UserData.Instance.CurrentCity, UserData.Instance.TargetCity, player.Time);
									}
									
									// Award player the golden link if time beat golden time
									if(player.Time <= scene.TargetTimes[1])
										UserData.Instance.setCityLinkGold(UserData.Instance.CurrentCity, UserData.Instance.TargetCity, true);
											
									UserData.Instance.CurrentCity = UserData.Instance.TargetCity;
									
									GameSoundManager.Instance.playMusic("LevelSuccess", true);
								}
								else
								{
									// levelFailed_ makes later stages skip the tantalum figure,
									// the extra credit slide and the credit transfer, and keeps
									// credits from being added at save.
									levelFailed_ = true;
									
									if(UserData.Instance.TargetCity == "NewTandari")
										nameString = "New Tandari - Failed";
									else if(UserData.Instance.TargetCity == "ImperialCity")
										nameString = "Imperial City - Failed";
									else
										nameString = UserData.Instance.TargetCity + " - Failed";
								}
								
								gameOver.setLevelCompleteText(nameString);
							}
							
							gameOver.slideInWidget("LevelCompleteText");
						}
						break;
						
					// Each of these four 0.2 s waits slides in one widget; the widget comes from
					// the case body, not the state name, giving DistanceTravelled, AverageSpeed,
					// TimeTaken, then Credits.
					case UpdateState.STATE_SHOW_TITLE_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TEXT_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							gameOver.slideInWidget("DistanceTravelled");
						}
						break;

					case UpdateState.STATE_SHOW_TIME_TAKE_TEXT_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TEXT_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							gameOver.slideInWidget("AverageSpeed");
						}
						break;
						
					case UpdateState.STATE_SHOW_DISTANCE_TEXT_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TEXT_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							gameOver.slideInWidget("TimeTaken");
						}
						break;
						
					case UpdateState.STATE_SHOW_AVERAGE_SPEED_TEXT_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TEXT_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							gameOver.slideInWidget("Credits");
						}
						break;
						
					case UpdateState.STATE_SHOW_CREDITS_TEXT_WAIT:
						// skip ahead if level wasn't successful
						if(levelFailed_)
							currentState_ = currentState_ + 1;
						
						// On a failed level the state has already advanced once here, so the next
						// frame normally lands in the tantalum state, which jumps to the increment
						// state; if the 0.2 s wait also expires this frame, a second advance lands
						// on the extra-credits state instead.
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TEXT_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
						}
						break;
						
					case UpdateState.STATE_SHOW_TANTALUM_GENERATED:
						if(levelFailed_)
							currentState_ = UpdateState.STATE_INCREMENT_VALUES;
						else
						{
							// Skipped for survival runs. The amount is integer average speed times
							// 128: distance 5000 over time 60 gives 83 * 128 = 10624, shown as
							// 10,624.
							if(!scene.RandomGeneratedObjects)
							{
								// distance text now used on screen as 'amount of tantalum generated'
								float mineralAmount = (int)(player.Distance / player.Time) * 128.0f;
								gameOver.setWidgetText("tantalumGeneratedValue_", mineralAmount.ToString("###,###,###"));
								gameOver.slideInWidget("TantalumGenerated");
							}
							
							currentState_ = currentState_ + 1;
						}
						break;
						
					// catered for success only
					case UpdateState.STATE_EXTRA_CREDITS_SHOW:
						if(!scene.RandomGeneratedObjects)
						{
							// Only a gold time sets extraCreditsValue_, so otherwise it stays 0
							// and adds nothing to the later credit sums; 80 is shown as +80.
							if(player.Time <= scene.TargetTimes[1])
							{
								// gold time achieved, award extra credits
								gameOver.showGoldStar();
								extraCreditsValue_ = GOLD_TIME_CREDITS_REWARD;
								gameOver.setWidgetText("extraCreditsValue_", extraCreditsValue_.ToString("+###,###,###"));
								gameOver.slideInWidget("ExtraCredits");
							}
						}
						
						currentState_ = currentState_ + 1;
						break;

					case UpdateState.STATE_INCREMENT_VALUES:
						// The stage ends only when all four counters clamp in the same frame; a
						// clamped counter overshoots again on every later frame with a positive
						// step, so finished counters keep counting toward the 4. At deltaTime
						// 0.016 distance rises 160 and the other three 16 per frame; on a failed
						// level the credits counter counts as stopped at once.
						uint incrementsStopped = 0;
						
						// update distance
						distanceIncrementValue_ += (int)(deltaTime * (INCREMENT_AMOUNT * 10.0f));
						
						if(distanceIncrementValue_ > player.Distance)
						{
							distanceIncrementValue_ = (int)player.Distance;
							++incrementsStopped;
						}
						
						// update time varible
						timeTakenIncrementValue_ += (int)(deltaTime * INCREMENT_AMOUNT);
						
						if(timeTakenIncrementValue_ > player.Time)
						{
							timeTakenIncrementValue_ = player.Time;
							++incrementsStopped;
						}
						
						// update average speed
						averageSpeedIncrementValue_ += (int)(deltaTime * INCREMENT_AMOUNT);
						
						if(averageSpeedIncrementValue_ > (int)(player.Distance / player.Time))
						{
							averageSpeedIncrementValue_ = (int)(player.Distance / player.Time);
							++incrementsStopped;
						}
						
						// update bonus credits
						creditsIncrementValue_ += (int)(deltaTime * INCREMENT_AMOUNT);
						
						if(levelFailed_)
							++incrementsStopped;
						else
						{
							if(creditsIncrementValue_ > player.CurrentCredits)
							{
								creditsIncrementValue_ = player.CurrentCredits;
								++incrementsStopped;
							}
						}

						// Outside survival the distance widget is relabelled to show
						// TargetTimes[0], so the running distance count is displayed only in
						// survival.
						if(!scene.RandomGeneratedObjects)
						{
							// set target time to show how well the player is doing
							gameOver.setDistanceTravelledText("Target Time");
							gameOver.setWidgetText("distanceTravelledValue_", scene.TargetTimes[0].ToString("#.##") + " s");
						}
						else
							gameOver.setWidgetText("distanceTravelledValue_", distanceIncrementValue_.ToString("###,###,###") + " m");
						
						gameOver.setWidgetText("timeTakenValue_", timeTakenIncrementValue_.ToString("#.##") + " s");
						gameOver.setWidgetText("averageSpeedValue_", averageSpeedIncrementValue_.ToString() + " m/s");
						gameOver.setWidgetText("bonusCreditsValue_", creditsIncrementValue_.ToString());
						
						if(incrementsStopped >= 4)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
						}
						break;
						
					// Reached after the total-credits wait, since enum order puts it later. The
					// amount to move is current plus extra credits, so 500 + 80 shows +580, and
					// the running total starts at the saved balance so it is visible before
					// counting.
					case UpdateState.STATE_SHOW_CREDIT_INCREMENT_TEXT_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_INCREMENT_CREDITS_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							creditsDecrementValue_ = player.CurrentCredits + extraCreditsValue_;
							gameOver.setWidgetText("creditsIncrement_", "+" + creditsDecrementValue_.ToString("###,###,###"));

							if(!levelFailed_)
								gameOver.slideInWidget("IncrementCredits");
							
							// set total text value to display (so it doesn't suddenly appear)
							totalCreditsValue_ = (int)UserData.Instance.Credits;
						}
						break;
						
					case UpdateState.STATE_SHOW_TOTAL_CREDITS_WAIT:
						activeTimer_ += deltaTime;
						if(activeTimer_ >= UI_SHOW_TOTAL_CREDITS_WAIT_TIME)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
							
							gameOver.slideInWidget("TotalCredits");
						}
						break;
						
					case UpdateState.STATE_INCREMENT_TOTAL_CREDITS:
						// skip ahead if not a successful completion
						if(levelFailed_)
						{
							currentState_ = currentState_ + 1;
							activeTimer_ = 0.0f;
						}
						
						// On a failed level the stage has already advanced, but the counting below
						// still runs once this frame.
						int totalCountIncrementsDone = 0;

						// increment total credits before incrementing credits target
						totalCreditsValue_ += (int)(deltaTime * (CREDITS_INCREMENT_DECREMENT_AMOUNT + (player.CurrentCredits * 0.65f)));
						creditsDecrementValue_ -= (int)(deltaTime * (CREDITS_INCREMENT_DECREMENT_AMOUNT + (player.CurrentCredits * 0.65f)));
						
						// Both figures move by the same step at 70 + 0.65 * current credits per
						// second: with 500 credits that is 395/s, so (int)7.9 = 7 at deltaTime
						// 0.02. The total stops at saved balance plus current plus extra and the
						// amount to move stops at 0; both spans equal current plus extra, so they
						// normally finish together, and the stage needs both.
						if(totalCreditsValue_ > (int)UserData.Instance.Credits + player.CurrentCredits + extraCreditsValue_)
						{
							totalCreditsValue_ = (int)UserData.Instance.Credits + player.CurrentCredits + extraCreditsValue_;
							++totalCountIncrementsDone;
						}
						
						if(creditsDecrementValue_ < 0)
						{
							creditsDecrementValue_ = 0;
							++totalCountIncrementsDone;
						}
						
						// Update credit UI
						gameOver.setWidgetText("creditsIncrement_", "+" + creditsDecrementValue_.ToString("###,###,###0"));
						// The trailing 0 in the previous format makes an empty amount read +0
						// rather than a bare +; the all-# format used for the total writes no
						// digits for 0.
						gameOver.setWidgetText("creditsValue_", totalCreditsValue_.ToString("###,###,###"));

						if(totalCountIncrementsDone >= 2)
						{
							activeTimer_ = 0.0f;
							currentState_ = currentState_ + 1;
						}
						break;

					case UpdateState.STATE_SAVE_DATA:
						// put credits before showing buyables so acts as a save point
						if(!levelFailed_)
							UserData.Instance.addCredits((uint)(player.CurrentCredits + extraCreditsValue_));
						
						// update survival distance
						if(scene.RandomGeneratedObjects)
						{
							// Survival stores the last distance truncated to an int and raises the
							// best distance only when it is beaten, so 4321.7 m stores 4321.
							UserData.Instance.ActualData.SurvivalLastDistance = (int)player.Distance;
							
							if((int)player.Distance > UserData.Instance.ActualData.SurvivalMaxDistance)
								UserData.Instance.ActualData.SurvivalMaxDistance = (int)player.Distance;
						}
						
						// save data
						SaveDataUtility.Instance.saveData();
					
						currentState_ = currentState_ + 1;
						break;

					case UpdateState.STATE_SHOW_BUTTONS:
						if(!levelFailed_)
						{
							// show info text first time only
							if(UserData.Instance.ShopPopupTextShown == false)
							{
								// The shop hint appears at most once, only after a successful
								// level, and only when the saved balance, which already includes
								// this run's credits, exceeds 300.
								if(UserData.Instance.Credits > SMALLEST_SHOP_PRICE)
								{
									gameOver.showShopInfoText();
									UserData.Instance.ShopPopupTextShown = true;
								}
							}
						}

						// show the buttons
						gameOver.slideInWidget("Buttons");
						
						// This moves past the last member to a value no case matches, so later
						// calls only ease the fog and the sequence stays finished.
						currentState_ = currentState_ + 1;
						break;
				}
			}
			else if(scene.IsChallenge)
			{
				// Handle challenge bonus
				if(!challengeShown_)
				{
					challengeShown_ = true;
					
					string currentCity = UserData.Instance.CurrentCity;
					
					// change to bonus dialog
					BonusRewardScreen screen = new BonusRewardScreen();
					UISystem.SetScene(screen);
					
					// Failure is judged by player distance against the scene's end X position and
					// offers a retry; success grants the current city's reward text, marks its
					// bonus received and saves.
					if(player.Distance < scene.XEndPosition)
					{
						// challenge failed
						screen.setTitleText("Challenge Failed");
						screen.setRewardText("Unfortunately, you failed to achieve the required goal. A dexterity upgrade might help you.");
						screen.showRetryButton();
					}
					else
					{
						// success!
						GameSoundManager.Instance.playMusic("LevelSuccess", true);
						screen.setTitleText("Challenge Completed");
						
						string reward = CityData.Instance.grantReward(currentCity);
						screen.setRewardText(reward);
						UserData.Instance.setBonusReceived(currentCity);
						
						// save data
						SaveDataUtility.Instance.saveData();
					}
				}
			}
			
			setState(PhaseState.COMPLETE);
			return (getState());
		}
	}
}
