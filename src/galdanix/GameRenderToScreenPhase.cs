/*
 * Copies the scene's off-screen render to the display by drawing its OffScreenSprite at the origin
 * with scale 1, through the 2D camera and sprite shader, after switching the render target back to
 * the screen. When there is no scene, it only reports COMPLETE.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using aqua;

namespace galdanix
{
	public class GameRenderToScreenPhase : aqua.Phase
	{
		/// <summary>
		/// The colour intensity of the texture
		/// </summary>
		Vector4 textureColor_ = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
		
		// Default constructors
		public GameRenderToScreenPhase ()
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
			
			// Shortened call to disabling/enabling buffers
			GraphicsSystem graphicsSystem = GraphicsSystem.Instance;
			GraphicsContext graphics = graphicsSystem.Context;
			
			int screenWidth = graphics.Screen.Width;
			int screenHeight = graphics.Screen.Height;
			
			// Set up the offscreen sprite
			Sprite offScreenSprite = GameSceneManager.Instance.getCurrentScene().OffScreenSprite;
			offScreenSprite.ScaleX = 1.0f;
			offScreenSprite.ScaleY = 1.0f;
			offScreenSprite.PositionX = 0;
			offScreenSprite.PositionY = 0;
			
			// Render the offscreen texture on screen
			graphicsSystem.setRenderTarget(graphics.Screen);
			graphics.SetViewport(0, 0, screenWidth, screenHeight);
			// Culling and depth testing, which the shader setup phase enables for 3D drawing, are
			// turned off so the sprite is drawn whatever its winding or depth.
			graphics.Disable(EnableMode.CullFace);
			graphics.Disable(EnableMode.DepthTest);
			graphicsSystem.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");
			offScreenSprite.drawSprite(ShaderManager.Instance.getShaderProgram("SPRITE_SHADER"), textureColor_);
			
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
