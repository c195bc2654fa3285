using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;

namespace galdanix
{
	public class PlayerUpdatePhase :  Phase
	{
		/*
		 * Player Physics Defaults
		 */
		private const float PHYSICS_FRAME_RATE = ( 1.0f / 60.0f );		// put a limit on time to make more robust to freezes
		 
		private readonly float SCRAPE_THRESHOLD 			= 0.05f;	
		private readonly float STOP_THRESHOLD 				= 0.025f;	
		private readonly float FLOOR_LEVEL 					= 1.1f;		
		private readonly float HOVER_LEVEL 					= 1.7f;
		/// <summary>
		/// Also applied per step, and only below HOVER_LEVEL: at height 1.2 and at rest it adds 0.6
		/// × 0.5 = 0.3.
		/// </summary>
		private readonly float HOVER_SPRING_CONSTANT 		= 0.6f;
		private readonly float HOVER_DAMPING 				= 0.03f;
		/// <summary>
		/// Added once per physics step, not scaled by time, so the short last step adds the full
		/// -0.2; sixty steps add -12 per second.
		/// </summary>
		private readonly float GRAVITY 						= -0.2f;
		private readonly float VELOCITY_JUDDER_LIMIT 		= 6;		
		private readonly float RESTITUTION 					= 0.65f;		
		private readonly float MINIMUM_PLAYER_VELOCITY 		= 6.5f;
		private readonly float DECELERATION_MULTIPLIER 		= 3.5f;
		
		// used for scraping sound, may be better to split into the LEFT/RIGHT
		private float engineAmplitude_						= 1.0f;
		private float scrapeAmplitude_ 						= 0.0f;
		private float lastVelocity_ 						= 0.0f;	
		private float currentEnginePitch_					= 0.0f;
		private float targetEnginePitch_					= 1.0f;
		
		private bool  restoreVelocityPoint_  = false;
		private bool  fovMessageSent_ = false;
		/// <summary>
		/// The seed is the first eight hex digits of a new Guid, so it spans the full 32-bit range,
		/// negative values included.
		/// </summary>
		private Random rand_ = new Random( int.Parse( Guid.NewGuid().ToString().Substring(0,8), System.Globalization.NumberStyles.HexNumber ) );
		
		
		public PlayerUpdatePhase()
		{
		}
		
		override public void cleanUp ()
		{
		}
		
