// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): the enums and state values that the game passes to the graphics context.
using System;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat
	{
		Rgba,
		Rgba4444,
		Depth16
	}

	public enum PixelBufferOption
	{
		Renderable
	}

	public enum MultiSampleMode
	{
		None
	}

	public enum EnableMode
	{
		Blend,
		CullFace,
		DepthTest
	}

	[Flags]
	public enum ClearMask
	{
		Color = 1,
		Depth = 2
	}

	public enum BlendFuncMode
	{
		Add
	}

	public enum BlendFuncFactor
	{
		One,
		SrcAlpha,
		OneMinusSrcAlpha,
		DstColor
	}

	public enum DepthFuncMode
	{
		LEqual
	}

	public enum CullFaceMode
	{
		Back
	}

	public enum CullFaceDirection
	{
		Ccw
	}

	public enum DrawMode
	{
		TriangleStrip,
		TriangleFan
	}

	public enum VertexFormat
	{
		Float2,
		Float3
	}

	public struct BlendFunc
	{
		public BlendFuncMode Mode;
	}

	public struct DepthFunc
	{
		public DepthFuncMode Mode;
	}
}
