/*
 * Simulates one billboard particle: update counts its remaining lifetime down, moves and spins it,
 * and rebuilds the transform and alpha that callers read through Transform and Alpha. Once the
 * lifetime runs out the particle becomes inactive and every later update returns false, which
 * tells the owner to drop it. Gravity stays zero until setGravity is called.
 */
namespace aqua
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Environment;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Input;
	using Sce.PlayStation.HighLevel.UI;
	using Sce.PlayStation.HighLevel.Model;
	
	
	public class Particle
	{
	  	public Particle(	BasicProgram			shader,
							double 					lifetime,
							double					shrinkAtTime,
							double					fadeAtTime,
							Vector3					position,
							float					scale,
							Vector3					velocity,
							float					angle,
							float					angularVelocity )
	  	{
			active_ = true;
			lifetime_ = lifetime;
			shrinkAtTime_ = shrinkAtTime;
			fadeAtTime_ = fadeAtTime;
			position_ = position;
			scale_ = scale;
			velocity_ = velocity;
			angle_ = angle;
			angularVelocity_ = angularVelocity;
			
			alpha_ = 1.0f;
			gravity_ = new Vector3( 0.0f, 0.0f, 0.0f );
			
			transform_ = new Matrix4();
			
			billboardShader_ = shader;
	  	}
	  	
	  	/// <summary>
	  	/// Returns false once the particle has expired. The lifetime is measured in the same unit
	  	/// as timeStepDouble.
	  	/// </summary>
	  	public bool update( double timeStepDouble )
	  	{
	  		float timeStep = (float)timeStepDouble;
	  		
	  		if( active_ )
	  		{
	  			lifetime_ -= timeStepDouble;
	  			if( lifetime_ <= 0.0 )
	  			{
	  				active_ = false;
	  				return false;
	  			}
	  			
	  			// Position moves by the velocity from before this step's gravity is added, so
	  			// gravity only shows up in the position from the next update on.
	  			Vector3 gravity = gravity_ * timeStep;
	  			Vector3 velocity = velocity_ * timeStep;
	  			velocity_ += gravity;
	  			position_ += velocity;
	  			
	  			angle_ += angularVelocity_ * timeStep;
	  			
	  			Matrix4 rotation = Matrix4.RotationZ( angle_ );
	  			
	  			float localScale = scale_;
	  			
	  			// The particle shrinks linearly over the last shrinkAtTime_ of its life: with
	  			// shrinkAtTime_ 0.5 and 0.25 left, the scale is halved. A shrink time of zero
	  			// never triggers, because lifetime_ is positive here.
	  			if( lifetime_ < shrinkAtTime_ )
	  			{
	  				float scaleFactor = (float)(lifetime_ / shrinkAtTime_);
	  				localScale *= scaleFactor;
	  			}
	  			
	  			// The Z scale stays 1, so only the quad's X and Y are scaled.
	  			Matrix4 scale = Matrix4.Scale( localScale, localScale, 1.0f );
	  			transform_ = Matrix4.Translation( position_ ) * rotation * scale;
	  			
	  			// Alpha is reset each step, so it stays 1 until the fade window and then falls
	  			// linearly to 0, in the same way as the shrink.
	  			alpha_ = 1.0f;
	  			if( lifetime_ < fadeAtTime_ )
	  				alpha_ = (float)( lifetime_ / fadeAtTime_ );
	  		}
	  		else
	  		{
	  			return false;
	  		}
	  		return true;
	  	}
	  	
	  	public Vector3 Position
	  	{
	  		get
	  		{
	  			return position_;
	  		}
	  	}
	  	
	  	public Matrix4 Transform
	  	{
	  		get
	  		{
	  			return transform_;
	  		}
	  	}
	  	
	  	public float Alpha
	  	{
	  		get
	  		{
	  			return alpha_;
	  		}
	  	}
	  	
	  	public void setGravity( Vector3 gravity )
	  	{
	  		gravity_ = gravity;
	  	}
	  	
		private BasicProgram 		billboardShader_;
		
		private bool 				active_;
		private double				lifetime_;
		private double				shrinkAtTime_;
		private double				fadeAtTime_;
		
		private Vector3				position_;
		private float				scale_;
		private Vector3				velocity_;
		private float				angle_;
		private float				angularVelocity_;
		private float				alpha_;
		private Vector3				gravity_;
		
		private Matrix4				transform_;
	}
}
