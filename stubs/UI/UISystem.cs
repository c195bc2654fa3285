// Stand-in for the PSM runtime (Sce.PlayStation.HighLevel.UI): the current scene, open dialogs, focus, input
// dispatch and time (a fixed 1/60 s per Update); draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public static class UISystem
	{
		internal const float ScreenWidth = 960.0f;
		internal const float ScreenHeight = 544.0f;
		const double FrameTime = 1000.0 / 60.0;

		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		internal static readonly List<Effect> Effects = new List<Effect>();
		internal static Widget Focused;

		static Scene current_;
		static Scene leaving_;
		static Scene arriving_;
		static double transitionLeft_;
		static Widget pressed_;
		static bool cancelKeys_;

		public static Scene CurrentScene
		{
			get { return current_; }
		}

		public static bool FocusActive { get; set; }

		/// <summary>
		/// The graphics context is ignored and nothing is set up in this stub, whereas the PSM
		/// runtime's Initialize prepares the UI system to draw with that context.
		/// </summary>
		public static void Initialize(GraphicsContext context)
		{
		}

		/// <summary>
		/// The current scene, dialogs, effects and focus are all kept in this stub, whereas the PSM
		/// runtime's Terminate shuts the UI system down.
		/// </summary>
		public static void Terminate()
		{
		}

		public static void Render()
		{
		}

		public static void CancelKeyEvents()
		{
			cancelKeys_ = true;
		}

		public static void SetScene(Scene scene)
		{
			SetScene(scene, null);
		}

		// Hiding/Showing at once, Hidden/Shown when the transition ends; no scene is an empty one.
		public static void SetScene(Scene scene, Transition transition)
		{
			FinishTransition();
			Scene old = current_;
			current_ = scene ?? new Scene();
			leaving_ = old;
			arriving_ = current_;
			pressed_ = null;
			Console.WriteLine("[ui] scene " + current_.GetType().Name + " \"" + current_.Title + "\"");
			if (old != null)
				old.RaiseHiding();
			current_.RaiseShowing();
			transitionLeft_ = transition == null ? 0 : transition.Duration;
			if (transitionLeft_ <= 0)
				FinishTransition();
		}

		static void FinishTransition()
		{
			Scene old = leaving_;
			Scene scene = arriving_;
			leaving_ = arriving_ = null;
			if (old != null)
				old.RaiseHidden();
			if (scene != null)
				scene.RaiseShown();
		}

		public static void Update(List<TouchData> touchData, ref GamePadData gamePadData)
		{
			Effect[] running = Effects.ToArray();
			if (arriving_ != null)
			{
				transitionLeft_ -= FrameTime;
				if (transitionLeft_ < 0.001)
					FinishTransition();
			}
			foreach (Effect effect in running)
			{
				if (!Effects.Contains(effect))
					continue;
				effect.Elapsed += FrameTime;
				effect.Step();
			}
			Dialogs.RemoveAll(d => !d.Visible);

			Scene scene = current_;
			if (scene == null)
				return;
			foreach (TouchData touch in touchData)
			{
				handleTouch(touch);
				if (current_ != scene)
					return;
			}

			List<KeyEventArgs> keys = new List<KeyEventArgs>();
			foreach (KeyType key in GamePad.KeysDown)
				keys.Add(new KeyEventArgs { KeyType = key, KeyEventType = KeyEventType.Down });
			foreach (KeyType key in GamePad.KeysUp)
				keys.Add(new KeyEventArgs { KeyType = key, KeyEventType = KeyEventType.Up });
			foreach (GamePadButtons button in Enum.GetValues(typeof(GamePadButtons)))
			{
				KeyType key;
				if (!Enum.TryParse(button.ToString(), out key))
					continue;
				if ((gamePadData.ButtonsDown & button) != 0)
					keys.Add(new KeyEventArgs { KeyType = key, KeyEventType = KeyEventType.Down });
				if ((gamePadData.ButtonsUp & button) != 0)
					keys.Add(new KeyEventArgs { KeyType = key, KeyEventType = KeyEventType.Up });
			}
			if (cancelKeys_)
				keys.Clear();
			cancelKeys_ = false;
			foreach (KeyEventArgs key in keys)
			{
				Widget target = focusTarget();
				if (target != null)
					target.RaiseKey(key);
				if (current_ != scene)
					return;
			}
		}

		internal static void StartEffect(Effect effect)
		{
			Effects.RemoveAll(e => e.Widget == effect.Widget);
			effect.Elapsed = 0;
			Effects.Add(effect);
		}

		internal static void Forget(Widget widget)
		{
			Dialog dialog = widget as Dialog;
			if (dialog != null)
				Dialogs.Remove(dialog);
			Effects.RemoveAll(e => e.Widget == widget);
			if (Focused == widget)
				Focused = null;
			if (pressed_ == widget)
				pressed_ = null;
		}

		// The top open dialog takes input before the scene.
		static Widget inputRoot()
		{
			if (Dialogs.Count > 0)
				return Dialogs[Dialogs.Count - 1];
			return current_.RootWidget;
		}

		static void handleTouch(TouchData touch)
		{
			float x = (touch.X + 0.5f) * ScreenWidth;
			float y = (touch.Y + 0.5f) * ScreenHeight;
			if (touch.Status == TouchStatus.Down)
			{
				pressed_ = hit(inputRoot(), x, y);
				send(pressed_, TouchEventType.Down);
			}
			else if (touch.Status == TouchStatus.Move)
				send(pressed_, TouchEventType.Move);
			else if (touch.Status == TouchStatus.Up && pressed_ != null)
			{
				Widget widget = pressed_;
				pressed_ = null;
				TouchEventArgs e = send(widget, TouchEventType.Up);
				Button button = widget as Button;
				if (button != null && hit(inputRoot(), x, y) == button)
					button.RaiseButtonAction(e);
			}
		}

		static TouchEventArgs send(Widget widget, TouchEventType type)
		{
			TouchEventCollection events = new TouchEventCollection();
			events.Add(new TouchEvent { Type = type });
			TouchEventArgs e = new TouchEventArgs(events);
			if (widget != null)
				widget.RaiseTouch(e);
			return e;
		}

		// The deepest, last-added visible and enabled widget under (x, y), given relative to the widget's parent.
		static Widget hit(Widget widget, float x, float y)
		{
			if (!widget.Visible || !widget.Enabled)
				return null;
			x -= widget.X;
			y -= widget.Y;
			for (int i = widget.Children.Count - 1; i >= 0; i--)
			{
				Widget found = hit(widget.Children[i], x, y);
				if (found != null)
					return found;
			}
			if (widget.TouchResponse && x >= 0 && y >= 0 && x < widget.Width && y < widget.Height)
				return widget;
			return null;
		}

		// The widget given focus, while it is shown and can take it; else the first that can, in tree order.
		static Widget focusTarget()
		{
			Widget root = inputRoot();
			Widget widget = Focused;
			while (widget != null && widget != root && widget.Visible && widget.Enabled)
				widget = widget.Parent;
			if (widget == root && Focused.Focusable)
				return Focused;
			return firstFocusable(root);
		}

		static Widget firstFocusable(Widget widget)
		{
			if (!widget.Visible || !widget.Enabled)
				return null;
			if (widget.Focusable)
				return widget;
			foreach (Widget child in widget.Children)
			{
				Widget found = firstFocusable(child);
				if (found != null)
					return found;
			}
			return null;
		}

		// The driver's `show`: the visible widgets of the scene and of the open dialogs, one a line.
		internal static List<string> Describe()
		{
			List<string> lines = new List<string>();
			if (current_ == null)
			{
				lines.Add("scene none");
				return lines;
			}
			lines.Add("scene " + current_.GetType().Name + " \"" + current_.Title + "\"");
			Action<Widget, string, float, float, int> line = (w, name, x, y, depth) =>
			{
				string text = w.ShownText == null ? "" : " \"" + w.ShownText.Replace("\n", "\\n") + "\"";
				lines.Add(new string(' ', depth * 2) + w.GetType().Name + " " + name + " " + (int)Math.Round(x) + "," +
					(int)Math.Round(y) + " " + (int)Math.Round(w.Width) + "x" + (int)Math.Round(w.Height) + text);
			};
			visit(line);
			return lines;
		}

		// The centre on the screen of the last widget that `show` lists under this name.
		internal static bool FindCentre(string name, out float centreX, out float centreY)
		{
			bool found = false;
			float cx = 0, cy = 0;
			visit((w, n, x, y, depth) =>
			{
				if (n == name)
				{
					found = true;
					cx = x + w.Width * 0.5f;
					cy = y + w.Height * 0.5f;
				}
			});
			centreX = cx;
			centreY = cy;
			return found;
		}

		static void visit(Action<Widget, string, float, float, int> action)
		{
			if (current_ == null)
				return;
			if (current_.Visible)
			{
				foreach (Widget child in current_.RootWidget.Children)
					visit(child, current_, 0, 0, 1, action);
			}
			foreach (Dialog dialog in Dialogs)
				visit(dialog, current_, 0, 0, 0, action);
		}

		static void visit(Widget widget, object owner, float x, float y, int depth, Action<Widget, string, float, float, int> action)
		{
			if (!widget.Visible)
				return;
			x += widget.X;
			y += widget.Y;
			action(widget, nameOf(widget, owner), x, y, depth);
			if (widget is Dialog)
				owner = widget;
			foreach (Widget child in widget.Children)
				visit(child, owner, x, y, depth + 1, action);
		}

		// Its Name, else the name of the field of the scene or dialog that holds it.
		static string nameOf(Widget widget, object owner)
		{
			if (!string.IsNullOrEmpty(widget.Name))
				return widget.Name;
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(owner) == widget)
						return field.Name.StartsWith("<") ? field.Name.Substring(1, field.Name.IndexOf('>') - 1) : field.Name;
				}
			}
			return "-";
		}
	}
}
