// Stand-in for the PSM runtime (Sce.PlayStation.HighLevel.Model): a model shader program that keeps its path and its parameters, reads no file and runs nothing.
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.Model
{
	public class BasicProgram : ShaderProgram
	{
		// fileName holds both stages (a .cgx), so fragmentFileName may be null; without parameters the program has its own.
		public BasicProgram(string fileName, string fragmentFileName, BasicParameters parameters)
			: base(fileName)
		{
			parameters_ = (parameters != null) ? parameters : new BasicParameters();
		}

		public BasicParameters Parameters
		{
			get { return parameters_; }
		}

		private BasicParameters parameters_;
	}

	public class BasicParameters
	{
		const int MAX_LIGHTS = 3;

		public void Enable(BasicEnableMode mode, bool status)
		{
			if( status )
				enabled_ |= mode;
			else
				enabled_ &= ~mode;
		}

		public void SetProjectionMatrix(ref Matrix4 matrix)
		{
			projectionMatrix_ = matrix;
		}

		public void SetViewMatrix(ref Matrix4 matrix)
		{
			viewMatrix_ = matrix;
		}

		public void SetLightCount(int count)
		{
			lightCount_ = count;
		}

		public void SetLightDirection(int index, ref Vector3 direction)
		{
			lightDirections_[index] = direction;
		}

		public void SetLightDiffuse(int index, ref Vector3 colour)
		{
			lightDiffuses_[index] = colour;
		}

		public void SetLightSpecular(int index, ref Vector3 colour)
		{
			lightSpeculars_[index] = colour;
		}

		public void SetLightAmbient(ref Vector3 colour)
		{
			lightAmbient_ = colour;
		}

		public void SetFogRange(float near, float far)
		{
			fogNear_ = near;
			fogFar_ = far;
		}

		public void SetFogColor(ref Vector3 colour)
		{
			fogColour_ = colour;
		}

		private BasicEnableMode enabled_;
		private Matrix4 projectionMatrix_;
		private Matrix4 viewMatrix_;
		private int lightCount_;
		private Vector3[] lightDirections_ = new Vector3[MAX_LIGHTS];
		private Vector3[] lightDiffuses_ = new Vector3[MAX_LIGHTS];
		private Vector3[] lightSpeculars_ = new Vector3[MAX_LIGHTS];
		private Vector3 lightAmbient_;
		private float fogNear_;
		private float fogFar_;
		private Vector3 fogColour_;
	}
}
