/*
 * Generates an endless survival track around a player ship and runs the distance-bonus credit
 * display, doing one step of work on each call of process. On the first call with no player ship,
 * addInitialSceneObjects lays down a window of track rows, reads optional settings from a scene
 * file and sets the first reward target, and then addPlayerObject places the ship behind that
 * window. Later calls raise currentLevel_ with distance, slide the window forward one track piece
 * at a time, drop objects behind the player and spawn a new four-lane row at the far end, with
 * each lane's content picked by spawnGenerator. The level and the per-row counters kept in fields
 * steer those picks. Reaching a reward distance starts a state machine that posts HUD messages and
 * counts credits up across frames.
 */
using System;
using System.IO;
using Sce.PlayStation.Core;
using aqua;

namespace galdanix
{
	/// <summary>
	/// Runs as a phase whose process reports COMPLETE on every call, so all progress between calls
	/// is kept in the instance fields.
	/// </summary>
	public class GameUpdateSceneRandomObjectsPhase : Phase
	{
		/// <summary>
		/// Lanes per track row; spawn loops use lane indices 0 to 3, and the Z position of lane i
		/// is ZLaneStart + LaneSpace * i.
		/// </summary>
		const int MAX_LANE_COUNT = 4;
		/// <summary>
		/// Rows in the visible window; process keeps XEndPosition six track pieces past
		/// XBeginPosition, which gives seven row positions.
		/// </summary>
		const int MAX_RENDERED_LANE_SEGMENT_COUNT = 7;
		const float PLAYER_Y_START_POSITION = 1.5f;

		/// <summary>
		/// Per-level weights used by spawnGenerator, in points against a roll of at least 100; at
		/// level 4 a barrier weighs 2.5 * 4 = 10, a 10% chance per lane.
		/// </summary>
		const float BARRIER_SPAWN_RANGE = 2.5f;
		const float ENEMY_SPAWN_RANGE = 0.1f;
		const float INVINCIBILITY_SPAWN_RANGE = 0.1f;
		
		#region Nested Classes

		/// <summary>
		/// Outcome of spawnGenerator, which spawnObject switches on; LANE is only passed in
		/// directly, to lay a bare track piece.
		/// </summary>
		enum SpawnType
		{
			NONE = 0,
			LANE,
			BARRIER,
			ENEMY_NORMAL,
			POWER_INVINCIBILITY
		};

		/// <summary>
		/// Steps of the credit bonus display; process moves forward with ++, so the declaration
		/// order is the order in which the steps run.
		/// </summary>
		enum CreditRewardDisplayState
		{
			CREDIT_DISPLAY_STATE_NONE = 0,
			CREDIT_DISPLAY_STATE_SLIDE_IN,
			CREDIT_DISPLAY_STATE_SLIDE_IN_WAIT,
			CREDIT_DISPLAY_STATE_DISPLAY_AMOUNT_WAIT,
			CREDIT_DISPLAY_STATE_CHANGE_VALUES,
			CREDIT_DISPLAY_STATE_FINISHED_CHANGE_WAIT,
			CREDIT_DISPLAY_STATE_SLIDE_OUT,
			CREDIT_DISPLAY_STATE_END
		};

		#endregion

		#region Instance Attributes

		/// <summary>
		/// Stays at END after a bonus finishes, until the next reward distance sets it back to
		/// SLIDE_IN.
		/// </summary>
		CreditRewardDisplayState creditRewardDisplayState_ = CreditRewardDisplayState.CREDIT_DISPLAY_STATE_NONE;
		/// <summary>
		/// Flips every 0.8 s while credits count up; true means the next flip hides the bonus text.
		/// </summary>
		bool									creditsRewardFlashOn_ = true;

		int barrierColour_ = 1;
		int currentLevel_ = 1;

		/// <summary>
		/// Number of pickups spawned ahead of the player. addInvincibilityObject raises it, process
		/// lowers it when it removes a passed pickup, and spawnGenerator sets it to 0 whenever it
		/// cannot offer an invincibility.
		/// </summary>
		int										invincibilityCounter_ = 0;

		/// <summary>
		/// Barriers and enemies placed in the current row; process clears both before each new row,
		/// and spawnGenerator stops offering a type once its per-row cap is reached.
		/// </summary>
		int										segmentEnemyCounter_ = 0;
		int										segmentBarrierCounter_ = 0;

