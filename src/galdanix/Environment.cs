/*
 * A GameObject subclass that carries one tag, an EnvironmentType, which starts as OTHER and can be
 * read or replaced through the Type property; it adds no other state or behaviour.
 */
using System;

using galdanix;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

// Encapsulates an environment object, ie area behind finish line

namespace galdanix
{
	public class Environment : GameObject
	{		
		public enum EnvironmentType
		{
			START_AREA,
			END_AREA,
			BACKGROUND_CITY,
			RECORD_BANNER,
			OTHER,
		}
		
		public Environment() : base()
		{
		}
		
		private EnvironmentType environmentType_ = EnvironmentType.OTHER;
		
		public EnvironmentType Type
		{
			get
			{
				return environmentType_;
			}
			set
			{
				environmentType_ = value;
			}		
		}	
	};
}
