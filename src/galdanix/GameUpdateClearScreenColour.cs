/*
 * Sets the background clear colour from the player ship's X position on each process call. Before
 * the scene's begin position the colour is a light sky colour. From 15 units before that position
 * it darkens. Within 90 units of the end, on scenes that are neither random nor challenges, it
 * brightens back and stays latched that way.
 */
namespace galdanix
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;

	public class GameUpdateClearScreenColour : aqua.Phase
	{
		public GameUpdateClearScreenColour()
		{
		}

		public override void cleanUp()
		{
		}

		public override aqua.Phase.PhaseState process()
		{
			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			if( scene == null )
			{
				setState( aqua.Phase.PhaseState.COMPLETE );
				return getState();
			}
			
			PlayerShip playerShip = scene.getFirstObjectOfType<PlayerShip>();
			if( playerShip != null )
			{
				float playerShipX = playerShip.Position.X;
				
				if( playerShipX < scene.XBeginPosition )
				{
					aqua.GraphicsSystem.Instance.ClearColour = new Vector4( 0.79f, 0.89f, 1.0f, 1.0f );
				}
				
				if( playerShipX >= scene.XBeginPosition - 15.0f && endingFade_ == false )
				{
					// Determine Delta Time
					float timeStep = (float)GameSystem.Instance.getTimer( "GAME_TIMER" ).DeltaTime;
					
					Vector4 clearColour = aqua.GraphicsSystem.Instance.ClearColour;
					
					// Subtracting a scalar lowers every channel, alpha included, which is why
					// alpha is reset below. At 0.4 per unit of DeltaTime, red takes about 1.7
					// units to fall from 0.79 to the 0.1 floor.
					clearColour = clearColour - ( timeStep * FADE_SPEED ); 
					
					if( clearColour.R < 0.1f )
						clearColour.R = 0.1f;
					
					if( clearColour.G < 0.1f )
						clearColour.G = 0.1f;
					
					if( clearColour.B < 0.1f )
						clearColour.B = 0.1f;

					clearColour.A = 1.0f;
					
					aqua.GraphicsSystem.Instance.ClearColour = clearColour;
				}
				
				if( playerShipX >= scene.XEndPosition - 90.0f && !scene.RandomGeneratedObjects && !scene.IsChallenge )
				{
					// This flag is set after the darkening block has already run, so on the first
					// ending frame the two roughly cancel out; from then on only the brightening
					// applies.
					endingFade_ = true;
					
					float timeStep = (float)GameSystem.Instance.getTimer( "GAME_TIMER" ).DeltaTime;
					
					Vector4 clearColour = aqua.GraphicsSystem.Instance.ClearColour;
					
					clearColour = clearColour + ( timeStep * FADE_SPEED ); 
					
					// These caps match the sky colour set above, so the brightening stops there.
					if( clearColour.R > 0.79f )
						clearColour.R = 0.79f;
					
					if( clearColour.G > 0.89f )
						clearColour.G = 0.89f;
					
					if( clearColour.B > 1.0f )
						clearColour.B = 1.0f;
						
					clearColour.A = 1.0f;
					
					aqua.GraphicsSystem.Instance.ClearColour = clearColour;
				}
			}

			setState( aqua.Phase.PhaseState.COMPLETE );
			return getState();
		}

		private bool endingFade_ 	= false;
		private float FADE_SPEED 	= 0.4f;
	}
}