		override public PhaseState process()
		{	
			// A paused core timer is resumed on every call.
			if (  GameSystem.Instance.CoreTimer.isPaused() ) 
				GameSystem.Instance.CoreTimer.resume();		
				
			GameScene scene = GameSceneManager.Instance.getCurrentScene();			
			if ( scene == null )
			{
				setState(  PhaseState.COMPLETE );
				return getState();					
			}
						
			PlayerShip playerShip = scene.getFirstObjectOfType<PlayerShip>();
			if ( playerShip == null || playerShip.AllowUpdate == false )
			{
				setState(  PhaseState.COMPLETE );
				return getState();
			}
			
			double		    deltaTime = GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			float deltaTimeValue = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			// updates the user data for calculating time and etc
			UserData.Instance.update(deltaTime);
			
			// Every queued player message is applied in queue order before any physics step.
			while( !MessageSystem.Instance.queueEmpty<PlayerMessage>() )
			{
				PlayerMessage message = MessageSystem.Instance.getMessage<PlayerMessage>();
				if ( message.Type == PlayerMessage.MessageType.KILL )
				{					
					killShip( playerShip );					
				}				
				else if ( message.Type == PlayerMessage.MessageType.SUSPEND )
				{
					suspendShip( playerShip, message.PlayerVelocity, 0.0f );
				}
				else if ( message.Type == PlayerMessage.MessageType.RESUME )
				{
					resumeShip( playerShip, message.PlayerVelocity );
				}
				else if ( message.Type == PlayerMessage.MessageType.DAMAGE )
				{
					damageShip( playerShip, message.VelocityMultiplier, message.CoinReduction );
				}
			}
			
			// Apply physics in PHYSICS_FRAME_RATE ( 1 / 60 hz ) increments
			while ( deltaTimeValue > 0 )
			{
				// Each step is at most 1/60 s. The remainder always drops by a full 1/60, so the
				// last step takes what is left: a 0.04 s frame runs 0.0167, 0.0167 and 0.0067.
				float updateTimeDelta = deltaTimeValue;
				if ( deltaTimeValue > PHYSICS_FRAME_RATE )
					updateTimeDelta = PHYSICS_FRAME_RATE;
				deltaTimeValue -= PHYSICS_FRAME_RATE;
				 
				// Update the player X Velocity
				if ( playerShip.Suspended == false )
				{
					float xAccel = 0.0f;					
					if (scene.RandomGeneratedObjects)
						xAccel = UserData.Instance.DefaultAcceleration;
					else
						xAccel = UserData.Instance.Acceleration;
					// fovMessageSent_ latches, so the narrow FOV is posted once per stay below the
					// threshold, and 80 is restored once on leaving it.
					if ( playerShip.XVelocity < UserData.Instance.BoostThreshold )
					{	
						xAccel *= UserData.Instance.Boost;
						if ( playerShip.Position.X > scene.XBeginPosition )
						{
							if ( fovMessageSent_ == false )
							{
								fovMessageSent_ = true;
							
								// Object group sized not the same as world view so we need to adjust here temporarily
								CameraMessage cameraMessage  	= new CameraMessage();
								cameraMessage.Mode 			   	= CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
								cameraMessage.TargetFOV			= 67.0f;
								cameraMessage.TargetFOVChangeSpeed = 3.0f;
								MessageSystem.Instance.postMessage(cameraMessage);
							}
						}
					}
					else 
					{
						if ( fovMessageSent_ )
						{
							fovMessageSent_  = false;
						
							CameraMessage cameraMessage  	= new CameraMessage();
							cameraMessage.Mode 			   	= CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
							cameraMessage.TargetFOV			= 80.0f;
							cameraMessage.TargetFOVChangeSpeed = 4.0f;
							MessageSystem.Instance.postMessage(cameraMessage);							
						}
					}
					if ( UserData.Instance.TempBoost )
					{
						xAccel += UserData.Instance.TemporaryBoostAmount;
						
						// Latches the same way: the boost camera message and lastVelocity_ are set
						// once per boost, and 80 is restored once after it ends.
						if ( restoreVelocityPoint_ == false )
						{
							lastVelocity_  = playerShip.XVelocity;							
							restoreVelocityPoint_ = true;
							
							// Object group sized not the same as world view so we need to adjust here temporarily
							CameraMessage cameraMessage  	= new CameraMessage();
							cameraMessage.Mode 			  	= CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
							cameraMessage.TargetFOV			= 100.0f;		
							cameraMessage.ScreenShakeTime 	= 3.0f;
							cameraMessage.ScreenShakeAmount = 0.035f;
							MessageSystem.Instance.postMessage(cameraMessage);
						}
					}	
					else 
					{
						if ( restoreVelocityPoint_ )
						{
							restoreVelocityPoint_ = false;
							
							// Object group sized not the same as world view so we need to adjust here temporarily
							CameraMessage cameraMessage  	= new CameraMessage();
							cameraMessage.Mode 			   	= CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
							cameraMessage.TargetFOV			= 80.0f;								
							MessageSystem.Instance.postMessage(cameraMessage);
						}
					}
					
					if ( playerShip.Decelerating )
						playerShip.XVelocity -= xAccel * DECELERATION_MULTIPLIER * updateTimeDelta;
					else
						playerShip.XVelocity += xAccel * updateTimeDelta;						
					
					// Runs only while not suspended, so the end-of-track slowdown, which sets
					// Suspended, can take the speed below 6.5.
					if ( playerShip.XVelocity < MINIMUM_PLAYER_VELOCITY )
						playerShip.XVelocity = MINIMUM_PLAYER_VELOCITY;
				}
									
				// Get the players position
				Vector3 playerPosition = playerShip.Position;
				
				// Set gravity
				playerShip.YVelocity += GRAVITY;
				
				// Update the track time if we are in the right coordinates
				if (  playerPosition.X >= scene.XBeginPosition  ) 
				{
					// Distance and Time count only past XBeginPosition. With a fixed layout, Time
					// also stops past XEndPosition.
					playerShip.Distance = playerPosition.X;
					
					if (scene.RandomGeneratedObjects)
					{
						playerShip.Time += updateTimeDelta;
					}
					else
					{
						// If we are past the end position then stop and game is over
						if (  playerShip.Position.X <= scene.XEndPosition )
						{
							playerShip.Time += updateTimeDelta;
						}
						else
						{
							// Make sure the game state is updated to game over state at some point
							if ( GameSystem.Instance.getCurrentStateId() != "GAME_OVER_STATE_ID" )
								GameSystem.Instance.changeState<GameOverState>();
						
							// Reduce the speed
							playerShip.Suspended = true;
							// Proportional approach to time on for all frame rates
							if ( updateTimeDelta < 1.0f )
							{
								// Slow speed until half speed, then deaccelerate to stop
								if ( playerShip.XVelocity < 1.0f )
									playerShip.XVelocity *= ( 1.0f - updateTimeDelta * 1.5f );
								else
									playerShip.XVelocity *= ( 1.0f - updateTimeDelta * 0.25f );
							}
							else
							{
								playerShip.XVelocity *= 0.65f;			
							}
							
							// The non-zero test means the sounds are stopped once, on the step
							// that zeroes the speed.
							if ( playerShip.XVelocity <= STOP_THRESHOLD && playerShip.XVelocity != 0.0f )
							{
								playerShip.XVelocity = 0.0f;
								GameSoundManager.Instance.stopSound("Engine");
								GameSoundManager.Instance.stopMusic();
							}
						}
					}
				}
				
				// A killed ship gets no hover spring or roll, so gravity drops it onto the floor
				// bounce.
				if ( playerShip.Killed )
				{
					updateKilledPlayer( playerShip, updateTimeDelta );
				}
				else
				{

					// Add some spring force to the height		
					if ( playerShip.Position.Y < HOVER_LEVEL )
						playerShip.YVelocity += -HOVER_SPRING_CONSTANT * ( playerShip.Position.Y - HOVER_LEVEL ) - HOVER_DAMPING * playerShip.YVelocity;
					
					// Update the model rotation matrix				
					if ( playerShip.Suspended == false )
						playerShip.RotationMatrix *= Matrix4.RotationXyz( 0.0f, 0.0f, ( ( playerShip.YVelocity * (float)Math.PI ) / 180.0f ) );
				}
				
				// Update the Y position here
				float yPosition = playerShip.Position.Y;
				
				// Restrict the player from falling below or going above the floor level				
				if ( playerShip.Position.X > 0.0f )
				{
					// The floor is enforced only for X greater than 0.
					if ( yPosition < FLOOR_LEVEL )
					{
						// Bounce Player off the floor
						playerShip.YVelocity *= -RESTITUTION;
						// Mirrors the penetration above the floor: height 1.0 becomes 1.2, and a
						// vertical speed of -2 becomes 1.3.
						yPosition = FLOOR_LEVEL + ( FLOOR_LEVEL - playerShip.Position.Y );
						
						// While not suspended XVelocity is at least 6.5, giving 1.625, which is
						// capped to 1. It drops below 1 only once XVelocity falls under 4.
						scrapeAmplitude_ = ( playerShip.XVelocity / 4.0f );
						if ( scrapeAmplitude_ > 1.0f ) scrapeAmplitude_ = 1.0f;
					}
					// Add some spark effects under a given threshold
					if ( yPosition < FLOOR_LEVEL + SCRAPE_THRESHOLD )
					{						
						scrapeAmplitude_ = ( playerShip.XVelocity / 4.0f );
						if ( scrapeAmplitude_ > 1.0f ) scrapeAmplitude_ = 1.0f;
						
						float scrapeAmplitudeDistribution;
						
						// The random threshold lies in [0, 0.5), so a distribution of 0.5 or more
						// always sparks. A cubed amplitude of 0.7 gives 0.343, which sparks on
						// about 69% of steps.
						if ( scene.IsChallenge || scene.RandomGeneratedObjects == false )
							scrapeAmplitudeDistribution = scrapeAmplitude_;
						else						
							scrapeAmplitudeDistribution = scrapeAmplitude_ * scrapeAmplitude_ * scrapeAmplitude_;
						
						
						// Apply a number function to the amplitude to make the sparks more infrequent
						if ( scrapeAmplitudeDistribution >= (float)rand_.NextDouble() * 0.5f )
						{	
							ParticleEmitterMessage emitterMessage = new ParticleEmitterMessage();
							emitterMessage.ShowEmitter = ParticleEmitterMessage.EmitterType.EMITTER_SCRAPE_SPARK;
							MessageSystem.Instance.postMessage(emitterMessage);
						}					
					}					
					else
					{
						// Slow down the scrape sound if we are not scraping anymore
						scrapeAmplitude_ -= updateTimeDelta * 4.0f;
						// Decays at 4 per second, so a full amplitude reaches silence in 0.25 s.
						if ( scrapeAmplitude_ < 0.0f )
							scrapeAmplitude_ = 0.0f;	
					}
					GameSoundManager.Instance.setAmplitude("ScrapeWall", scrapeAmplitude_ );	
				}
				
				// Get the average height of the ship to calculate the level
				// though just worked relative height for now
				yPosition += playerShip.YVelocity * updateTimeDelta;
				
				// Update the player position in the game
				playerShip.Position = new Vector3( playerShip.Position.X + ( playerShip.XVelocity * updateTimeDelta ), yPosition, playerShip.Position.Z );					
			}	
			
			// Calculate the goal of the engine pitch from the current values						
			if (  playerShip.Position.X < scene.XEndPosition ) 
				targetEnginePitch_ = playerShip.velocityToPitch();
			else 
				targetEnginePitch_ = 0.0f;
			// smooth out the acceleration of the engine
			currentEnginePitch_ += ( targetEnginePitch_ - currentEnginePitch_ ) * (float)deltaTime;
			// Set the current engine pitch
			GameSoundManager.Instance.setPitch("Engine", currentEnginePitch_);
			
			// Pitch closes a deltaTime fraction of its gap each frame, about 0.017 at 1/60 s. Past
			// the end the target is 0, so engine volume fades along with the pitch.
			if ( playerShip.Position.X >= scene.XEndPosition )
				GameSoundManager.Instance.setAmplitude("Engine", currentEnginePitch_ );			
				
			// complete the state
			setState(  PhaseState.COMPLETE );
			return getState();			
		}
		
