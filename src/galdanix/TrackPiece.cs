/*
 * Game object with a track length and width, both zero until set; it adds no behaviour of its own.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class TrackPiece : GameObject
	{
		public TrackPiece()
		{
		}

		public float TrackLength
		{
			get { return trackLength_; }
			set { trackLength_ = value; }
		}

		public float TrackWidth
		{
			get { return trackWidth_; }
			set { trackWidth_ = value; }
		}

		protected float trackLength_ = 0.0f;
		protected float trackWidth_ = 0.0f;
	}
}
