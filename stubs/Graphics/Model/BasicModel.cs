// Stand-in for the PSM runtime (Sce.PlayStation.HighLevel.Model): a model keeps its path and reads nothing.
// It has one texture slot, one material and one motion for callers to set, and draws nothing.
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.Model
{
	public class BasicModel : IDisposable
	{
		public BasicModel(string fileName, int index)
		{
			fileName_ = fileName;
			Textures = new BasicTexture[] { new BasicTexture() };
			Materials = new BasicMaterial[] { new BasicMaterial() };
			Motions = new BasicMotion[] { new BasicMotion() };
		}

		public BasicTexture[] Textures;
		public BasicMaterial[] Materials;
		public BasicMotion[] Motions;

		public void SetWorldMatrix(ref Matrix4 matrix)
		{
			worldMatrix_ = matrix;
		}

		public void Animate(float step)
		{
		}

		public void Update()
		{
		}

		public void Draw(GraphicsContext graphics, BasicProgram program)
		{
		}

		public void Dispose()
		{
		}

		private string fileName_;
		private Matrix4 worldMatrix_;
	}

	public class BasicTexture
	{
		public Texture2D Texture;
	}

	public class BasicMaterial
	{
		public Vector3 Ambient = new Vector3(1.0f, 1.0f, 1.0f);
		public Vector3 Diffuse = new Vector3(1.0f, 1.0f, 1.0f);
		public Vector3 Specular = new Vector3(0.0f, 0.0f, 0.0f);
		public Vector3 Emission = new Vector3(0.0f, 0.0f, 0.0f);
		public float Opacity = 1.0f;
	}

	public class BasicMotion
	{
		public BasicMotionRepeatMode FrameRepeat = BasicMotionRepeatMode.Hold;
	}
}
