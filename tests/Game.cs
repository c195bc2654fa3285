using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using aqua;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix.Tests
{
	// Runs the game as main.cs does, one frame a pass, with the stand-in's commands on standard input
	static class Game
	{
		/// <summary>
		/// Hands out the given lines in order, then answers "wait 1" to every further read, so
		/// reading input never blocks or reaches the end of the stream.
		/// </summary>
		class Commands : TextReader
		{
			Queue<string> lines_;
			public Commands(string[] lines) { lines_ = new Queue<string>(lines); }
			public override string ReadLine() { return lines_.Count > 0 ? lines_.Dequeue() : "wait 1"; }
		}

		public static void input(params string[] commands)
		{
			// Replaces standard input outright. Called with no commands, it drops whatever an
			// earlier test left unread.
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
			// done is checked before each frame, so nothing runs when it already holds. After
			// maxFrames the result is returned rather than thrown, leaving the assert to the
			// caller.
			for (int i = 0; i < maxFrames && !done(); i++)
				frame();
			return done();
		}

		// A field the scene, dialog or phase keeps to itself
		public static T field<T>(object owner, string name)
		{
			// Finds only fields declared on the runtime type, not private ones of its base
			// classes. A wrong name makes GetField return null, and this line then throws
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public static T scene<T>() where T : Scene
		{
			// Null when the current scene is of another type.
			return UISystem.CurrentScene as T;
		}

		// Boots the game once, through the logo and the loading screen
		public static void boot()
		{
			input();
			// Boots once per process; later calls only clear the leftover input.
			if (GameSystem.Instance.PostInitialisationComplete)
				return;
			GameSystemTests.clearStates();
			SwitchGalaxy.initApplication();
			runUntil(() => GameSystem.Instance.getCurrentStateId() == "FRONT_END_UPDATE_STATE_ID");
		}

		// Leaves whatever runs and starts the given state alone on the stack
		public static void start<T>() where T : State, new()
		{
			boot();
			GameSystemTests.clearStates();
			GameSystem.Instance.changeState<T>();
			// Queued state changes apply during an update, so one frame is needed before the new
			// state is current.
			frame();
		}

		public static FrontEndTitleScreen toTitle()
		{
			start<FrontEndLoadState>();
			runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen && GameSystem.Instance.getCurrentStateId() == "FRONT_END_UPDATE_STATE_ID");
			frames(40);
			return scene<FrontEndTitleScreen>();
		}

		// A new save, with the one-time object pop-ups already seen unless asked for
		public static void newSave(bool popups = false)
		{
			SaveDataUtility.Instance.deleteData();
			// Every bool ending in "Shown" is set to !popups, so the default marks them all as
			// seen.
			foreach (var property in typeof(UserData.SerializeData).GetProperties())
				if (property.Name.EndsWith("Shown") && property.PropertyType == typeof(bool))
					property.SetValue(UserData.Instance.ActualData, !popups);
		}

		// Travels from one city to another as the city screen's Travel button does, and waits for the race
		public static GameScene travel(string from, string to)
		{
			boot();
			GameSystemTests.clearStates();
			UserData.Instance.CurrentCity = from;
			MessageSystem.Instance.postMessage(new UIMessage(UIMessage.MessageType.TRAVEL_TO, to));
			// Runs the phase once by hand, so the message is handled with the stack just cleared.
			new LevelSelectMessagePhase().process();
			runUntil(() => GameSystem.Instance.getCurrentStateId() == "GAME_UPDATE_STATE_ID" && UISystem.CurrentScene is Hud);
			return GameSceneManager.Instance.getCurrentScene();
		}

		// Taps a widget as `tap NAME` does, and runs until the touch is released
		public static void tap(string name, int after = 2)
		{
			input("tap " + name);
			// Two frames cover the touch and its release, then `after` more for whatever the tap
			// starts.
			frames(2 + after);
		}
	}
}
