/*
 * Enumerations for animation curves (the channel a curve drives, its interpolation between keys,
 * the kind of target it applies to), render enable flags and motion repeat behaviour.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;




namespace Sce.PlayStation.HighLevel.Model
{
	public enum BasicFCurveChannelType
	{
		None = 0,

		Visibility = 1,

		Translation = 2,

		Rotation = 3,

		Scaling = 4,

		Diffuse = 5,

		Specular = 6,

		Emission = 7,

		Ambient = 8,

		Opacity = 9,

		Shininess = 10,

		UVTranslation = 11,

		UVScaling = 12
	}

	public enum BasicFCurveInterpType
	{
		Constant = 0,

		Linear = 1,

		Hermite = 2,

		Cubic = 3,

		Slerp = 4
	}

	public enum BasicFCurveTargetType
	{
		None = 0,

		Bone = 1,

		Material = 2,

		Texture = 3
	}

	/// <summary>
	/// Values are powers of two, so Lighting and Fog can be combined.
	/// </summary>
	[Flags]
	public enum BasicEnableMode : uint
	{
		Lighting = 1,

		Fog = 2
	}

	public enum BasicMotionRepeatMode
	{
		Hold = 0,

		Cycle = 1
	}
}
