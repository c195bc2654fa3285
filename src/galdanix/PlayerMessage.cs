/*
 * A message named "PlayerMessage" that carries a type (kill, suspend, resume or damage) plus three
 * payload values, a velocity, a velocity multiplier and a coin reduction, all freely settable.
 */
using System;
using aqua;

namespace galdanix
{
	public class PlayerMessage : Message
	{		
		public enum MessageType
		{
			KILL,
			SUSPEND,
			RESUME,
			DAMAGE,
		}
		
		public PlayerMessage() : base("PlayerMessage")
		{
			// A message built without arguments has type SUSPEND, matching the field's
			// initializer.
			type_ = MessageType.SUSPEND;
		}
		
		public PlayerMessage(MessageType type) : base("PlayerMessage")
		{
			type_ = type;
		}
		
		private MessageType type_ = MessageType.SUSPEND;
		
		private float playerVelocity_ = 20.0f;
		
		private float velocityMultiplier_ = 0.8f;
		
		/// <summary>
		/// Unsigned, so a coin reduction can never be negative; it defaults to zero.
		/// </summary>
		private uint coinReduction_ = 0;
		
		public MessageType Type
		{
			get
			{
				return type_;
			}
			set
			{
				type_ = value;
			}
		}
		
		public float PlayerVelocity
		{		
			get
			{
				return playerVelocity_;
			}
			set
			{
				playerVelocity_ = value;
			}
		}
		
		public float VelocityMultiplier
		{
			get
			{
				return velocityMultiplier_;
			}
			
			set
			{
				velocityMultiplier_ = value;
			}
		}
		
		public uint CoinReduction
		{
			get
			{
				return coinReduction_;
			}
			
			set
			{
				coinReduction_ = value;
			}
		}
	};
}