		/// <summary>
		/// These totals only grow and give each spawned object a unique scene name; for example,
		/// the third barrier is BARRIER_3, with BARRIER_3_ALPHA_OBJECT as its glow.
		/// </summary>
		int										totalInvincibilityCount_ = 0;

		int										totalTrackPieceCount_ = 0;

		int										totalBarrierCount_ = 0;

		int										totalEnemyCount_ = 0;

		/// <summary>
		/// Credits the ship had when the current bonus started; CHANGE_VALUES counts up to this
		/// plus CreditsAwarded and no further.
		/// </summary>
		int										lastPlayerShipCredits_ = 0;
		float									currentCreditAwardedCounter_ = 0.0f;
		float									creditsRewardTimer_ = 0.0f;

		/// <summary>
		/// Player X at the last level increase; the level goes up once the player is
		/// DifficultyDistanceStep past it.
		/// </summary>
		float									currentDistance_ = 0.0f;
		/// <summary>
		/// Ship distance at which the next bonus fires; each bonus moves it on by
		/// DistanceRewardStep.
		/// </summary>
		float									nextRewardDistance_ = 0.0f;

		/// <summary>
		/// Seeds from the first eight hex digits of a new GUID read as a 32-bit integer, so
		/// separate instances usually get different spawn sequences.
		/// </summary>
		System.Random							numberGenerator_ = new System.Random(Int32.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));

		#endregion

		#region Constructor

		public GameUpdateSceneRandomObjectsPhase()
		{
			// Next excludes its upper bound, so this picks 1, 2 or 3, and addBarrierObject uses
			// this one value for every barrier the instance makes.
			barrierColour_ = numberGenerator_.Next(1, MAX_LANE_COUNT);
		}

		#endregion

		#region Phase Overrides

		public override void cleanUp()
		{

		}

		/// <summary>
		/// Order within a call: build the scene if there is no player, raise the level, advance the
		/// window and spawn a row, check the reward distance, then run one step of the bonus
		/// display.
		/// </summary>
		public override PhaseState process()
		{
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();

			// Scenes not marked for random objects are left untouched.
			if(currentScene == null || currentScene.RandomGeneratedObjects == false)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}

			PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();
			
			// No player ship means a new run, so the track, settings and reward target are set
			// before the ship is placed, because addPlayerObject reads XBeginPosition.
			if(playerShip == null)
			{
				addInitialSceneObjects(currentScene);
				playerShip = addPlayerObject(currentScene);

			}

			Vector3 playerPosition = playerShip.Position;
			
			// Move onto next level, any difficulty increases etc...
			if(playerPosition.X - currentDistance_ >= currentScene.SurvivalInfo.DifficultyDistanceStep)
			{
				// At most one level is gained per call; with a step of 100 and currentDistance_ at
				// 0, reaching X 100 gives the next level and moves the base to 100.
				currentDistance_ = playerPosition.X;
				currentLevel_++;
				Console.WriteLine("Survival Level increased: " + currentLevel_);
			}

			// Passes the current bonus target to the ship on every call.
			playerShip.SurvivalTargetDistance = nextRewardDistance_;

