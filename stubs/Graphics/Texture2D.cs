// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): a texture holds its size and pixels as given and draws nothing.
// A texture made from a file keeps the path and reads nothing; it reports PATH_TEXTURE_SIZE for its width and height.
using System;

namespace Sce.PlayStation.Core.Graphics
{
	public class Texture2D : IDisposable
	{
		const int PATH_TEXTURE_SIZE = 256;

		public Texture2D(string fileName, bool mipmap)
			: this(fileName, mipmap, PixelFormat.Rgba)
		{
		}

		public Texture2D(string fileName, bool mipmap, PixelFormat format)
		{
			fileName_ = fileName;
			width_ = PATH_TEXTURE_SIZE;
			height_ = PATH_TEXTURE_SIZE;
			format_ = format;
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format)
		{
			width_ = width;
			height_ = height;
			format_ = format;
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
			: this(width, height, mipmap, format)
		{
		}

		public void SetPixels(int level, byte[] pixels, int x, int y, int width, int height)
		{
			pixels_ = pixels;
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
			pixels_ = null;
		}

		private string fileName_;
		private int width_;
		private int height_;
		private PixelFormat format_;
		private byte[] pixels_;
	}
}
