/*
 * A lazily created singleton that owns the state stack, the named timers and cameras, and the core
 * clock. Each update runs the top state's phase processor inside a clock frame, then applies any
 * state changes queued meanwhile. This way pushState, popState and changeState never alter the
 * stack while a state runs. The private constructor sets up the three cameras and the message
 * queues once.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

using aqua;

namespace galdanix
{
	public sealed class GameSystem
	{
		private static GameSystem instance_      = null;
		private static readonly object lock_  = new Object();
		
		private List<State> states_ = new List<State>();
		private Queue<Action> stateChanges_ = new Queue<Action>();
		private Dictionary<string, GameTimer> timers_ = new Dictionary<string, GameTimer>();
		private Dictionary<string, GraphicsCamera> cameras_ = new Dictionary<string, GraphicsCamera>();
		private GameClock coreClock_ = new GameClock();
		private GameTimer coreTimer_;
		private bool postInitialisationComplete_ = false;
		
		private GameSystem()
		{
			coreTimer_ = new GameTimer(ref coreClock_);
			
			// The float cast keeps integer division from dropping the fraction: a 960 by 544
			// screen gives about 1.76, not 1.
			float aspect = (float)GraphicsSystem.Instance.Context.Screen.Width / GraphicsSystem.Instance.Context.Screen.Height;
			cameras_["Game3DCamera"] = new GraphicsCamera(new Vector3(0.0f, 10.0f, -20.0f), Vector3.Zero, new Vector3(0.0f, 1.0f, 0.0f), 0.1f, 160.0f, aspect, FMath.Radians(45.0f));
			cameras_["Game2DCamera"] = new GraphicsCamera(0.0f, 1.0f, 0.0f, 1.0f, -1.0f, 1.0f);
			cameras_["Game2DCameraNormalised"] = new GraphicsCamera(-aspect, aspect, -1.0f, 1.0f, -1.0f, 1.0f);
			
			MessageSystem messageSystem = MessageSystem.Instance;
			messageSystem.createQueue<CameraMessage>();
			messageSystem.createQueue<GameSceneMessage>();
			messageSystem.createQueue<HudMessage>();
			messageSystem.createQueue<ParticleEmitterMessage>();
			messageSystem.createQueue<PlayerControlMessage>();
			messageSystem.createQueue<PlayerMessage>();
			messageSystem.createQueue<TeleportEffectMessage>();
			messageSystem.createQueue<UIMessage>();
		}
		
		public void update()
		{
			coreClock_.startFrame();
			
			// With an empty stack nothing is processed, but the clock frame and the queued changes
			// still run.
			if( states_.Count > 0 )
				states_[states_.Count - 1].getCurrentPhaseProcessor().process();
			
			coreClock_.endFrame();
			
			// Changes apply in queue order, and a change queued while this loop runs is applied
			// before update returns.
			while( stateChanges_.Count > 0 )
				stateChanges_.Dequeue()();
		}
		
		public void pushState<T>() where T : State, new()
		{
			stateChanges_.Enqueue(() => states_.Add(new T()));
		}
		
		public void popState()
		{
			stateChanges_.Enqueue(() => removeCurrentState());
		}
		
		public void changeState<T>() where T : State, new()
		{
			// The old state is disposed before the new one is constructed.
			stateChanges_.Enqueue(() => { removeCurrentState(); states_.Add(new T()); });
		}
		
		/// <summary>
		/// The state is disposed before it is removed; on an empty stack nothing happens.
		/// </summary>
		private void removeCurrentState()
		{
			if( states_.Count > 0 )
			{
				states_[states_.Count - 1].Dispose();
				states_.RemoveAt(states_.Count - 1);
			}
		}
		
		public string getCurrentStateId()
		{
			return ( states_.Count > 0 ) ? states_[states_.Count - 1].getId() : null;
		}
		
		public GameTimer createTimer(string name)
		{
			// Reusing a name returns the existing timer rather than replacing it.
			if( !timers_.ContainsKey(name) )
				timers_[name] = new GameTimer(ref coreClock_);
			return timers_[name];
		}
		
		public GameTimer getTimer(string name)
		{
			return timers_.ContainsKey(name) ? timers_[name] : null;
		}
		
		public GraphicsCamera getCamera(string name)
		{
			return cameras_.ContainsKey(name) ? cameras_[name] : null;
		}
		
		public GameTimer CoreTimer
		{
			get { return coreTimer_; }
		}
		
		public GameClock CoreClock
		{
			get { return coreClock_; }
		}
		
		public bool PostInitialisationComplete
		{
			get { return postInitialisationComplete_; }
			set { postInitialisationComplete_ = value; }
		}
		
		public static GameSystem Instance
		{
			get
			{
				// Checking and creating under the lock means concurrent first calls build only one
				// instance.
				lock( lock_ )
				{
					if( instance_ == null ) instance_ = new GameSystem();
					return instance_;
				}
			}
		}
	}
}
