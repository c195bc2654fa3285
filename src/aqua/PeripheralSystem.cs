/*
 * Holds the latest gamepad and touch readings for device 0 in one lazily created instance. update
 * polls both and replaces the stored data. The constructor polls once, so the first read of
 * Instance already has values, and the main loop calls update once per iteration.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;

namespace aqua
{

	
	/// <summary>
	/// This system intakes the gamepad and touch inputs from the PlayStation.
	/// </summary>
	public class PeripheralSystem
	{
		private static PeripheralSystem instance_      = null;
		private static readonly object lock_  = new Object();
		
		GamePadData gamePadData_;
		List<TouchData> touchData_;
		
		PeripheralSystem()
		{
		    update();
		}
		
		public void update()
		{
			gamePadData_ = GamePad.GetData(0);
			// The returned list is stored as it is and handed out by TouchData until the next
			// update.
			touchData_ = Touch.GetData(0);
		}
		
		public GamePadData GamePadData
		{
			get { return gamePadData_; }
		}
		
		public List< TouchData > TouchData
		{
			get { return touchData_; }
		}

		public static PeripheralSystem Instance
		{
			get
			{
				lock( lock_ )
				{
					if( instance_ == null )
					{
						instance_ = new PeripheralSystem();
					}
					
					return instance_;
				}
			}
		}
	}
}
