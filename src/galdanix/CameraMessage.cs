/*
 * Carries camera instructions through the message system. Each camera setting is paired with an
 * Update flag that its property setter raises. A receiver can therefore tell which values this
 * message actually assigned and which are only field defaults. Nothing in this class clears the
 * flags.
 */
using System;
using Sce.PlayStation.Core;
using aqua;

namespace galdanix
{
	public class CameraMessage : Message
	{
		public enum CameraMode
		{
			MODE_SHIP_FOLLOW,
			MODE_CAMERA_FLY,
		};
		
		/// <summary>
		/// Registers the message under the fixed name "CameraMessage" with the Message base.
		/// </summary>
		public CameraMessage () : base("CameraMessage")
		{

		}
		
		/// <summary>
		/// Assigning any of these properties sets its paired flag, even when the new value equals
		/// the old one.
		/// </summary>
		public CameraMode Mode
		{
			get {return mode_;}
			set 
			{
				mode_ = value; 
				ModeUpdate = true;
			}
		}
	
		public Vector3 TargetPosition
		{
			get {return targetPosition_;}
			set {
				targetPosition_ = value;
				TargetPositionUpdate = true;
			}
		}
		
		public Vector3 TargetLookAtPosition
		{
			get {return targetLookAtPosition_;}
			set 
			{
				targetLookAtPosition_ = value;
				TargetLookAtUpdate = true;
			}
		}
		
		public Single FlySpeed
		{
			get {return flySpeed_;}
			set 
			{
				flySpeed_ = value;
				FlySpeedUpdate = true;
			}
			
		}
		
		public Single LookAtSpeed
		{
			get {return lookAtSpeed_;}
			set 
			{
				lookAtSpeed_ = value;
				LookAtSpeedUpdate = true;
			}
		}
		
		public Single ScreenShakeTime
		{
			get {return screenShakeTime_;}
			set
			{
				screenShakeTime_ = value;
				ScreenShakeTimeUpdate = true;
			}
		}
		
		public Single ScreenShakeAmount
		{
			get {return screenShakeAmount_;}
			set 
			{
				screenShakeAmount_ = value;
				ScreenShakeAmountUpdate = true;
			}
		}
		
		public Single TargetFOV
		{
			get {return targetFOV_;}
			set
			{
				targetFOV_ = value;
				TargetFOVUpdate = true;
			}
		}
		
		public Single TargetFOVChangeSpeed
		{
			get {return targetFOVChangeSpeed_;}
			set {
				targetFOVChangeSpeed_ = value;
				TargetFOVChangeSpeedUpdate = true;
			}
		}
		
		/// <summary>
		/// The flags start false and can also be set or cleared directly through their own setters.
		/// </summary>
		public bool ModeUpdate { get; set; }
		public bool TargetPositionUpdate { get; set; }
		public bool TargetLookAtUpdate { get; set; }
		
		public bool FlySpeedUpdate { get; set; }
		public bool LookAtSpeedUpdate { get; set; }
		public bool ScreenShakeTimeUpdate { get; set; }
		public bool ScreenShakeAmountUpdate { get; set; }
		
		public bool TargetFOVUpdate { get; set; }
		public bool TargetFOVChangeSpeedUpdate { get; set; } 
		
		/// <summary>
		/// A receiver sees these defaults for any value whose flag stays false: follow mode, zero
		/// vectors and speeds, shake amount 0.1, field of view 80 and change speed 1.
		/// </summary>
		private CameraMode mode_ = CameraMode.MODE_SHIP_FOLLOW;
		private Vector3 targetPosition_ = Vector3.Zero;
		private Vector3 targetLookAtPosition_ = Vector3.Zero;
		private Single flySpeed_ = 0.0f;
		private Single lookAtSpeed_ = 0.0f;
		private Single screenShakeTime_= 0.0f;
		private Single screenShakeAmount_ = 0.1f;
		
		private Single targetFOV_ = 80.0f;
		private Single targetFOVChangeSpeed_ = 1.0f;
	}
}
