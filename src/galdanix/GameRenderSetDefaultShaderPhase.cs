/*
 * Configures the default shader, and the default alpha shader when it exists, with the 3D camera's
 * projection and view matrices, two directional lights, ambient light, fog and a white u_color. It
 * then sets opaque, back-face-culled, depth-tested render state. The render phases look up the
 * same DEFAULT_SHADER program when drawing, so their draws use these settings when this phase runs
 * before them. It holds no state and reports COMPLETE with or without a scene.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using aqua;

namespace galdanix
{
	public class GameRenderSetDefaultShaderPhase : aqua.Phase
	{
		const float DEFAULT_MIN_FOG_DISTANCE = 0.0f;
		/// <summary>
		/// This fog range, from distance 0 out to 160, is used only when no scene is loaded.
		/// </summary>
		const float DEFAULT_MAX_FOG_DISTANCE = 160.0f;
		
		public GameRenderSetDefaultShaderPhase ()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		public override aqua.Phase.PhaseState process()
		{
			Sce.PlayStation.HighLevel.Model.BasicProgram defaultShader = aqua.ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
			Sce.PlayStation.HighLevel.Model.BasicProgram defaultAlphaShader = aqua.ShaderManager.Instance.getShaderProgram("DEFAULT_ALPHA_SHADER");
			Matrix4 projMatrix = GameSystem.Instance.getCamera ("Game3DCamera").ProjectionMatrix;
			Matrix4 viewMatrix = GameSystem.Instance.getCamera ("Game3DCamera").ViewMatrix;
			Vector2 fogRange;
			Vector3 defaultColour = new Vector3(1.0f, 1.0f, 1.0f);
			
			if (GameSceneManager.Instance.getCurrentScene() != null)
				fogRange = GameSceneManager.Instance.getCurrentScene().FogRange;
			else
				fogRange = new Vector2(DEFAULT_MIN_FOG_DISTANCE, DEFAULT_MAX_FOG_DISTANCE);
			
			// Light setup
			Vector3 lightDirection0 = new Vector3(1.0f, -1.0f, -1.0f).Normalize(); // directional light
			// Light 0 points along +X, down and toward -Z, each component about 0.577 after
			// Normalize; light 1 points straight up, so Normalize leaves it unchanged.
			Vector3 lightDirection1 = new Vector3(0.0f, 1.0f, 0.0f).Normalize(); // directional light
			Vector3 lightDiffuse0   = new Vector3(1.0f, 1.0f, 1.0f);
			// The second light has half the intensity of the first, and each light uses its
			// diffuse colour as its specular colour too.
			Vector3 lightDiffuse1   = new Vector3(0.5f, 0.5f, 0.5f);
			Vector3 ambientColour   = new Vector3(0.9f, 0.9f, 0.9f);

			// Fog takes the clear colour, so distant geometry fades into the background rather
			// than into a fixed tint.
			Vector3 fogColour  = new Vector3(aqua.GraphicsSystem.Instance.ClearColour.R, aqua.GraphicsSystem.Instance.ClearColour.G, aqua.GraphicsSystem.Instance.ClearColour.B);
			
			// Enable basic rendering on the 3d model
			defaultShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Lighting, true);
			defaultShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Lighting, true);
			defaultShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Fog, true);
			// Set the projection matrix (probably fine to be here instead of update)
			defaultShader.Parameters.SetProjectionMatrix(ref projMatrix);
			defaultShader.Parameters.SetViewMatrix(ref viewMatrix);
			defaultShader.Parameters.SetLightCount(2);
			defaultShader.Parameters.SetLightDirection(0, ref lightDirection0);
			defaultShader.Parameters.SetLightDiffuse(0, ref lightDiffuse0);
			defaultShader.Parameters.SetLightSpecular(0, ref lightDiffuse0);
			defaultShader.Parameters.SetLightDirection(1, ref lightDirection1);
			defaultShader.Parameters.SetLightDiffuse(1, ref lightDiffuse1);
			defaultShader.Parameters.SetLightSpecular(1, ref lightDiffuse1);
			defaultShader.Parameters.SetLightAmbient(ref ambientColour);
			// FogRange X is passed as the near fog distance and Y as the far one.
			defaultShader.Parameters.SetFogRange(fogRange.X, fogRange.Y);
			defaultShader.Parameters.SetFogColor(ref fogColour);
			
			// Set floating point variable
			defaultShader.SetUniformValue(defaultShader.FindUniform("u_color"), ref defaultColour);
			
			
			// Same for the alpha shader as the main shader
			if (defaultAlphaShader != null)
			{
				// The alpha shader is optional; when it is present, it gets the same matrices,
				// lights, fog and colour, so alpha-blended objects are lit and fogged like opaque
				// ones.
				defaultAlphaShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Lighting, true);
				defaultAlphaShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Lighting, true);
				defaultAlphaShader.Parameters.Enable(Sce.PlayStation.HighLevel.Model.BasicEnableMode.Fog, true);
				// Set the projection matrix (probably fine to be here instead of update)
				defaultAlphaShader.Parameters.SetProjectionMatrix(ref projMatrix);
				defaultAlphaShader.Parameters.SetViewMatrix(ref viewMatrix);
				defaultAlphaShader.Parameters.SetLightCount(2);
				defaultAlphaShader.Parameters.SetLightDirection(0, ref lightDirection0);
				defaultAlphaShader.Parameters.SetLightDiffuse(0, ref lightDiffuse0);
				defaultAlphaShader.Parameters.SetLightSpecular(0, ref lightDiffuse0);
				defaultAlphaShader.Parameters.SetLightDirection(1, ref lightDirection1);
				defaultAlphaShader.Parameters.SetLightDiffuse(1, ref lightDiffuse1);
				defaultAlphaShader.Parameters.SetLightSpecular(1, ref lightDiffuse1);
				defaultAlphaShader.Parameters.SetLightAmbient(ref ambientColour);
				defaultAlphaShader.Parameters.SetFogRange(fogRange.X, fogRange.Y);
				defaultAlphaShader.Parameters.SetFogColor(ref fogColour);
				
				// Set floating point variable
				defaultAlphaShader.SetUniformValue(defaultAlphaShader.FindUniform("u_color"), ref defaultColour);
			}
			
			// Render in the correct order
			GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);
			// Back faces are culled, with counter-clockwise winding treated as front-facing.
			GraphicsSystem.Instance.Context.Enable(EnableMode.CullFace);
			GraphicsSystem.Instance.Context.SetCullFace(CullFaceMode.Back, CullFaceDirection.Ccw);
			GraphicsSystem.Instance.Context.Enable(EnableMode.DepthTest);
			// LEqual lets a surface at the same depth as one already drawn still pass, and the
			// true argument keeps depth writes on.
			GraphicsSystem.Instance.Context.SetDepthFunc(DepthFuncMode.LEqual, true);
			setState(aqua.Phase.PhaseState.COMPLETE);
			return getState();
		}
	}
}
