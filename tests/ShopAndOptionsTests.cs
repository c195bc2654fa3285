/*
 * Drives the shop, skin select, options, how-to-play and credits screens through Game's simulated
 * taps, input and frames, checking both what the labels show and what ends up in UserData and the
 * save file. The helper shop starts a new save with a given credit count and opens the shop from
 * the title. The helper buy selects an upgrade, presses buy, returns the result dialog's title and
 * dismisses it. Several tests replace ActualData and call loadData, so a change only passes if it
 * was written to disk and not just held in memory. The music test captures Console output, where
 * bgm commands are logged.
 */
using System;
using System.IO;
using aqua;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace galdanix.Tests
{
	public class ShopAndOptionsTests
	{
		static ShopScreen shop(float credits)
		{
			Game.newSave();
			// Credits are stored as a whole number here, while the assertions read
			// UserData.Credits as a float.
			UserData.Instance.ActualData.Credits = (int)credits;
			Game.toTitle();
			Game.tap("shopButton_", 60);
			return Game.scene<ShopScreen>();
		}

		static string buy(ShopScreen screen, string upgrade)
		{
			Game.tap(upgrade);
			Game.tap("buyButton_");
			// The dialog must open on every outcome, because its title is the only report of what
			// the purchase did.
			Assert.True(screen.ShopDialog.Visible);
			string title = screen.ShopDialog.getDialogTitle();
			// Tapping the dialog itself closes it, which the next assertion confirms.
			Game.tap("m_shopDialog", 30);
			Assert.False(screen.ShopDialog.Visible);
			return title;
		}

		[Fact]
		public void BuyingRaisesTheLevelTakesTheCreditsAndSaves()
		{
			ShopScreen screen = shop(1000.0f);
			// The first thief-shield level costs 300, so 1000 credits leave the 700 checked after
			// buying.
			Assert.Equal("300", Game.field<Label>(screen, "thiefShieldCostValue_").Text);
			Assert.Equal("Upgrade Purchased", buy(screen, "thiefShieldButton_"));
			Assert.Equal(700.0f, UserData.Instance.Credits);
			Assert.Equal(1u, UserData.Instance.ShopThiefShieldUpgradeLevel);
			// The level label reads current level over the maximum, so one purchase shows 1/6.
			Assert.Equal("1/6", Game.field<Label>(screen, "thiefShieldLevelValue_").Text);
			Assert.Equal("Total Credits: 700", Game.field<Label>(screen, "creditsAmountText_").Text);

			// Loading into a fresh instance proves the purchase was saved to the file, not only
			// applied in memory.
			UserData.Instance.ActualData = new UserData.SerializeData();
			SaveDataUtility.Instance.loadData();
			Assert.Equal(700.0f, UserData.Instance.Credits);
			Assert.Equal(1u, UserData.Instance.ShopThiefShieldUpgradeLevel);

			Game.tap("backButton_", 60);
			Assert.IsType<FrontEndTitleScreen>(UISystem.CurrentScene);
		}

		[Fact]
		public void TooFewCreditsFailAndTheTopLevelIsMaxed()
		{
			ShopScreen screen = shop(100.0f);
			// 100 credits are too few for the first density level, so neither the credits nor the
			// level change.
			Assert.Equal("Purchase Failed", buy(screen, "densityButton_"));
			Assert.Equal(100.0f, UserData.Instance.Credits);
			Assert.Equal(0u, UserData.Instance.ShopDensityUpgradeLevel);

			UserData.Instance.ActualData.Credits = 100000;
			// With the level forced to its maximum, the same button reports maxed even with ample
			// credits, and no credits are spent.
			UserData.Instance.ShopDensityUpgradeLevel = UserData.Instance.MaxShopDensityUpgradeLevel;
			Assert.Equal("Upgrade Maxed", buy(screen, "densityButton_"));
			Assert.Equal(100000.0f, UserData.Instance.Credits);
		}

		[Fact]
		public void SkinsCanOnlyBeChosenOnceBought()
		{
			Game.newSave();
			LevelSelectTests.toMap("NewTandari");
			// With ShopSkinLevel at 0 the map's Skins button stays hidden.
			Assert.False(Game.field<Button>(UISystem.CurrentScene, "Skins").Visible);
			UserData.Instance.ActualData.ShopSkinLevel = 1;
			UserData.Instance.CurrentCity = "Dakur";
			// Restarting the level-select load state with Dakur as the current city brings up
			// SelectSentellia, with the skin level now 1.
			Game.start<LevelSelectionLoadState>();
			Game.runUntil(() => UISystem.CurrentScene is SelectSentellia);
			Game.frames(30);
			Game.tap("Skins", 30);
			SkinSelectDialog dialog = Game.scene<SelectSentellia>().SkinSelectDialog;
			Assert.True(dialog.Visible);
			// The select button starts hidden, and after one step right the right arrow is hidden
			// too, so skin level 1 allows one step, to the green skin.
			Assert.False(Game.field<Button>(dialog, "selectButton_").Visible);
			Game.tap("rightButton_", 5);
			Assert.False(Game.field<Button>(dialog, "rightButton_").Visible);
			Game.tap("selectButton_", 5);
			Assert.Equal(UserData.Skin.SKIN_GREEN, UserData.Instance.CurrentSkin);
			Game.tap("backButton_", 30);
			// Blue is set and the save reloaded; green coming back shows the choice was saved.
			UserData.Instance.CurrentSkin = UserData.Skin.SKIN_BLUE;
			SaveDataUtility.Instance.loadData();
			Assert.Equal(UserData.Skin.SKIN_GREEN, UserData.Instance.CurrentSkin);
		}

		[Fact]
		public void MusicSwitchedOffStaysOffAndBackOnLoops()
		{
			Game.newSave();
			Game.toTitle();
			Game.tap("optionsButton_", 80);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			// Output is captured to check the logged bgm lines, and restored in finally so a
			// failed assertion cannot leave later tests writing into this StringWriter.
			Console.SetOut(output);
			try
			{
				// Tapping a button marked On switches that sound off, as the mute checks show.
				Game.tap("musicOnButton_", 5);
				Assert.True(GameSoundManager.Instance.isMusicMuted());
				Game.tap("sfxOnButton_", 5);
				Assert.True(GameSoundManager.Instance.isSfxMuted());
				UserData.Instance.ActualData = new UserData.SerializeData();
				SaveDataUtility.Instance.loadData();
				Assert.False(UserData.Instance.MusicEnabled);
				Assert.False(UserData.Instance.SfxEnabled);

				// Switching both back on should stop nothing new and leave the title music playing
				// with loop as the last logged line.
				Game.tap("musicOffButton_", 5);
				Game.tap("sfxOffButton_", 5);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains("[bgm] stop /Application/galdanix_data/Audio/TitleMusic.mp3", output.ToString());
			Assert.EndsWith("[bgm] play /Application/galdanix_data/Audio/TitleMusic.mp3 loop", output.ToString().Trim());
			Assert.False(GameSoundManager.Instance.isSfxMuted());
		}

		[Fact]
		public void DeleteSaveAsksThenStartsAnew()
		{
			Game.newSave();
			UserData.Instance.ActualData.Credits = 500;
			SaveDataUtility.Instance.saveData();
			Game.toTitle();
			Game.tap("optionsButton_", 80);
			Game.tap("removeSaveDataButton_", 10);
			OptionsScreen options = Game.scene<OptionsScreen>();
			Assert.True(options.ConfirmPopupDialog.Visible);
			Game.tap("yesButton_", 5);
			// Yes removes the save file and resets the data to new-save defaults, with credits
			// back to 0 and the intro tutorial unshown.
			Assert.False(File.Exists("/Documents/sdata.dat"));
			Assert.Equal(0.0f, UserData.Instance.Credits);
			Assert.False(UserData.Instance.ActualData.TutorialIntroductionShown);
			// The popup is still open after yes, and No closes it.
			Game.tap("noButton_", 30);
			Assert.False(options.ConfirmPopupDialog.Visible);
		}

		[Fact]
		public void HowToPlayShowsItsFourTabsAndCreditsReturnOnATouchOrKey()
		{
			Game.toTitle();
			Game.tap("optionsButton_", 80);
			HowToPlayDialog howToPlay = Game.scene<OptionsScreen>().HowToPlayDialog;
			Game.tap("howToPlayButton_", 20);
			Assert.True(howToPlay.Visible);
			string[] panels = { "controlsModePanel_", "mapShopPanel_", "obstaclesEnemiesPanel_", "pickupsPanel_" };
			// Each tab button shows only its own panel: button2_ shows mapShopPanel_ and hides the
			// other three.
			for (int tab = 0; tab < 4; tab++)
			{
				Game.tap("button" + (tab + 1) + "_", 2);
				for (int panel = 0; panel < 4; panel++)
					Assert.Equal(panel == tab, Game.field<Panel>(howToPlay, panels[panel]).Visible);
			}
			Game.tap("backButton_", 30);
			Assert.False(howToPlay.Visible);

			Game.tap("creditsButton_", 20);
			Assert.IsType<CreditsScreen>(UISystem.CurrentScene);
			// Credits return to options on a tap of the full-screen button, and again below on a
			// Cross press.
			Game.tap("screenButton_", 60);
			Assert.IsType<OptionsScreen>(UISystem.CurrentScene);
			Game.tap("creditsButton_", 20);
			Game.input("press Cross");
			Game.frames(60);
			Assert.IsType<OptionsScreen>(UISystem.CurrentScene);
		}
	}
}
