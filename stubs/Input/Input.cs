// Stand-in for the PSM runtime (Sce.PlayStation.Core.Input): the gamepad and touch screen give what the commands
// on standard input (InputDriver) hold for the frame; one frame = one GamePad.GetData call.
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.UI;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1,
		Right = 2,
		L = 4,
		R = 8,
		Back = 16,
		Circle = 32,
		Square = 64,
		Triangle = 128
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public GamePadButtons ButtonsDown;
		public GamePadButtons ButtonsUp;
	}

	public static class GamePad
	{
		internal static GamePadData Current;
		// Keys that have no gamepad button (e.g. Cancel, Menu), newly pressed or released this frame; UISystem.Update
		// delivers them.
		internal static List<KeyType> KeysDown = new List<KeyType>();
		internal static List<KeyType> KeysUp = new List<KeyType>();

		/// <summary>
		/// deviceIndex is ignored here, and every call starts a new input frame.
		/// </summary>
		public static GamePadData GetData(int deviceIndex)
		{
			InputDriver.NextFrame();
			return Current;
		}
	}

	public enum TouchStatus
	{
		Down,
		Move,
		Up
	}

	// X and Y run from -0.5 to 0.5 across the screen.
	public struct TouchData
	{
		public float X;
		public float Y;
		public TouchStatus Status;
	}

	public static class Touch
	{
		internal static List<TouchData> Current = new List<TouchData>();

		public static List<TouchData> GetData(int deviceIndex)
		{
			return new List<TouchData>(Current);
		}
	}
}
