using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using System.Linq;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.Model;
using Polenter.Serialization;
using aqua;

namespace galdanix
{
	/// <summary>
	/// Draws normal track, lane end blocks for broken track, and barriers inside a window around
	/// the first player ship.
	/// </summary>
	public class GameTrackPieceRenderPhase : Phase
	{
		// CONST
		private const int UNSET = 9999999;
		
		// Instance variables
		private int trackPieceStartIndex_ = 0; // cache normal track starting index for a rough speed up
		/// <summary>
		/// The start indices persist across frames. They rely on each object list being ordered by
		/// increasing X, with passed objects never coming back into range.
		/// </summary>
		private int trackPieceBrokenStartIndex_ = 0; // cache broken track starting index for a rough speed up
		private int barrierStartIndex_ = 0;
		
		// Constructor
		public GameTrackPieceRenderPhase ()
			: base()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		// Process events while transitioning in
		public override PhaseState process()
		{
			// Don't update if we are not in a game scene
			GameScene currentScene = GameSceneManager.Instance.getCurrentScene();
			if (currentScene == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}
				
			BasicModel laneEndBlockModel = ModelManager.Instance.getModel("LANE_END_BLOCK_MODEL");
			BasicModel laneEndBlockNeonModel = ModelManager.Instance.getModel("LANE_END_BLOCK_NEON_MODEL");
			
			float maxTrackRenderDistance = 0;
			float minTrackRenderDistance = 0;
			
			// Grab the first player ship and define the boundaries for track pieces to be rendered
			// For this we will allow track pieces to be rendered six times the track piece distance
			// in the positive x direction and one track piece distance in the negative x direction
			PlayerShip playerShip = currentScene.getFirstObjectOfType<PlayerShip>();
			// Without a player ship both bounds stay 0, so only objects at exactly X = 0 are
			// drawn.
			if (playerShip != null)
			{
				// For example, a ship at X 100 with a piece distance of 10 gives a window from 90
				// to 160.
				maxTrackRenderDistance = playerShip.Position.X + (currentScene.TrackPieceDistance * 6);
				minTrackRenderDistance = playerShip.Position.X - (currentScene.TrackPieceDistance * 1);
			}

			// PASS ONE - Normal Track Pieces
			BasicProgram defaultShaderProgram = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
			BasicModel trackModel = ModelManager.Instance.getModel("TRACK_LANE_MODEL_MAIN");
			BasicModel trackNeonModel = ModelManager.Instance.getModel("TRACK_LANE_MODEL_NEON");
			
			Sce.PlayStation.Core.Vector3 colour = (new Sce.PlayStation.Core.Vector3(1.0f));
			Sce.PlayStation.Core.Vector3 laneColour;
			
			// Grab the track piece array and transform matrix
			List<GameObject> trackPieceNormalArray = currentScene.getObjectsOfType<TrackPieceNormal>();
			List<GameObject> trackPieceBrokenArray = currentScene.getObjectsOfType<TrackPieceBroken>();
			int tempIndex;
			TrackPiece tempTrackPieceRef;
			Sce.PlayStation.Core.Matrix4 tempTrackPieceMatrix;
			int colourUniformID = defaultShaderProgram.FindUniform("u_color");
			Sce.PlayStation.Core.Graphics.GraphicsContext context = GraphicsSystem.Instance.Context;

			for (tempIndex = trackPieceStartIndex_; tempIndex < trackPieceNormalArray.Count; tempIndex++)
			{
				tempTrackPieceRef = (TrackPiece)trackPieceNormalArray[tempIndex];
				tempTrackPieceMatrix = tempTrackPieceRef.getTransformMatrix();
				
				// Colour it based on our lane
				laneColour = currentScene.LaneColours[(int)(tempTrackPieceMatrix.M43 * 0.16666667f)]; //DIV 6
				defaultShaderProgram.SetUniformValue(colourUniformID, ref laneColour);
				
				// Early out if its out of rendering range for the track piece
				if (tempTrackPieceMatrix.M41 < minTrackRenderDistance)
				{
					// The next frame starts from this piece instead of from index 0.
					trackPieceStartIndex_ = tempIndex;
					continue;
				}
				
				// We aren't going to render piece yet? Do an early out!
				if (tempTrackPieceMatrix.M41 > maxTrackRenderDistance)
				{
					// Breaking here is only correct because the list is ordered by X.
					break;
				}
				
				// Set the track model's matrix and render
				trackModel.SetWorldMatrix(ref tempTrackPieceMatrix);
				trackModel.Update();
				trackModel.Draw(context, defaultShaderProgram);
				
				// 2nd pass
				// The neon track uses the default colour
				defaultShaderProgram.SetUniformValue(colourUniformID, ref colour);
				trackNeonModel.SetWorldMatrix(ref tempTrackPieceMatrix);
				trackNeonModel.Update();
				trackNeonModel.Draw(context, defaultShaderProgram);
			}
			
			for (tempIndex = trackPieceBrokenStartIndex_; tempIndex < trackPieceBrokenArray.Count; tempIndex++)
			{
				tempTrackPieceRef = (TrackPiece)trackPieceBrokenArray[tempIndex];
				tempTrackPieceMatrix = tempTrackPieceRef.getTransformMatrix();
				
				// Colour it based on our lane
				defaultShaderProgram.SetUniformValue(colourUniformID, ref currentScene.LaneColours[(int)(tempTrackPieceMatrix.M43 * 0.16666667f)]);
				
				// Early out if its out of rendering range for the track piece
				if (tempTrackPieceMatrix.M41 < minTrackRenderDistance)
				{
					trackPieceBrokenStartIndex_ = tempIndex;
					continue;
				}
				
				// We aren't going to render piece yet? Do an early out!
				if (tempTrackPieceMatrix.M41 > maxTrackRenderDistance)
				{
					break;
				}
				
				// Second end block half a track length ahead, turned around
				Sce.PlayStation.Core.Matrix4 secondTrackPieceMatrix = tempTrackPieceMatrix;
				// This copy is taken before M41 is changed below, so the second block sits half a
				// length ahead of the piece centre.
				secondTrackPieceMatrix.M41 += (tempTrackPieceRef.TrackLength * 0.5f);
				// The rotation is multiplied on the right, so the block turns about its own
				// origin.
				secondTrackPieceMatrix *= Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180f));
				
