/*
 * Turns lane-change input into sideways movement of the player ship. Each call reads queued
 * PlayerControlMessages, gamepad buttons and touches, but only while the ship has not passed the
 * scene's end X and is not suspended. An accepted lane change shifts a stored target Z by one lane
 * spacing and sets a roll angle. The ship's Z and X rotation are then eased toward those targets
 * on every call, and the roll target falls back to zero once RESET_ROLL_TIME has passed since the
 * last lane request. checkLaneAccess refuses moves into lanes covered by broken or empty track
 * pieces.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using System.Collections.Generic;

namespace galdanix
{
	public class GameUpdatePlayerInputPhase :  Phase
	{
		private enum Direction
		{
			LEFT = 0,
			RIGHT
		}

		/// <summary>
		/// Added to the user's Dexterity to give the fraction of the remaining Z gap that is closed
		/// per second in process.
		/// </summary>
		private const float SWITCH_SPEED = 3.5f;		
		private const float RESET_ROLL_TIME = 0.15f; // how long to jerk the zRotation	
	
		private bool targetPositionSetup_ = false;
		private bool touchInputEnabled_ = true;		
		/// <summary>
		/// Set at the end of each process call, so the gamepad and touch handlers read the previous
		/// call's value. Message input ignores it.
		/// </summary>
		private bool switchingDisabled_ = false;		
		private Vector3 playerTargetPosition_ = Vector3.Zero;	
	
		private float rotationRollTimer_ = 0.0f;
		private float zRotationSpeed_ = 6.0f;
		private float currentXRotation_ = 0.0f;
		private float targetXRotation_ = 0.0f;
		
		public GameUpdatePlayerInputPhase()
		{
		}   
    
		override public void cleanUp()
		{
		}
		
		override public PhaseState process()
		{		
			GameScene scene = GameSceneManager.Instance.getCurrentScene();			
			if ( scene == null )
			{
				setState(  PhaseState.COMPLETE );
				return getState();					
			}
			
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();						
			if ( playerShip == null )
			{
				setState(  PhaseState.COMPLETE );
				return getState();
			}
						
			if ( playerShip.Position.X <= scene.XEndPosition 
				&& playerShip.Suspended == false )
			{				
				handleMessageInput();
				handleGamePadInput();
				handleTouchEvents();
			}
		
			// Update the player position by the calculated target position			
			float deltaTime = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			
			Vector3 playerPosition = playerShip.Position;
			// This runs after the input handlers, so on the first call that finds a ship it
			// replaces any target they set with the ship's own position.
			if ( targetPositionSetup_ == false )
			{
				playerTargetPosition_ = new Vector3( playerPosition.X, playerPosition.Y, playerPosition.Z );
				targetPositionSetup_ = true;
			}
			
			if ( playerShip.TargetLaneReset )
			{
				playerTargetPosition_.Z = playerShip.Position.Z;
				playerShip.TargetLaneReset = false;
			}
			
			// Exponential ease: with Dexterity 0 and a 1/60 s step, 3.5/60 ≈ 0.058, so about 5.8%
			// of the remaining gap is closed this call.
			playerPosition.Z += ( playerTargetPosition_.Z - playerPosition.Z ) * ( SWITCH_SPEED + UserData.Instance.Dexterity ) * deltaTime;
			playerShip.Position = new Vector3( playerPosition.X, playerPosition.Y, playerPosition.Z );
						
			// Smooth out the rotation for a rolling motion when turning
			currentXRotation_ += ( targetXRotation_ - currentXRotation_ ) * ( deltaTime * zRotationSpeed_ );
					
			// Apply the rotation to the player ship			
			playerShip.RotationMatrix = Matrix4.RotationX( FMath.Radians(currentXRotation_));				
			
			
			// Disable switching if the ship is too high or suspended
			if ( playerShip.Position.Y > 2.0f || playerShip.DisableMovement )
				switchingDisabled_ = true;
			else
				switchingDisabled_ = false;
					
			// Make the roll reset to the targetRotation after a certain amount of time
			rotationRollTimer_ += deltaTime;
			// Only changeLane resets the timer, so once it passes 0.15 s this posts a HUD message
			// and zeroes the roll target on every call until the next lane request.
			if ( rotationRollTimer_ >= RESET_ROLL_TIME )
			{
				HudMessage hudMessage = new HudMessage();
				hudMessage.UpdateHudXPosition = true;
				hudMessage.HudXTargetPosition = 0.0f;
				MessageSystem.Instance.postMessage(hudMessage);				
				targetXRotation_ = 0.0f;
			}
			
			setState(  PhaseState.COMPLETE );
			return getState();		
		}
		
		private void handleMessageInput()
		{
			// Drains the whole queue. Each message can move one lane and overwrites
			// touchInputEnabled_, so the last message read decides its value.
			while( !MessageSystem.Instance.queueEmpty<PlayerControlMessage>() )
			{
				PlayerControlMessage controlMessage = MessageSystem.Instance.getMessage<PlayerControlMessage>();
				if ( controlMessage.Control == PlayerControlMessage.ControlType.MOVE_LEFT )
					changeLane( Direction.LEFT );
				if ( controlMessage.Control == PlayerControlMessage.ControlType.MOVE_RIGHT )
					changeLane( Direction.RIGHT );
				touchInputEnabled_ = controlMessage.TouchControlEnabled;
			}			
		}
		
		private void handleGamePadInput()
		{
			if ( switchingDisabled_ ) return;
		
			GamePadButtons gamePadButtons = aqua.PeripheralSystem.Instance.GamePadData.ButtonsDown;			
			if ( (gamePadButtons & GamePadButtons.Left) != 0 
				|| (gamePadButtons & GamePadButtons.L) != 0  )
				changeLane( Direction.LEFT );
			
			if ( (gamePadButtons & GamePadButtons.Right) != 0
				|| (gamePadButtons & GamePadButtons.R) != 0 )
				changeLane( Direction.RIGHT );	
			
			// Any of these buttons opens the pause state, but only while touch input is enabled.
			if ( (gamePadButtons & GamePadButtons.Back) != 0
				|| (gamePadButtons & GamePadButtons.Circle) != 0
				|| (gamePadButtons & GamePadButtons.Square) != 0
				|| (gamePadButtons & GamePadButtons.Triangle) != 0 )
					if ( touchInputEnabled_ )
						GameSystem.Instance.pushState<GamePauseLoadState>();
		}		
		
		private void handleTouchEvents()
		{
			if ( switchingDisabled_ ) return;
		
			if ( touchInputEnabled_ )		
			{
				List<TouchData> touchData = aqua.PeripheralSystem.Instance.TouchData;
				
				// Every touch in Down status is handled, so two qualifying touches in one call can
				// move two lanes.
				foreach ( TouchData data in touchData )
				{
					if ( data.Status == TouchStatus.Down )
					{
						// x is shifted by 0.5 and split into thirds: below 0.3 moves left, above
						// 0.7 moves right and the middle does nothing. For example, X = -0.3 gives
						// 0.2, a left move. Only touches with y below 0.35 count.
						float x = data.X + 0.5f;
						float y = data.Y;				
						
						if ( y < 0.35f )
						{				
							if ( x < 0.3f )
								changeLane( Direction.LEFT );
							else if ( x > 0.7f )
								changeLane( Direction.RIGHT );
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the target one lane spacing toward lower Z (left) or higher Z (right), unless the
		/// target is already at the end lane or checkLaneAccess refuses the new Z. A successful
		/// move posts a HUD offset of 50 for left or -50 for right. The roll target (-20 or 20) and
		/// the roll timer reset apply even when the move is refused.
		/// </summary>
		private void changeLane( Direction direction )
		{
			float laneStart 	= GameSceneManager.Instance.getCurrentScene().ZLaneStart;
			float laneSpace	 	= GameSceneManager.Instance.getCurrentScene().LaneSpace;
			float laneCount 	= GameSceneManager.Instance.getCurrentScene().LaneCount;
			if ( direction == Direction.LEFT )
			{				
				if ( playerTargetPosition_.Z > laneStart )
				{
					if ( GameSceneManager.Instance.getCurrentScene() != null )
					{
						PlayerShip player = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();						
						if ( checkLaneAccess( player.Position.X, playerTargetPosition_.Z - GameSceneManager.Instance.getCurrentScene().LaneSpace ) )
						{
							playerTargetPosition_.Z -= laneSpace;
						
							HudMessage hudMessage = new HudMessage();
							hudMessage.UpdateHudXPosition = true;
							hudMessage.HudXTargetPosition = 50.0f;
							MessageSystem.Instance.postMessage(hudMessage);	
						}
					}
				}		
				
				targetXRotation_ = -20.0f;
			}
			else
			{				
				// The highest lane Z is laneStart + laneSpace*(laneCount-1). For example, start
				// -2, spacing 2 and count 3 give lanes -2, 0 and 2, so there is no right move from
				// 2.
				if ( playerTargetPosition_.Z < laneStart + ( laneSpace * ( laneCount - 1.0f ) ) )
				{
					if ( GameSceneManager.Instance.getCurrentScene() != null )
					{
						PlayerShip player = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();	
						if ( checkLaneAccess( player.Position.X, playerTargetPosition_.Z + laneSpace ) )
						{
							playerTargetPosition_.Z += laneSpace;
						
							HudMessage hudMessage = new HudMessage();
							hudMessage.UpdateHudXPosition = true;
							hudMessage.HudXTargetPosition = -50.0f;
							MessageSystem.Instance.postMessage(hudMessage);	
						}
					}
				}			
			
				targetXRotation_ = 20.0f;
			}
			
			rotationRollTimer_ = 0.0f;
		}

		/// <summary>
		/// Returns false when there is no scene, when positionX lies more than one piece distance
		/// before XBeginPosition, or when the point falls inside the box of any broken or empty
		/// track piece; otherwise it returns true.
		/// </summary>
		public static bool checkLaneAccess( float positionX, float positionZ )
		{
			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			if ( scene == null ) return false;

			List<GameObject> brokenTrackPieces 	= scene.getObjectsOfType<TrackPieceBroken>();
			List<GameObject> emptyTrackPieces 	= scene.getObjectsOfType<TrackPieceEmpty>();
			bool returnValue 								 	= true;			
				
			if ( positionX < (scene.XBeginPosition - scene.TrackPieceDistance ) ) return false;		
			
			foreach ( GameObject trackPieceObject in brokenTrackPieces )
			{
				TrackPiece trackPiece = trackPieceObject as TrackPiece;
				// Only pieces no further ahead than one piece distance d are tested. Each box
				// spans X from the piece's X - 0.75d to its X + 0.25d, and Z over half the track
				// width on each side. For example, d = 4 and a piece at X 100 cover X 97 to 101.
				if ( trackPiece.Position.X <= positionX + scene.TrackPieceDistance )
				{		
					float trackOffset 	= scene.TrackPieceDistance * 0.5f;
					float trackHalfWidth 	= scene.TrackWidth * 0.5f;			
					float min_X 			= trackPiece.Position.X - trackOffset - trackOffset * 0.5f;
					float max_X 			= trackPiece.Position.X + trackOffset - trackOffset * 0.5f;
					float min_Z 			= trackPiece.Position.Z - trackHalfWidth;
					float max_Z 			= trackPiece.Position.Z + trackHalfWidth;
					
					if ( positionX >= min_X 
						&& positionX <= max_X
						&& positionZ >= min_Z
						&& positionZ <= max_Z )
					{
						returnValue = false;
						break;
					}
				}
			}
			
			foreach ( GameObject trackPieceObject in emptyTrackPieces )
			{
				TrackPiece trackPiece = trackPieceObject as TrackPiece;
				if ( trackPiece.Position.X <= positionX + scene.TrackPieceDistance )
				{	
					float trackOffset 	= scene.TrackPieceDistance * 0.5f;
					float trackHalfWidth 	= scene.TrackWidth * 0.5f;			
					float min_X 			= trackPiece.Position.X - trackOffset - trackOffset * 0.5f;
					float max_X 			= trackPiece.Position.X + trackOffset - trackOffset * 0.5f;
					float min_Z 			= trackPiece.Position.Z - trackHalfWidth;
					float max_Z 			= trackPiece.Position.Z + trackHalfWidth;
					
					if ( positionX >= min_X 
						&& positionX <= max_X
						&& positionZ >= min_Z
						&& positionZ <= max_Z )
					{
						returnValue = false;
						break;
					}
				}
			}
				
			return returnValue;
		}
	}
}
