/*
 * Carries the parameters of a teleport. The teleport effect phase reads the start and target
 * positions and the move speed; the message also holds stretch and time-scale values.
 */
using Sce.PlayStation.Core;

namespace galdanix
{	
	// A message to trigger a teleport effect
	public class TeleportEffectMessage : aqua.Message
	{
		private float stretchValue_;
		private float timeScale_;
		private float moveSpeed_;
		private Vector3 startPosition_;
		private Vector3 teleportPosition_;
		
		public TeleportEffectMessage() : base("TeleportEffectMessage")
		{
			// Every scalar defaults to 1 and both positions to zero, so an unfilled message moves
			// the ship from the origin to the origin.
			stretchValue_ = 1.0f;
			timeScale_ = 1.0f;
			moveSpeed_ = 1.0f;
			startPosition_ = Vector3.Zero;
			teleportPosition_ = Vector3.Zero;
		}

		#region Public Mutators
		
		public float StretchValue
       	{
           	set { stretchValue_ = value; }
			get { return stretchValue_; }
       	}
		
		public float TimeScale
       	{
           	set { timeScale_ = value; }
			get { return timeScale_; }
       	}
		
		/// <summary>
		/// Rate at which the phase's progress rises per unit of game-timer delta; a value of 1
		/// crosses the path in about one unit.
		/// </summary>
		public float MoveSpeed
       	{
           	set { moveSpeed_ = value; }
			get { return moveSpeed_; }
       	}

		public Vector3 StartPosition
		{
			set { startPosition_ = value; }
			get { return startPosition_; }
		}

		public Vector3 TeleportPosition
		{
			set { teleportPosition_ = value; }
			get { return teleportPosition_; }
		}
		
		#endregion
	}
}
