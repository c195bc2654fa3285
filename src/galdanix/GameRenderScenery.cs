/*
 * Updates and draws scenery for the current GameScene in two passes per call. The 2D pass scrolls
 * far nebula images, a tiled star field and close planet images by amounts tied to the scene's
 * curvature and the player ship's X velocity. It wraps them inside the -0.5 to 1.5 range and
 * writes the positions back into the scene so they persist between calls. The 3D pass spawns
 * track-side models ahead of the ship at random intervals, drops them once the ship passes them,
 * and draws the rest. cleanUp disposes the sprite lists and the shared sprite's vertex buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	public class GameRenderSceneryPhase : Phase
	{

		/// <summary>
		/// Wrap range for every 2D scenery position, a span of 2.0; a position leaving one side
		/// reappears at the other.
		/// </summary>
		const float SPRITE_MINIMUM_X_POSITION = -0.5f;
		const float SPRITE_MAXIMUM_X_POSITION = 1.5f;
		const float SPRITE_MINIMUM_Y_POSITION = -0.5f;
		const float SPRITE_MAXIMUM_Y_POSITION = 1.5f;

		// background far from screen
		List<aqua.Sprite> farBackgroundSprites_ = new List<aqua.Sprite>();

		// background close to screen
		List<aqua.Sprite> closeBackgroundSprites_ = new List<aqua.Sprite>();

		const float CLOSE_SPRITE_MINIMUM_X = -2.0f;
		const float CLOSE_SPRITE_MAXIMUM_X = 2.0f;
		const float CLOSE_SPRITE_MINIMUM_Y = -2.0f;
		const float CLOSE_SPRITE_MAXIMUM_Y = 2.0f;

		/// <summary>
		/// Divisors that turn curvature times velocity into scroll per second. A smaller divisor
		/// scrolls faster, so close planets (50500) outpace the star tiles (60000) and the far
		/// nebulae (70000), giving parallax.
		/// </summary>
		const float START_BACKGROUND_MOVE_SCALE = 60000.0f;
		const float FAR_SPRITE_CURVATURE_SCALE = 70000.0f;
		const float CLOSE_SPRITE_CURVATURE_SCALE = 50500.0f;

		List<Vector2> tiledBackgroundPositions_ = new List<Vector2>();

		/// <summary>
		/// One sprite reused for every 2D draw; each image overwrites its position, texture and
		/// scale before drawing.
		/// </summary>
		aqua.Sprite currentSprite_ = new aqua.Sprite(null);

		// scenery 3D objects
		const int MAX_FAR_SCENERY_SPRITES = 2;
		const int MAX_CLOSE_SCENERY_SPRITES = 2;

		const int FIXED_OBJECT_TYPE = 3;

		/// <summary>
		/// Spawn interval is the base plus up to the range, so from 3 to just under 7 seconds.
		/// </summary>
		const float TIME_TO_NEXT_OBJECT_RANGE = 4.0f;
		const float TIME_TO_NEXT_OBJECT_BASE = 3.0f;
		/// <summary>
		/// No objects spawn within this distance of the scene's XEndPosition; new ones appear
		/// INITIAL_DISTANCE_AHEAD units ahead of the ship.
		/// </summary>
		const float NO_OBJECT_GAP_AT_END_OF_TRACK = 120.0f;
		const float INITIAL_DISTANCE_AHEAD = 180.0f;

		/// <summary>
		/// MINIMUM_HEIGHT is the random multiplier and HEIGHT_RANGE the offset, giving heights from
		/// 10 up to just under 18.
		/// </summary>
		const float MINIMUM_HEIGHT = 8.0f;
		const float HEIGHT_RANGE = 10.0f;

		/// <summary>
		/// Likewise Z = random * -5 + 55, giving values from just above 50 up to 55.
		/// </summary>
		const float MINIMUM_WIDTH = -5.0f;
		const float WIDTH_RANGE = 55.0f;

		/// <summary>
		/// Spawns where random.Next(1, 100) falls below 30 (29 of 99 outcomes) move to Y -18 with Z
		/// divided by 3, e.g. Z 54 becomes 18.
		/// </summary>
		const float UNDER_TRACK_HEIGHT = -18.0f;
		const int UNDER_TRACK_CHANCE = 30;
		const float UNDER_TRACK_WIDTH_SCALE = 3.0f;

		/// <summary>
		/// Seeds from the first eight hex digits of a new GUID parsed as an int, so each instance
		/// gets a different sequence.
		/// </summary>
		Random random = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));

		/// <summary>
		/// Seconds until the first spawn; later intervals are drawn at each spawn.
		/// </summary>
		double timeToNextTrackSideObject_ = 2.0f;

		const uint MAX_TRACK_SIDE_OBJECTS = 3;

		double currentTime_ = 0.0;

		/// <summary>
		/// Value type held in objects_; each one is built fully before being added and is only read
		/// afterwards.
		/// </summary>
		struct TrackSideObject
		{
			public int type;
			public Sce.PlayStation.HighLevel.Model.BasicModel model;
			public Matrix4 scaleAndPosition;
			public Vector3 position;
		}

		List<TrackSideObject> objects_ = new List<TrackSideObject>();

		// randomise these

		public Vector3 orientationChange_;

		/// <summary>
		/// Accumulated rotation shared by all non-fixed objects; orientationChange_ is its
		/// per-second rate, each component in [0, 1), redrawn at each spawn.
		/// </summary>
		public Vector3 orientation_ = new Vector3(0.0f, 0.0f, 0.0f);

		/// <summary>
		/// Alternates the fixed object between Z 45 and Z -5.5, starting with -5.5.
		/// </summary>
		bool fixedObjectOnRight_ = false;

		public GameRenderSceneryPhase()
			: base()
		{
			orientationChange_ = new Vector3((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble());
		}

		#region - Start / End methods
		/// <summary>
		/// Disposes from the end of each list so RemoveAt never shifts the remaining items; the
		/// positions stored in the scene are left untouched.
		/// </summary>
		public override void cleanUp()
		{
			for (int s = farBackgroundSprites_.Count - 1; s >= 0; s--)
			{
				farBackgroundSprites_[s].Dispose();
				farBackgroundSprites_.RemoveAt(s);
			}

			for (int s = closeBackgroundSprites_.Count - 1; s >= 0; s--)
			{
				closeBackgroundSprites_[s].Dispose();
				closeBackgroundSprites_.RemoveAt(s);
			}

			farBackgroundSprites_.Clear();
			closeBackgroundSprites_.Clear();

			currentSprite_.DisposeVertexBuffer();

			System.GC.Collect();

		}

		#endregion

		public override Phase.PhaseState process()
		{

			GameScene scene = GameSceneManager.Instance.getCurrentScene();

			if (scene == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}

			// Seeds a 4x4 grid once per scene with step (1.5 - -0.5) / 4 = 0.5, giving -0.5, 0,
			// 0.5 and 1.0 on each axis; later calls find the list filled and keep the scrolled
			// positions.
			if (scene.TiledBackgroundPositions.Count <= 0)
			{
				for (int x = 0; x < 4; x++)
				{
					for (int y = 0; y < 4; y++)
					{
						Vector2 initialPos = new Vector2(SPRITE_MINIMUM_X_POSITION + (float)x * ((SPRITE_MAXIMUM_X_POSITION - SPRITE_MINIMUM_X_POSITION) / 4.0f),
														 SPRITE_MINIMUM_Y_POSITION + (float)y * ((SPRITE_MAXIMUM_Y_POSITION - SPRITE_MINIMUM_Y_POSITION) / 4.0f));

						scene.TiledBackgroundPositions.Add(initialPos);
					}
				}
			}

			updateAndRender2dScenery();

			updateAndRender3dScenery();

			setState(PhaseState.COMPLETE);
			return getState();

		}

		#region - Scenery methods

		void updateAndRender2dScenery()
		{

			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			if ((scene == null) || (scene.Scene2DBackgroundEnabled == false))
				return;

			PlayerShip playerShip = scene.getFirstObjectOfType<PlayerShip>();

			// Scroll speed is 10 with no ship, the ship's X velocity otherwise, and 0 while the
			// ship may not update, which freezes the 2D scenery.
			float x = 10.0f;
			if (playerShip != null)
			{
				x = playerShip.XVelocity;
				if (playerShip.AllowUpdate == false)
					x = 0.0f;
			}

			float DT = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;

			GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");

			Sce.PlayStation.HighLevel.Model.BasicProgram program = ShaderManager.Instance.getShaderProgram("SCENERY_2D_SHADER");

			// Passes the clear colour to the shader's FogColor uniform.
			Vector3 fogColour = new Vector3(GraphicsSystem.Instance.ClearColour.R,
				GraphicsSystem.Instance.ClearColour.G,
				GraphicsSystem.Instance.ClearColour.B);
			program.SetUniformValue(program.FindUniform("FogColor"), ref fogColour);

			// With depth testing off, draw order decides overlap: far nebulae first, then stars,
			// then close planets on top.
			GraphicsSystem.Instance.Context.Disable(EnableMode.DepthTest);
			GraphicsSystem.Instance.Context.Enable(EnableMode.Blend);

			for (int i = 0; i < scene.FarBackgroundsImageInfos.Count; i++)
			{
				Tuple<Vector2, int> imageInfo = scene.FarBackgroundsImageInfos[i];
				Vector2 position = imageInfo.Item1;
				int texIdx = imageInfo.Item2;

				// Example: curvature 700, velocity 10 and DT 0.1 move a far image by -(700 /
				// 70000) * 10 * 0.1 = -0.01.
				position.X += (-(scene.CurvatureHorizontal / FAR_SPRITE_CURVATURE_SCALE) * x) * DT;
				position.Y = imageInfo.Item1.Y + (-(scene.CurvatureVertical / FAR_SPRITE_CURVATURE_SCALE) * x) * DT;
				// Wrapping snaps to the opposite edge instead of carrying the overshoot, e.g.
				// -0.52 becomes 1.5.
				if (position.X < SPRITE_MINIMUM_X_POSITION)
					position.X = SPRITE_MAXIMUM_X_POSITION;
				else if (position.X > SPRITE_MAXIMUM_X_POSITION)
					position.X = SPRITE_MINIMUM_X_POSITION;
				if (position.Y < SPRITE_MINIMUM_Y_POSITION)
					position.Y = SPRITE_MAXIMUM_Y_POSITION;
				else if (position.Y > SPRITE_MAXIMUM_Y_POSITION)
					position.Y = SPRITE_MINIMUM_Y_POSITION;

				// Tuples cannot be changed, so the new position is stored as a new tuple for the
				// next call.
				Tuple<Vector2, int> imageInfo2 = new Tuple<Vector2, int>(position, texIdx);
				scene.FarBackgroundsImageInfos[i] = imageInfo2;

				currentSprite_.PositionX = position.X;
				currentSprite_.PositionY = position.Y;

				// An index outside 1 to 4 leaves whatever texture the shared sprite last drew
				// with.
				switch (texIdx)
				{
					case 1:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Nebula1").Texture;
						break;
					case 2:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Nebula2").Texture;
						break;
					case 3:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Nebula3").Texture;
						break;
					case 4:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Nebula4").Texture;
						break;
				}

				// Scale is texture size relative to screen size times 1.5; a texture half the
				// screen wide gets ScaleX 0.75.
				currentSprite_.ScaleX = ((float)currentSprite_.Texture.Width / (float)GraphicsSystem.Instance.Context.Screen.Width) * 1.5f;
				currentSprite_.ScaleY = ((float)currentSprite_.Texture.Height / (float)GraphicsSystem.Instance.Context.Screen.Height) * 1.5f;

				currentSprite_.drawSprite(program);
			}

			for (int i = 0; i < scene.TiledBackgroundPositions.Count; i++)
			{
				Vector2 position = scene.TiledBackgroundPositions[i];

				position.X += (-(scene.CurvatureHorizontal / START_BACKGROUND_MOVE_SCALE) * x) * DT;
				position.Y += (-(scene.CurvatureVertical / START_BACKGROUND_MOVE_SCALE) * x) * DT;
				if (position.X < SPRITE_MINIMUM_X_POSITION)
					position.X = SPRITE_MAXIMUM_X_POSITION;
				else if (position.X > SPRITE_MAXIMUM_X_POSITION)
					position.X = SPRITE_MINIMUM_X_POSITION;
				if (position.Y < SPRITE_MINIMUM_Y_POSITION)
					position.Y = SPRITE_MAXIMUM_Y_POSITION;
				else if (position.Y > SPRITE_MAXIMUM_Y_POSITION)
					position.Y = SPRITE_MINIMUM_Y_POSITION;

				scene.TiledBackgroundPositions[i] = position;

				currentSprite_.PositionX = position.X;
				currentSprite_.PositionY = position.Y;
				currentSprite_.Texture = TextureManager.Instance.getTexture("StarBackground2").Texture;

				currentSprite_.ScaleX = ((float)currentSprite_.Texture.Width / (float)GraphicsSystem.Instance.Context.Screen.Width) * 1.5f;
				currentSprite_.ScaleY = ((float)currentSprite_.Texture.Height / (float)GraphicsSystem.Instance.Context.Screen.Height) * 1.5f;

				currentSprite_.drawSprite(program);

			}

			for (int i = 0; i < scene.CloseBackgroundsImageInfos.Count; i++)
			{
				Tuple<Vector2, int> imageInfo = scene.CloseBackgroundsImageInfos[i];
				Vector2 position = imageInfo.Item1;
				int texIdx = imageInfo.Item2;

				position.X += (-(scene.CurvatureHorizontal / CLOSE_SPRITE_CURVATURE_SCALE) * x) * DT;
				position.Y = imageInfo.Item1.Y + (-(scene.CurvatureVertical / CLOSE_SPRITE_CURVATURE_SCALE) * x) * DT;
				if (position.X < SPRITE_MINIMUM_X_POSITION)
					position.X = SPRITE_MAXIMUM_X_POSITION;
				else if (position.X > SPRITE_MAXIMUM_X_POSITION)
					position.X = SPRITE_MINIMUM_X_POSITION;
				if (position.Y < SPRITE_MINIMUM_Y_POSITION)
					position.Y = SPRITE_MAXIMUM_Y_POSITION;
				else if (position.Y > SPRITE_MAXIMUM_Y_POSITION)
					position.Y = SPRITE_MINIMUM_Y_POSITION;

				Tuple<Vector2, int> imageInfo2 = new Tuple<Vector2, int>(position, texIdx);
				scene.CloseBackgroundsImageInfos[i] = imageInfo2;

				currentSprite_.PositionX = position.X;
				currentSprite_.PositionY = position.Y;

				switch (texIdx)
				{
					case 1:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Planet3").Texture;
						break;
					case 2:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Planet4").Texture;
						break;
					case 3:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Planet5").Texture;
						break;
					case 4:
						currentSprite_.Texture = TextureManager.Instance.getTexture("Planet6").Texture;
						break;
				}

				currentSprite_.ScaleX = ((float)currentSprite_.Texture.Width / (float)GraphicsSystem.Instance.Context.Screen.Width) * 1.5f;
				currentSprite_.ScaleY = ((float)currentSprite_.Texture.Height / (float)GraphicsSystem.Instance.Context.Screen.Height) * 1.5f;

				currentSprite_.drawSprite(program);
			}

			// Blending is switched off before the 3D pass, which sets its own depth and culling
			// state.
			GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);
		}

		void updateAndRender3dScenery()
		{

			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			if (scene == null)
				return;

			PlayerShip playerShip = scene.getFirstObjectOfType<PlayerShip>();

			float DT = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;

			// Spawn timing advances only while a ship exists and may update, so a paused ship
			// stops new spawns.
			if ((playerShip != null) && (playerShip.AllowUpdate))
			{
				currentTime_ += DT;

				if (currentTime_ >= timeToNextTrackSideObject_)
				{
					// Reset to 0 rather than reduced by the interval, so any overshoot in this
					// frame is dropped.
					currentTime_ = 0.0f;
					timeToNextTrackSideObject_ = ((random.NextDouble() * TIME_TO_NEXT_OBJECT_RANGE) + TIME_TO_NEXT_OBJECT_BASE);

					orientationChange_ = new Vector3((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble());

					// Within 120 units of the end position nothing spawns, though the timer and
					// spin rate still reset.
					if (playerShip.Position.X <= scene.XEndPosition - NO_OBJECT_GAP_AT_END_OF_TRACK)
					{
						TrackSideObject obj = new TrackSideObject();
						// random.Next(1, 5) yields 1 to 4, matching the four cases and the BLOCK01
						// to BLOCK04 model names built below.
						int type = random.Next(1, 5);

						Matrix4 scaleMatrix = new Matrix4();
						switch (type)
						{
							case 1:
								scaleMatrix = Matrix4.Scale(0.5f, 0.5f, 0.5f);
								break;
							case 2:
								scaleMatrix = Matrix4.Scale(0.005f, 0.005f, 0.005f);
								break;
							case 3:
								scaleMatrix = Matrix4.Scale(0.007f, 0.007f, 0.007f);
								// The fixed type sits at Y 0 on alternating sides and skips the
								// random placement below.
								obj.position = new Vector3(playerShip.Position.X + INITIAL_DISTANCE_AHEAD,
															0.0f,
															(fixedObjectOnRight_) ? 45.0f :
														   -5.5f);
								fixedObjectOnRight_ = !fixedObjectOnRight_;
								break;
							case 4:
								scaleMatrix = Matrix4.Scale(0.005f, 0.005f, 0.005f);
								break;

						}

						// "D2" pads the type to two digits, e.g. type 3 gives BLOCK03_MODEL.
						string modelStr = "BLOCK" + type.ToString("D2") + "_MODEL";
						obj.type = type;
						obj.model = ModelManager.Instance.getModel(modelStr);

						if (type != FIXED_OBJECT_TYPE)
						{
							obj.position = new Vector3(playerShip.Position.X + INITIAL_DISTANCE_AHEAD,
														(float)random.NextDouble() * MINIMUM_HEIGHT + HEIGHT_RANGE,
														(float)random.NextDouble() * MINIMUM_WIDTH + WIDTH_RANGE);

							// generate ground track side object
							int chance = random.Next(1, 100);
							if (chance < UNDER_TRACK_CHANCE)
							{
								// bottom of screen
								obj.position.Y = UNDER_TRACK_HEIGHT;
								obj.position.Z /= UNDER_TRACK_WIDTH_SCALE;
							}
						}

						// Stored once at spawn; the rotation is multiplied on at draw time each
						// frame.
						obj.scaleAndPosition = Matrix4.Translation(obj.position) * scaleMatrix;

						objects_.Add(obj);

					}
				}
			}

			GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game3DCamera");
			GraphicsSystem.Instance.Context.Enable(EnableMode.DepthTest);
			GraphicsSystem.Instance.Context.Enable(EnableMode.CullFace);

			Sce.PlayStation.HighLevel.Model.BasicProgram program = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");

			float playerX = 0.0f;
			if (playerShip != null)
				playerX = playerShip.Position.X;

			// Walks backwards so RemoveAt on objects the ship has passed does not skip the next
			// item.
			for (int o = objects_.Count - 1; o >= 0; o--)
			{
				// With no ship, playerX stays 0, so only objects behind X 0 are removed.
				if (objects_[o].position.X < playerX)
				{
					objects_.RemoveAt(o);
					continue;
				}

				Matrix4 modelRotation = objects_[o].scaleAndPosition;
				// The fixed type gets a constant Y rotation of -1.67 radians; all others share
				// orientation_, so they spin in unison.
				if (objects_[o].type == FIXED_OBJECT_TYPE)
					modelRotation = modelRotation * Matrix4.RotationY(-1.67f);
				else
					modelRotation = modelRotation * Matrix4.RotationXyz(orientation_);

				objects_[o].model.SetWorldMatrix(ref modelRotation);
				objects_[o].model.Update();

				objects_[o].model.Draw(GraphicsSystem.Instance.Context, program);
			}

			// Advances after drawing and outside the ship check, so objects keep spinning while
			// spawning is paused.
			orientation_ += orientationChange_ * DT;
		}
		#endregion
	}
}