			// Fires once the player is a whole track piece past the window start. With
			// TrackPieceDistance 10 and XBeginPosition 0, reaching X 10 removes objects behind the
			// player, sets XBeginPosition to 10 and XEndPosition to 70, and spawns a new row at
			// 70.
			if(playerPosition.X >= currentScene.XBeginPosition + currentScene.TrackPieceDistance)
			{
				// Remove past blocks and objects
				// track pieces
				var tObjects = currentScene.getObjectsOfType<TrackPieceNormal>();
				
				foreach(GameObject obj in tObjects)
				{
					if(obj.Position.X < playerPosition.X)
						currentScene.removeObjectOfType<TrackPieceNormal>(obj.Name);
				}
				
				// barriers
				tObjects = currentScene.getObjectsOfType<Barrier>();
				
				foreach(GameObject obj in tObjects)
				{
					if(obj.Position.X < playerPosition.X)
					{
						currentScene.removeObjectOfType<Barrier>(obj.Name);
						// addBarrierObject names each barrier's glow object after the barrier with
						// this suffix, so the two are removed together.
						currentScene.removeObjectOfType<AlphaObject>(obj.Name + "_ALPHA_OBJECT");
					}
				}
				
				// pickups
				tObjects = currentScene.getObjectsOfType<Pickup>();
				
				foreach(GameObject obj in tObjects)
				{
					if(obj.Position.X < playerPosition.X)
					{
						currentScene.removeObjectOfType<Pickup>(obj.Name);
						// Keeps the pickup count in step so that spawnGenerator can offer another
						// invincibility.
						invincibilityCounter_--;
					}
				}

				currentScene.sortObjectsOfType<Pickup>();
						
				// enemies
				tObjects = currentScene.getObjectsOfType<EnemyShip>();
				
				foreach(GameObject obj in tObjects)
				{
					if(obj.Position.X < playerPosition.X)
					{
						currentScene.removeObjectOfType<EnemyShip>(obj.Name);
						currentScene.removeObjectOfType<AlphaObject>(obj.Name);
					}
				}
						
				currentScene.XBeginPosition = currentScene.XBeginPosition + currentScene.TrackPieceDistance;
				currentScene.XEndPosition = currentScene.XBeginPosition + currentScene.TrackPieceDistance * (MAX_RENDERED_LANE_SEGMENT_COUNT - 1);

				// Cleared before the row so each row gets its own barrier and enemy caps.
				segmentBarrierCounter_ = 0;
				segmentEnemyCounter_ = 0;

				for(int i = 0; i < MAX_LANE_COUNT; i++)
				{
					// The random pick comes first, so any barrier or enemy it adds counts toward
					// the cap before the next lane rolls; the LANE call then lays that lane's
					// track piece.
					spawnObject(spawnGenerator(), currentScene, currentScene.XEndPosition, i);
					spawnObject(SpawnType.LANE, currentScene, currentScene.XEndPosition, i);
				}
	
			}

			// Runs before the switch, so SLIDE_IN is handled in the same call; if this fires while
			// a bonus is still showing, the display restarts and the credit base is read again.
			if(playerShip.Distance >= nextRewardDistance_)
			{
				// change display state
				lastPlayerShipCredits_ = playerShip.CurrentCredits;
				nextRewardDistance_ += currentScene.SurvivalInfo.DistanceRewardStep;
				creditRewardDisplayState_ = CreditRewardDisplayState.CREDIT_DISPLAY_STATE_SLIDE_IN;
				currentCreditAwardedCounter_ = currentScene.SurvivalInfo.CreditsAwarded;
			}
			
