/*
 * Declares TrackPieceNormal, a TrackPiece subtype whose only member is an empty constructor.
 */
using aqua;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;

namespace galdanix
{
	public class TrackPieceNormal : TrackPiece
	{
		public TrackPieceNormal ()
		{
		}
	}
}
