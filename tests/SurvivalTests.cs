/*
 * Plays survival mode and checks track building, difficulty, rewards and the distance record.
 * startSurvival goes from the title into a running survival game and returns its scene. crashAt
 * puts the ship at a given distance with a barrier just ahead and runs until the game-over screen
 * has had time to finish. One test moves the ship forward by hand and reads the scene's track
 * window and logged difficulty levels. The other crashes twice and checks that the best distance
 * is kept and saved when the second run falls short.
 */
using System;
using System.IO;
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class SurvivalTests
	{
		internal static GameScene startSurvival()
		{
			Game.toTitle();
			Game.tap("survivalButton_", 0);
			// The game update state and the HUD are both awaited, then two more frames run before
			// the scene is read.
			Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "GAME_UPDATE_STATE_ID" && UISystem.CurrentScene is Hud);
			Game.frames(2);
			return GameSceneManager.Instance.getCurrentScene();
		}

		// Puts a barrier in front of the ship, in its lane, and runs until the results are saved
		static void crashAt(GameScene scene, float distance)
		{
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			UserData.Instance.resetPlayerSettings(false);
			player.Position = new Vector3(distance, player.Position.Y, player.Position.Z);
			Game.frame();
			Barrier barrier = new Barrier();
			// The barrier is 2 units ahead of the ship at its Z, so the ship hits it almost at
			// once.
			barrier.Position = new Vector3(distance + 2.0f, 0.0f, player.Position.Z);
			scene.addObject<Barrier>("BARRIER_TEST", barrier, true);
			Game.runUntil(() => player.Killed, 60);
			Assert.True(player.Killed);
			player.XVelocity = 1.0f;
			Game.runUntil(() => UISystem.CurrentScene is GameOverScreen, 600);
			Game.frames(240);
		}

		[Fact]
		public void SurvivalBuildsTheTrackAheadRisesInDifficultyAndRewardsDistance()
		{
			Game.newSave();
			GameScene scene = startSurvival();
			Assert.True(scene.RandomGeneratedObjects);
			Assert.Equal(300.0f, scene.SurvivalInfo.DifficultyDistanceStep);
			Assert.Equal(500.0f, scene.SurvivalInfo.DistanceRewardStep);
			Assert.Equal(25.0f, scene.SurvivalInfo.CreditsAwarded);

			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			UserData.Instance.startInvincibility(1000.0);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				for (int i = 0; i < 40; i++)
				{
					// Each frame moves the ship 20 forward from at least 0, so from a start at or
					// before 0 it reaches 800 after 40 frames, past the 300 and 600 difficulty
					// steps.
					player.Position = new Vector3(Math.Max(player.Position.X, 0.0f) + 20.0f, player.Position.Y, player.Position.Z);
					Game.frame();
				}
			}
			finally
			{
				Console.SetOut(console);
			}

			Assert.True(scene.XBeginPosition >= player.Position.X - 60.0f);
			// The track window spans six pieces of 30 ahead of XBeginPosition.
			Assert.Equal(scene.XBeginPosition + 30.0f * 6, scene.XEndPosition);
			foreach (GameObject piece in scene.getObjectsOfType<TrackPieceNormal>())
				Assert.True(piece.Position.X >= player.Position.X - 30.0f && piece.Position.X <= scene.XEndPosition);
			// At least 4 normal pieces for each of the six track slots, so 24 or more.
			Assert.True(scene.getObjectsOfType<TrackPieceNormal>().Count >= 4 * 6);
			Assert.Contains("Survival Level increased: 3", output.ToString());
			Assert.Contains("Survival Level increased: 4", output.ToString());
			// Having passed 500, the next reward target is one 500 step further, at 1000, and the
			// 25 credits for the first step arrive within 60 frames.
			Assert.Equal(1000.0f, player.SurvivalTargetDistance);
			Game.frames(60);
			Assert.Equal(25, player.CurrentCredits);
		}

		[Fact]
		public void AHitEndsTheRunAndTheBestDistanceIsKept()
		{
			Game.newSave();
			crashAt(startSurvival(), 400.0f);
			Assert.Equal("Game Over", Game.field<Label>(UISystem.CurrentScene, "levelCompleteText_").Text);
			int best = UserData.Instance.ActualData.SurvivalMaxDistance;
			// The ship starts at 400 and travels a little before the barrier at 402, so the
			// recorded distance falls between 400 and 410.
			Assert.InRange(best, 400, 410);
			Assert.Equal(best, UserData.Instance.ActualData.SurvivalLastDistance);

			// Next returns to the title; a second run shows the record and keeps it when it falls short
			Game.tap("nextButton_", 0);
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen));
			GameScene scene = startSurvival();
			// The record banner is placed at the best distance along X.
			Assert.Equal((float)best, scene.getObject<Environment>("RecordBanner").Position.X);
			crashAt(scene, 200.0f);
			Assert.InRange(UserData.Instance.ActualData.SurvivalLastDistance, 200, 210);
			Assert.Equal(best, UserData.Instance.ActualData.SurvivalMaxDistance);

			UserData.Instance.ActualData.SurvivalMaxDistance = 0;
			// Zeroing the in-memory record and reloading brings it back, so the record was saved.
			SaveDataUtility.Instance.loadData();
			Assert.Equal(best, UserData.Instance.ActualData.SurvivalMaxDistance);
		}
	}
}
