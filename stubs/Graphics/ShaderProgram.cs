// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): a shader program keeps its path and the values set on it, reads no file and runs nothing.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Graphics
{
	public class ShaderProgram : IDisposable
	{
		protected ShaderProgram(string fileName)
		{
			fileName_ = fileName;
		}

		// No file is read, so a uniform gets its index when it is first asked for.
		public int FindUniform(string name)
		{
			int index;
			if( !uniforms_.TryGetValue(name, out index) )
			{
				index = uniforms_.Count;
				uniforms_.Add(name, index);
			}
			return index;
		}

		public void SetUniformValue(int index, float value)
		{
			values_[index] = value;
		}

		public void SetUniformValue(int index, ref Vector2 value)
		{
			values_[index] = value;
		}

		public void SetUniformValue(int index, ref Vector3 value)
		{
			values_[index] = value;
		}

		public void SetUniformValue(int index, ref Vector4 value)
		{
			values_[index] = value;
		}

		public void SetUniformValue(int index, ref Matrix4 value)
		{
			values_[index] = value;
		}

		public void SetAttributeBinding(int index, string name)
		{
			attributes_[index] = name;
		}

		public void Dispose()
		{
			values_.Clear();
		}

		private string fileName_;
		private Dictionary<string, int> uniforms_ = new Dictionary<string, int>();
		private Dictionary<int, object> values_ = new Dictionary<int, object>();
		private Dictionary<int, string> attributes_ = new Dictionary<int, string>();
	}
}
