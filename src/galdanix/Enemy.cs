/*
 * Plain data holder for one enemy ship: its kind, forward motion values, a target Z position, and
 * separate timer and rotation fields for the lane-switching and hovering kinds. Nothing here
 * advances the timers or the hover state; other code reads and writes them through the properties.
 */
using System;
using Sce.PlayStation.Core;

namespace galdanix
{
	public class EnemyShip : GameObject
	{
		public enum EnemyType
		{
			NORMAL = 0,
			LANE_SWITCHER = 1,
			LANE_HOVERER = 2
		}

		/// <summary>
		/// Hover states in declared order, with implicit values 0 to 5; a new ship starts at
		/// NOT_SPAWNED.
		/// </summary>
		public enum HoverEnemyState
		{
			NOT_SPAWNED = 0,
			ACTIVE,
			FACING_PLAYER_STATE,
			STEAL_STATE,
			EXITING_STATE,
			END
		}

		public EnemyShip()
		{
		}

		public float Acceleration
		{
			get { return acceleration_; }
			set { acceleration_ = value; }
		}
		public float Velocity
		{
			get { return velocity_; }
			set { velocity_ = value; }
		}

		public float TargetZLocation
		{
			get { return targetZLocation_;  }
			set { targetZLocation_ = value; } 
		}
		public float SwitcherTimer
		{
			get { return switcherTimer_; }
			set { switcherTimer_ = value; }
		}
		public float SwitcherCurrentXRotation
		{
			get { return switcherCurrentXRotation_; }
			set { switcherCurrentXRotation_ = value; }
		}
		public float SwitcherTargetXRotation
		{
			get { return switcherTargetXRotation_; }
			set { switcherTargetXRotation_ = value; }
		}
		public float SwitcherRollTimer
		{
			get { return switcherRollTimer_; }
			set { switcherRollTimer_ = value; }
		}

		public float HoverTimer
		{
			get { return hoverTimer_; }
			set { hoverTimer_ = value; }
		}
		public float HoverCurrentYRotation
		{
			get { return hoverCurrentYRotation_; }
			set { hoverCurrentYRotation_ = value; }
		}
		public HoverEnemyState HoverState
		{
			get { return enemyHoverState_; }
			set { enemyHoverState_ = value; }
		}
		public EnemyType Type
		{
			get { return type_; }
			set { type_ = value; }
		}

		public Vector3 HoverEnemyDirection
		{
			get { return hoverEnemyDirection_; }
			set { hoverEnemyDirection_ = value; }
		}

		private EnemyType type_;
		private float acceleration_;
		private float velocity_;
		private float targetZLocation_;

		/// <summary>
		/// Switcher and hover fields start at zero, so a new ship begins with no elapsed time and
		/// no rotation.
		/// </summary>
		private float switcherTimer_ = 0.0f;
		private float switcherCurrentXRotation_ = 0.0f;
		private float switcherTargetXRotation_ = 0.0f;
		private float switcherRollTimer_ = 0.0f;

		private float hoverTimer_ = 0.0f;
		private float hoverCurrentYRotation_ = 0.0f;
		private HoverEnemyState enemyHoverState_ = HoverEnemyState.NOT_SPAWNED;
		/// <summary>
		/// Hover direction defaults to the unit X axis (1,0,0).
		/// </summary>
		private Vector3 hoverEnemyDirection_ = Vector3.UnitX;
	}
}
