/*
 * Spawns and draws groups of particles from a shared set of settings. Each ParticleEmitter update
 * first ages its particles and removes the dead ones. Then, while the emitter's own lifetime
 * lasts, it releases a burst every timeBetweenParticles_, giving each particle a random velocity
 * and spin. After the lifetime ends it keeps updating the survivors; once none remain it disposes
 * its texture and returns false. render draws each live particle as a four-vertex triangle strip,
 * setting per-particle uniforms on the billboard shader.
 */
namespace aqua
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Environment;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Input;
	using Sce.PlayStation.HighLevel.UI;
	using Sce.PlayStation.HighLevel.Model;
	
	
	/// <summary>
	/// A plain settings record read by ParticleEmitter. velocityRange_ and angularVelocityRange_
	/// give the half-width of the random spread around their base values.
	/// </summary>
	public class ParticleEmitterDetails
	{
		public enum Blend
		{
			BLEND_NORMAL,
			BLEND_ADDITIVE
		};
		
		public ParticleEmitterDetails()
		{
		}
		
		public string		group_ = "";
		public string		textureId_ = "";
		public float		lifetime_ = 0.0f;
		public float 		particleLifetime_ = 0.0f;
		public float		particleShrinkAt_ = 0.0f;
		public float		particleFadeAt_ = 0.0f;
		public float		timeBetweenParticles_ = 0.0f;
		/// <summary>
		/// count_ is the number of particles per burst and maximum_ caps how many may be alive at
		/// once, so a maximum of zero emits nothing.
		/// </summary>
		public uint 		count_ = 0;
		public uint			maximum_ = 0;
		public float		scale_ = 1.0f;
		public float		angle_ = 0.0f;
		public float		angularVelocityBase_ = 0.0f;
		public float		angularVelocityRange_ = 0.0f;
		public Vector3		velocityBase_ = new Vector3( 0.0f, 0.0f, 0.0f );
		public Vector3		velocityRange_ = new Vector3( 0.0f, 0.0f, 0.0f );
		public Vector3		gravity_ = new Vector3( 0.0f, 0.0f, 0.0f );
		public Blend		blending_ = Blend.BLEND_NORMAL;
		public Sprite 		sprite_ = null;
	};
	
	public class ParticleEmitter
	{
	  	public ParticleEmitter( string					name, 
								Vector3					position,
								ref ParticleEmitterDetails details
							  )
	  	{
			name_ = name;
			position_ = position;
			details_ = details;
			
			timer_ = 0.0;
			// Starting the sub-timer at the full interval makes the first update emit a burst
			// straight away.
			subTimer_ = details.timeBetweenParticles_;
			
			texture_ = new Texture2D( details.textureId_, false );
			billboardShader_ = ShaderManager.Instance.getShaderProgram( "BILLBOARD_SHADER" );
		}
		
		public bool update( double timeStep )
		{
			// Update Particles first. Dead particles should be removed.
			if( particles_.Count > 0 )
			{
				// Iterating backwards keeps the indices of unvisited particles valid after
				// RemoveAt.
				for( int index = particles_.Count - 1; index >= 0; index -= 1 )
				{
					if( particles_[ index ].update( timeStep ) == false )
						particles_.RemoveAt( index );
				}
			}
			
			// Then generate new particles.
			timer_ += timeStep;
			
			if( timer_ < details_.lifetime_ )
			{
				subTimer_ += timeStep;
				// At most one burst happens per update. The interval is subtracted only once, so a
				// long step leaves its excess in subTimer_ for later updates.
				if( subTimer_ >= details_.timeBetweenParticles_ )
				{
					subTimer_ -= details_.timeBetweenParticles_;
					for( uint p = 0; p < details_.count_; p++ )
					{
						if( particles_.Count < details_.maximum_ )
						{
							Vector3 velocity = new Vector3( 0.0f, 0.0f, 0.0f );
							// The random factor lies in [-1, 1), so a base of 2 with a range of
							// 0.5 gives a component in [1.5, 2.5).
							velocity.X = details_.velocityBase_.X + details_.velocityRange_.X * (((float)random_.NextDouble() - 0.5f) * 2.0f);
							velocity.Y = details_.velocityBase_.Y + details_.velocityRange_.Y * (((float)random_.NextDouble() - 0.5f) * 2.0f);
							velocity.Z = details_.velocityBase_.Z + details_.velocityRange_.Z * (((float)random_.NextDouble() - 0.5f) * 2.0f);
							
							float angularVelocity = details_.angularVelocityBase_ + details_.angularVelocityRange_ * (((float)random_.NextDouble() - 0.5f) * 2.0f);
							
							// The emitter's current position is passed in by value, so a later
							// setPosition changes only where new particles start.
							Particle particle = new Particle( billboardShader_, 
																details_.particleLifetime_, 
																details_.particleShrinkAt_, 
																details_.particleFadeAt_,
																position_,
																details_.scale_, 
																velocity, 
																details_.angle_, 
																angularVelocity );
							
							particle.setGravity( details_.gravity_ );
							// A zero step leaves the particle in place but builds its transform
							// and alpha before it is first drawn. A particle lifetime of zero or
							// less makes the particle inactive here, and it is removed on the next
							// update.
							particle.update( 0.0 );
							
							particles_.Add( particle );
						}
					}
				}
			}
			else
			{
				// Past the emitter's lifetime the method keeps returning true until the last
				// particle has expired.
				if( particles_.Count == 0 )
				{
					if( texture_ != null )
					{
						texture_.Dispose();
						texture_ = null;
					}
					return false;
				}
			}
			
			return true;
		}
	  	
	  	public void render()
	  	{
	  		if( particles_.Count == 0 )
	  			return;

			GraphicsContext graphics = GraphicsSystem.Instance.Context;
			
			// Additive blending uses One as the destination factor, so overlapping particles
			// brighten; normal blending mixes by source alpha.
			if( details_.blending_ == ParticleEmitterDetails.Blend.BLEND_ADDITIVE )
				graphics.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One );
			else
				graphics.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha );
			
			// Find Uniforms
			int positionUniform = billboardShader_.FindUniform( "u_position" );
			int scaleRotateUniform = billboardShader_.FindUniform( "u_scaleRotate" );
			int alphaUniform = billboardShader_.FindUniform( "u_alpha" );
			
			graphics.SetTexture( 0, texture_ );
			
			foreach( Particle particle in particles_ )
			{
				Vector3 position = particle.Position;
				Matrix4 transform = particle.Transform;
				
				billboardShader_.SetUniformValue( positionUniform, ref position );
				billboardShader_.SetUniformValue( scaleRotateUniform, ref transform );
				billboardShader_.SetUniformValue( alphaUniform, particle.Alpha );
				
				// Draws with whatever vertex data is currently set on the context; this method
				// binds only the texture and the uniforms.
				graphics.DrawArrays( DrawMode.TriangleStrip, 0, 4 );	
			}
	  	}
	  	
	  	public void setPosition( Vector3 position )
	  	{
	  		position_ = position;
	  	}
		
		public string Name
		{
			get
			{
				return name_;
			}
		}
		
		public string Group
		{
			get
			{
				return details_.group_;
			}
		}
		
		private string							name_;
		private Vector3							position_;
		private ParticleEmitterDetails 			details_;
		
		private double							timer_;
		private double							subTimer_;
		
		private Texture2D 						texture_;
		
		private BasicProgram					billboardShader_;
		
		private List<Particle> 					particles_ = new List<Particle>();
		
		/// <summary>
		/// Parsing the first eight hex digits of a new GUID fills all 32 bits, giving each emitter
		/// its own seed, which may be negative.
		/// </summary>
		private Random random_ = new Random( int.Parse( System.Guid.NewGuid().ToString().Substring( 0, 8 ), System.Globalization.NumberStyles.HexNumber ) );
	}
	
}
