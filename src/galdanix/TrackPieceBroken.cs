/*
 * Declares TrackPieceBroken, a TrackPiece subtype with only an empty constructor.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class TrackPieceBroken : TrackPiece
	{
	
		public TrackPieceBroken ()
		{
		}
	}
}
