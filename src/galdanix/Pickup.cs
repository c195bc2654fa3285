/*
 * Data for one collectible: an effect kind, two numeric effect values and a beam flag.
 */
using System;

namespace galdanix
{
	public class Pickup : GameObject
	{
		/// <summary>
		/// Backed by uint with explicit values 0 to 13; NONE is the default.
		/// </summary>
		public enum EffectType : uint
		{
			NONE = 0,
			BOMB = 1,
			BOOST = 2,
			INVINCIBILITY = 3,
			CREDITS = 4,
			STEALER = 5,
			TELEPORT = 6,
			BUMP = 7,
			LANE_PUSHER_LEFT = 8,
			LANE_PUSHER_RIGHT = 9,
			BARRIER_RED_PASS = 10,
			BARRIER_GREEN_PASS = 11,
			BARRIER_BLUE_PASS = 12,
			BARRIER_YELLOW_PASS = 13,
		}

		public bool HasBeam
		{
			get { return hasBeam_;}
			set { hasBeam_ = value;}
		}

		public EffectType Type
		{
			get { return effectType_; }
			set { effectType_ = value; }
		}

		public float EffectValue
		{
			get { return effectValue_; }
			set { effectValue_ = value; }
		}

		public float EffectValue2
		{
			get { return effectValue2_; }
			set { effectValue2_ = value; }
		}

		/// <summary>
		/// Sets only the kind and first value; EffectValue2 and HasBeam keep their defaults of 0
		/// and false until set.
		/// </summary>
		public Pickup( EffectType effectType, float effectValue)
		{
			effectType_ = effectType;
			effectValue_ = effectValue;
		}

		private EffectType effectType_ = EffectType.NONE;
		private float effectValue_ = 0.0f;
		private float effectValue2_ = 0.0f;
		private bool hasBeam_ = false;

		/// <summary>
		/// A public static field, not a const, holding a type tag string.
		/// </summary>
		public static string PICKUP_OBJECT_TYPE = "PICKUP_OBJECT_TYPE";
	}
}
