/*
 * Base type for messages; TypeName is the key MessageSystem uses to choose the queue a message
 * belongs to.
 */
using System;

namespace aqua
{
	public class Message
	{
		protected Message( String typeName )
		{
			typeName_ = typeName;
		}
		
		public String TypeName
		{
			get
			{
				return typeName_;
			}
			set
			{
				typeName_ = value;
			}
		}
		
		private String typeName_;
		
		protected Message()
		{
			typeName_ = String.Empty;
		}
	}
}
