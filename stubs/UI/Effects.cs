// Stand-in for the PSM runtime (Sce.PlayStation.HighLevel.UI): effects and scene transitions that take time
// (counted by UISystem.Update) and end in their end state; nothing is animated on screen.
using System;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Effect
	{
		internal const float DefaultTime = 500.0f;
		internal double Elapsed;

		public Widget Widget { get; set; }
		public float Time { get; set; }
		public bool Repeating { get; set; }

		public event EventHandler EffectStopped;

		bool shows_, hides_;

		// An In effect shows its widget from its start, an Out effect hides it at its end.
		internal Effect(bool shows, bool hides)
		{
			shows_ = shows;
			hides_ = hides;
			Time = DefaultTime;
		}

		public void Start()
		{
			UISystem.StartEffect(this);
			Begin();
		}

		public void Stop()
		{
			if (UISystem.Effects.Remove(this) && EffectStopped != null)
				EffectStopped(this, EventArgs.Empty);
		}

		// Called by UISystem.Update with the time this effect has run.
		internal void Step()
		{
			if (Elapsed + 0.001 < Time)
			{
				Move((float)(Elapsed / Time));
				return;
			}
			if (Repeating)
			{
				Elapsed = 0;
				Move(0.0f);
				return;
			}
			Move(1.0f);
			End();
			Stop();
		}

		internal virtual void Begin()
		{
			if (shows_)
				Widget.Visible = true;
		}

		internal virtual void Move(float progress)
		{
		}

		void End()
		{
			if (hides_)
				Widget.Visible = false;
		}
	}

	public class FadeInEffect : Effect
	{
		public FadeInEffect() : base(true, false)
		{
		}

		public FadeInEffectInterpolator Interpolator { get; set; }
	}

	public class FadeOutEffect : Effect
	{
		public FadeOutEffect() : base(false, true)
		{
		}

		public FadeOutEffectInterpolator Interpolator { get; set; }
	}

	public class SlideInEffect : Effect
	{
		public SlideInEffect() : base(true, false)
		{
		}

		public FourWayDirection MoveDirection { get; set; }
		public SlideInEffectInterpolator Interpolator { get; set; }
	}

	public class SlideOutEffect : Effect
	{
		public SlideOutEffect() : base(false, true)
		{
		}

		public FourWayDirection MoveDirection { get; set; }
		public SlideOutEffectInterpolator Interpolator { get; set; }
	}

	public class BunjeeJumpEffect : Effect
	{
		public BunjeeJumpEffect() : base(true, false)
		{
		}
	}

	public class TiltDropEffect : Effect
	{
		public TiltDropEffect() : base(false, true)
		{
		}
	}

	// Moves its widget in a straight line to X (the only coordinate the game gives).
	public class MoveEffect : Effect
	{
		float fromX_;

		public MoveEffect() : base(false, false)
		{
		}

		public float X { get; set; }
		public MoveEffectInterpolator Interpolator { get; set; }

		internal override void Begin()
		{
			fromX_ = Widget.X;
		}

		internal override void Move(float progress)
		{
			Widget.X = fromX_ + (X - fromX_) * progress;
		}
	}

	public enum FadeInEffectInterpolator
	{
		Linear,
		EaseOutQuad,
		Smoothly,
		Cubic
	}

	public enum FadeOutEffectInterpolator
	{
		Linear,
		EaseOutQuad,
		Smoothly,
		Cubic
	}

	public enum SlideInEffectInterpolator
	{
		Linear,
		Overshoot
	}

	public enum SlideOutEffectInterpolator
	{
		Linear
	}

	public enum MoveEffectInterpolator
	{
		Linear
	}

	public class Transition
	{
		internal float Duration = Effect.DefaultTime;
	}

	public class CrossFadeTransition : Transition
	{
		public CrossFadeTransition()
		{
		}

		public CrossFadeTransition(float time)
		{
			Duration = time;
		}

		public CrossFadeTransition(float time, CrossFadeTransitionInterpolator interpolator) : this(time)
		{
		}
	}

	public class SlideTransition : Transition
	{
	}

	public enum CrossFadeTransitionInterpolator
	{
		Linear
	}
}
