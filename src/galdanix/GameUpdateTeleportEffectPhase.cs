/*
 * Drives the player-ship teleport each frame. It takes the newest TeleportEffectMessage, then
 * moves the first PlayerShip in the current scene in a straight line from start to target while
 * marking the ship as teleporting. On arrival it restores the ship's scale, resets its lane
 * targeting and posts a ship-follow camera message. The phase reports COMPLETE on every call.
 */
using Sce.PlayStation.Core;

namespace galdanix
{	
	// This phase moves the player ship along a teleport
	public class GameUpdateTeleportEffectPhase : aqua.Phase
	{
		/// <summary>
		/// Stays true until the ship arrives. If no scene or player is found, it stays set and the
		/// move continues once one exists.
		/// </summary>
		private bool effectStarted_ = false;
		private float teleportSpeed_ = 0.0f;
		private float positionPoint_ = 0.0f;
		private Vector3 startPosition_ = Vector3.Zero;
		private Vector3 targetPosition_ = Vector3.Zero;
		
		public GameUpdateTeleportEffectPhase()
		{
		}
		
		public override void cleanUp()
		{
		}

        public override aqua.Phase.PhaseState process()
        {
			// First process any messages
            while(!aqua.MessageSystem.Instance.queueEmpty<TeleportEffectMessage>() )
            {
                TeleportEffectMessage message = aqua.MessageSystem.Instance.getMessage<TeleportEffectMessage>();
					effectStarted_ = true;
					startPosition_ = message.StartPosition;
					targetPosition_ = message.TeleportPosition;
					teleportSpeed_ = message.MoveSpeed;
					positionPoint_ = 0.0f; // Start at the beginning of the curve		
			}
			
			if(effectStarted_ == true)
			{
				GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
					
				PlayerShip player = null;
				if(currentScene != null)
					player = currentScene.getFirstObjectOfType<PlayerShip>();
				if(player != null)
				{
					player.Teleporting = true;
					Vector3 position = player.Position;
					float delta = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
						// Progress is normalised: with MoveSpeed 2 and a delta of 0.016 it gains
						// 0.032 per call and passes 1.0 on the 32nd call.
						positionPoint_ += (delta * teleportSpeed_);
						if(positionPoint_ > 1.0f)
						{
							effectStarted_ = false;	
							// Clamping before the Lerp below puts the ship exactly on the target
							// on the final call.
							positionPoint_ = 1.0f;
							player.Teleporting = false;
							player.TargetLaneReset = true;
							player.Scale = new Vector3(1.0f, 1.0f, 1.0f);
							CameraMessage cameraMessage = new CameraMessage();
							cameraMessage.Mode = CameraMessage.CameraMode.MODE_SHIP_FOLLOW;
							cameraMessage.TargetFOV = 80.0f;
							cameraMessage.TargetFOVChangeSpeed = 4.0f;
							aqua.MessageSystem.Instance.postMessage<CameraMessage>( cameraMessage );
						}
						position = startPosition_.Lerp(targetPosition_, positionPoint_);
						player.Position = position;	
				}		
			}	
			setState(aqua.Phase.PhaseState.COMPLETE);	
				
	        return 	getState();
        }
	}
}
