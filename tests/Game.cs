using System;
using System.Collections.Generic;
using System.IO;
using aqua;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix.Tests
{
	// Runs the game as main.cs does, one frame a pass, with the stand-in's commands on standard input
	static class Game
	{
		class Commands : TextReader
		{
			Queue<string> lines_;
			public Commands(string[] lines) { lines_ = new Queue<string>(lines); }
			public override string ReadLine() { return lines_.Count > 0 ? lines_.Dequeue() : "wait 1"; }
		}

		public static void input(params string[] commands)
		{
			Console.SetIn(new Commands(commands));
		}

		public static void frame()
		{
			PeripheralSystem.Instance.update();
			GameSystem.Instance.update();
		}

		public static void frames(int count)
		{
			for (int i = 0; i < count; i++)
				frame();
		}

		public static bool runUntil(Func<bool> done, int maxFrames = 1500)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
				frame();
			return done();
		}

		public static T scene<T>() where T : Scene
		{
			return UISystem.CurrentScene as T;
		}

		// Boots the game (when it hasn't been) and waits for the title screen
		public static FrontEndTitleScreen toTitle()
		{
			input();
			if (GameSystem.Instance.getCurrentStateId() == null)
				SwitchGalaxy.initApplication();
			else if (!(UISystem.CurrentScene is FrontEndTitleScreen))
				GameSystem.Instance.changeState<FrontEndLoadState>();
			runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen && GameSystem.Instance.getCurrentStateId() == "FRONT_END_UPDATE_STATE_ID");
			frames(40);
			return scene<FrontEndTitleScreen>();
		}

		// Taps a widget as `tap NAME` does, and runs until the touch is released
		public static void tap(string name, int after = 2)
		{
			input("tap " + name);
			frames(2 + after);
		}
	}
}
