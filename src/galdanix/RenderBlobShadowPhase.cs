/*
 * Draws flat shadow quads under the player ship and each enemy in the current game scene. One
 * shared Shadow is used, with its texture swapped for each ship and texture and size chosen by
 * ship kind.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using aqua;

namespace galdanix
{
	public class RenderBlobShadowPhase : Phase
	{
		private Shadow blobShadow_ = new Shadow();

		public RenderBlobShadowPhase()
		{
		}
		
		public override void cleanUp()
		{
			blobShadow_.Dispose();
		}
		
		public override PhaseState process()
		{
			GameScene gameScene = GameSceneManager.Instance.getCurrentScene();
			// With no current scene, the blend and depth modes are left alone and the phase
			// completes at once.
			if (gameScene == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}

			GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game3DCamera");
			GraphicsContext graphicsContext = GraphicsSystem.Instance.Context;
			// Blending is on and depth testing off while the shadows draw. At the end both are set
			// to blend off and depth test on, whatever they were before.
			graphicsContext.Enable (EnableMode.Blend);
			graphicsContext.Disable (EnableMode.DepthTest);

			PlayerShip playerShip = gameScene.getFirstObjectOfType<PlayerShip>();
			if (playerShip != null)
			{
				if (gameScene.RandomGeneratedObjects)
					drawShadow(playerShip, "WedgeBlobShadow", new Vector3 (3.5f, 1.0f, 2.9f));
				else
					drawShadow(playerShip, "BlobShadow", new Vector3 (4.5f, 1.0f, 3.5f));
			}

			foreach (EnemyShip enemy in gameScene.getObjectsOfType<EnemyShip>())
			{
				switch (enemy.Type)
				{
					case EnemyShip.EnemyType.NORMAL:
						drawShadow(enemy, "Enemy1BlobShadow", new Vector3 (6.5f, 1.0f, 5.0f));
						break;
					case EnemyShip.EnemyType.LANE_SWITCHER:
						drawShadow(enemy, "Enemy2BlobShadow", new Vector3 (5.5f, 1.0f, 4.5f));
						break;
					case EnemyShip.EnemyType.LANE_HOVERER:
						// A hovering enemy casts a shadow only between spawning and its END state.
						if (enemy.HoverState != EnemyShip.HoverEnemyState.NOT_SPAWNED && enemy.HoverState != EnemyShip.HoverEnemyState.END)
							drawShadow(enemy, "Enemy3BlobShadow", new Vector3 (6.5f, 1.0f, 4.5f));
						break;
				}
			}
			graphicsContext.Disable (EnableMode.Blend);
			graphicsContext.Enable (EnableMode.DepthTest);
			
			setState(PhaseState.COMPLETE);
			return getState();
		}

		private void drawShadow(GameObject ship, string textureName, Vector3 scale)
		{
			// The quad sits at the ship's X and Z at a fixed height of 1.05, ignoring the ship's Y
			// and rotation. It is turned about Z, then about X, which lays it flat, and then
			// scaled. So the scale's X and Z set the footprint, e.g. 4.5 by 3.5 for BlobShadow.
			Matrix4 modelMatrix = Matrix4.Identity;
			modelMatrix.M41 = ship.Position.X;
			modelMatrix.M42 = 1.05f;
			modelMatrix.M43 = ship.Position.Z;
			modelMatrix *= Matrix4.Scale (scale);
			modelMatrix *= Matrix4.RotationX(FMath.Radians(-90.0f));
			modelMatrix *= Matrix4.RotationZ(FMath.Radians(-90.0f));

			blobShadow_.ShadowTexture = (Texture2D)TextureManager.Instance.getTexture(textureName).Texture;
			blobShadow_.drawShadow(modelMatrix);
		}
	}
}
