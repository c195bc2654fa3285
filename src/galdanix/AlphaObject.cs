/*
 * Holds the kind of a translucent scene object, which the alpha render phase switches on to pick
 * what it draws.
 */
namespace galdanix
{
    public class AlphaObject : GameObject
    {
        public enum ObjectType
        {
            TYPE_NONE,
            TYPE_BEAM_BLUE,
            TYPE_BEAM_CYAN,
            TYPE_BEAM_GREEN,
            TYPE_BEAM_MAGENTA,
            TYPE_BEAM_ORANGE,
            TYPE_BEAM_RED,
            TYPE_BEAM_YELLOW,
            TYPE_BEAM_WHITE,
            TYPE_BARRIER_RED,
            TYPE_BARRIER_GREEN,
            TYPE_BARRIER_BLUE,
            TYPE_BARRIER_YELLOW,
            TYPE_RECORD_BANNER_TEXT,
            TYPE_BOOSTER,
            TYPE_PICKUP_TELEPORT_VORTEX,
            TYPE_CHEVRON_LEFT,
            TYPE_CHEVRON_RIGHT
        } ;

        /// <summary>
        /// Starts as TYPE_NONE, for which the render phase has no case, so the object isn't drawn
        /// until Type is set.
        /// </summary>
        private ObjectType type_;

        public AlphaObject()
        {
        }

        // Accessors
        public ObjectType Type
        {
            get { return type_; }
            set { type_ = value; }
        }

    }
}
