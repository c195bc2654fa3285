/*
 * Plays races in the headless game. Most tests travel from Dakur to Daviox, then set the ship's
 * position, speed or clock directly to reach the finish, a pickup, a barrier or a broken lane
 * without steering there by hand. finish runs a race to its results screen with a chosen race time
 * and gives the screen 300 frames to show its buttons. Outcomes are checked on the results
 * screen's private labels, on UserData and on a reloaded save. After a failed race, retry must put
 * the ship back behind x -100.
 */
using System.Collections.Generic;
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class RaceTests
	{
		// Runs the race from near its end until the results screen has shown its buttons
		static GameOverScreen finish(GameScene scene, float time)
		{
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// lane 0 holds nothing on the way that would move the ship
			player.Position = new Vector3(scene.XEndPosition - 5.0f, player.Position.Y, 0.0f);
			player.XVelocity = 40.0f;
			// The given time becomes the race time at the finish: 30 passes and 61 fails against
			// this link, whose first target time is 60.
			player.Time = time;
			Game.runUntil(() => UISystem.CurrentScene is GameOverScreen);
			Game.frames(300);
			return Game.scene<GameOverScreen>();
		}

		[Fact]
		public void TravelLoadsTheDefaultLevelIntoTheRace()
		{
			Game.newSave();
			GameScene scene = Game.travel("Dakur", "Daviox");

			Assert.Equal("Daviox", UserData.Instance.TargetCity);
			Assert.Equal("Dakur", scene.SceneFrom);
			Assert.False(scene.IsChallenge);
			Assert.Equal(new float[] { 60, 35, 40, 50 }, scene.TargetTimes);
			Assert.Equal(55 * 30 - 15, scene.XEndPosition);
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// The ship starts between x -151 and -140, in lane z 6.
			Assert.InRange(player.Position.X, -151.0f, -140.0f);
			Assert.Equal(6.0f, player.Position.Z);
			Assert.Equal(2, scene.getObjectsOfType<Barrier>().Count);
			Assert.Equal(2, scene.getObjectsOfType<TrackPieceBroken>().Count);
			Assert.Equal(5, scene.getObjectsOfType<TrackPieceEmpty>().Count);
			Assert.Equal(3, scene.getObjectsOfType<EnemyShip>().Count);
			Assert.NotNull(scene.getObject<Pickup>("TELEPORT_0"));
			Assert.Equal(2, scene.CurvatureInfos.Count);
			Assert.NotNull(scene.getObject<AlphaObject>("BARRIER_1_ALPHA_OBJECT"));
			Assert.IsType<Hud>(UISystem.CurrentScene);
		}

		[Fact]
		public void ArrivalWithinTheUnlockTimeMovesThePlayerAndSaves()
		{
			Game.newSave();
			GameOverScreen results = finish(Game.travel("Dakur", "Daviox"), 30.0f);

			Assert.Equal("Arrived at Daviox", Game.field<Label>(results, "levelCompleteText_").Text);
			Assert.Equal("Daviox", UserData.Instance.CurrentCity);
			// The recorded link time is the 30 set in finish plus the few frames driven to the
			// end, hence the range 30 to 31.
			Assert.InRange(UserData.Instance.getCityLinkTime("Daviox", "Dakur"), 30.0f, 31.0f);
			Assert.True(UserData.Instance.getCityLinkGold("Dakur", "Daviox"));
			Assert.True(UserData.Instance.Credits >= 80);

			UserData.Instance.CurrentCity = "Dakur";
			SaveDataUtility.Instance.loadData();
			Assert.Equal("Daviox", UserData.Instance.CurrentCity);

			// Next goes back to the map
			Game.tap("nextButton_", 60);
			Assert.Equal("LEVEL_SELECTION_STATE_ID", GameSystem.Instance.getCurrentStateId());
		}

		[Fact]
		public void ArrivalPastTheUnlockTimeFailsAndRetryRacesAgain()
		{
			Game.newSave();
			GameOverScreen results = finish(Game.travel("Dakur", "Daviox"), 61.0f);

			Assert.Equal("Daviox - Failed", Game.field<Label>(results, "levelCompleteText_").Text);
			Assert.Equal("Dakur", UserData.Instance.CurrentCity);
			// A failed race leaves the link time at 0 and the player still in Dakur.
			Assert.Equal(0.0f, UserData.Instance.getCityLinkTime("Dakur", "Daviox"));

			Game.tap("retryButton_", 20);
			Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "GAME_UPDATE_STATE_ID");
			Assert.True(GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>().Position.X < -100.0f);
		}

		[Fact]
		public void CreditsPickupPaysAndBarrierDamagesInAMissionButKillsInAChallenge()
		{
			Game.newSave();
			GameScene scene = Game.travel("Dakur", "Daviox");
			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// Set at x 40 in lane z 6 with speed 30, the ship reaches CREDITS_1 within 120 frames.
			// Collecting it removes the pickup and pays 20.
			player.Position = new Vector3(40.0f, 1.5f, 6.0f);
			player.XVelocity = 30.0f;
			Game.runUntil(() => scene.getObject<Pickup>("CREDITS_1") == null, 120);
			Assert.Equal(20, player.CurrentCredits);

			player.Position = new Vector3(220.0f, 1.5f, 6.0f);
			player.XVelocity = 30.0f;
			// The barrier stops being collidable once hit, and two more frames let the slowdown
			// and credit loss take effect.
			Game.runUntil(() => !((Barrier)scene.getObject<Barrier>("BARRIER_1")).Collidable, 120);
			Game.frames(2);
			Assert.True(player.XVelocity < 30.0f);
			Assert.True(player.CurrentCredits < 60);
			Assert.False(player.Killed);

			// Travelling to the current city starts a challenge, which ends at x 2000. There the
			// same barrier position kills the ship and ends on the Challenge Failed screen.
			scene = Game.travel("Sentellia", "Sentellia");
			Assert.True(scene.IsChallenge);
			Assert.Equal(2000.0f, scene.XEndPosition);
			player = scene.getFirstObjectOfType<PlayerShip>();
			player.Position = new Vector3(220.0f, 1.5f, 6.0f);
			player.XVelocity = 30.0f;
			Game.runUntil(() => UISystem.CurrentScene is BonusRewardScreen, 600);
			Assert.True(player.Killed);
			Assert.Equal("Challenge Failed", Game.field<Label>(UISystem.CurrentScene, "TitleText").Text);
		}

		[Fact]
		public void BrokenTrackBlocksSteeringIntoItsLane()
		{
			Game.newSave();
			GameScene scene = Game.travel("Dakur", "Daviox");
			// lane 3 is broken at rows 15 and 16 (x 450 and 480)
			Assert.False(GameUpdatePlayerInputPhase.checkLaneAccess(460.0f, 18.0f));
			Assert.True(GameUpdatePlayerInputPhase.checkLaneAccess(460.0f, 12.0f));
			Assert.True(GameUpdatePlayerInputPhase.checkLaneAccess(520.0f, 18.0f));

			PlayerShip player = scene.getFirstObjectOfType<PlayerShip>();
			// The ship is held still at x 455, inside the broken rows, for two frames. Then Right
			// tries to steer from lane z 12 towards z 18 and stays within half a unit of 12.
			player.Position = new Vector3(455.0f, 1.5f, 12.0f);
			player.XVelocity = 0.0f;
			player.Suspended = true;
			Game.frames(2);
			player.Suspended = false;
			Game.input("press Right");
			Game.frames(30);
			Assert.InRange(player.Position.Z, 11.5f, 12.5f);

			// At x 100, where lane 3 is whole, the same press moves the ship to about z 18.
			player.Position = new Vector3(100.0f, 1.5f, 12.0f);
			Game.input("press Right");
			Game.frames(60);
			Assert.InRange(player.Position.Z, 17.0f, 18.5f);
		}
	}
}
