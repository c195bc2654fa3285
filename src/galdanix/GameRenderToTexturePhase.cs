/*
 * Each call draws into the current scene's off-screen buffer. It binds that buffer, sizes the
 * viewport to the frame buffer, clears depth, and draws a full-screen quad coloured by clearColor_
 * through the shared link shader with blending off. It then resets the camera and re-enables
 * culling and depth testing. It reports COMPLETE after one call, or straight away when there is no
 * current scene.
 */
using System.Xml.Serialization;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace galdanix
{
	public class GameRenderToTexturePhase :
		aqua.Phase
	{
		public GameRenderToTexturePhase()
			: base()
		{
			// Create the clear quad
			clearQuad_ = new VertexBuffer( 4, VertexFormat.Float3);
			clearQuad_.SetVertices
			(
				0,
				new float[]
				{
 				-1.0f,  1.0f, 0.0f,  // v0
				-1.0f, -1.0f, 0.0f,  // v1
				 1.0f, -1.0f, 0.0f,  // v2
				 1.0f,  1.0f, 0.0f,  // v3
				}
			);
		}

		public override void cleanUp()
		{
			// Nothing to clean up
		}

		public override aqua.Phase.PhaseState process()
		{
			aqua.GraphicsSystem gs = aqua.GraphicsSystem.Instance;
			GraphicsContext gctx = gs.Context;

			if (GameSceneManager.Instance.getCurrentScene() == null)
			{
				setState(aqua.Phase.PhaseState.COMPLETE);
				return getState();
			}

			gs.setRenderTarget( GameSceneManager.Instance.getCurrentScene().OffScreenBuffer );

			gctx.SetViewport(0, 0, gctx.GetFrameBuffer().Width, gctx.GetFrameBuffer().Height);

			// Only depth is cleared; the colour already in the off-screen buffer stays until the
			// quad below is drawn over it.
			gctx.Clear(ClearMask.Depth);

			ShaderProgram shaderProgram = aqua.ShaderManager.Instance.getShaderProgram("CITY_LINK_SHADER");

			shaderProgram.SetUniformValue(shaderProgram.FindUniform("u_color"), ref clearColor_);

            aqua.GraphicsSystem.Instance.Context.SetShaderProgram(shaderProgram);
			aqua.GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);
			aqua.GraphicsSystem.Instance.Context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
			aqua.GraphicsSystem.Instance.Context.SetVertexBuffer(0, clearQuad_);
			aqua.GraphicsSystem.Instance.Context.DrawArrays(DrawMode.TriangleFan, 0, 4);

			// Reset the current camera
			gs.CurrentCamera = GameSystem.Instance.getCamera("Game3DCamera");

			// Restore default gl flags
			gs.Context.Enable(EnableMode.CullFace);
			gs.Context.Enable(EnableMode.DepthTest);

			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}

		private VertexBuffer clearQuad_;
		private Vector4 clearColor_ = new Vector4(0.0f, 0.0f, 0.0f, 0.1f);
	}
}
