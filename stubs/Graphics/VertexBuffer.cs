// Stand-in for the PSM runtime (Sce.PlayStation.Core.Graphics): a vertex buffer holds the vertices it is given and draws nothing.
using System;

namespace Sce.PlayStation.Core.Graphics
{
	public class VertexBuffer : IDisposable
	{
		public VertexBuffer(int vertexCount, params VertexFormat[] formats)
		{
			vertexCount_ = vertexCount;
			formats_ = formats;
			streams_ = new float[formats.Length][];
		}

		public void SetVertices(int stream, float[] vertices)
		{
			streams_[stream] = vertices;
		}

		public void Dispose()
		{
			streams_ = new float[formats_.Length][];
		}

		private int vertexCount_;
		private VertexFormat[] formats_;
		private float[][] streams_;
	}
}
