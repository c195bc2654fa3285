/*
 * Declares TrackPieceEmpty, a TrackPiece subtype adding only an empty constructor.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class TrackPieceEmpty : TrackPiece
	{

		public TrackPieceEmpty ()
		{
		}
	}
}
