// Stand-in for the PSM runtime (Sce.PlayStation.Core.Environment): SystemEvents; there are no system events here.
namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		/// <summary>
		/// Returns at once; the PSM call processes pending system events.
		/// </summary>
		public static void CheckEvents()
		{
		}
	}
}
