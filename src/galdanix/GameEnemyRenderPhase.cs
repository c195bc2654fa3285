/*
 * Draws each enemy ship in the current scene, choosing one of three shared models by enemy type
 * and skipping ships whose world X lies outside a window from one track piece behind the player to
 * five pieces ahead. The phase keeps no state of its own: on each call it reads the scene, the
 * models and the default shader, draws, and reports COMPLETE, also when there is no scene.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using aqua;

namespace galdanix
{
	public class GameEnemyRenderPhase : aqua.Phase
	{
		public GameEnemyRenderPhase ()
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
			
			List<GameObject> ships = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<EnemyShip>();
			BasicModel enemyShipModel = ModelManager.Instance.getModel("ENEMY_SHIP_MODEL");
			BasicModel enemyStealerModel = ModelManager.Instance.getModel("ENEMY_STEALER_MODEL");
			BasicModel enemySwitcherModel = ModelManager.Instance.getModel("ENEMY_SWITCHER_MODEL");
			
			// Visibility to render, behind and ahead
			float maxVisibilityX, minVisibilityX;
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();
			if (playerShip != null)
			{
				// Example: with the player at X 100 and TrackPieceDistance 10, the window spans 90
				// to 150.
				maxVisibilityX = playerShip.Position.X + GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 5.0f;
				minVisibilityX = playerShip.Position.X - GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 1.0f;
			}
			else
			{
				// Without a player both bounds are 0, so only ships sitting exactly at X 0 pass
				// the culling test.
				maxVisibilityX = 0.0f;
				minVisibilityX = 0.0f;
			}
			
			
			BasicProgram textureShader = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
			
			foreach (EnemyShip ship in ships)
			{
				if (ship.Type == EnemyShip.EnemyType.NORMAL)
				{
					if (enemyShipModel != null)
					{
						Matrix4 matrix = ship.getTransformMatrix();
						
						// Culls on the translation X of the ship's world matrix, so the test uses
						// the same position the model will be drawn at.
						if (matrix.ColumnW.X < minVisibilityX || matrix.ColumnW.X > maxVisibilityX)
							continue;
						
						// One model serves every normal ship, so its world matrix is set and
						// Update is called for each ship before Draw; without resetting the
						// matrix, this ship would be drawn where the previous one was.
						enemyShipModel.SetWorldMatrix(ref matrix);
						enemyShipModel.Update();
						enemyShipModel.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
				else if (ship.Type == EnemyShip.EnemyType.LANE_HOVERER)
				{
					// Hoverers that have not spawned yet or have reached END are skipped before
					// any model or culling work.
					if (ship.HoverState == EnemyShip.HoverEnemyState.END ||
					    ship.HoverState == EnemyShip.HoverEnemyState.NOT_SPAWNED)
						continue;
					
					if (enemyStealerModel != null)
					{
						Matrix4 matrix = ship.getTransformMatrix();
						
						if (matrix.ColumnW.X < minVisibilityX || matrix.ColumnW.X > maxVisibilityX)
							continue;
						
						enemyStealerModel.SetWorldMatrix(ref matrix);
						enemyStealerModel.Update();
						enemyStealerModel.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
				else if (ship.Type == EnemyShip.EnemyType.LANE_SWITCHER)
				{
					if (enemySwitcherModel != null)
					{
						Matrix4 matrix = ship.getTransformMatrix();
						
						if (matrix.ColumnW.X < minVisibilityX || matrix.ColumnW.X > maxVisibilityX)
							continue;
						
						enemySwitcherModel.SetWorldMatrix(ref matrix);
						enemySwitcherModel.Update();
						enemySwitcherModel.Draw(GraphicsSystem.Instance.Context, textureShader);
					}
				}
			}
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
