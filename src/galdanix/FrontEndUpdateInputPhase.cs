/*
 * Spawns a test particle burst on the front end: when the Triangle bit is set in the peripheral
 * system's ButtonsDown mask, it fills an emitter description and registers it with the particle
 * system as emitter "test" at (0, 0.5, 0). Each process call does this check once and always
 * reports the phase complete.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class FrontEndUpdateInputPhase :  aqua.Phase
	{
		public FrontEndUpdateInputPhase()
		{
		}

		override public void cleanUp()
		{
		}

		override public PhaseState process()
		{
			handleButtonPressed();

			setState(PhaseState.COMPLETE);
			return getState();
		}

		private void handleButtonPressed()
		{			
			GamePadButtons gamePadButtons = aqua.PeripheralSystem.Instance.GamePadData.ButtonsDown;			
			if ( (gamePadButtons & GamePadButtons.Triangle) != 0 )
			{
				aqua.ParticleEmitterDetails details = new aqua.ParticleEmitterDetails();
				details.group_					= "3D particles";
				details.textureId_				= "Application/galdanix_data/Textures/Particles/star_gold.png";
				details.lifetime_				= 5.0f;				
				details.particleLifetime_		= 2.0f;
				details.particleShrinkAt_		= 0.0f;
				details.particleFadeAt_			= 1.0f;			
				details.timeBetweenParticles_	= 2.0f;
				details.count_					= 4;
				details.maximum_				= 200;
				details.scale_					= 1.0f;
				details.angle_					= 0.0f;								
				details.angularVelocityBase_	= 0.0f;				
				details.angularVelocityRange_	= 1.59f;
				details.velocityBase_			= new Vector3( 0.0f, 4.0f, 0.0f );
				details.velocityRange_			= new Vector3( 2.0f, 2.0f, 0.0f );						
				details.gravity_				= new Vector3( 0.0f, -8.0f, 0.0f );				
				// A new Texture2D is loaded from textureId_ on every Triangle press.
				details.sprite_					= new aqua.Sprite( new Texture2D( details.textureId_, false ) );
				aqua.ParticleSystem.Instance.createEmitter("test", new Vector3( 0.0f, 0.5f, 0.0f ), details);
			}
		}
	}
}
