/*
 * Makes the "Game3DCamera" wander: each call moves its position and look-at point a step along
 * eased paths toward random targets. When a path's progress passes 1, it restarts from the
 * camera's current value toward a new target. Position and look-at keep separate progress, so they
 * retarget at different times, and the look-at height is drawn at or below the camera target's
 * height.
 */
using aqua;
using Sce.PlayStation.Core;
using System;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class FrontEndUpdateCameraPhase :  Phase
	{		
		private const float X_LIMIT = 20.0f;
		private const float Y_LIMIT = 8.0f;
		private const float Z_LIMIT = 13.0f;
		
		/// <summary>
		/// World units per second. Dividing it by a path's length gives the progress rate: for
		/// example, a 15-unit path advances 3/15 = 0.2 per second and takes about 5 seconds.
		/// </summary>
		private double CAMERA_SPEED = 3.0;
		private double LOOKAT_SPEED = 1.7100000381469727;
		
		private Random random_ = new Random();		
		private double scaledCameraSpeed_ = 10.0;		
		private double scaledLookAtSpeed_ = 10.0;		
		
		/// <summary>
		/// Progress starts at 0 with a zero target and a scaled speed of 10, so the first path runs
		/// from the start vector to the origin in about 0.1 s before the first random target is
		/// drawn.
		/// </summary>
		private double cameraPoint_ = 0.0;		
		private double lookAtPoint_ = 0.0;		
		
		private Vector3 cameraStart_ = new Vector3(0.0f, 10.0f, -20.0f);		
		private Vector3 lookAtStart_ = new Vector3(0.0f, 10.0f, -20.0f);
		private Vector3 cameraTarget_ = new Vector3();		
		private Vector3 lookAtTarget_ = new Vector3();		
		
		
		public FrontEndUpdateCameraPhase()
		{
			GraphicsCamera camera = GameSystem.Instance.getCamera("Game3DCamera");
			camera.Position = new Vector3( 0, 0, 0 );
			camera.FarClip = 100;
		}
		
		override public void cleanUp ()
		{
		}
		
		override public PhaseState process()
		{			
			if ( GameSceneManager.Instance.getCurrentScene() == null )
			{
				setState(  PhaseState.COMPLETE );
				return getState();		
			}
						
			GraphicsCamera camera = GameSystem.Instance.getCamera("Game3DCamera");
			if ( camera != null )
			{
				if ( cameraPoint_ > 1.0 )
				{
					cameraStart_ = camera.Position;
					cameraPoint_ = 0.0;
					cameraTarget_ = new Vector3( getBipolar() * X_LIMIT, getUnipolar() * Y_LIMIT + 2.0f, getBipolar() * Z_LIMIT );
					scaledCameraSpeed_ = CAMERA_SPEED / ( cameraTarget_ - cameraStart_ ).Length();					
				}
						
				if ( lookAtPoint_ > 1.0 )
				{
					lookAtStart_ = camera.LookAt;						
					lookAtPoint_ = 0.0;
					lookAtTarget_ = new Vector3( getBipolar() * X_LIMIT, getUnipolar() * cameraTarget_.Y, getBipolar() * Z_LIMIT );
					scaledLookAtSpeed_ = LOOKAT_SPEED / ( lookAtTarget_ - lookAtStart_ ).Length();
				}
				
				
				Vector3 delta = cameraTarget_ - cameraStart_;
				Vector3 deltaLookAt = lookAtTarget_ - lookAtStart_;			
			
				camera.Position = delta * smoothInOut( cameraPoint_ ) + cameraStart_;				
				camera.LookAt = deltaLookAt * smoothInOut( lookAtPoint_ ) + lookAtStart_;			
				
				cameraPoint_ += GameSystem.Instance.CoreTimer.DeltaTime * scaledCameraSpeed_ ;				
				lookAtPoint_ += GameSystem.Instance.CoreTimer.DeltaTime * scaledLookAtSpeed_;
			}		
			
			setState(  PhaseState.COMPLETE );
			return getState();		
		}
		
		private float getUnipolar()
		{
			return (float)random_.NextDouble();
		}
		
		private float getBipolar()
		{
			return (float)( random_.NextDouble() * 2.0 - 1.0 );
		}
		
		/// <summary>
		/// Returns (1 - (t-1)^2)^2, which is 0 at t=0, 1 at t=1 and 0.5625 at t=0.5, with zero
		/// slope at both ends. The reset checks in process run before this is called, so t stays
		/// within 0..1.
		/// </summary>
		private float smoothInOut( double normalisedValue )
		{
			// Bit of voodoo to get a smooth in and out curve on the 0-1 range
			
			float value = (float)( normalisedValue - 1.0 );
			
			value = ( 1.0f - ( value * value ) );
			
			// This generates a smooth acceleration and decent curve			
			return ( value * value );			
		}
	}
}
