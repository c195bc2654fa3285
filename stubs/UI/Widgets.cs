// Stand-in for the PSM runtime (Sce.PlayStation.HighLevel.UI): a working widget tree; draws nothing.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Widget
	{
		internal readonly List<Widget> Children = new List<Widget>();
		internal Widget Parent;

		public string Name { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public bool TouchResponse { get; set; }
		public bool Focusable { get; set; }
		public Anchors Anchors { get; set; }
		public PivotType PivotType { get; set; }
		public Matrix4 Transform3D { get; set; }

		public event EventHandler<TouchEventArgs> TouchEventReceived;
		public event EventHandler<KeyEventArgs> KeyEventReceived;

		public Widget()
		{
			Visible = true;
			Enabled = true;
			TouchResponse = true;
			Transform3D = Matrix4.Identity;
		}

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public void AddChildLast(Widget child)
		{
			if (child.Parent != null)
				child.Parent.Children.Remove(child);
			child.Parent = this;
			Children.Add(child);
		}

		public void SetFocus(bool focus)
		{
			if (focus)
				UISystem.Focused = this;
			else if (UISystem.Focused == this)
				UISystem.Focused = null;
		}

		public void Dispose()
		{
			if (Parent != null)
				Parent.Children.Remove(this);
			Parent = null;
			UISystem.Forget(this);
		}

		// Text shown by the driver's `show` command; null when the widget has none.
		internal virtual string ShownText
		{
			get { return null; }
		}

		internal void RaiseTouch(TouchEventArgs e)
		{
			if (TouchEventReceived != null)
				TouchEventReceived(this, e);
		}

		internal void RaiseKey(KeyEventArgs e)
		{
			if (KeyEventReceived != null)
				KeyEventReceived(this, e);
		}
	}

	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class Label : Widget
	{
		public string Text { get; set; }
		public UIFont Font { get; set; }
		public UIColor TextColor { get; set; }
		public LineBreak LineBreak { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }
		public TextShadowSettings TextShadow { get; set; }

		internal override string ShownText
		{
			get { return Text; }
		}
	}

	public class Button : Widget
	{
		public string Text { get; set; }
		public UIFont TextFont { get; set; }
		public UIColor TextColor { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public ButtonStyle Style { get; set; }
		public CustomButtonImageSettings CustomImage { get; set; }
		public ImageAsset IconImage { get; set; }
		public UIColor BackgroundFilterColor { get; set; }

		public event EventHandler<TouchEventArgs> ButtonAction;

		public Button()
		{
			Focusable = true;
		}

		internal override string ShownText
		{
			get { return Text; }
		}

		internal void RaiseButtonAction(TouchEventArgs e)
		{
			if (ButtonAction != null)
				ButtonAction(this, e);
		}
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }
	}

	public class Scene
	{
		public Widget RootWidget { get; private set; }
		public string Title { get; set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }
		public Transition Transition { get; set; }

		public event EventHandler Showing;
		public event EventHandler Shown;
		public event EventHandler Hiding;
		public event EventHandler Hidden;

		public Scene()
		{
			RootWidget = new Widget();
			RootWidget.SetSize(UISystem.ScreenWidth, UISystem.ScreenHeight);
		}

		public bool Visible
		{
			get { return RootWidget.Visible; }
			set { RootWidget.Visible = value; }
		}

		internal void RaiseShowing() { Raise(Showing); }
		internal void RaiseShown() { Raise(Shown); }
		internal void RaiseHiding() { Raise(Hiding); }
		internal void RaiseHidden() { Raise(Hidden); }

		void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}

	public class Dialog : Widget
	{
		public Effect ShowEffect { get; set; }
		public Effect HideEffect { get; set; }
		public DialogBackgroundStyle BackgroundStyle { get; set; }
		public ImageAsset CustomBackgroundImage { get; set; }
		public NinePatchMargin CustomBackgroundNinePatchMargin { get; set; }
		public UIColor CustomBackgroundColor { get; set; }
		public UIColor BackgroundFilterColor { get; set; }

		public Dialog()
		{
			Visible = false;
			SetSize(UISystem.ScreenWidth, UISystem.ScreenHeight);
		}

		/// <summary>
		/// Both arguments are ignored here, so the dialog gets no children, while the PSM Dialog
		/// places the content and background widgets it is given.
		/// </summary>
		public Dialog(Widget content, Widget background) : this()
		{
		}

		bool closing_;

		// Open from Show() until its HideEffect has hidden it, taking input before the scene all that time.
		public void Show()
		{
			closing_ = false;
			if (!UISystem.Dialogs.Contains(this))
				UISystem.Dialogs.Add(this);
			Visible = true;
			if (ShowEffect != null)
			{
				ShowEffect.Widget = this;
				ShowEffect.Start();
			}
		}

		public void Hide()
		{
			if (closing_ || !UISystem.Dialogs.Contains(this))
				return;
			closing_ = true;
			if (HideEffect == null)
			{
				Visible = false;
				UISystem.Dialogs.Remove(this);
				return;
			}
			HideEffect.Widget = this;
			HideEffect.Start();
		}
	}

	public struct UIColor
	{
		float r_, g_, b_, a_;

		public UIColor(float r, float g, float b, float a)
		{
			r_ = r;
			g_ = g;
			b_ = b;
			a_ = a;
		}
	}

	public class UIFont
	{
		object face_;
		int size_;
		FontStyle style_;

		public UIFont(FontAlias alias, int size, FontStyle style)
		{
			face_ = alias;
			size_ = size;
			style_ = style;
		}

		public UIFont(string path, int size, FontStyle style)
		{
			face_ = path;
			size_ = size;
			style_ = style;
		}
	}

	public class ImageAsset
	{
		string path_;

		/// <summary>
		/// This only keeps the path and loads nothing, unlike the PSM ImageAsset, which reads the
		/// image file at that path.
		/// </summary>
		public ImageAsset(string path)
		{
			path_ = path;
		}

		public ImageAsset(string path, bool asynchronous) : this(path)
		{
		}

		/// <summary>
		/// Releases nothing here, since no image was ever loaded.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public struct NinePatchMargin
	{
		public NinePatchMargin(int left, int top, int right, int bottom) : this()
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}

	public class CustomButtonImageSettings
	{
		public ImageAsset BackgroundNormalImage { get; set; }
		public ImageAsset BackgroundPressedImage { get; set; }
		public ImageAsset BackgroundDisabledImage { get; set; }
		public NinePatchMargin BackgroundNinePatchMargin { get; set; }
	}

	public class TextShadowSettings
	{
		public UIColor Color { get; set; }
		public float HorizontalOffset { get; set; }
		public float VerticalOffset { get; set; }
	}

	public class TouchEventArgs : EventArgs
	{
		public TouchEventCollection TouchEvents { get; private set; }

		public TouchEventArgs(TouchEventCollection touchEvents)
		{
			TouchEvents = touchEvents;
		}
	}

	public class TouchEventCollection : List<TouchEvent>
	{
	}

	public class TouchEvent
	{
		public TouchEventType Type { get; internal set; }
	}

	public enum TouchEventType
	{
		Down,
		Move,
		Up
	}

	public class KeyEventArgs : EventArgs
	{
		public KeyType KeyType { get; internal set; }
		public KeyEventType KeyEventType { get; internal set; }
	}

	public enum KeyEventType
	{
		Down,
		Up
	}

	public enum KeyType
	{
		Back,
		Cancel,
		Circle,
		Cross,
		Escape,
		Menu
	}

	[Flags]
	public enum Anchors
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Height = 4,
		Left = 8,
		Right = 16,
		Width = 32,
		All = 63
	}

	public enum LayoutOrientation
	{
		Horizontal,
		Vertical,
		Landscape,
		Portrait
	}

	public enum LineBreak
	{
		Character,
		Word,
		AtCode,
		Clip
	}

	public enum TextTrimming
	{
		Word,
		EllipsisCharacter,
		EllipsisWord
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Top,
		Bottom
	}

	public enum ImageScaleType
	{
		Stretch,
		AspectInside,
		CenterInside
	}

	public enum ButtonStyle
	{
		Custom,
		CustomImage
	}

	public enum PivotType
	{
		TopLeft,
		MiddleCenter,
		BottomCenter
	}

	public enum DialogBackgroundStyle
	{
		Custom
	}

	public enum FourWayDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
