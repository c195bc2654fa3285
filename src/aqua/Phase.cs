using System;

namespace aqua
{
	/// <summary>
	/// A unit of frame work run by PhaseProcessor. A new phase starts BLOCKING until it sets
	/// another state.
	/// </summary>
	public abstract class Phase
	{
		public enum PhaseState
		{
			COMPLETE,	// Phase is complete, moving on the next Phase
			BLOCKING,	// Phase is blocking, this will apply until a new state is set
			RUN_ONCE,	// Phase will run once then return with the COMPLETE tag
			STOP_NOW	// Phase indicates that Phase needs to stop,
						// this is usually for phases in a group
		};
		
		private PhaseState phaseState_;
		
		protected Phase()
		{
			phaseState_ = PhaseState.BLOCKING;
		}
		
		public abstract void cleanUp();
		public abstract PhaseState process();
		
		protected void setState( PhaseState phaseState )
		{
			phaseState_ = phaseState;
		}
		
		protected PhaseState getState()
		{
			return phaseState_;
		}
	}

	/// <summary>
	/// Runs a list of phases in order as a single phase. process keeps looping until no phase
	/// blocks.
	/// </summary>
	public class PhaseProcessor : Phase
	{
	    private System.Collections.Generic.List<Phase> phaseList_;
	
	    public PhaseProcessor(System.Collections.Generic.List<Phase> phaseList)
	    {
	        phaseList_ = phaseList;
	    }
	
	    public PhaseProcessor(PhaseProcessor phaseProcessor)
	    {
	        // Shares the same list rather than copying it. cleanUp on either processor empties it
	        // for both.
	        phaseList_ = phaseProcessor.phaseList_;
	    }
	
	    public override void cleanUp()
	    {
	        foreach (Phase phase in phaseList_)
	        {
	            phase.cleanUp();
	        }
	        phaseList_.Clear();
	        // After cleanUp the list is null, so process must not be called again.
	        phaseList_ = null;
	        System.GC.Collect();
	    }
	
	    public override PhaseState process()
	    {
	        setState(PhaseState.BLOCKING);
	        // Kept outside the while, so after a BLOCKING phase the next pass resumes at that same
	        // phase instead of rerunning the earlier ones.
	        int currentPhase = 0;
	
	        while (PhaseState.BLOCKING == getState())
	        {
	            // An empty list, or a pass with no BLOCKING or STOP_NOW phase, ends as COMPLETE.
	            // RUN_ONCE counts like COMPLETE.
	            PhaseState processorState = PhaseState.COMPLETE;
	
	            for (; currentPhase < phaseList_.Count; ++currentPhase)
	            {
	                Phase phase = phaseList_[currentPhase];
	                PhaseState phaseState = phase.process();
	                if (PhaseState.BLOCKING == phaseState)
	                {
	                    processorState = PhaseState.BLOCKING;
	                    break;
	                }
	                else if (PhaseState.STOP_NOW == phaseState)
	                {
	                    // STOP_NOW skips the remaining phases and is returned to the caller.
	                    processorState = PhaseState.STOP_NOW;
	                    break;
	                }
	            }
	            setState(processorState);
	        }
	        return getState();
	    }
	}
}
