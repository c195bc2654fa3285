/*
 * Builds a textured quad from a texture, or from text drawn into a new texture, and draws it with
 * a caller-supplied shader through the shared GraphicsSystem context and current camera. The
 * constructors set the origin fields before calling setTexture, because setTexture reads them to
 * place the quad's corners. Changing CenterX or CenterY later has no effect on the quad until
 * setTexture runs again. Each draw multiplies the camera's projection and view matrices by a model
 * matrix built from position, rotation and scale.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.Model;

namespace aqua
{
	/// <summary>
	/// This creates the basic components of the sprite to draw on screen.
	/// </summary>
	public class Sprite : IDisposable
	{		
		public Sprite(Texture2D texture)
		{
			xPosition_ = 0;
			yPosition_ = 0;
			xCenter_ = 0.5f;
			yCenter_ = 0.5f;
			degree_ = 0;
			xScale_ = 1.0f;
			yScale_ = 1.0f;
			
			setTexture(texture);
		}
		
		public Sprite(Texture2D texture, float originX, float originY)
		{	
			xPosition_ = 0;
			yPosition_ = 0;
			xCenter_ = originX;
			yCenter_ = originY;
			degree_ = 0;
			xScale_ = 1.0f;
			yScale_ = 1.0f;
			
			setTexture(texture);
		}
		
		// This generates a sprite from text instead.
		public Sprite(String text, Vector4 colour, Font font)
		{
			int width = font.GetTextWidth(text, 0, text.Length);
			int height = font.Metrics.Height;
			// Text wider than 2048 pixels is cut off on the right, since the image is made only
			// this wide.
			width = Math.Min(width,  2048);
			
			Image image = new Image( ImageMode.Rgba, new ImageSize(width, height), new ImageColor(0, 0, 0, 0) );
			// Colour parts in the 0 to 1 range are scaled to 0 to 255 and truncated, so 0.5
			// becomes 127.
			image.DrawText( text, new ImageColor((int)(colour.X*255), (int)(colour.Y*255), (int)(colour.Z*255), (int)(colour.W*255)) , font, new ImagePosition( 0, 0 ) );

			Texture2D texture = new Texture2D(width, height, false, PixelFormat.Rgba);
			texture.SetPixels( 0, image.ToBuffer(), 0, 0, width, height);
			image.Dispose();
			
			xPosition_ = 0;
			yPosition_ = 0;
			// The origin is half the texture size as a fraction of the frame buffer. A
			// 200-pixel-wide texture on a 960-pixel-wide buffer gives 100 / 960, about 0.104.
			xCenter_ = (texture.Width * 0.5f) / GraphicsSystem.Instance.Context.GetFrameBuffer().Width;
			yCenter_ = (texture.Height * 0.5f) / GraphicsSystem.Instance.Context.GetFrameBuffer().Height;
			degree_ = 0;
			xScale_ = 1.0f;
			yScale_ = 1.0f;
			
			setTexture(texture);
		}
		
		private Vector4 defaultColor_ = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
		
		public void drawSprite(BasicProgram shaderProgram)
		{
			drawSprite( shaderProgram, defaultColor_ );
		}
		
		public void drawSprite(BasicProgram shaderProgram, Vector4 textureColor)
		{
			// Without a current camera the call draws nothing.
			if( null != GraphicsSystem.Instance.CurrentCamera )
			{
				Matrix4 local = generateModelMatrix();
				
				Matrix4 p = GraphicsSystem.Instance.CurrentCamera.ProjectionMatrix;
				Matrix4 v = GraphicsSystem.Instance.CurrentCamera.ViewMatrix;
					
				// Vertices meet the model matrix first, then the view, then the projection.
				Matrix4 matrix = p * v * local;

				// Set the uniform value of shader parameter.
				shaderProgram.SetUniformValue(shaderProgram.FindUniform( "u_worldViewProjection" ), ref matrix);
				
				shaderProgram.SetUniformValue(shaderProgram.FindUniform( "u_color" ), ref textureColor);
				
				// Attribute stream 1 holds the texture coordinates that setTexture writes.
				shaderProgram.SetAttributeBinding( 1, "a_TexCoord" );
				
				
				// Set the  program for rendering.
				GraphicsSystem.Instance.Context.SetShaderProgram( shaderProgram );
				GraphicsSystem.Instance.Context.SetVertexBuffer(0, vertexBuffer_ );
				GraphicsSystem.Instance.Context.SetTexture(0, texture_);
		
				// Draw Square.
				GraphicsSystem.Instance.Context.DrawArrays(DrawMode.TriangleFan, 0,  4);
			}
		}
		
		/// <summary>
		/// Each output component is the dot product of vec with one row of mat.
		/// </summary>
		private Vector4 mul( Vector4 vec, Matrix4 mat )
		{
		   float x = (vec.X*mat.M11) + (vec.Y*mat.M12) + (vec.Z*mat.M13) + (vec.W*mat.M14); 
		   float y = (vec.X*mat.M21) + (vec.Y*mat.M22) + (vec.Z*mat.M23) + (vec.W*mat.M24);
		   float z = (vec.X*mat.M31) + (vec.Y*mat.M32) + (vec.Z*mat.M33) + (vec.W*mat.M34);
		   float w = (vec.X*mat.M41) + (vec.Y*mat.M42) + (vec.Z*mat.M43) + (vec.W*mat.M44);
		   return new Vector4(x, y, z, w);
		}
		
		public void setTexture(Texture2D texture)
		{
			texture_ = texture;
			// An origin of 0.5 gives corners from -0.5 to 0.5, a unit square centred on the model
			// origin. An origin of 0 puts one corner at the origin.
			float vertexLeft = -xCenter_;
			float vertexRight = 1.0f - xCenter_;
			float vertexUp = -yCenter_;
			float vertexDown = 1.0f - yCenter_;
			
			vertexBuffer_ = new VertexBuffer(4, VertexFormat.Float3, VertexFormat.Float2);
			
			vertexBuffer_.SetVertices(0, new float[] {
				// quad near the center of the screen [ X, Y, Z ]
				vertexLeft,  vertexUp, 0.0f, 
				vertexRight, vertexUp, 0.0f,
				vertexRight, vertexDown, 0.0f,
				vertexLeft,  vertexDown, 0.0f
			});
			
			// Corners at vertexUp take v = 1 and corners at vertexDown take v = 0, in the same
			// order as the positions above.
			vertexBuffer_.SetVertices(1, new float[] {
				0.0f, 1.0f,
				1.0f, 1.0f,
				1.0f, 0.0f,
				0.0f, 0.0f
			});
		}
		
		public Matrix4 generateModelMatrix()
		{
			Matrix4 translateMatrix = Matrix4.Translation(new Vector3(xPosition_, yPosition_, 0.0f));
			// Degrees are turned into radians, so 90 becomes PI / 2.
			Matrix4 rotationMatrix = Matrix4.RotationZ((float)((this.degree_/180.0f)*FMath.PI));
			Matrix4 scalingMatrix = Matrix4.Scale(new Vector3(this.xScale_, this.yScale_, 1.0f));
			
			// A vertex is scaled first, then rotated about the origin, then moved to the position.
			return translateMatrix * rotationMatrix * scalingMatrix;			
		}
		
		/// <summary>
		/// Releases both the vertex buffer and the texture. The two methods below each release only
		/// one of them.
		/// </summary>
		public void Dispose()
		{
			vertexBuffer_.Dispose();
			texture_.Dispose();
		}
		
		public void DisposeVertexBuffer()
		{
			vertexBuffer_.Dispose();
		}

		public void DisposeTexture()
		{
			texture_.Dispose();
		}
		
		public float PositionX { 
			get { return xPosition_; }
			set { xPosition_ = value; }
		}
		public float PositionY { 
			get { return yPosition_; }
			set { yPosition_ = value; }
		}
		public float CenterX { 
			get { return xCenter_; }
			set { xCenter_ = value; }
		}
		public float CenterY { 
			get { return yCenter_; }
			set { yCenter_ = value; }
		}
		public float Degree { 
			get { return degree_; }
			set { degree_ = value; }
		}
		public float ScaleX { 
			get { return xScale_; }
			set { xScale_ = value; }
		}
		public float ScaleY { 
			get { return yScale_; }
			set { yScale_ = value; }
		}
		/// <summary>
		/// The setter swaps the texture without rebuilding the vertex buffer, so the quad keeps its
		/// old corners.
		/// </summary>
		public Texture2D Texture { 
			get { return texture_; }
			set { texture_ = value; }
		}

		private VertexBuffer vertexBuffer_;
		
		private float xPosition_;  // where to draw
		private float yPosition_;  // where to draw
		private float xCenter_;    // where to draw on the texture image
		private float yCenter_;    // where to draw on the texture image
		private float degree_;     // rotation in degrees
		private float xScale_;     // how big to draw
		private float yScale_;     // how big to draw

		private Texture2D texture_;   // texture object

	}
}
