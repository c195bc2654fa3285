// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): holds what it is given and draws nothing.
// SwapBuffers paces the caller to 60 frames a second, like the display's sync.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public class GraphicsContext : IDisposable
	{
		const int DEFAULT_SCREEN_WIDTH = 960;
		const int DEFAULT_SCREEN_HEIGHT = 544;
		static readonly long FRAME_TICKS = Stopwatch.Frequency / 60;

		// A width or height of 0 means the display's own size.
		public GraphicsContext(int width, int height, PixelFormat colorFormat, PixelFormat depthFormat, MultiSampleMode multiSampleMode)
		{
			screen_ = new FrameBuffer(width > 0 ? width : DEFAULT_SCREEN_WIDTH, height > 0 ? height : DEFAULT_SCREEN_HEIGHT);
			frameBuffer_ = screen_;
			lastSwap_ = Stopwatch.GetTimestamp();
		}

		public FrameBuffer Screen
		{
			get { return screen_; }
		}

		public FrameBuffer GetFrameBuffer()
		{
			return frameBuffer_;
		}

		public void SetFrameBuffer(FrameBuffer frameBuffer)
		{
			frameBuffer_ = (frameBuffer != null) ? frameBuffer : screen_;
		}

		public void SetViewport(int x, int y, int width, int height)
		{
			viewport_ = new int[] { x, y, width, height };
		}

		public void SetClearColor(Vector4 color)
		{
			clearColor_ = color;
		}

		public void SetClearColor(float r, float g, float b, float a)
		{
			clearColor_ = new Vector4(r, g, b, a);
		}

		public void Clear()
		{
		}

		public void Clear(ClearMask mask)
		{
		}

		public void Enable(EnableMode mode)
		{
			enabled_.Add(mode);
		}

		public void Disable(EnableMode mode)
		{
			enabled_.Remove(mode);
		}

		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor srcFactor, BlendFuncFactor dstFactor)
		{
			blendFunc_.Mode = mode;
			blendSrcFactor_ = srcFactor;
			blendDstFactor_ = dstFactor;
		}

		/// <summary>
		/// GetBlendFunc returns a BlendFunc with only its Mode set, because the source and
		/// destination factors given to SetBlendFunc are kept in separate fields, whereas the PSM
		/// runtime's BlendFunc also carries those factors.
		/// </summary>
		public BlendFunc GetBlendFunc()
		{
			return blendFunc_;
		}

		public void SetDepthFunc(DepthFuncMode mode, bool writeMask)
		{
			depthFunc_.Mode = mode;
			depthWriteMask_ = writeMask;
		}

		public DepthFunc GetDepthFunc()
		{
			return depthFunc_;
		}

		public void SetCullFace(CullFaceMode mode, CullFaceDirection direction)
		{
			cullFaceMode_ = mode;
			cullFaceDirection_ = direction;
		}

		public void SetShaderProgram(ShaderProgram program)
		{
			shaderProgram_ = program;
		}

		public void SetVertexBuffer(int index, VertexBuffer buffer)
		{
			vertexBuffers_[index] = buffer;
		}

		public void SetTexture(int index, Texture2D texture)
		{
			textures_[index] = texture;
		}

		public void DrawArrays(DrawMode mode, int first, int count)
		{
		}

		// Waits until a frame's time has passed since the previous call; a late frame starts the count afresh.
		public void SwapBuffers()
		{
			long now = Stopwatch.GetTimestamp();
			long due = lastSwap_ + FRAME_TICKS;

			if( now < due )
			{
				Thread.Sleep((int)Math.Ceiling((due - now) * 1000.0 / Stopwatch.Frequency));
				lastSwap_ = due;
			}
			else
			{
				lastSwap_ = now;
			}
		}

		public void Dispose()
		{
			shaderProgram_ = null;
			vertexBuffers_.Clear();
			textures_.Clear();
		}

		private FrameBuffer screen_;
		private FrameBuffer frameBuffer_;
		private long lastSwap_;

		private int[] viewport_;
		private Vector4 clearColor_;
		private HashSet<EnableMode> enabled_ = new HashSet<EnableMode>();
		private BlendFunc blendFunc_;
		private BlendFuncFactor blendSrcFactor_ = BlendFuncFactor.One;
		private BlendFuncFactor blendDstFactor_ = BlendFuncFactor.One;
		private DepthFunc depthFunc_;
		private bool depthWriteMask_ = true;
		private CullFaceMode cullFaceMode_;
		private CullFaceDirection cullFaceDirection_;
		private ShaderProgram shaderProgram_;
		private Dictionary<int, VertexBuffer> vertexBuffers_ = new Dictionary<int, VertexBuffer>();
		private Dictionary<int, Texture2D> textures_ = new Dictionary<int, Texture2D>();
	}
}
