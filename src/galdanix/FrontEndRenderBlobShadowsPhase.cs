/*
 * Draws a flat textured shadow under every front-end ship in the current scene on each call to
 * process. A single Shadow object is reused. For each ship its texture is swapped and a model
 * matrix is built from the ship's X/Z position, a per-type footprint scale and fixed rotations.
 * The shadow is drawn with blending on and depth testing off. The phase reports COMPLETE even when
 * there is no current scene.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.Model;

using aqua;

namespace galdanix
{
	public class FrontEndRenderBlobShadowsPhase : Phase
	{
		/// <summary>
		/// Shared by every ship drawn in process, with only its texture changing per draw; cleanUp
		/// disposes it.
		/// </summary>
		private Shadow blobShadow_ = new Shadow();

		public FrontEndRenderBlobShadowsPhase()
		{
		}
		
		public override void cleanUp()
		{
			blobShadow_.Dispose();
		}
		
		public override PhaseState process()
		{
			GameScene gameScene = GameSceneManager.Instance.getCurrentScene();
			if (gameScene == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}

			GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game3DCamera");
			GraphicsContext graphicsContext = GraphicsSystem.Instance.Context;

			List<GameObject> shipList = gameScene.getObjectsOfType<FrontEndShip>();
			Texture2D shadowTexture1 = (Texture2D)TextureManager.Instance.getTexture("BlobShadow").Texture;
			Texture2D shadowTexture2 = (Texture2D)TextureManager.Instance.getTexture("WedgeBlobShadow").Texture;
			Texture2D shadowTexture3 = (Texture2D)TextureManager.Instance.getTexture("Enemy1BlobShadow").Texture;
			Texture2D shadowTexture4 = (Texture2D)TextureManager.Instance.getTexture("Enemy2BlobShadow").Texture;
			Texture2D shadowTexture5 = (Texture2D)TextureManager.Instance.getTexture("Enemy3BlobShadow").Texture;
			graphicsContext.Enable (EnableMode.Blend);
			// Shadows draw without depth testing. After the loop, blend is disabled and depth test
			// enabled again, so later phases see that state.
			graphicsContext.Disable (EnableMode.DepthTest);
			foreach (FrontEndShip ship in shipList)
			{
				Matrix4 modelMatrix = Matrix4.Identity;
				
				modelMatrix.M41 = ship.Position.X;
				// Height is fixed at 1.05 whatever the ship's own Y; only X and Z follow the ship.
				modelMatrix.M42 = 1.05f;
				modelMatrix.M43 = ship.Position.Z;
				
				// Scale sets the X/Z footprint for each ship type. A type not listed keeps the
				// texture from the previous ship and gets no scale.
				switch (ship.Type)
				{
					case FrontEndShip.ShipType.PLAYER_MISSION:
						modelMatrix *= Matrix4.Scale (new Vector3 (4.5f, 1.0f, 3.5f));
						blobShadow_.ShadowTexture = shadowTexture1;
						break;
					case FrontEndShip.ShipType.PLAYER_SURVIVAL:
						modelMatrix *= Matrix4.Scale (new Vector3 (3.5f, 1.0f, 2.9f));
						blobShadow_.ShadowTexture = shadowTexture2;
						break;
					case FrontEndShip.ShipType.ENEMY_STRAIGHT:
						modelMatrix *= Matrix4.Scale (new Vector3 (6.5f, 1.0f, 5.0f));
						blobShadow_.ShadowTexture = shadowTexture3;
						break;
					case FrontEndShip.ShipType.ENEMY_SWITCHER:
						modelMatrix *= Matrix4.Scale (new Vector3 (5.5f, 1.0f, 4.5f));
						blobShadow_.ShadowTexture = shadowTexture4;
						break;
					case FrontEndShip.ShipType.ENEMY_STEALER:
						modelMatrix *= Matrix4.Scale (new Vector3 (6.5f, 1.0f, 4.5f));
						blobShadow_.ShadowTexture = shadowTexture5;
						break;
				}

				// A positive Direction turns the shadow 180 degrees about Y.
				if (ship.Direction > 0.0f)
					modelMatrix *= Matrix4.RotationY (FMath.Radians (-180.0f));

				// These two fixed rotations are applied to every shadow after the scale and any
				// flip.
				modelMatrix *= Matrix4.RotationX(FMath.Radians(-90.0f));
				modelMatrix *= Matrix4.RotationZ(FMath.Radians(-90.0f));
				
				blobShadow_.drawShadow(modelMatrix);
			}				
			graphicsContext.Disable (EnableMode.Blend);
			graphicsContext.Enable (EnableMode.DepthTest);
			
			setState(PhaseState.COMPLETE);
			return getState();
		}
	}
}
