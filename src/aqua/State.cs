/*
 * Base for a game state identified by a string id. It holds the PhaseProcessor that runs the state
 * and, when a caller sets it, the one that ran before. Subclasses install their processor through
 * setPhaseProcessor, and disposing the state cleans up only the current processor.
 */
using System;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.HighLevel.UI;

namespace aqua
{
	public class State : IDisposable
	{
		private string stateId_;
		private PhaseProcessor previousPhaseProcessor_;
		private PhaseProcessor currentPhaseProcessor_;
		
		public PhaseProcessor getPreviousPhaseProcessor() { return previousPhaseProcessor_; }
		public PhaseProcessor getCurrentPhaseProcessor()  { return currentPhaseProcessor_; }
		public string getId() { return stateId_; }
		
		public void setPreviousPhaseProcessor( ref PhaseProcessor phaseProcessor )
		{
			previousPhaseProcessor_ = phaseProcessor;
		}
		
		public void Dispose() { 
			// The previous processor is left alone; only the current one is cleaned up, and only
			// if one was set.
			if( null != currentPhaseProcessor_ )
				currentPhaseProcessor_.cleanUp();
		}
		
		protected State( string stateId )
		{ 
			stateId_ = stateId;
			previousPhaseProcessor_ = null;
			currentPhaseProcessor_ = null;
		}
		
		protected void setPhaseProcessor( ref PhaseProcessor phaseProcessor )
		{
			currentPhaseProcessor_ = phaseProcessor;
		}

	}
}
