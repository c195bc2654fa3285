/*
 * Draws a one-unit quad, centred on the origin in the XY plane, with the texture in ShadowTexture
 * and the SHADOW_SHADER program. The vertex buffer is built once and freed by Dispose. Callers set
 * ShadowTexture, then call drawShadow with each model matrix.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace aqua
{
	/// <summary>
	/// A flat textured quad drawn under an object as its blob shadow.
	/// </summary>
	public class Shadow : IDisposable
	{
		public Shadow()
		{
			vertexBuffer_ = new VertexBuffer(4, VertexFormat.Float3, VertexFormat.Float2);
			
			vertexBuffer_.SetVertices(0, new float[] {
				-0.5f, -0.5f, 0.0f,
				 0.5f, -0.5f, 0.0f,
				 0.5f,  0.5f, 0.0f,
				-0.5f,  0.5f, 0.0f
			});
			
			// V runs against Y: the bottom edge (y -0.5) gets v 1 and the top edge gets v 0.
			vertexBuffer_.SetVertices(1, new float[] {
				0.0f, 1.0f,
				1.0f, 1.0f,
				1.0f, 0.0f,
				0.0f, 0.0f
			});
		}
		
		public void drawShadow(Matrix4 modelMatrix)
		{
			// With no camera there is no projection to build, so nothing is drawn.
			if( null == GraphicsSystem.Instance.CurrentCamera )
				return;
			
			BasicProgram shaderProgram = ShaderManager.Instance.getShaderProgram("SHADOW_SHADER");
			Matrix4 matrix = GraphicsSystem.Instance.CurrentCamera.ProjectionMatrix * GraphicsSystem.Instance.CurrentCamera.ViewMatrix * modelMatrix;
			shaderProgram.SetUniformValue(shaderProgram.FindUniform( "u_worldViewProjection" ), ref matrix);
			
			GraphicsSystem.Instance.Context.SetShaderProgram( shaderProgram );
			GraphicsSystem.Instance.Context.SetVertexBuffer( 0, vertexBuffer_ );
			GraphicsSystem.Instance.Context.SetTexture( 0, shadowTexture_ );
			GraphicsSystem.Instance.Context.DrawArrays( DrawMode.TriangleFan, 0, 4 );
		}
		
		public void Dispose()
		{
			vertexBuffer_.Dispose();
		}
		
		public Texture2D ShadowTexture
		{
			get { return shadowTexture_; }
			set { shadowTexture_ = value; }
		}
		
		private VertexBuffer vertexBuffer_;
		private Texture2D shadowTexture_;
	}
}
