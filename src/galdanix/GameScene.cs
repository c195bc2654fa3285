/*
 * Holds everything one level scene needs: game objects grouped by a type key, a queue of curvature
 * segments, track and lane settings, background lists, and an off-screen color and depth target
 * sized to the screen. Objects are stored in a dictionary keyed by the full name of the generic
 * argument given to each call, so add, find and remove must use the same type argument to reach
 * the same list. GameSceneManager keeps scenes in one shared instance keyed by the hash of the
 * scene name and tracks one current scene. Dispose releases the graphics buffers and empties the
 * collections, and the manager's clearAllScenes calls it for every stored scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;
using System;
using System.Collections.Generic;

namespace galdanix
{
	public class GameScene : IDisposable
	{
		/// <summary>
		/// Builds a render target the size of the screen: a renderable RGBA texture as color target
		/// and a 16-bit depth buffer, both attached to one frame buffer, plus a sprite at (0,0)
		/// that draws that texture.
		/// </summary>
		public GameScene()
		{
			offScreenFrameBuffer_ = new FrameBuffer();

			int screen_width = aqua.GraphicsSystem.Instance.Context.Screen.Width;
			int screen_height = aqua.GraphicsSystem.Instance.Context.Screen.Height;

			offScreenColorBuffer_ = new Texture2D( screen_width, screen_height, false, PixelFormat.Rgba,PixelBufferOption.Renderable );
			offScreenFrameBuffer_.SetColorTarget( offScreenColorBuffer_ );
			offScreenDepthBuffer_ = new DepthBuffer( screen_width, screen_height, PixelFormat.Depth16 );
			offScreenFrameBuffer_.SetDepthTarget( offScreenDepthBuffer_ );

			offScreenSprite_ = new aqua.Sprite( offScreenColorBuffer_, 0.0f, 0.0f );

			// Eight lane colours, each white (1,1,1); the array length is fixed here, not tied to
			// LaneCount or MaxLanes.
			Vector3 white = new Vector3(1.0f);
			laneColours_ = new Vector3[8] {white,white,white,white,white,white,white, white };
		}
		public string SceneName
		{
			get { return sceneName_; }
			set { sceneName_ = value; }
		}
		/// <summary>
		/// Clears the object and curve collections first, then releases the frame buffer, color
		/// texture and depth buffer; the background lists are only emptied.
		/// </summary>
		public void Dispose()
		{
			clearAllObjects();
			clearAllSceneCurveInfos();

			offScreenFrameBuffer_.Dispose();
			offScreenColorBuffer_.Dispose();
			offScreenDepthBuffer_.Dispose();

			tiledBackgroundPositions_.Clear();
			farBackgroundsImageInfos_.Clear();
			closeBackgroundsImageInfos_.Clear();

			GC.Collect();
		}
		/// <summary>
		/// Appends under the key typeof(T).FullName, not the runtime type of gameObject, creating
		/// the list on first use. The name is assigned here, overwriting any earlier Name, and
		/// names are not checked for duplicates, so two objects can share one.
		/// </summary>
		public void addObject<T>( string name, GameObject gameObject, bool sortList = false )
		{
			List<GameObject> obj;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				obj = sceneObjects_[typeof(T).FullName];
			else
			{
				obj = new List<GameObject>();
				sceneObjects_[typeof(T).FullName] = obj;
			}

			gameObject.Name = name;

			obj.Add( gameObject );

			// With sortList the whole list is re-sorted by Position.X after each add, e.g. X
			// values 5, 2 then adding 3 gives 2, 3, 5; List.Sort is not stable, so objects with
			// equal X may swap order.
			if( sortList )
				obj.Sort( new GameObjectCompare() );
		}
		/// <summary>
		/// Removes only the first object with a matching name and reports whether one was found; a
		/// missing type key returns false without creating a list.
		/// </summary>
		public bool removeObjectOfType<T>( string name )
		{
			List<GameObject> objToRemove;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				objToRemove = sceneObjects_[typeof(T).FullName];
			else
				return false;

			foreach( GameObject gameObject in objToRemove )
			{
				if( gameObject.Name == name )
				{
					// Returning right after Remove keeps the foreach enumerator from advancing
					// over a list that has just changed, which would throw.
					objToRemove.Remove( gameObject );
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Re-sorts an existing list in place by ascending X; does nothing if the type key was
		/// never used.
		/// </summary>
		public void sortObjectsOfType<T>(  )
		{
			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				sceneObjects_[typeof(T).FullName].Sort( new GameObjectCompare() );
		}
		/// <summary>
		/// Empties the list but keeps the key, so later lookups of T find an empty list rather than
		/// none.
		/// </summary>
		public void removeAllObjectsOfType<T>( )
		{
			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				sceneObjects_[typeof(T).FullName].Clear();
		}
		/// <summary>
		/// Returns a new list holding the same objects, so callers may add or remove scene objects
		/// while iterating the result; a missing type key gets an empty list stored as a side
		/// effect.
		/// </summary>
		public List<GameObject> getObjectsOfType<T>( )
		{
			List<GameObject> gameObjects;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				gameObjects = sceneObjects_[typeof(T).FullName];
			else
			{
				gameObjects = new List<GameObject>();
				sceneObjects_[typeof(T).FullName] = gameObjects;
			}

			return new List<GameObject>(gameObjects);
		}
		/// <summary>
		/// Returns element 0 of the list for T, which after sorting is the object with the lowest
		/// X; null when the key is missing or the list is empty.
		/// </summary>
		public T getFirstObjectOfType<T>(  ) where T : GameObject
		{
			List<GameObject> objectsList;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				objectsList = sceneObjects_[typeof(T).FullName];
			else
			{
				return null;
			}

			if( objectsList.Count > 0 )
				return (T)objectsList[0];

			return null;
		}
		/// <summary>
		/// Linear search for the first object with the given name; null if the type key or the name
		/// is absent.
		/// </summary>
		public T getObject<T>( string name ) where T : GameObject
		{
			List<GameObject> objectsToSearch;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				objectsToSearch = sceneObjects_[typeof(T).FullName];
			else
				return null;

			foreach( GameObject gameObject in objectsToSearch )
			{
				if( gameObject.Name == name )
				{
					return (T)gameObject;
				}
			}

			return null;
		}
		/// <summary>
		/// Segments are queued in the order given, so dequeuing returns them first-in, first-out.
		/// </summary>
		public void addSceneCurveInfo( CurvatureInfo curveInfo )
		{
			sceneCurveInfos_.Enqueue( curveInfo );
		}
		/// <summary>
		/// Same search as getObject but only reports presence, and does not create a list for an
		/// unknown type.
		/// </summary>
		public bool checkObjectExists<T>( string name )
		{
			List<GameObject> objectsToSearch;

			if( sceneObjects_.ContainsKey( typeof(T).FullName ) )
				objectsToSearch = sceneObjects_[typeof(T).FullName];
			else
			{
				return false;
			}

			foreach( GameObject gameObject in objectsToSearch )
			{
				if( gameObject.Name == name )
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// The setter swaps in a whole queue; addSceneCurveInfo and clearAllSceneCurveInfos then
		/// act on that new queue.
		/// </summary>
		public Queue<CurvatureInfo> CurvatureInfos
		{
			get { return sceneCurveInfos_; }
			set { sceneCurveInfos_ = value; }
		}
		public void clearAllSceneCurveInfos()
		{
			sceneCurveInfos_.Clear();
		}
		public bool SortObjects
		{
			get { return sortObjects_; }
			set { sortObjects_ = value; }
		}
		public float LaneSpace
		{
			get { return laneSpace_; }
			set { laneSpace_ = value; }
		}
		public float TrackWidth
		{
			get { return trackWidth_; }
			set { trackWidth_ = value; }
		}
		public float TrackPieceDistance
		{
			get { return trackPieceDistance_; }
			set { trackPieceDistance_ = value; }
		}
		public float XBeginPosition
		{
			get { return xBeginPosition_; }
			set { xBeginPosition_ = value; }
		}
		public float XEndPosition
		{
			get { return xEndPosition_; }
			set { xEndPosition_ = value; }
		}
		public float ZLaneStart
		{
			get { return zLaneStart_; }
			set { zLaneStart_ = value; }
		}
		public float CurvatureHorizontal
		{
			get { return curvatureHorizontal_; }
			set { curvatureHorizontal_ = value; }
		}
		public float CurvatureVertical
		{
			get { return curvatureVertical_; }
			set { curvatureVertical_ = value; }
		}
		public int MaxLanes
		{
			get { return maxLanes_; }
			set { maxLanes_ = value; }
		}
		public int LaneCount
		{
			get { return laneCount_; }
			set { laneCount_ = value; }
		}
		public int TrackTextureType
		{
			get { return trackTextureType_; }
			set { trackTextureType_ = value; }
		}
		public bool RandomGeneratedObjects
		{
			get { return randomGeneratedObjects_; }
			set { randomGeneratedObjects_ = value; }
		}
		public bool IsChallenge
		{
			get { return isChallenge_; }
			set { isChallenge_ = value; }
		}
		public bool Scene2DBackgroundEnabled
		{
			get { return scene2DBackgroundEnabled_; }
			set { scene2DBackgroundEnabled_ = value; }
		}
		/// <summary>
		/// Views of the off-screen target built in the constructor; they refer to released buffers
		/// after Dispose.
		/// </summary>
		public aqua.Sprite OffScreenSprite
		{
			get { return offScreenSprite_;}
		}
		public Texture2D OffScreenTexture
		{
			get { return offScreenColorBuffer_;}
		}
		public FrameBuffer OffScreenBuffer
		{
			get { return offScreenFrameBuffer_;}
		}
		/// <summary>
		/// Fixed at its default; there is no setter.
		/// </summary>
		public float PlayerStartOffset
		{
			get { return playerStartOffset_;}
		}
		public string SceneFilePath
		{
			get { return sceneFilePath_; }
			set { sceneFilePath_ = value; }
		}
		public string SceneFrom
		{
			get { return sceneFrom_; }
			set { sceneFrom_ = value; }
		}
		public string SceneTo
		{
			get { return sceneTo_; }
			set { sceneTo_ = value; }
		}
		public Vector2 FogRange
		{
			get { return fogRange_; }
			set { fogRange_ = value; }
		}
		/// <summary>
		/// Exposed directly, so changes made through the getter change the scene's own list.
		/// </summary>
		public List<Vector2> TiledBackgroundPositions
		{
			get { return tiledBackgroundPositions_; }
			set { tiledBackgroundPositions_ = value; }
		}
		public Vector3[] LaneColours
		{
			get { return laneColours_; }
			set { laneColours_ = value; }
		}
		public float[] TargetTimes
		{
			get { return targetTimes_; }
			set { targetTimes_ = value; }
		}
		public SurvivalModeInfo SurvivalInfo
		{
			get { return survivalModeInfo_; }
			set { survivalModeInfo_ = value; }
		}
		public List<Tuple<Vector2,int>> FarBackgroundsImageInfos
		{
			get { return farBackgroundsImageInfos_; }
			set { farBackgroundsImageInfos_ = value; }
		}
		public List<Tuple<Vector2, int>> CloseBackgroundsImageInfos
		{
			get { return closeBackgroundsImageInfos_; }
			set { closeBackgroundsImageInfos_ = value; }
		}
		/// <summary>
		/// Drops every type key and list; the objects themselves are not disposed here.
		/// </summary>
		public void clearAllObjects()
		{
			sceneObjects_.Clear();
		}

		/// <summary>
		/// Orders objects by Position.X ascending; Y and Z are ignored, so objects at the same X
		/// compare equal.
		/// </summary>
		public class GameObjectCompare: IComparer<GameObject>
		{
			public int Compare( GameObject lhs, GameObject rhs )
			{
				if( lhs.Position.X < rhs.Position.X )
					return -1;
				else if( lhs.Position.X > rhs.Position.X )
					return 1;
				else
					return 0;
			}
		}
			
		/// <summary>
		/// A value type: reading an entry from the queue yields a copy, so changing its properties
		/// afterwards does not alter the queued entry.
		/// </summary>
		public struct CurvatureInfo
		{
			public float Distance
			{
				get { return distance_; }
				set { distance_ = value; }
			}
			public float CurveHorizontal
			{
				get { return curveHorizontal_; }
				set { curveHorizontal_ = value; }
			}
			public float CurveVertical
			{
				get { return curveVertical_; }
				set { curveVertical_ = value; }
			}

			private float distance_;
			private float curveHorizontal_;
			private float curveVertical_;
		};

		/// <summary>
		/// A reference type, so SurvivalInfo returns the scene's own instance and edits made
		/// through it persist.
		/// </summary>
		public class SurvivalModeInfo
		{
			public float CreditsAwarded
			{
				get { return creditsAwarded_; }
				set { creditsAwarded_ = value; }
			}

			public float DifficultyDistanceStep
			{
				get { return difficultyDistanceStep_; }
				set { difficultyDistanceStep_ = value; }
			}

			public float DistanceRewardStep
			{
				get { return distanceRewardStep_; }
				set { distanceRewardStep_ = value; }
			}

			private float creditsAwarded_;
			private float difficultyDistanceStep_;
			private float distanceRewardStep_;
		};

		private string sceneName_;

		private string sceneFilePath_;
		private string sceneFrom_;
		private string sceneTo_;

		private bool sortObjects_ = false;

		private bool randomGeneratedObjects_ = false;

		private bool isChallenge_ = false;

		private bool scene2DBackgroundEnabled_ = false;

		private float laneSpace_;
		private float trackWidth_ = 2.0f;
		private float trackPieceDistance_;

		private float xBeginPosition_ = 0.0f;
		private float xEndPosition_ = 0.0f;

		private float zLaneStart_ = 0.0f;

		private float curvatureHorizontal_ = 0.0f;
		private float curvatureVertical_ = 0.0f;

		private float playerStartOffset_ = -150.0f;

		/// <summary>
		/// Defaults are four lanes in use out of a maximum of six; nothing here enforces LaneCount
		/// not exceeding MaxLanes.
		/// </summary>
		private int laneCount_ = 4;
		private int maxLanes_ = 6;

		private int trackTextureType_ = 0;

		private Vector2 fogRange_ = new Vector2(100.0f,160.0f);

		private SurvivalModeInfo survivalModeInfo_ = new SurvivalModeInfo();

		private Queue<CurvatureInfo> sceneCurveInfos_ = new Queue<CurvatureInfo>();
		/// <summary>
		/// Keys are the typeof(T).FullName strings built by the generic methods above.
		/// </summary>
		private Dictionary<string, List<GameObject>> sceneObjects_ = new Dictionary<string, List<GameObject>>();
		private List<Vector2> tiledBackgroundPositions_ = new List<Vector2>();

		private List<int> farBackgrounds2d_ = new List<int>();
		private List<int> closeBackgrounds2d_ = new List<int>();

		private List<Tuple<Vector2, int>> farBackgroundsImageInfos_ = new List<Tuple<Vector2, int>>();
		private List<Tuple<Vector2, int>> closeBackgroundsImageInfos_ = new List<Tuple<Vector2, int>>();

		private aqua.Sprite offScreenSprite_;
		private Texture2D offScreenColorBuffer_;
		private FrameBuffer offScreenFrameBuffer_;
		private DepthBuffer offScreenDepthBuffer_;

		private Vector3[] laneColours_;

		/// <summary>
		/// Four target times, each 200 by default.
		/// </summary>
		private float[] targetTimes_ = {200.0f,200.0f,200.0f,200.0f};
	}
	public class GameSceneManager
	{
		/// <summary>
		/// The lock makes the null check and the creation one step, so concurrent first calls still
		/// produce a single instance.
		/// </summary>
		public static GameSceneManager Instance {
			get {
				lock( lock_ )
				{
					if( instance_ == null )
						instance_ = new GameSceneManager();

					return instance_;
				}
			}
		}

		private GameSceneManager()
		{
		}
		/// <summary>
		/// Adds only if no stored scene has the same name hash, then writes the name into the scene
		/// and optionally makes it current. On a repeat it logs and returns false, leaving the
		/// stored and current scenes unchanged.
		/// </summary>
		public bool addScene( string sceneName, GameScene scene, bool setSceneAsCurrent )
		{
			bool added = false;

			if( !gameScenes_.ContainsKey( sceneName.GetHashCode() ) )
			{
				gameScenes_[sceneName.GetHashCode()] = scene;
				scene.SceneName = sceneName;
				added = true;

				if( setSceneAsCurrent )
					currentGameScene_ = scene;
			}
			else
				Console.WriteLine( "Cannot add scene: " + sceneName + ". Scene already exists." );

			return added;
		}
		public GameScene getCurrentScene()
		{
			return currentGameScene_;
		}
		/// <summary>
		/// Looks up by the name's hash, matching the key addScene stored for the same name; null
		/// when absent.
		/// </summary>
		public GameScene getScene(string sceneName)
		{
			return getScene( sceneName.GetHashCode() );
		}
		public GameScene getScene(int sceneId)
		{
			if( gameScenes_.ContainsKey( sceneId ) )
				return gameScenes_[sceneId];
			else return null;
		}
		/// <summary>
		/// Removes from the registry without disposing and without clearing currentGameScene_, so a
		/// removed current scene stays current.
		/// </summary>
		public bool removeScene(string sceneName)
		{
			return gameScenes_.Remove( sceneName.GetHashCode() );
		}
		/// <summary>
		/// Disposes every stored scene except the current one, then the current one once, so it is
		/// not disposed twice when it is also in the dictionary; a current scene removed earlier is
		/// still disposed here.
		/// </summary>
		public void clearAllScenes()
		{
			foreach( GameScene scene in gameScenes_.Values )
				if( scene != currentGameScene_ )
					scene.Dispose();

			if( currentGameScene_ != null )
				currentGameScene_.Dispose();

			gameScenes_.Clear();

			currentGameScene_ = null;

			GC.Collect();
		}

		private static GameSceneManager instance_ = null;
		private static readonly object lock_ = new object();

		private Dictionary<int,GameScene> gameScenes_ = new Dictionary<int,GameScene>();
		private GameScene currentGameScene_;		
	}
}
