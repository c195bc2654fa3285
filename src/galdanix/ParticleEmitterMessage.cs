/*
 * Carries a request to show one kind of particle effect; the sender sets ShowEmitter and posts the
 * message.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{	
	// A message to trigger a particle emitter
	public class ParticleEmitterMessage : aqua.Message
	{
		public enum EmitterType
		{
			/// <summary>
			/// Value set by the constructor, kept until ShowEmitter is assigned.
			/// </summary>
			EMITTER_NONE,
			EMITTER_GENERIC_PICKUP,
			EMITTER_TELEPORT,
			EMITTER_TELEPORT_2,
			EMITTER_BLUE_BOOST,
			EMITTER_STEALER_PICKUP,
			EMITTER_STEALER_ENEMY,
			EMITTER_RED_GLASS,
			EMITTER_GREEN_GLASS,
			EMITTER_BLUE_GLASS,
			EMITTER_YELLOW_GLASS,
			EMITTER_SPARK,
			EMITTER_BOMB,
			EMITTER_SCRAPE_SPARK
		}
		
		private EmitterType	showEmitter_;
		
		public ParticleEmitterMessage() : base("ParticleEmitterMessage")
		{
			showEmitter_ = EmitterType.EMITTER_NONE;
		}

		#region Public Mutators
		
		public EmitterType ShowEmitter
       	{
            set { showEmitter_ = value; }
			get { return showEmitter_; }
       	}
		
		#endregion
	}
}
