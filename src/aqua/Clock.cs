/*
 * Keeps a stopwatch-based game clock. Once per frame, startFrame works out the seconds since the
 * previous frame and pushes that delta into every registered GameTimer that is still alive. Each
 * GameTimer registers itself with a clock when it is built and keeps its own scaled, pausable
 * running time, so several timers can run at different speeds off one clock. Timers are held
 * through weak references, so the clock's list does not keep them alive, and collected ones are
 * pruned on the next startFrame. Call startFrame at the start of each frame and endFrame at its
 * end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace aqua
{
	public class GameClock
	{
	    public GameClock() 
		{ 
	        stopWatch_ = new Stopwatch();
	        stopWatch_.Start();
	        clockStartTime_ = getClockTime();
		}
		
	    public void startFrame()
	    {
	        // Times are measured from clockStartTime_, so they start near zero. The first frame's
	        // delta is the whole time since construction, because thisFrameStartTime_ starts at 0.
	        currentTime_ 			= getClockTime() - clockStartTime_;
	        lastFrameStartTime_		= thisFrameStartTime_;
	        thisFrameStartTime_ 	= currentTime_;
	        // Example: frames starting at 1.00 s and 1.02 s give a delta of 0.02 s.
	        deltaTime_ 				= thisFrameStartTime_ - lastFrameStartTime_;
	        
	        frameTime_ 				= 0;
	
	        lock (timers_)
	        {
	            // Dead weak references are removed under the same lock that addTimer and
	            // removeTimer take, so the list cannot change while it is being iterated.
	            timers_.RemoveAll(w => !w.IsAlive);
	            foreach( WeakReference entry in timers_ )
	            {
	                // Target can still become null between the prune and this read, hence the
	                // check.
	                GameTimer timer = entry.Target as GameTimer;
	                if (timer != null)
	                    timer.update(deltaTime_);
	            }
	        }
	    }
	
	    public void endFrame()
	    {
	        frameTime_ = getClockTime() - thisFrameStartTime_;
	    }
	
	    ~GameClock()
	    {
	        stopWatch_.Stop();
	    }
	
		public double getDeltaTime()
	    {
	        return deltaTime_;
	    }
	
	    public void addTimer(GameTimer timer)
	    {
	        // A null timer is ignored rather than stored.
	        if (timer != null)
	        {
	            lock (timers_)
	                timers_.Add(new WeakReference(timer));
	        }
	    }
	
	    public void removeTimer(GameTimer timer)
	    {
	        // Besides this timer, any entries whose target has been collected are also removed.
	        lock (timers_)
	            timers_.RemoveAll(w => { object t = w.Target; return t == null || t == timer; });
	    }
	
	    public double getClockTime()
	    {
	        return stopWatch_.Elapsed.TotalSeconds;
	    }
	
	    Stopwatch stopWatch_;
	
	    double deltaTime_ 			= 0.0f;
	    double frameTime_ 			= 0.0f;
	    double lastFrameStartTime_ 	= 0.0f;
	    double thisFrameStartTime_ 	= 0.0f;
	    double clockStartTime_ 		= 0.0f;
	    double currentTime_ 		= 0.0f;
	
	    System.Collections.Generic.List<WeakReference> timers_ = new List< WeakReference >();
	}


	public class GameTimer
	{
	    public GameTimer(ref GameClock gameClock) 
		{ 
	        clock_ = gameClock;
	        clock_.addTimer(this);
		}
		
	    ~GameTimer()
	    {
	        clock_.removeTimer(this);
	    }
	
	    public void update(double deltaTime)
	    {
	        if (!paused_)
	        {
	            // The scaled delta is also kept for DeltaTime; for example, a scale of 0.5 turns a
	            // 0.02 s clock delta into 0.01 s. While paused, neither value changes, and pause
	            // has already set the delta to zero.
	            deltaTime_ = deltaTime * scale_;
	            currentTime_ += deltaTime_;
	        }
	    }
	
		public double Time
	    {
	    	get { return currentTime_; }
	    }
	
		public double DeltaTime
	    {
	    	get { return deltaTime_; }
	    }

	    public void pause()
	    {
	        paused_ = true;
	        deltaTime_ = 0;
	    }
	
	    public void resume()
	    {
	        paused_ = false;
	    }
	
	    public void setScale(double scale)
	    {
	        scale_ = scale;
	    }
	
	    public bool isPaused()
	    {
	        return paused_;
	    }
	
	    public double getScale()
	    {
	        return scale_;
	    }
	
	    GameClock clock_;
	
	    double currentTime_;
	    double deltaTime_;
	
	    bool paused_;
	
	    double scale_ = 1.0f;
	}
}
