/*
 * Single shared cache of loaded BasicModel instances keyed by a caller-chosen name, created lazily
 * under a lock. Loading a name twice keeps the first model, and removal and clearing dispose
 * models before dropping them.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.Core;
using System;

namespace galdanix
{
	public class ModelManager
	{
		public static ModelManager Instance {
			get {
				lock( lock_ )
				{
					if( instance_ == null )
						instance_ = new ModelManager();

					return instance_;
				}
			}
		}

		private ModelManager()
		{
		}
		~ModelManager()
		{
			clearAllModels();
		}
		/// <summary>
		/// Returns false and logs, without reading the file, when the name is already taken.
		/// </summary>
		public bool loadModel(string modelName, string modelFilePath)
		{
			bool loaded = false;
			if( !models_.ContainsKey( modelName ) )
			{
				BasicModel model = new BasicModel( modelFilePath, 0 );
				models_.Add(modelName, model);
				loaded = true;
			}
			else
				Console.WriteLine( modelName + " already exists in model manager. Skipping model load: " + modelFilePath );

			return loaded;
		}
		public BasicModel getModel(string modelName)
		{
			if( models_.ContainsKey( modelName ) )
				return models_[modelName];
			else
				return null;
		}
		public bool removeModel(string modelName)
		{
			if( models_.ContainsKey( modelName ) )
				models_[modelName].Dispose();

			return models_.Remove( modelName );
		}
		/// <summary>
		/// Dispose exceptions are swallowed so one failing model does not stop the rest from being
		/// disposed or the dictionary from being cleared.
		/// </summary>
		public void clearAllModels()
		{
			foreach (KeyValuePair<string, BasicModel> item in models_)
			{
				try
				{
					if( item.Value != null )
						item.Value.Dispose();
				}
				catch {}
			}

			models_.Clear();

			GC.Collect();
		}
		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made through it affect the manager.
		/// </summary>
		public Dictionary<string, BasicModel> getAllModels()
		{
			return models_;
		}

		private static ModelManager instance_ = null;
		private static readonly object lock_ = new object();

		private Dictionary<string, BasicModel> models_ = new Dictionary<string, BasicModel>();
	}
}