			switch(creditRewardDisplayState_)
			{
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_NONE:
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_SLIDE_IN:
					{
						HudMessage message = new HudMessage();
						message.ShowCreditsRewardWithEffect = true;
						// The amount is cut to a whole number, so 250.7 shows as Target Bonus:
						// +250C.
						message.CreditsRewardText = "Target Bonus: +" + ((int)currentCreditAwardedCounter_).ToString() + "C";
						MessageSystem.Instance.postMessage(message);
					}

					creditRewardDisplayState_++;
					creditsRewardTimer_ = 0.0f;
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_SLIDE_IN_WAIT:
					creditsRewardTimer_ += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
					
					// Each wait state lasts just over 0.1 s of game time, summed from the
					// GAME_TIMER delta.
					if(creditsRewardTimer_ > 0.1f)
					{
						creditRewardDisplayState_++;
						creditsRewardTimer_ = 0.0f;
					}
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_DISPLAY_AMOUNT_WAIT:
					creditsRewardTimer_ += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
					
					if(creditsRewardTimer_ > 0.1f)
					{
						creditRewardDisplayState_++;
						creditsRewardTimer_ = 0.0f;
					}
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_CHANGE_VALUES:
				{
					float dt = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
					// Adds about 106 credits per second, truncated each frame. At 1/60 s that is
					// 1.77, so 1 credit per frame, and a frame shorter than about 1/106 s adds
					// nothing.
					playerShip.CurrentCredits = playerShip.CurrentCredits + (int)(dt * 106.0f);
					
					// The step ends only once the count passes the target, and the count is then
					// clamped; starting from 500 with 200 awarded, the ship ends on exactly 700.
					if(playerShip.CurrentCredits > lastPlayerShipCredits_ + (int)currentScene.SurvivalInfo.CreditsAwarded)
					{
						playerShip.CurrentCredits = lastPlayerShipCredits_ + (int)currentScene.SurvivalInfo.CreditsAwarded;
						creditRewardDisplayState_++;
					}

					creditsRewardTimer_ += dt;
					
					// While counting, the bonus text blinks through alternating hide and show
					// messages every 0.8 s; the timer was zeroed on entering this state.
					if(creditsRewardTimer_ >= 0.8f)
					{
						if(creditsRewardFlashOn_)
						{
							HudMessage message = new HudMessage();
							message.HideCreditsReward = true;
							MessageSystem.Instance.postMessage(message);
						}
						else
						{
							HudMessage message = new HudMessage();
							message.ShowCreditsReward = true;
							message.CreditsRewardText = "Target Bonus: +" + ((int)currentCreditAwardedCounter_).ToString() + "C";
							MessageSystem.Instance.postMessage(message);
						}
						
						creditsRewardFlashOn_ = !creditsRewardFlashOn_;
						creditsRewardTimer_ = 0.0f;
					}
				}
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_FINISHED_CHANGE_WAIT:
					// Holds for one call before the slide-out.
					creditRewardDisplayState_++;
					break;
					
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_SLIDE_OUT:
				{
					HudMessage message = new HudMessage();
					message.HideCreditsRewardWithEffect = true;
					MessageSystem.Instance.postMessage(message);
						
					creditRewardDisplayState_++;
					creditsRewardTimer_ = 0.0f;
				}
					break;
					
				// Last state; nothing is posted until the next reward resets the state.
				case CreditRewardDisplayState.CREDIT_DISPLAY_STATE_END:
					break;
			}

