// Stand-in for the PSM device (no gamepad or touch screen here): the game is driven by commands on standard input,
// one a line, each run to its end before the next line is read (Console.In is read afresh every time).
//   wait N            N frames with no input.
//   press BUTTON [N]  hold BUTTON for N frames (default 1): ButtonsDown on the first, Buttons on all, ButtonsUp on the
//                     frame after. A KeyType name that is no GamePadButtons name (Cancel, Menu, ...) is given to the
//                     focused widget as that key by UISystem.Update, Down on the first frame and Up on the frame after.
//   touch X Y [N]     a finger at screen pixel X,Y for N frames (default 1; Down, then Move), Up on the frame after.
//   tap NAME          touch at the centre of the widget that `show` lists under NAME.
//   show              print the current scene and the visible widgets in it and in the open dialogs:
//                       scene <Type> "<Title>"
//                       <indent><Type> <name> <x>,<y> <width>x<height>[ "<Text>"]
//                     indent = two spaces a level: the scene's top widgets have one level, an open dialog none (its
//                     widgets follow it); name = its Name, else the scene's or dialog's field holding it, else "-";
//                     x,y = its top left corner on the screen in pixels; the Text of a Label or Button, \n for a line
//                     break.
//   quit              end the program as the system closes an application; so does the end of input.
// A line that is no command prints one line "[input] ..." and is skipped; blank lines are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using Sce.PlayStation.HighLevel.UI;

namespace Sce.PlayStation.Core.Input
{
	internal static class InputDriver
	{
		static int wait_;
		static int held_;
		static bool first_;
		static bool release_;
		static GamePadButtons button_;
		static KeyType? key_;
		static bool touching_;
		static float x_;
		static float y_;

		internal static void NextFrame()
		{
			while (wait_ == 0 && held_ == 0 && !release_)
				readCommand();

			GamePadData pad = new GamePadData();
			List<TouchData> touches = new List<TouchData>();
			List<KeyType> keys = new List<KeyType>();
			List<KeyType> keysUp = new List<KeyType>();
			if (wait_ > 0)
				wait_--;
			else if (held_ > 0)
			{
				pad.Buttons = button_;
				if (first_)
				{
					pad.ButtonsDown = button_;
					if (key_ != null)
						keys.Add(key_.Value);
				}
				if (touching_)
					touches.Add(touch(first_ ? TouchStatus.Down : TouchStatus.Move));
				first_ = false;
				held_--;
				release_ = held_ == 0;
			}
			else
			{
				pad.ButtonsUp = button_;
				if (key_ != null)
					keysUp.Add(key_.Value);
				if (touching_)
					touches.Add(touch(TouchStatus.Up));
				release_ = false;
			}
			GamePad.Current = pad;
			GamePad.KeysDown = keys;
			GamePad.KeysUp = keysUp;
			Touch.Current = touches;
		}

		static TouchData touch(TouchStatus status)
		{
			return new TouchData { X = x_ / UISystem.ScreenWidth - 0.5f, Y = y_ / UISystem.ScreenHeight - 0.5f, Status = status };
		}

		static void hold(GamePadButtons button, KeyType? key, bool touching, int frames)
		{
			button_ = button;
			key_ = key;
			touching_ = touching;
			held_ = frames;
			first_ = true;
		}

		static void readCommand()
		{
			string line = Console.In.ReadLine();
			if (line == null)
				quit();
			string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				return;
			int n = 1;
			float x, y;
			switch (word[0])
			{
				case "wait":
					if (word.Length == 2 && int.TryParse(word[1], out n) && n >= 0)
					{
						wait_ = n;
						return;
					}
					break;
				case "press":
					if (word.Length >= 2 && word.Length <= 3 && count(word, 2, out n))
					{
						if (Array.IndexOf(Enum.GetNames(typeof(GamePadButtons)), word[1]) >= 0)
						{
							hold((GamePadButtons)Enum.Parse(typeof(GamePadButtons), word[1]), null, false, n);
							return;
						}
						if (Array.IndexOf(Enum.GetNames(typeof(KeyType)), word[1]) >= 0)
						{
							hold(0, (KeyType)Enum.Parse(typeof(KeyType), word[1]), false, n);
							return;
						}
					}
					break;
				case "touch":
					if (word.Length >= 3 && word.Length <= 4 && number(word[1], out x) && number(word[2], out y) && count(word, 3, out n))
					{
						startTouch(x, y, n);
						return;
					}
					break;
				case "tap":
					if (word.Length == 2)
					{
						if (UISystem.FindCentre(word[1], out x, out y))
							startTouch(x, y, 1);
						else
							Console.WriteLine("[input] no widget to tap: " + word[1]);
						return;
					}
					break;
				case "show":
					if (word.Length == 1)
					{
						foreach (string shown in UISystem.Describe())
							Console.WriteLine(shown);
						return;
					}
					break;
				case "quit":
					if (word.Length == 1)
						quit();
					break;
			}
			Console.WriteLine("[input] unknown command: " + line);
		}

		static void startTouch(float x, float y, int frames)
		{
			x_ = x;
			y_ = y;
			hold(0, null, true, frames);
		}

		static bool count(string[] word, int index, out int n)
		{
			n = 1;
			return word.Length <= index || (int.TryParse(word[index], out n) && n >= 1);
		}

		static bool number(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		static void quit()
		{
			Console.Out.Flush();
			System.Environment.Exit(0);
		}
	}
}
