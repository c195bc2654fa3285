/*
 * Tests the game's state stack and its named timers. State changes asked for during a frame, even
 * from inside a running phase, take effect after that frame in the order asked. A pushed state
 * runs above the one beneath it, and popping it lets the lower state run again. Each LogState
 * holds one LogPhase, which writes its process and cleanUp calls to a shared static log that the
 * first test clears and then reads. clearStates empties the stack and the UI message queue so that
 * other test classes can start from nothing.
 */
using System.Collections.Generic;
using aqua;
using galdanix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace galdanix.Tests
{
	public class GameSystemTests
	{
		/// <summary>
		/// Every LogPhase writes to this one list, so order checks on it depend on tests in this
		/// assembly running one at a time.
		/// </summary>
		static List<string> log_ = new List<string>();

		class LogPhase : Phase
		{
			string name_;
			public LogPhase(string name) { name_ = name; }
			public override void cleanUp() { log_.Add(name_ + " cleanUp"); }
			public override PhaseState process()
			{
				log_.Add(name_ + " process");
				// A count of 1 means this is A's first process call since the log was cleared, so
				// the three requests are made once only.
				if (name_ == "A" && log_.Count == 1)
				{
					// asked from inside a running phase: applied after the frame, in the order asked
					GameSystem.Instance.pushState<StateB>();
					GameSystem.Instance.popState();
					GameSystem.Instance.changeState<StateC>();
				}
				setState(PhaseState.COMPLETE);
				return getState();
			}
		}

		class LogState : State
		{
			public LogState(string id) : base(id)
			{
				PhaseProcessor processor = new PhaseProcessor(new List<Phase> { new LogPhase(id) });
				setPhaseProcessor(ref processor);
			}
		}
		class StateA : LogState { public StateA() : base("A") {} }
		class StateB : LogState { public StateB() : base("B") {} }
		class StateC : LogState { public StateC() : base("C") {} }

		internal static void clearStates()
		{
			// Each pop takes effect only in the update after it, so the loop pops and updates
			// until getCurrentStateId gives null for an empty stack.
			while (GameSystem.Instance.getCurrentStateId() != null)
			{
				GameSystem.Instance.popState();
				GameSystem.Instance.update();
			}
			// Drops UI messages left by an earlier test so they can't trigger screens in the next
			// one.
			while (!MessageSystem.Instance.queueEmpty<UIMessage>())
				MessageSystem.Instance.getMessage<UIMessage>();
		}

		[Fact]
		public void StateChangesApplyAfterTheFrameInTheOrderAsked()
		{
			clearStates();
			log_.Clear();

			// a change on an empty stack still starts the state
			GameSystem.Instance.changeState<StateA>();
			GameSystem.Instance.update();
			Assert.Equal("A", GameSystem.Instance.getCurrentStateId());

			// This update processes A, whose phase asks for push B, pop B and change to C, and all
			// three are applied afterwards.
			GameSystem.Instance.update();
			// push B, pop B, change A -> C: B was never processed, A and B were cleaned up
			Assert.Equal(new[] { "A process", "B cleanUp", "A cleanUp" }, log_);
			Assert.Equal("C", GameSystem.Instance.getCurrentStateId());

			GameSystem.Instance.pushState<StateB>();
			// Two updates are needed before C and then B have each been processed again, giving
			// log entries 3 and 4.
			GameSystem.Instance.update();
			GameSystem.Instance.update();
			Assert.Equal("B", GameSystem.Instance.getCurrentStateId());
			Assert.Equal("C process", log_[3]);
			Assert.Equal("B process", log_[4]);

			// popping returns to the state beneath, which runs again
			GameSystem.Instance.popState();
			GameSystem.Instance.update();
			GameSystem.Instance.update();
			Assert.Equal("C", GameSystem.Instance.getCurrentStateId());
			Assert.Equal("C process", log_[log_.Count - 1]);
			clearStates();
			Assert.Null(GameSystem.Instance.getCurrentStateId());
		}

		[Fact]
		public void TimersFollowTheCoreClockAndPause()
		{
			GameTimer timer = GameSystem.Instance.createTimer("TEST_TIMER");
			// getTimer returns the very object that createTimer made under that name.
			Assert.Same(timer, GameSystem.Instance.getTimer("TEST_TIMER"));
			GameSystem.Instance.update();
			// The sleep lies between two updates, so the timer can pick up the elapsed core time
			// only when update runs.
			System.Threading.Thread.Sleep(20);
			GameSystem.Instance.update();
			Assert.True(timer.Time > 0.0);
			timer.pause();
			double paused = timer.Time;
			System.Threading.Thread.Sleep(20);
			GameSystem.Instance.update();
			// Exact equality is expected, so a paused timer must take none of the 20 ms that
			// passed before the update.
			Assert.Equal(paused, timer.Time);
		}
	}
}