			setState(PhaseState.COMPLETE);
			return getState();
		}
		#endregion
		
		
		#region Instance Methods
		
		/// <summary>
		/// Builds back-to-back ranges from 0 for each allowed spawn type and picks one random
		/// integer. At level 10 the barrier cap is 2, barriers take [0, 25), enemies [25, 26) and
		/// invincibility [26, 27). The roll is 0 to 99, so 25 gives an enemy and 27 or more gives
		/// NONE. A type that is not allowed keeps the range (0, 0), which no roll matches.
		/// </summary>
		SpawnType spawnGenerator()
		{
			Vector2 barrier = new Vector2(0.0f);
			Vector2 enemy = new Vector2(0.0f);
			Vector2 invincibility = new Vector2(0.0f);
			Vector2 sceneryLane = new Vector2(0.0f);
			
			// The per-row barrier cap grows by half a barrier per level and stops at 2: level 2
			// gives 1 and level 3 gives 2.
			int maxBarrierCountPerSegment = (int)(1 + (currentLevel_ - 1) * 0.5f);
			int maxEnemyCountPerSegment = 1;
			int maxInvincibilityCountPerSegment = 1;
			
			if(maxBarrierCountPerSegment > 2)
				maxBarrierCountPerSegment = 2;
			
			float barrierRange = BARRIER_SPAWN_RANGE * currentLevel_;
			float enemyRange = ENEMY_SPAWN_RANGE * currentLevel_;
			float invincibilityRange = INVINCIBILITY_SPAWN_RANGE * currentLevel_;
			
			float totalChance = 0.0f;
			
			if(segmentBarrierCounter_ < maxBarrierCountPerSegment)
			{
				barrier.X = totalChance;
				barrier.Y = totalChance + barrierRange;
				totalChance += barrierRange;
			}
			
			// Enemies and invincibility pickups are offered only above level 9.
			if(segmentEnemyCounter_ < maxEnemyCountPerSegment && currentLevel_ > 9)
			{
				enemy.X = totalChance;
				enemy.Y = totalChance + enemyRange;
				totalChance += enemyRange;
			}
			
			if(invincibilityCounter_ < maxInvincibilityCountPerSegment && UserData.Instance.Invincible == false && currentLevel_ > 9)
			{
				invincibility.X = totalChance;
				invincibility.Y = totalChance + invincibilityRange;
				totalChance += invincibilityRange;
			}
			else
				invincibilityCounter_ = 0;
			
			sceneryLane.X = totalChance;
			sceneryLane.Y = 100.0f;
			
			int randomNumber;
			
			// Rolls against 100 while the weights fit, leaving the remainder as NONE. Once the
			// weights sum past 100 (barriers alone weigh 102.5 at level 41), the roll covers only
			// the weights, so NONE no longer comes up.
			if(totalChance <= 100.0f)
				randomNumber = numberGenerator_.Next(0, 100);
			else
				randomNumber = numberGenerator_.Next(0, (int)totalChance);
			
			// Ranges are compared after casting to int, so fractional weights are cut; at level
			// 11, barriers take [0, 27) and enemies, at 27.5 to 28.6, take [27, 28).
			if(randomNumber >= (int)barrier.X && randomNumber < (int)barrier.Y)
				return SpawnType.BARRIER;
			else if(randomNumber >= (int)enemy.X && randomNumber < (int)enemy.Y)
				return SpawnType.ENEMY_NORMAL;
			else if(randomNumber >= (int)invincibility.X && randomNumber < (int)invincibility.Y)
				return SpawnType.POWER_INVINCIBILITY;
			else
				return SpawnType.NONE;
		}
		
		/// <summary>
		/// Lane i sits at ZLaneStart + LaneSpace * i; every type except NONE gets a track piece,
		/// with any spawned object placed at the same point.
		/// </summary>
		void spawnObject(SpawnType type, GameScene currentScene, float xSpawnPosition, int laneIndex)
		{
			Vector3 position = new Vector3(xSpawnPosition, 0.0f, currentScene.ZLaneStart + currentScene.LaneSpace * laneIndex);
			
			switch(type)
			{
				case SpawnType.NONE:
					break;
					
				case SpawnType.LANE:
					addTrackObject(position, currentScene);
					break;
					
				case SpawnType.BARRIER:
					addBarrierObject(position, currentScene);
					addTrackObject(position, currentScene);
					break;
					
				case SpawnType.ENEMY_NORMAL:
					addEnemyObject(position, currentScene);
					addTrackObject(position, currentScene);
					break;
					
				case SpawnType.POWER_INVINCIBILITY:
					addInvincibilityObject(position, currentScene);
					addTrackObject(position, currentScene);
					break;
			}
		}
		
		/// <summary>
		/// Builds the first window, loads the settings, then sets the level and the first reward
		/// target; it runs before the player ship exists.
		/// </summary>
		void addInitialSceneObjects(GameScene currentScene)
		{
			// Place in start scene block
			currentScene.XBeginPosition = 0.0f;
			currentScene.XEndPosition = currentScene.XBeginPosition + currentScene.TrackPieceDistance * (MAX_RENDERED_LANE_SEGMENT_COUNT) - 1.0f;
				
			float xPosition = currentScene.XBeginPosition;
			currentLevel_ = 4; // Make the player drive through the beginning sequence faster
				
			// Runs eight times. xPosition is updated after each block from that block's own
			// number, so blocks 0 and 1 both sit at XBeginPosition and block b sits b - 1 pieces
			// along, up to six for the last. The first two blocks are plain track.
			for(int block = 0; block <= MAX_RENDERED_LANE_SEGMENT_COUNT; block++)
			{
				if(block <= 1)
				{
					for(int i = 0; i < MAX_LANE_COUNT; i++)
						spawnObject(SpawnType.LANE, currentScene, xPosition, i);
				}
				else
				{
					for(int i = 0; i < MAX_LANE_COUNT; i++)
					{
						// Segment counters are not cleared between these blocks, so at level 4 at
						// most two barriers are placed across the whole build.
						spawnObject(spawnGenerator(), currentScene, xPosition, i);
						spawnObject(SpawnType.LANE, currentScene, xPosition, i);
					}
				}
					
				xPosition = currentScene.XBeginPosition + currentScene.TrackPieceDistance * block;
			}
				
			// Place start sequence objects
			addCityExitObject(new Vector3(currentScene.XBeginPosition - currentScene.TrackPieceDistance * 0.5f, 0.0f, 0.0f), currentScene);

			UserData userData = UserData.Instance;
			
			// A record banner is placed only once a survival distance has been saved.
			if(userData.ActualData.SurvivalMaxDistance > 0)
			{
				int distance = userData.ActualData.SurvivalMaxDistance;
				
				Vector3 position = new Vector3((float)distance, 1.0f, currentScene.ZLaneStart + currentScene.LaneCount * currentScene.LaneSpace * 0.4f);
				addRecordBannerObject(position, currentScene);
			}
				
			// Set difficulty up
			currentScene.SurvivalInfo.DifficultyDistanceStep = 100.0f;
			
			// The default difficulty step of 100 is set first, so a DIFFICULTY_LEVEL_UP_DISTANCE
			// entry read here can replace it.
			loadExtraSettings(currentScene);
			
			// Set level speed back to normal
			currentLevel_ = 2;
			
			// The first target is the next whole step past the saved record: a record of 250 with
			// a step of 100 gives mult 3 and a target of 300, and a record of 300 gives 400.
			if(currentScene.SurvivalInfo.DistanceRewardStep > 0.0f)
			{
				int mult = (int)(UserData.Instance.ActualData.SurvivalMaxDistance / currentScene.SurvivalInfo.DistanceRewardStep);
				mult++;
				
				nextRewardDistance_ = mult * currentScene.SurvivalInfo.DistanceRewardStep;
			}
		}
		
		PlayerShip addPlayerObject(GameScene currentScene)
		{
			PlayerShip ship = new PlayerShip();
			// Starts 150 units before the track window, at flying height, in the second lane.
			ship.Position = new Vector3(currentScene.XBeginPosition - 150.0f, PLAYER_Y_START_POSITION, currentScene.ZLaneStart + currentScene.LaneSpace * 1.0f);
			ship.Suspended = false;
			currentScene.addObject<PlayerShip>("PLAYER_SHIP", ship, false);

			return ship;
		}
		
		void addTrackObject(Vector3 position, GameScene currentScene)
		{
			// The counter is raised before use, so names start at TRACK_PIECE_1.
			totalTrackPieceCount_++;
			
			TrackPieceNormal trackPiece = new TrackPieceNormal();
			trackPiece.Position = position;
			trackPiece.TrackWidth = currentScene.TrackWidth;
			trackPiece.TrackLength = currentScene.TrackPieceDistance;
			
			currentScene.addObject<TrackPieceNormal>("TRACK_PIECE_" + totalTrackPieceCount_, trackPiece, false);
		}
		
		void addCityExitObject(Vector3 position, GameScene currentScene)
		{
			Environment environment = new Environment();
			environment.Type = Environment.EnvironmentType.START_AREA;
			// Placed half a track piece before the window start on the X axis.
			environment.Position = new Vector3(currentScene.XBeginPosition - currentScene.TrackPieceDistance * 0.5f, 0.0f, 0.0f);
	
			currentScene.addObject<Environment>("StartEnvironment", environment, false);
		}

		void addRecordBannerObject(Vector3 position, GameScene currentScene)
		{
			Environment environment = new Environment();
			environment.Type = Environment.EnvironmentType.RECORD_BANNER;
			UserData userData = UserData.Instance;
			int distance = userData.ActualData.SurvivalMaxDistance;
			
			// Sits at the record distance, 0.4 of the way across the lanes; with 4 lanes 2 apart,
			// that is ZLaneStart + 3.2.
			environment.Position = new Vector3((float)distance, 1.0f, currentScene.ZLaneStart + currentScene.LaneCount * currentScene.LaneSpace * 0.4f);
			currentScene.addObject<Environment>("RecordBanner", environment, false);
			
			AlphaObject alphaObject = new AlphaObject();
			alphaObject.Position = environment.Position;
			alphaObject.Type = AlphaObject.ObjectType.TYPE_RECORD_BANNER_TEXT;
			currentScene.addObject<AlphaObject>("RecordBanner_ALPHA_OBJECT", alphaObject, true);
		}
		
		void addInvincibilityObject(Vector3 position, GameScene currentScene)
		{
			totalInvincibilityCount_++;
			invincibilityCounter_++;
			
			// Floats 3 units above the lane, with a white beam object at the same point, and
			// counts toward the one-pickup cap in spawnGenerator.
			Pickup pickup = new Pickup(Pickup.EffectType.INVINCIBILITY, 10.0f);
			pickup.Position = new Vector3(0.0f, 3.0f, 0.0f) + position;
			currentScene.addObject<Pickup>("POWER_UP_" + totalInvincibilityCount_, pickup, false);
			
			AlphaObject alphaObject = new AlphaObject();
			alphaObject.Position = pickup.Position;
			alphaObject.Type = AlphaObject.ObjectType.TYPE_BEAM_WHITE;
			
			currentScene.addObject<AlphaObject>("POWER_UP_" + totalInvincibilityCount_ + "_ALPHA_OBJECT", alphaObject, true);
		}
		
		void addBarrierObject(Vector3 position, GameScene currentScene)
		{
			totalBarrierCount_++;
			segmentBarrierCounter_++;
			
			Barrier barrier = new Barrier();
			barrier.Position = position;
			
			currentScene.addObject<Barrier>("BARRIER_" + totalBarrierCount_, barrier, true);
			
			AlphaObject alphaObject = new AlphaObject();
			alphaObject.Position = position;
			
			// The glow colour comes from the value picked in the constructor, so every barrier in
			// a run shares it.
			switch(barrierColour_)
			{
				case 1:
					alphaObject.Type = AlphaObject.ObjectType.TYPE_BARRIER_RED;
					break;
					
				case 2:
					alphaObject.Type = AlphaObject.ObjectType.TYPE_BARRIER_GREEN;
					break;
					
				case 3:
					alphaObject.Type = AlphaObject.ObjectType.TYPE_BARRIER_BLUE;
					break;
					
				case 4:
					alphaObject.Type = AlphaObject.ObjectType.TYPE_BARRIER_YELLOW;
					break;
			}
			
			currentScene.addObject<AlphaObject>("BARRIER_" + totalBarrierCount_ + "_ALPHA_OBJECT", alphaObject, true);
		}
		
		void addEnemyObject(Vector3 position, GameScene currentScene)
		{
			totalEnemyCount_++;
			segmentEnemyCounter_++;
			
			EnemyShip enemyShip = new EnemyShip();
			// Lifted to the player's starting height; speed values are set only when a player ship
			// already exists, taking its X velocity and the user's acceleration minus 0.2.
			enemyShip.Position = position + new Vector3(0.0f, PLAYER_Y_START_POSITION, 0.0f);
			var playerShip = currentScene.getFirstObjectOfType<PlayerShip>();

			if(playerShip != null)
			{
				enemyShip.Acceleration = UserData.Instance.Acceleration - 0.2f;
				enemyShip.Velocity = playerShip.XVelocity;
			}

			enemyShip.Type = EnemyShip.EnemyType.NORMAL;
			currentScene.addObject<EnemyShip>("ENEMY_" + totalEnemyCount_, enemyShip, false);
		}
		
		void loadExtraSettings(GameScene currentScene)
		{
			if(currentScene == null)
				return;
			
			// Optional settings file; when it is absent, fixed defaults are applied instead.
			string fileName = "/Application/galdanix_data/SceneFiles/SurvivalMode.txt";

			if(File.Exists(fileName) == false)
			{
				Console.WriteLine("Survival mode scene file does not exist");
				
				// Next(1, 8) gives 1 to 7, so each rate is a tenth from 0.2 to 0.8; this fallback
				// adds one far and one close background, both using image 1.
				float xRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
				float yRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
				
				Vector2 rateAndDelay = new Vector2(xRate, yRate);
				System.Tuple<Vector2, int> data = new System.Tuple<Vector2, int>(rateAndDelay, 1);
				
				currentScene.FarBackgroundsImageInfos.Add(data);
				
				xRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
				yRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
				
				rateAndDelay = new Vector2(xRate, yRate);
				data = new System.Tuple<Vector2, int>(rateAndDelay, 1);
				currentScene.CloseBackgroundsImageInfos.Add(data);

				currentScene.Scene2DBackgroundEnabled = true;
				
				// The defaults make the two outer lanes darker and the two inner lanes lighter.
				currentScene.LaneColours[0] = new Vector3(0.5f, 0.45f, 0.45f);
				currentScene.LaneColours[1] = new Vector3(0.71f, 0.7f, 0.7f);
				currentScene.LaneColours[2] = new Vector3(0.71f, 0.7f, 0.7f);
				currentScene.LaneColours[3] = new Vector3(0.5f, 0.45f, 0.45f);
				
				return;
			}
			var stream = new StreamReader(fileName);
			String line;
			
			while((line = stream.ReadLine()) != null)
			{
				// Empty lines and lines starting with # are skipped; other lines are matched by
				// the first key they contain, and the value is whatever follows the first =.
				if(line.Length == 0 || line[0] == '#')
					continue;

				if(line.Contains("2D_FAR_BACKGROUND"))
				{
					// For example, 2D_FAR_BACKGROUND=3 adds image 3 with random scroll rates; each
					// such line adds another entry.
					int imageIndex = Convert.ToInt32(line.Substring(line.IndexOf('=') + 1));
					
					float xRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
					float yRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
					
					Vector2 rateAndDelay = new Vector2(xRate, yRate);
					System.Tuple<Vector2, int> data = new System.Tuple<Vector2, int>(rateAndDelay, imageIndex);
					
					currentScene.FarBackgroundsImageInfos.Add(data);
					
					currentScene.Scene2DBackgroundEnabled = true;
				}
				else if(line.Contains("2D_CLOSE_BACKGROUND"))
				{
					int imageIndex = Convert.ToInt32(line.Substring(line.IndexOf('=') + 1));
					
					float xRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
					float yRate = 0.1f + 0.1f * numberGenerator_.Next(1, 8);
					
					Vector2 rateAndDelay = new Vector2(xRate, yRate);
					System.Tuple<Vector2, int> data = new System.Tuple<Vector2, int>(rateAndDelay, imageIndex);
					currentScene.CloseBackgroundsImageInfos.Add(data);
					
					
					currentScene.Scene2DBackgroundEnabled = true;
				}
				else if(line.Contains("LANE_1_COLOUR") || line.Contains("LANE_2_COLOUR") || line.Contains("LANE_3_COLOUR") || line.Contains("LANE_4_COLOUR") || line.Contains("LANE_5_COLOUR") || line.Contains("LANE_6_COLOUR") || line.Contains("LANE_7_COLOUR") || line.Contains("LANE_8_COLOUR"))
				{
					// The lane number is the single character after the first underscore, so
					// "LANE_3_COLOUR = 1 0.5 0.25" gives lane 3, stored at index 2.
					int laneIndex = Convert.ToInt32(line.Substring(line.IndexOf('_') + 1, 1));
					
					// Skips the = and one character after it, so exactly one space must sit
					// between = and the red value; the three values are then split at single
					// spaces, giving 1, 0.5 and 0.25 here.
					line = line.Substring(line.IndexOf('=') + 2);
					
					// Convert.ToSingle parses with the current culture, so the decimal separator
					// in the file must match it.
					float red = Convert.ToSingle(line.Substring(0, line.IndexOf(' ')));
					line = line.Substring(line.IndexOf(' ') + 1);
					
					float green = Convert.ToSingle(line.Substring(0, line.IndexOf(' ')));
					line = line.Substring(line.IndexOf(' ') + 1);
					
					float blue = Convert.ToSingle(line.Substring(0));
									
					Vector3 colour = new Vector3(red, green, blue);
					currentScene.LaneColours[laneIndex - 1] = colour;
				}
				else if(line.Contains("DIFFICULTY_LEVEL_UP_DISTANCE"))
				{
					// These three keys override the level step, the spacing between bonuses and
					// the credits each bonus gives.
					currentScene.SurvivalInfo.DifficultyDistanceStep = Convert.ToSingle(line.Substring(line.IndexOf('=') + 1));
				}
				else if(line.Contains("DISTANCE_REWARD_STEP"))
				{
					currentScene.SurvivalInfo.DistanceRewardStep = Convert.ToSingle(line.Substring(line.IndexOf('=') + 1));
				}
				else if(line.Contains("CREDITS_AWARDED"))
				{
					currentScene.SurvivalInfo.CreditsAwarded = Convert.ToSingle(line.Substring(line.IndexOf('=') + 1));
				}
			}
		}

		#endregion
	}
}
