// Stand-in for the PSM runtime (Sce.PlayStation.Core.Imaging): Image, Font and their small types as used by src/.
// Nothing is drawn and no file is read: an image only has its size and its pixels stay blank.
using System;

namespace Sce.PlayStation.Core.Imaging
{
	public enum ImageMode
	{
		Rgba
	}

	public enum FontAlias
	{
		System
	}

	public enum FontStyle
	{
		Regular,
		Bold
	}

	public struct ImageSize
	{
		public int Width;
		public int Height;

		public ImageSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public struct ImagePosition
	{
		public int X;
		public int Y;

		public ImagePosition(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public struct ImageColor
	{
		public int R;
		public int G;
		public int B;
		public int A;

		public ImageColor(int r, int g, int b, int a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}

	public struct FontMetrics
	{
		public int Height;
	}

	public class Font
	{
		private int size_;

		public Font(FontAlias alias, int size, FontStyle style)
		{
			size_ = size;
		}

		public FontMetrics Metrics
		{
			get
			{
				FontMetrics metrics = new FontMetrics();
				metrics.Height = size_;
				return metrics;
			}
		}

		// No glyphs here: each character is taken as half the font size wide.
		public int GetTextWidth(string text, int offset, int len)
		{
			return (len * size_ + 1) / 2;
		}
	}

	public class Image : IDisposable
	{
		private ImageSize size_;

		public Image(ImageMode mode, ImageSize size, ImageColor color)
		{
			size_ = size;
		}

		public void DrawText(string text, ImageColor color, Font font, ImagePosition position)
		{
		}

		// RGBA, four bytes a pixel.
		public byte[] ToBuffer()
		{
			return new byte[size_.Width * size_.Height * 4];
		}

		public void Dispose()
		{
		}
	}
}