				// Quick fix for the seam issue, use a bit of overlap
				// -instead~ just position it slightly left since we shouldn't be able to see it from any angle
				tempTrackPieceMatrix.M41 = tempTrackPieceMatrix.ColumnW.X - (tempTrackPieceRef.TrackLength * 0.5f);
				laneEndBlockModel.SetWorldMatrix(ref tempTrackPieceMatrix);
				laneEndBlockModel.Update();
				laneEndBlockModel.Draw(context, defaultShaderProgram);
				
				// Neon lane end block
				laneEndBlockNeonModel.SetWorldMatrix(ref tempTrackPieceMatrix);
				laneEndBlockNeonModel.Update();
				laneEndBlockNeonModel.Draw(context, defaultShaderProgram);
				
				// Second lane end block
				laneEndBlockModel.SetWorldMatrix(ref secondTrackPieceMatrix);
				laneEndBlockModel.Update();
				laneEndBlockModel.Draw(GraphicsSystem.Instance.Context, defaultShaderProgram);
				
				// Neon lane end block
				laneEndBlockNeonModel.SetWorldMatrix(ref secondTrackPieceMatrix);
				laneEndBlockNeonModel.Update();
				laneEndBlockNeonModel.Draw(context, defaultShaderProgram);
			}
			
			// 
			// Finally render our barriers if we have any left
			// 
			Sce.PlayStation.Core.Vector3 barrierColour = (new Sce.PlayStation.Core.Vector3(1.0f,1.0f,1.0f));
			// Barriers are drawn white, overriding the last lane colour.
			defaultShaderProgram.SetUniformValue(defaultShaderProgram.FindUniform("u_color"), ref barrierColour);
			
			BasicModel barrierModel = ModelManager.Instance.getModel("BARRIER_STAND_MODEL");
			
			List<GameObject> barrierArray = currentScene.getObjectsOfType<Barrier>();
			for (int tempBarrierIndex = barrierStartIndex_; tempBarrierIndex < barrierArray.Count; tempBarrierIndex++)
			{
				Barrier tempBarrier = (Barrier)barrierArray[tempBarrierIndex];
				tempTrackPieceMatrix = tempBarrier.getTransformMatrix();
				
				// Early out if its out of rendering range for the track piece
				if (tempTrackPieceMatrix.M41 < minTrackRenderDistance)
				{
					barrierStartIndex_ = tempBarrierIndex;
					continue;
				}
				
				// We aren't going to render piece yet? Do an early out!
				if (tempTrackPieceMatrix.M41 > maxTrackRenderDistance)
				{
					break;
				}
				
				// Set the barrier model's matrix and render
				barrierModel.SetWorldMatrix(ref tempTrackPieceMatrix);
				barrierModel.Update();
				barrierModel.Draw(context, defaultShaderProgram);
			}
		
			setState(PhaseState.COMPLETE);
			return getState();
		}
	}
}
