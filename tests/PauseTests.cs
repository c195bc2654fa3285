/*
 * Checks the pause menu during a race and during survival mode. Pausing stops the game timer and
 * the ship, and resume carries on from where they stopped. Restart begins the same level again,
 * the level select button leaves for the map, and quit or back leave survival for the title. race
 * starts a Dakur to Daviox race on a new save with the ship moved forward. assertAlone pops the
 * expected state and checks that the stack is then empty, so no race state is left below.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class PauseTests
	{
		static GameScene race()
		{
			Game.newSave();
			GameScene scene = Game.travel("Dakur", "Daviox");
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// The ship is put at x 10, ahead of the start, so a restarted race can be told apart
			// by its start position below -100.
			player.Position = new Vector3(10.0f, player.Position.Y, player.Position.Z);
			Game.frames(30);
			return scene;
		}

		// Only the given state is left on the stack
		static void assertAlone(string stateId)
		{
			Assert.Equal(stateId, GameSystem.Instance.getCurrentStateId());
			GameSystem.Instance.popState();
			// One update applies the pop, and a null id afterwards means nothing was beneath.
			GameSystem.Instance.update();
			Assert.Null(GameSystem.Instance.getCurrentStateId());
		}

		[Fact]
		public void PauseFreezesTheRaceAndResumeContinuesIt()
		{
			PlayerShip player = race().getFirstObjectOfType<PlayerShip>();
			Game.input("press Back");
			Game.frames(5);
			Assert.IsType<PauseScreen>(UISystem.CurrentScene);
			Assert.Equal("GAME_PAUSE_UPDATE_STATE_ID", GameSystem.Instance.getCurrentStateId());
			Assert.True(GameSystem.Instance.getTimer("GAME_TIMER").isPaused());
			float time = player.Time;
			Vector3 position = player.Position;
			Game.frames(30);
			Assert.Equal(time, player.Time);
			Assert.Equal(position.X, player.Position.X);

			Game.tap("resumeButton_", 10);
			Assert.Equal("GAME_UPDATE_STATE_ID", GameSystem.Instance.getCurrentStateId());
			Assert.IsType<Hud>(UISystem.CurrentScene);
			// Time rose, but by less than half a second over ten frames, so the 30 paused frames
			// were not counted.
			Assert.True(player.Time > time && player.Time < time + 0.5f);
			Assert.True(player.Position.X > position.X);
			assertAlone("GAME_UPDATE_STATE_ID");
		}

		[Fact]
		public void RestartBeginsTheSameLevelAgainAndMapLeavesForTheLevelSelect()
		{
			race();
			Game.tap("pauseButton_", 5);
			Game.tap("restartButton_", 0);
			Assert.True(Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "GAME_UPDATE_STATE_ID" && UISystem.CurrentScene is Hud));
			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			Assert.Equal("Daviox", scene.SceneTo);
			Assert.True(scene.getFirstObjectOfType<PlayerShip>().Position.X < -100.0f);

			// A key press opens the pause screen again in the restarted race before its level
			// select button is tapped.
			Game.input("press Square");
			Game.frames(5);
			Game.tap("levelSelectButton_", 0);
			Assert.True(Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "LEVEL_SELECTION_STATE_ID"));
			assertAlone("LEVEL_SELECTION_STATE_ID");
		}

		[Fact]
		public void QuitAndBackFromASurvivalPauseLeaveNoRaceBehindTheTitle()
		{
			Game.newSave();
			SurvivalTests.startSurvival();
			Game.frames(10);
			Game.input("press Circle");
			Game.frames(5);
			Game.tap("quitButton_", 0);
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen));
			assertAlone("FRONT_END_UPDATE_STATE_ID");

			SurvivalTests.startSurvival();
			Game.frames(10);
			// Back pressed on the survival pause screen leads to the title just as Quit does.
			Game.input("press Triangle");
			Game.frames(5);
			Game.input("press Back");
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen));
			assertAlone("FRONT_END_UPDATE_STATE_ID");
		}
	}
}
