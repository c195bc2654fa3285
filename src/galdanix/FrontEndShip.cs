/*
 * Moves a front-end decoration ship along the track and respawns it at random. While active,
 * update moves it along X by velocity times the frame's delta time, and deactivates it once |X|
 * passes half the track length. While inactive, each update call has a 20% chance to call
 * generateShip. That method picks a random type, a travel direction, a lane and a start position
 * at one end of the track. Ships travelling in opposite directions are placed on mirrored halves
 * of the lanes, so they never share a lane. Type and Direction expose the chosen values.
 */
using System;

using Sce.PlayStation.Core;

namespace galdanix
{
    public class FrontEndShip : GameObject
    {
        private const int MIN_VELOCITY = 60;
        private const int MAX_VELOCITY = 60;
        private const double SPAWN_CHANCE = 0.20f;

        public enum ShipType
        {
            PLAYER_MISSION,
            PLAYER_SURVIVAL,
            ENEMY_STRAIGHT,
            ENEMY_SWITCHER,
            ENEMY_STEALER,
        }

        ShipType type_;
        private float velocity_;
        private bool active_;

        uint numSegments_;
        float segmentLength_;
        int numLanes_;
        float laneSpacing_;
        float direction_;
        float xLimit_;
        float zLimit_;
        /// <summary>
        /// Each generator is seeded from the first eight hex digits of a new GUID, so ships
        /// constructed in the same instant still get different random sequences.
        /// </summary>
        Random randomDouble_ = new Random(Int32.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));
        Random randomInt_ = new Random(Int32.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));

        public FrontEndShip(uint numSegments, float segmentLength, uint numLanes, float laneSpacing)
        {
            numSegments_ = numSegments;
            segmentLength_ = segmentLength;
            numLanes_ = (int)numLanes;
            laneSpacing_ = laneSpacing;
            // Half the track length: with 12 segments of 30 units this is 180. That is the |X|
            // where a ship spawns and beyond which it deactivates.
            xLimit_ = (float)numSegments_ * segmentLength_ * 0.5f;
            zLimit_ = (float)numLanes * laneSpacing_ * 0.5f;
        }

        public float Direction
        {
            get { return direction_; }
        }

        public void update(float deltaTimeValue)
        {
            if (active_)
            {
                // Only X changes, so a ship keeps its lane and height for its whole run.
                Position = new Vector3(Position.X + velocity_ * deltaTimeValue, Position.Y, Position.Z);
                if (Math.Abs(Position.X) > xLimit_)
                    active_ = false;
            }
            else
            {
                if (randomDouble_.NextDouble() < SPAWN_CHANCE)
                    generateShip();
            }
        }

        public void generateShip()
        {
            Array v = Enum.GetValues(typeof(ShipType));
            // Every ShipType value is equally likely, including the two player types.
            type_ = (ShipType)v.GetValue(randomInt_.Next(v.Length));
            direction_ = (float)randomDouble_.NextDouble();
            if (direction_ > 0.5f)
                direction_ = 1.0f;
            else
                direction_ = -1.0f;

            // Only the first half of the lanes can be chosen; with 6 lanes the index is 0, 1 or 2.
            int index = randomInt_.Next(numLanes_ / 2);
            // Example with 6 lanes of spacing s and direction +1: X = +xLimit_ and Z = -2.5s,
            // -1.5s or -0.5s. With direction -1, both X and Z are mirrored, so the ship starts at
            // -xLimit_ on the positive-Z half.
            Position = new Vector3(xLimit_ * direction_, 1.5f, getLaneZ(index) * direction_);
            // Direction +1 gives a 180° yaw and -1 gives 0°, so the two travel directions are
            // rotated half a turn apart.
            RotationMatrix = Matrix4.RotationY(FMath.Radians(90.0f + 90.0f * direction_));
            // Random.Next(60, 60) returns 60, so speed is always 60 per unit of delta time. The
            // sign is opposite to direction, so the ship moves from its spawn end toward the other
            // end.
            velocity_ = randomInt_.Next(MIN_VELOCITY, MAX_VELOCITY) * -direction_;
            active_ = true;
        }

        private float getLaneZ(int laneNumber)
        {
            // Lanes are centred on Z = 0 with lane 0 half a spacing inside the outer edge. For
            // example, 6 lanes give -2.5s, -1.5s, -0.5s, +0.5s, +1.5s and +2.5s for indices 0 to
            // 5.
            return -laneSpacing_ * (numLanes_ / 2) + laneSpacing_ / 2 + laneNumber * laneSpacing_;
        }

        public ShipType Type
        {
            get { return type_; }
        }
    }
}