		private void updateKilledPlayer( PlayerShip playerShip, float deltaTimeValue )
		{
			// Each step multiplies speed by (1 - step), about 0.983 at 1/60 s.
			if ( playerShip.XVelocity > STOP_THRESHOLD )
			{				
				// Proportional approach to time on for all frame rates
				if ( deltaTimeValue < 1.0f )
					playerShip.XVelocity *= ( 1.0f - deltaTimeValue );
				else
					playerShip.XVelocity *= 0.5f; // is a time delta greater than a second, then stop fast
				
				
				Random r = new Random();
				
				// A 20% chance per step toggles engineAmplitude_ between 0 and 1, so the engine
				// volume flips between 1.0 and 0.3.
				if ( r.NextDouble() < 0.2 )
				{				
					engineAmplitude_ = 1.0f - engineAmplitude_;
					GameSoundManager.Instance.setAmplitude("Engine", 1.0f - engineAmplitude_ * 0.7f );			
				}
				
				// At 1/60 s and a speed of 6 or more, each axis turns by up to 0.1 rad per step.
				// Below a speed of 1, both this range and YVelocity shrink with the speed.
				float randomRotationRange = deltaTimeValue * FMath.Clamp( playerShip.XVelocity, 0, VELOCITY_JUDDER_LIMIT );
				if ( playerShip.XVelocity < 1 )
				{
					randomRotationRange *= playerShip.XVelocity;
					
					// Slow down the rate of the flip
					playerShip.YVelocity *= playerShip.XVelocity;
				}					
				
				// convert to Euler
				float Y = (float)( r.NextDouble() * randomRotationRange);
				float X = (float)( r.NextDouble() * randomRotationRange);
				float Z = (float)( r.NextDouble() * randomRotationRange );
				
				// update the position
				playerShip.Position = new Vector3( playerShip.Position.X, playerShip.Position.Y, playerShip.Position.Z );
				
				// update the angle
				playerShip.RotationMatrix *= Matrix4.RotationXyz( ( ( playerShip.YVelocity * 2.0f * (float)Math.PI ) / 180.0f ), X, Y );
			}
			else if (  playerShip.XVelocity != 0.0f )
			{
				// Zeroing the speed makes this branch run once, so sounds stop and game over is
				// requested a single time.
				playerShip.XVelocity = 0.0f;
				GameSoundManager.Instance.stopMusic();
				GameSoundManager.Instance.stopSound("ScrapeWall");	
				GameSoundManager.Instance.stopSound("Engine");
				GameSystem.Instance.changeState<GameOverState>();
			}
		}
					
