/*
 * Caches textures in one lazily created instance, keyed by the hash code of a string id. Loading
 * wraps a new Texture2D from a file in a BasicTexture. Lookup, removal and clearing accept either
 * the id or its hash code, and removal disposes the underlying Texture2D before dropping the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace aqua
{
	public class TextureManager
	{
		TextureManager()
		{
			// Empty default constructor
		}
		
		private static TextureManager instance_      = null;
		private static readonly object lock_  = new Object();
		
		private Dictionary< int, BasicTexture > 	textures_  = new Dictionary< int, BasicTexture >();
		
		public BasicTexture loadTexture( String textureId, String textureFilePath, bool mipMaps )
		{
			// If the id is already present, the method returns null rather than the cached
			// texture, and the file is not read again.
			if( !textures_.ContainsKey( textureId.GetHashCode() ) )
			{
				BasicTexture texture = new BasicTexture();
				texture.Texture = new Texture2D( textureFilePath, mipMaps );
				textures_.Add( textureId.GetHashCode(), texture );
				return texture;
			}
			else
			{
				return null;
			}
		}
		
		public BasicTexture loadTexture( String textureId, String textureFilePath, bool mipMaps, PixelFormat pixelFormat )
		{
			if( !textures_.ContainsKey( textureId.GetHashCode() ) )
			{
				BasicTexture texture = new BasicTexture();
				// Same as the overload above, except the Texture2D is created in the given pixel
				// format.
				texture.Texture = new Texture2D( textureFilePath, mipMaps, pixelFormat );
				textures_.Add( textureId.GetHashCode(), texture );
				return texture;
			}
			else
			{
				return null;
			}
		}
		
		public BasicTexture getTexture( String textureId )
		{
			return getTexture( textureId.GetHashCode() );
		}
		
		public BasicTexture getTexture( int textureHashCode )
		{			
			if( textures_.ContainsKey( textureHashCode ) )		
			{
				return textures_[ textureHashCode ];
			}
			else
			{
				// An unknown id gives null, so callers must check the result before using it.
				return null;
			}
		}
		
		public bool removeTexture( String textureId )
		{
			return removeTexture( textureId.GetHashCode() );
		}
		
		public bool removeTexture( int textureHashCode )
		{
			if( textures_.ContainsKey( textureHashCode ) )
			{
				// Only the wrapped Texture2D is disposed, and then a garbage collection is forced.
				textures_[ textureHashCode ].Texture.Dispose();
				GC.Collect();
			}
		
			return textures_.Remove( textureHashCode );
		}
		
		public void clearAllTextures()
		{
			try
			{
				// Any exception while disposing ends the loop and is swallowed, so textures after
				// the failing one are not disposed; the dictionary is still cleared below.
				foreach( KeyValuePair< int, BasicTexture > pair in textures_ )
				{
					if( null != pair.Value )
					{
						pair.Value.Texture.Dispose();
					}
				}
			}
			catch( Exception )
			{
			}
		
			textures_.Clear();
			GC.Collect();
		}

		public static TextureManager Instance
		{
			get
			{
				lock( lock_ )
				{
					if( instance_ == null )
					{
						instance_ = new TextureManager();
					}
					
					return instance_;
				}
			}
		}
	}
}
