/*
 * State for the player's ship: credits, velocities, elapsed time and distance, and flags for
 * suspension, death, deceleration, teleporting and bombs. A new ship starts suspended with X
 * velocity SUSPENDED_VELOCITY, movement enabled and updates allowed. Other code reads and writes
 * these values through the properties.
 */
using Sce.PlayStation.Core;

namespace galdanix
{
	public class PlayerShip : GameObject
	{
		public const float SUSPENDED_VELOCITY = 10.0f;

		public PlayerShip()
		{
			DisableMovement = false;
			AllowUpdate = true;
		}

		/// <summary>
		/// Runs only when the garbage collector finalizes the ship, so the two sounds stop at a
		/// time the collector chooses, not when the ship leaves play.
		/// </summary>
		~PlayerShip()
		{
			GameSoundManager.Instance.stopSound( "ScrapeWall" );
			GameSoundManager.Instance.stopSound( "Engine" );
		}

		public int CurrentCredits
		{
			get { return currentCredits_; }
			set { currentCredits_ = value; }
		}

		public float XVelocity
		{
			get { return xVelocity_; }
			set { xVelocity_ = value; }
		}

		public float YVelocity
		{
			get { return yVelocity_; }
			set { yVelocity_ = value; }
		}

		public float Time
		{
			get { return time_; }
			set { time_ = value; }
		}

		public float Distance
		{
			get { return distance_; }
			set { distance_ = value; }
		}

		public bool Suspended
		{
			get { return suspended_; }
			set { suspended_ = value; }
		}

		public bool Killed
		{
			get { return killed_; }
			set { killed_ = value; }
		}

		public bool TargetLaneReset
		{
			get { return targetLaneReset_; }
			set { targetLaneReset_ = value; }
		}

		public bool Decelerating
		{
			get { return decelerating_; }
			set { decelerating_ = value; }
		}

		public bool Teleporting
		{
			get { return teleporting_; }
			set { teleporting_ = value; }
		}

		public bool BombActivated
		{
			get { return bombActivated_; }
			set { bombActivated_ = value; }
		}

		/// <summary>
		/// Disables movement for the ship.
		/// </summary>
		public bool DisableMovement
		{
			set { disableMovement_ = value; }
			get { return disableMovement_; }
		}

		public bool AllowUpdate
		{
			set { allowUpdate_ = value; }
			get { return allowUpdate_; }
		}

		/// <summary>
		/// Scales X velocity by 0.01; at the starting velocity of 10 this gives 0.1, and it is
		/// negative when X velocity is.
		/// </summary>
		public float velocityToPitch()
		{
			return xVelocity_ * 0.01f;
		}

		public float SurvivalTargetDistance
		{
			get {return survivalTargetDistance_;}
			set {survivalTargetDistance_= value;}
		}

		private bool disableMovement_;
		private bool allowUpdate_;
		private float survivalTargetDistance_;

		private int currentCredits_ = 0;
		/// <summary>
		/// Starts at SUSPENDED_VELOCITY (10), matching suspended_ starting as true.
		/// </summary>
		private float xVelocity_ = SUSPENDED_VELOCITY;
		private float yVelocity_ = 0.0f;

		private float time_ = 0.0f;
		private float distance_ = 0.0f;
		private bool suspended_ = true;

		private bool killed_ = false;

		private bool targetLaneReset_ = false;

		private bool decelerating_ = false;
		private bool teleporting_ = false;

		private bool bombActivated_ = false;
	}
}