		private void killShip( PlayerShip playerShip )
		{
			// Invincible skips the kill entirely; only the log line still runs.
			if ( UserData.Instance.Invincible == false )
			{
				playerShip.Killed = true;
				playerShip.Suspended = true;
				playerShip.YVelocity += 2.0f;
				GameSoundManager.Instance.playSound("HitBarrier");
				GameSoundManager.Instance.playSound("HitShip");	
				GameSoundManager.Instance.setAmplitude("Engine", 0.0f );			
			}	
			
			Console.WriteLine("KILL");
		}
		
		private void suspendShip( PlayerShip playerShip, float shipXVelocity, float shipYVelocity )
		{
			playerShip.Suspended = true;
			playerShip.XVelocity = shipXVelocity;
			playerShip.YVelocity = shipYVelocity;
					
			GameSoundManager.Instance.stopSound("ScrapeWall");	
			GameSoundManager.Instance.stopSound("Engine");		
			
			Console.WriteLine("SUSPEND");			
		}
		
		private void resumeShip( PlayerShip playerShip, float playerVelocity )
		{
			playerShip.Suspended = false;	
			// Also clears Killed. ScrapeWall restarts as a loop at zero amplitude, and the floor
			// code raises it later.
			playerShip.Killed = false;	
			playerShip.XVelocity = playerVelocity;
			GameSoundManager.Instance.playSound("ScrapeWall",true);
			GameSoundManager.Instance.setAmplitude("ScrapeWall", 0.0f );		
			
			Console.WriteLine("RESUME");
		}
		
