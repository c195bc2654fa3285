/*
 * Message posted under the name PlayerControlMessage that carries one movement command (none, left
 * or right) and a touch-control flag, which starts enabled; the parameterless constructor leaves
 * the command at NONE.
 */
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
	public class PlayerControlMessage : aqua.Message
	{
		ControlType control_ = ControlType.NONE;
		bool touchControlEnabled_ = true;

		public enum ControlType
		{
			NONE,
			MOVE_LEFT,
			MOVE_RIGHT,
		}

		public PlayerControlMessage() : base("PlayerControlMessage")
		{
			// Nothing custom to do in here
		}

		public PlayerControlMessage(ControlType control) : base("PlayerControlMessage")
		{
			control_ = control;
		}

		public bool TouchControlEnabled
		{
			get{ return touchControlEnabled_; }
			set{ touchControlEnabled_ = value; }
		}

		public ControlType Control
		{
			get{ return control_; }
			set{ control_ = value; }
		}
	}
}
