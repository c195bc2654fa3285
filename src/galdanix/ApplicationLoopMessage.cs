/*
 * A message named ApplicationLoopMessage that carries one flag, EndMainLoop, which is false until
 * set.
 */
using aqua;

namespace galdanix
{
	public class ApplicationLoopMessage : Message
	{
		public ApplicationLoopMessage() : base("ApplicationLoopMessage")
		{
		}
		
		private bool endMainLoop_ = false;
		
		public bool EndMainLoop
		{
			get { return endMainLoop_; }
			set { endMainLoop_ = value; }
		}
	}
}
