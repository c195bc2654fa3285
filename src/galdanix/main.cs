/*
 * Entry point that creates the graphics context, sets up the loop-control message queue and the
 * first state, and then runs the main loop until a message asks it to end. Afterwards it shuts
 * down the UI and the graphics context. Each pass of the loop handles system events, drains the
 * loop messages, polls input and updates the game.
 */
using System;
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class SwitchGalaxy
	{		
		public static void Main (string[] args)
		{
            // This line creates the graphics context. Do not remove.
            GraphicsContext context = GraphicsSystem.Instance.Context;
			
			Console.WriteLine("Main start up.");
			
			initApplication();
			
			updateApplication();
	
			endApplication();
		}
		
		public static void initApplication()
		{
			// Create the message queue to signal the main application loop
			MessageSystem.Instance.createQueue< ApplicationLoopMessage >();
			
			// The queue is created first so the pushed state can post loop messages from the
			// start.
			GameSystem.Instance.pushState< InitialiseState >();
			
			Console.WriteLine("Application Initialised.");
		}

		public static void updateApplication()
		{
			Console.WriteLine("Application Loop Begin.");

			bool        updating    = true;
			
			while( updating )
			{
				// Check for app pause/resume
				SystemEvents.CheckEvents();
				
				while( !MessageSystem.Instance.queueEmpty< ApplicationLoopMessage >() )
				{
					// Every pending message is consumed, and the last one read decides whether the
					// loop continues.
					updating = !(MessageSystem.Instance.getMessage< ApplicationLoopMessage >().EndMainLoop);
				}
				
				PeripheralSystem.Instance.update();
				
				GameSystem.Instance.update();
			}
			
			Console.WriteLine("Application Loop End.");
		}
		
		public static void endApplication()
		{
			// Terminate UI
			UISystem.Terminate();
			
			// Delete graphics context
			GraphicsSystem.Instance.Context.Dispose();
			
			Console.WriteLine("Application Terminated.");
			
			GC.Collect();
			// Waiting here lets any pending finalizers finish before Main returns.
			GC.WaitForPendingFinalizers();
		}
	}
}
