/*
 * Boots the application as on a first launch and checks the state sequence it passes through and
 * that a save is made on the way. A second test opens options and shop from the title and returns
 * with each back button.
 */
using System.Collections.Generic;
using System.IO;
using aqua;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootsThroughLogoAndLoadingToTheTitleAndMakesASave()
		{
			// The states are cleared, the post-initialisation flag reset and the save deleted, so
			// boot runs as a first launch with no saved data.
			GameSystemTests.clearStates();
			GameSystem.Instance.PostInitialisationComplete = false;
			File.Delete("/Documents/sdata.dat");
			Game.input();

			SwitchGalaxy.initApplication();
			List<string> states = new List<string>();
			Game.runUntil(() =>
			{
				string id = GameSystem.Instance.getCurrentStateId();
				// Only changes of state id are recorded, so a state lasting many frames appears
				// once in the list.
				if (id != null && (states.Count == 0 || states[states.Count - 1] != id))
					states.Add(id);
				return id == "FRONT_END_UPDATE_STATE_ID" && UISystem.CurrentScene is FrontEndTitleScreen;
			});

			Assert.Equal(new[] { "INITIALISE_STATE_ID", "LOGO_UPDATE_STATE_ID", "FRONT_END_LOAD_STATE_ID", "FRONT_END_UPDATE_STATE_ID" }, states);
			Assert.True(File.Exists("/Documents/sdata.dat"));
			Assert.Equal(SaveDataUtility.SaveDataStatus.STATUS_SAVE_SUCCESS, SaveDataUtility.Instance.Status);
		}

		[Fact]
		public void TitleButtonsOpenOptionsAndShopAndBackReturns()
		{
			Game.toTitle();
			Game.tap("optionsButton_", 40);
			Assert.IsType<OptionsScreen>(UISystem.CurrentScene);
			Game.tap("backButton_", 40);
			Assert.IsType<FrontEndTitleScreen>(UISystem.CurrentScene);

			Game.tap("shopButton_", 40);
			Assert.IsType<ShopScreen>(UISystem.CurrentScene);
			Game.tap("backButton_", 40);
			Assert.IsType<FrontEndTitleScreen>(UISystem.CurrentScene);
		}
	}
}
