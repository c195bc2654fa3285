/*
 * Message carrying the settings for a scene: its names, a file path, the scene type, track, lane
 * and curve values, and whether it should become the current scene. It is named "GameSceneMessage"
 * through the aqua.Message base constructor.
 */
using Sce.PlayStation.Core;

namespace galdanix
{
	public class GameSceneMessage : aqua.Message
	{
		/// <summary>
		/// RANDOM_GENERATED is 0 and is the default Type; FROM_FILE is 1.
		/// </summary>
		public enum SceneType {
			RANDOM_GENERATED = 0,
			FROM_FILE
		};

		public GameSceneMessage() : base( "GameSceneMessage" ) {}

		public string SceneName
		{
			get { return sceneName_; }
			set { sceneName_ = value; }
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
		public string SceneFilePath
		{
			get { return sceneFilePath_; }
			set { sceneFilePath_ = value; }
		}
		public SceneType Type
		{
			get { return sceneType_; }
			set { sceneType_ = value; }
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
		public float ZLaneStart
		{
			get { return zLaneStart_; }
			set { zLaneStart_ = value; }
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
		public bool SetAsCurrentScene
		{
			get { return setAsCurrentScene_; }
			set { setAsCurrentScene_ = value; }
		}

		/// <summary>
		/// String fields start empty rather than null, so readers can concatenate or compare them
		/// without a null check.
		/// </summary>
		private string sceneName_ = string.Empty;
		private string sceneFrom_ = string.Empty;
		private string sceneTo_ = string.Empty;

		private string sceneFilePath_ = string.Empty;

		private SceneType sceneType_ = SceneType.RANDOM_GENERATED;

		private float laneSpace_ = 0.0f;
		private float trackPieceDistance_ = 0.0f;

		/// <summary>
		/// Track width defaults to 2.0, the same default GameScene uses.
		/// </summary>
		private float trackWidth_ = 2.0f;

		private float zLaneStart_ = 0.0f;

		private float curveHorizontal_ = 0.0f;
		private float curveVertical_ = 0.0f;

		private bool setAsCurrentScene_ = false;
	}
}
