/*
 * Holds no state; its constructor and Dispose do nothing.
 */
using System;

namespace galdanix
{
	public class Model : IDisposable
	{
		public Model ()
		{
		}

		public void Dispose()
		{
		}
	}
}
