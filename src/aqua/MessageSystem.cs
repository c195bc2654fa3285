/*
 * Routes messages through named queues, one per message type, held in a single lazily created
 * instance. Each generic method builds a throwaway T with its parameterless constructor only to
 * read the TypeName that constructor sets, and that name is the dictionary key. A queue must be
 * created with createQueue before messages can be posted to it or read from it. Posts and reads on
 * an unknown name are logged and dropped.
 */
using System;
using System.Collections.Generic;

namespace aqua
{
	public sealed class MessageSystem
	{
	    private MessageSystem() {}
	
		private static MessageSystem instance_  = null;
		private static readonly object lock_    = new Object();
		
		private Dictionary< String, Queue< Message > > 	 messageQueues_  = new Dictionary< String, Queue< Message > >();
		
		public bool queueEmpty< T >() where T : Message, new()
		{
			Message checkEmpty = new T();
		    // This reads the dictionary directly, so an unregistered type throws
		    // KeyNotFoundException instead of being logged.
		    return ( messageQueues_[ checkEmpty.TypeName ].Count == 0 );
		}
		
		public T getMessage< T >() where T : Message, new()
		{
			Message checkEmpty = new T();
			if( messageQueues_.ContainsKey( checkEmpty.TypeName ) )
			{
				// Dequeue throws InvalidOperationException when the queue is empty, so callers
				// must check queueEmpty or the count first.
				return (T) messageQueues_[ checkEmpty.TypeName ].Dequeue();
			}
			else
			{
				Console.WriteLine( "Trying to get message to an unregistered queue: " + checkEmpty.TypeName );
				return default( T );
			}
		}
		
		public void postMessage< T >( Message message ) where T : Message, new()
		{
			Message queueName = new T();
			if( messageQueues_.ContainsKey( queueName.TypeName ) )
			{
				// The message goes into T's queue whatever its own TypeName is; the non-generic
				// overload uses the message's own TypeName instead.
				messageQueues_[ queueName.TypeName ].Enqueue( message );
				queueName = null;
			}
			else
			{
				Console.WriteLine( "Trying to post message to an unregistered queue: " + queueName.TypeName );
			}
		}
		
		public void postMessage( Message message )
		{
			if( messageQueues_.ContainsKey( message.TypeName ) )
			{
				messageQueues_[ message.TypeName ].Enqueue( message );
			}
			else
			{
				Console.WriteLine( "Trying to post message to an unregistered queue: " + message.TypeName );
			}
		}
		
		public bool createQueue< T >() where T : Message, new()
		{
			bool result = false;
			Message createName = new T();
			if( !messageQueues_.ContainsKey( createName.TypeName ) )
			{
				// If the name already exists, the existing queue and its messages are left
				// untouched and the method returns false.
				messageQueues_.Add( createName.TypeName, new Queue< Message >() );
				createName = null;
				
				result = true;
			}
			else
			{
				Console.WriteLine( "Trying to create queue that already exists: " + createName.TypeName );
			}
			
			return result;
		}
		
		public int getQueueMessageCount< T >() where T : Message, new()
		{
			Message checkName = new T();
			int messageCount = 0;
			if( messageQueues_.ContainsKey( checkName.TypeName ) )
			{
				// An unregistered type gives a count of 0 rather than an error.
				messageCount = messageQueues_[ checkName.TypeName ].Count;
			}
			
			checkName = null;
			return messageCount;
		}

	    public static MessageSystem Instance
	    {
	      	get
	      	{
		      	lock( lock_ )
		      	{
			        if( instance_ == null ) instance_ = new MessageSystem();
			        return instance_;
		        }
	      	}
	    }
	}
}
