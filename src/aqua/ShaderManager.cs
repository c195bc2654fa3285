/*
 * Caches BasicProgram shaders in one lazily created instance, keyed by the hash code of the name
 * given at load time. The name and int overloads reach the same entry, because the name overloads
 * just hash the name and forward it. Programs are disposed when they are removed or cleared.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.Model;

namespace aqua
{
	public class ShaderManager
	{
		private ShaderManager() {}
		
		private static ShaderManager instance_      = null;
		private static readonly object lock_  = new Object();
		
		private Dictionary< int, BasicProgram > 	shaderPrograms_  = new Dictionary< int, BasicProgram >();
		
		public bool loadShaderProgram( String shaderName, String shaderFilePath )
		{
			bool loadSuccessful = false;
			
			if( !shaderPrograms_.ContainsKey(shaderName.GetHashCode()) )
			{
				// A program is built from the file only when the name is new; a repeated name is
				// logged and returns false without reading the file.
				shaderPrograms_[ shaderName.GetHashCode() ] = new BasicProgram( shaderFilePath, null, null);
				loadSuccessful = true;
			}
			else
			{
				Console.WriteLine( "Attempting to load shader: " + shaderName + " but already exists in manager. Skipped loading of " + shaderFilePath );
			}
			
			return loadSuccessful;
		}
		
		public BasicProgram getShaderProgram( String shaderName )
		{
			return getShaderProgram( shaderName.GetHashCode() );
		}
		
		public BasicProgram getShaderProgram( int shaderId )
		{
			if( shaderPrograms_.ContainsKey( shaderId ) )		
			{
				return shaderPrograms_[ shaderId ];
			}
			else
			{
				return null;
			}
		}
		
		public bool removeShaderProgram( String shaderName )
		{
			return removeShaderProgram( shaderName.GetHashCode() );
		}
		
		public bool removeShaderProgram( int shaderId )
		{
			if( shaderPrograms_.ContainsKey( shaderId ) )
			{
				// The program is disposed before its entry is removed; for an unknown id, Remove
				// returns false.
				shaderPrograms_[shaderId].Dispose();
			}
			
			return shaderPrograms_.Remove( shaderId );
		}
		
		public void clearAllShaderPrograms()
		{
			foreach( KeyValuePair< int, BasicProgram > pair in shaderPrograms_ )
			{
				pair.Value.Dispose();
			}
			
			shaderPrograms_.Clear();
			
			// Once every program is disposed, the context's current program is cleared so it no
			// longer points at one of them.
			GraphicsSystem.Instance.Context.SetShaderProgram( null );		
			GC.Collect();
		}

		public static ShaderManager Instance
		{
			get
			{
				lock( lock_ )
				{
					if( instance_ == null )
					{
						instance_ = new ShaderManager();
					}
					
					return instance_;
				}
			}
		}
	}
}
