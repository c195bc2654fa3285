// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): a render target that holds its targets and draws nothing.
// Its size is its colour target's; the context's Screen has the display's size.
using System;

namespace Sce.PlayStation.Core.Graphics
{
	public class FrameBuffer : IDisposable
	{
		public FrameBuffer()
		{
		}

		internal FrameBuffer(int width, int height)
		{
			width_ = width;
			height_ = height;
		}

		public void SetColorTarget(Texture2D texture)
		{
			SetColorTarget(texture, 0);
		}

		/// <summary>
		/// level is ignored here; PSM renders into that mipmap level of the texture.
		/// </summary>
		public void SetColorTarget(Texture2D texture, int level)
		{
			colorTarget_ = texture;
			if( texture != null )
			{
				width_ = texture.Width;
				height_ = texture.Height;
			}
		}

		public void SetDepthTarget(DepthBuffer buffer)
		{
			depthTarget_ = buffer;
		}

		public int Width
		{
			get { return width_; }
		}

		public int Height
		{
			get { return height_; }
		}

		public void Dispose()
		{
			colorTarget_ = null;
			depthTarget_ = null;
		}

		private int width_;
		private int height_;
		private Texture2D colorTarget_;
		private DepthBuffer depthTarget_;
	}

	public class DepthBuffer : IDisposable
	{
		public DepthBuffer(int width, int height, PixelFormat format)
		{
			width_ = width;
			height_ = height;
			format_ = format;
		}

		public void Dispose()
		{
		}

		private int width_;
		private int height_;
		private PixelFormat format_;
	}
}
