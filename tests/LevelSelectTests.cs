/*
 * Drives the level-selection map in the headless game. Each test sets the current city, starts the
 * map's load state or posts a city-screen message, taps named widgets, and reads private buttons
 * and labels by reflection to see which scene and which choices are shown. toMap waits for either
 * the story intro or a map scene other than the galaxy view, and then lets transitions settle.
 * Tests that change the save check it by overwriting the value in memory and reloading, so the
 * loaded value must come from the save.
 */
using aqua;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class LevelSelectTests
	{
		/// <summary>
		/// Arriving at some cities shows a story comic first, which is why the wait also ends on
		/// the story intro state, as in the Baiux test.
		/// </summary>
		internal static void toMap(string city)
		{
			UserData.Instance.CurrentCity = city;
			Game.start<LevelSelectionLoadState>();
			// The wait passes over SelectGalaxy, so for Dakur it ends on the sector scene that the
			// first test expects, SelectSentellia.
			Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "STORY_INTRO_LOAD_STATE_ID"
				|| GameSystem.Instance.getCurrentStateId() == "LEVEL_SELECTION_STATE_ID" && !(UISystem.CurrentScene is SelectGalaxy));
			// The 30 extra frames let the scene's transition finish before any tap.
			Game.frames(30);
		}

		static CityInformationScreen cityScreen(string city)
		{
			MessageSystem.Instance.postMessage(new UIMessage(UIMessage.MessageType.SHOW_CITY_SCREEN, city));
			// The message phase runs directly with no frame, so the city screen is already the
			// current scene when this returns.
			new LevelSelectMessagePhase().process();
			return Game.scene<CityInformationScreen>();
		}

		static bool shown(Scene scene, string button)
		{
			// The buttons are private fields of the scene, read by their field name.
			return Game.field<Button>(scene, button).Visible;
		}

		[Fact]
		public void MapZoomsToThePlayersSectorAndBackGoesStepByStepToTheTitle()
		{
			Game.newSave();
			toMap("Dakur");
			Assert.IsType<SelectSentellia>(UISystem.CurrentScene);

			Game.tap("Daviox", 40);
			Assert.Equal("Daviox", Game.field<Label>(UISystem.CurrentScene, "CityName").Text);
			Game.tap("Back", 60);
			Assert.IsType<SelectSentellia>(UISystem.CurrentScene);
			Game.tap("Back", 60);
			Assert.IsType<SelectGalaxy>(UISystem.CurrentScene);
			Game.tap("NewTandari", 60);
			Assert.IsType<SelectNewTandari>(UISystem.CurrentScene);
			Game.tap("ArrowNext", 60);
			Assert.IsType<SelectHeliopolis>(UISystem.CurrentScene);
			Game.tap("Back", 60);
			Assert.IsType<SelectGalaxy>(UISystem.CurrentScene);
			// Tapped with no extra frames, because runUntil then waits as long as the return to
			// the title takes.
			Game.tap("Back", 0);
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is FrontEndTitleScreen));
		}

		[Fact]
		public void CityScreenShowsTravelChallengesOrJumpAsThePlayerCan()
		{
			Game.newSave();
			Game.boot();
			UserData.Instance.CurrentCity = "Sentellia";

			// From Sentellia, a linked city offers Travel only, the current city offers Challenges
			// only, and Setovia offers nothing.
			CityInformationScreen linked = cityScreen("Talsius");
			Assert.True(shown(linked, "TravelButton"));
			Assert.False(shown(linked, "ChallengesButton") || shown(linked, "JumpButton"));

			CityInformationScreen here = cityScreen("Sentellia");
			Assert.True(shown(here, "ChallengesButton"));
			Assert.False(shown(here, "TravelButton") || shown(here, "JumpButton"));

			CityInformationScreen far = cityScreen("Setovia");
			Assert.False(shown(far, "TravelButton") || shown(far, "ChallengesButton") || shown(far, "JumpButton"));

			UserData.Instance.CurrentCity = "Dakur";
			Assert.False(shown(cityScreen("Dakur"), "ChallengesButton"));

			// With the jump drive, an unlinked city offers Jump, while a linked one still offers
			// Travel and no Jump.
			UserData.Instance.HasJumpDrive = true;
			Assert.True(shown(cityScreen("Setovia"), "JumpButton"));
			Assert.True(shown(cityScreen("Daviox"), "TravelButton"));
			Assert.False(shown(cityScreen("Daviox"), "JumpButton"));
		}

		[Fact]
		public void JumpMovesThePlayerWithoutARace()
		{
			Game.newSave();
			UserData.Instance.HasJumpDrive = true;
			toMap("Dakur");
			cityScreen("Setovia");
			Game.tap("JumpButton", 10);
			Assert.Equal("Setovia", UserData.Instance.CurrentCity);
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is SelectSetovia));
			// Overwriting the city and reloading shows that the jump was already written to the
			// save.
			UserData.Instance.CurrentCity = "Dakur";
			SaveDataUtility.Instance.loadData();
			Assert.Equal("Setovia", UserData.Instance.CurrentCity);
		}

		[Fact]
		public void StoryComicTellsAPanelATouchThenGoesToTheMap()
		{
			Game.newSave();
			Game.start<StoryIntroLoadState>();
			Game.frames(5);
			ComicStoryScreen comic = Game.scene<ComicStoryScreen>();
			// Each touch, followed by ten frames, moves one panel on. Six touches pass panels 1 to
			// 6 while the state stays the story intro, and they leave PanelEnd set.
			for (int panel = 1; panel <= 6; panel++)
			{
				Assert.Equal(panel, comic.PanelIndex);
				Assert.Equal("STORY_INTRO_LOAD_STATE_ID", GameSystem.Instance.getCurrentStateId());
				Game.input("touch 480 300");
				Game.frames(10);
			}
			Assert.True(comic.PanelEnd);
			Game.runUntil(() => GameSystem.Instance.getCurrentStateId() == "LEVEL_SELECTION_LOAD_STATE_ID", 120);
			Assert.Equal("LEVEL_SELECTION_LOAD_STATE_ID", GameSystem.Instance.getCurrentStateId());
		}

		[Fact]
		public void ReachingBaiuxInstallsTheJumpDriveWithTheLastPanelOnly()
		{
			Game.newSave();
			toMap("Baiux");
			ComicStoryScreen comic = Game.scene<ComicStoryScreen>();
			// At Baiux the comic opens at panel 7, and the reload shows the jump drive is saved
			// before that panel is touched.
			Assert.Equal(7, comic.PanelIndex);
			UserData.Instance.HasJumpDrive = false;
			SaveDataUtility.Instance.loadData();
			Assert.True(UserData.Instance.HasJumpDrive);

			Game.input("touch 480 300");
			// One touch on this single panel is enough to reach the Setovia map.
			Game.runUntil(() => UISystem.CurrentScene is SelectSetovia, 600);
			Assert.IsType<SelectSetovia>(UISystem.CurrentScene);
		}

		[Fact]
		public void BonusCityRewardsOnceAndMapShowsTheGalaxy()
		{
			Game.newSave();
			toMap("Talsius");
			BonusRewardScreen bonus = Game.scene<BonusRewardScreen>();
			Assert.NotNull(bonus);
			Assert.Equal(400.0f, UserData.Instance.Credits);
			Game.tap("MapButton", 0);
			Assert.True(Game.runUntil(() => UISystem.CurrentScene is SelectGalaxy, 60));

			// On a second visit to Talsius no reward screen appears and credits stay at 400, so
			// the reward is given once per save.
			toMap("Talsius");
			Assert.IsNotType<BonusRewardScreen>(UISystem.CurrentScene);
			Assert.Equal(400.0f, UserData.Instance.Credits);
		}
	}
}