		private void damageShip( PlayerShip playerShip, float velocityReduction, uint coinReduction )
		{
			UserData userData 				= UserData.Instance;
			float maxDefaultDensityUpgrade 	= userData.DensityIncreaseAmount * userData.MaxShopDensityUpgradeLevel;
			float normalisedDensity 		= userData.Density / maxDefaultDensityUpgrade;
		
			float injuryAmount 				= 0.92f - velocityReduction;
			// With a reduction of 0.8 and half density the factor is 0.8 + 0.12 × 0.5 = 0.86; zero
			// density gives 0.8 and full density gives 0.92.
			playerShip.XVelocity 		   *= velocityReduction + ( injuryAmount * normalisedDensity ); 				//lose 8% of velocity (default) + distribute a potential 8 to 10% ( added injuryAmount )
			playerShip.YVelocity 		   += 1.5f;
			// Truncates toward zero: 10 coins with a ThiefShield of 0.55 removes 5.
			playerShip.CurrentCredits 	   -= (int)( (float)coinReduction * userData.ThiefShield );
			if ( playerShip.CurrentCredits < 0 ) playerShip.CurrentCredits = 0;											//clamp credits at zero
			userData.stopTemporaryBoost();																				//stop boosting
			
			Console.WriteLine("DAMAGE");
		}
	}
}
