/*
 * Draws the scene's environment pieces, choosing the start-city, end-city or record-banner model
 * by each piece's type. A piece is drawn only when its world X falls between one track piece
 * behind the player and seven ahead. Like the other render phases, it fetches everything fresh on
 * each call, draws with the default shader and reports COMPLETE.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using aqua;

namespace galdanix
{
	public class GameEnvironmentRenderPhase : aqua.Phase
	{
		public GameEnvironmentRenderPhase ()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		public override aqua.Phase.PhaseState process()
		{
			if (GameSceneManager.Instance.getCurrentScene() == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}
			
			List<GameObject> environments = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<Environment>();
			BasicModel cityStart = ModelManager.Instance.getModel("CITY_START");
			BasicModel cityEnd = ModelManager.Instance.getModel("CITY_END");
			BasicModel recordBanner = ModelManager.Instance.getModel("RECORD_BANNER_MODEL");
			
			// Visibility to render, behind and ahead
			float maxVisibilityX, minVisibilityX;
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();
			if (playerShip != null)
			{
				// The window reaches further ahead than the one used for enemies and pickups
				// (seven pieces against five); with TrackPieceDistance 10 and the player at X 100,
				// it spans 90 to 170.
				maxVisibilityX = playerShip.Position.X + GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 7.0f;
				minVisibilityX = playerShip.Position.X - GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 1.0f;
			}
			else
			{
				maxVisibilityX = 0.0f;
				minVisibilityX = 0.0f;
			}
			
			
			BasicProgram textureShader = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
			
			foreach (Environment env in environments)
			{
				if (env.Type == Environment.EnvironmentType.START_AREA)
				{
					if (cityStart != null)
					{
						Matrix4 matrix = env.getTransformMatrix();
						
						// M41 holds the translation X of the transform; pieces outside the window
						// are skipped without touching the model.
						if (matrix.M41 < minVisibilityX || matrix.M41 > maxVisibilityX)
							continue;
						
						// Several pieces of one type may share a model, so its world matrix is set
						// and Update is called before every Draw.
						cityStart.SetWorldMatrix(ref matrix);
						cityStart.Update();
						cityStart.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
				else if (env.Type == Environment.EnvironmentType.END_AREA)
				{
					if (cityEnd != null)
					{
						Matrix4 matrix = env.getTransformMatrix();
						
						if (matrix.M41 < minVisibilityX || matrix.M41 > maxVisibilityX)
							continue;
						
						cityEnd.SetWorldMatrix(ref matrix);
						cityEnd.Update();
						cityEnd.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
					
				else if (env.Type == Environment.EnvironmentType.RECORD_BANNER)
				{
					if (recordBanner != null)
					{
						Matrix4 matrix = env.getTransformMatrix();
						
						if (matrix.M41 < minVisibilityX || matrix.M41 > maxVisibilityX)
							continue;
						
						recordBanner.SetWorldMatrix(ref matrix);
						recordBanner.Update();
						recordBanner.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
				
			}
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
