/*
 * Plays the login screen and main menu through the scripted Player, checking printed lines,
 * Globle, PlayerPrefs, live UI component state and scene changes. Play.Start begins at the splash,
 * optionally with a given prefs file, while Play.NewPilot gives a named pilot who is already in
 * the menu. Enabled and Music look their objects up on every call, so they read the state of
 * whatever scene is loaded at that moment.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Login, the main menu, its root menu, settings and phone panels, played through the player.</summary>
public class MenuTests {
	static bool Enabled(string button) {
		// The name may be a path fragment such as "RootMenu/Mail". If no object matches,
		// GetComponent is called on null and the test throws.
		return GameObject.Find(button).GetComponent<UIButton>().isEnabled;
	}

	static AudioSource Music() {
		return GameObject.FindWithTag("audioCamera").GetComponent<AudioSource>();
	}

	[Fact]
	public void NewPilotNamesHimselfAndReachesTheMainMenuWithEveryTableLoaded() {
		// The first tap leaves the splash and shows the name box.
		Player player = Play.Start().Run("tap", "screen");
		Assert.Contains("sprite UI Root/Panel/inPutName/confirm: confirm", player.Output());

		// Naming creates the account on the android channel and loads the menu within 1 s, saving
		// the default plane 12001 and gun 10001.
		player.Run("type inPutName Ace", "click confirm", "wait 1");
		Assert.Contains("android: accountCreate Ace", player.Output());
		Assert.Contains("scene: IndexScene", player.Output());
		Assert.Equal("Ace", PlayerPrefs.GetString("playerName"));
		Assert.Equal("12001", PlayerPrefs.GetString("usedPlane"));
		Assert.Equal("10001", PlayerPrefs.GetString("usedGun"));
		// Shows every table is loaded: the plane count matches the plane table, there are four
		// guns, and the entries at the listed indexes of the other tables all have ids.
		Assert.Equal(plane.Instance().num(), Globle.allPlanes.Count);
		Assert.Equal(4, Globle.allGuns.Count);
		Assert.NotNull(Globle.evolvePlane[79]._id);
		Assert.NotNull(Globle.allItems[4]._id);
		Assert.NotNull(Globle.allBuff[2]._id);
		Assert.NotNull(Globle.allMissiles[4]._id);
		Assert.Equal("Ace", Globle.name);
	}

	[Fact]
	public void ReturningPilotGoesStraightToTheMenuWithHisSavedProfile() {
		// A shared prefs file lets the second start read what the first run saved. It is deleted
		// once the output has been captured.
		string prefs = Play.NewPrefs();
		Player first = Play.NewPilot(prefs);
		Globle.gold = 120;
		Globle.money = 7;
		Globle.lv = 21;
		Globle.star = 2;
		// saveData writes these Globle values to prefs before the first run quits.
		Globle.saveData();
		first.Quit();

		Player player = Play.Start(prefs).Run("tap", "screen", "wait 1", "screen");
		string output = player.Output();
		File.Delete(prefs);
		Assert.DoesNotContain("inPutName", output);
		Assert.DoesNotContain("accountCreate", output);
		Assert.Contains("scene: IndexScene", output);
		Assert.Contains("label UI Root/Panel/MainView/NamePlate/PilotName: Ace", output);
		Assert.Contains("label UI Root/Panel/TopBar/Gold: 120", output);
		Assert.Contains("label UI Root/Panel/TopBar/Money: 7", output);
		Assert.Contains("sprite UI Root/Panel/MainView/Rank: Rank_021", output);
		// This rank's row asks four stars.
		Assert.Contains("sprite UI Root/Panel/MainView/star1: Star\n", output);
		// With two stars, star1 shows the filled sprite and star3 the Star02 sprite.
		Assert.Contains("sprite UI Root/Panel/MainView/star3: Star02", output);
	}

	[Fact]
	public void MainMenuShowsThePilotKeepsTheCurrenciesAndOpensTheInfoPanel() {
		Player player = Play.NewPilot().Clear().Run("screen");
		foreach (string line in new[] {
			"label UI Root/Panel/MainView/NamePlate/PilotName: Ace", "sprite UI Root/Panel/MainView/Rank: Rank_000",
			"sprite UI Root/Panel/MainView/Plane: Plane12001", "sprite UI Root/Panel/MainView/Gun: Weapon10001",
			"label UI Root/Panel/MainView/PlaneName: 角斗士-MKI", "label UI Root/Panel/MainView/Streak: 0",
			"sprite UI Root/Panel/MainView/star0: Star02", "sprite UI Root/Panel/MainView/star2: Star02" }) {
			Assert.Contains(line, player.Output());
		}

		// Written straight into Globle; the top bar and info panel show the new values after the
		// 0.1 s wait.
		Globle.gold = 300;
		Globle.money = 25;
		Globle.win = 3;
		Globle.lose = 2;
		Globle.streak = 4;
		Globle.fly_time = 9;
		player.Clear().Run("wait 0.1", "click NamePlate", "screen");
		Assert.Contains("label UI Root/Panel/TopBar/Gold: 300", player.Output());
		Assert.Contains("label UI Root/Panel/TopBar/Money: 25", player.Output());
		Assert.Contains("PlayerInfo", player.Output());
		Assert.Contains("label UI Root/Panel/InfoAlert/Attribute: 23\n1000\n1636", player.Output());
		// GameInfo prints best streak, then wins and losses, then fly time.
		Assert.Contains("label UI Root/Panel/InfoAlert/GameInfo: 4\n胜3负2\n9", player.Output());

		player.Clear().Run("click InfoClose", "screen");
		Assert.DoesNotContain("InfoAlert", player.Output());
	}

	[Fact]
	public void RootMenuLoadsEachSceneWithItsButtonDisabled() {
		Player player = Play.NewPilot().Clear();
		// Each pair is a root menu button and the scene it loads. The second click lands in the
		// new scene, where that button is disabled and the click is refused. Main appears twice so
		// the loop both leaves and returns to the menu.
		foreach (string[] step in new[] { new[] { "Invite", "Invite" }, new[] { "Main", "IndexScene" },
			new[] { "Arms", "ArmsShop" }, new[] { "Plane", "PlaneShop" }, new[] { "Shop", "Store" }, new[] { "Main", "IndexScene" } }) {
			player.Clear().Run("click " + step[0], "click " + step[0]);
			// The scene line must be the first output after Clear.
			Assert.Equal("scene: " + step[1], player.Lines[0]);
			Assert.Contains("click refused: " + step[0] + " is disabled", player.Output());
		}
	}

	[Fact]
	public void MailPanelShowsItsCellsReceivesAllAndClosesRestoringTheButtons() {
		Player player = Play.NewPilot().Clear().Run("click Mail", "wait 0.1", "screen");
		for (int i = 0; i < 3; i++) {
			Assert.Contains("label UI Root/Panel/MailPanel(Clone)/MailList/cell" + i + "/MailTitle: title0" + i, player.Output());
			Assert.Contains("label UI Root/Panel/MailPanel(Clone)/MailList/cell" + i + "/Count: x" + (i + 1), player.Output());
		}
		// While mail is open its own root button is disabled and Main is enabled; closing the
		// panel swaps them back.
		Assert.False(Enabled("RootMenu/Mail"));
		Assert.True(Enabled("RootMenu/Main"));

		player.Clear().Run("click ReceiveAll", "screen");
		Assert.Contains("label UI Root/Panel/Alert(Clone)/Board/Title: 礼物已收到", player.Output());

		player.Clear().Run("click MailClose", "screen");
		Assert.DoesNotContain("MailPanel", player.Output());
		Assert.True(Enabled("RootMenu/Mail"));
		Assert.False(Enabled("RootMenu/Main"));
	}

	[Fact]
	public void SettingsStartFromTheFlagsAndEachToggleAndButtonDoesItsPart() {
		Player player = Play.NewPilot().Run("click SettingBtn", "wait 0.1");
		// Toggle i+1 must start at the i-th flag, in order set_a to set_h.
		bool[] flags = { Globle.set_a, Globle.set_b, Globle.set_c, Globle.set_d, Globle.set_e, Globle.set_f, Globle.set_g, Globle.set_h };
		for (int i = 0; i < 8; i++) {
			Assert.Equal(flags[i], GameObject.Find("OptionToggle" + (i + 1)).GetComponent<UIToggle>().value);
		}
		Assert.True(Music().isPlaying);

		// Toggle 1 is the music switch: turning it off stops the music and turning it on restarts
		// it.
		player.Run("click OptionToggle1");
		Assert.False(Globle.set_a);
		Assert.False(Music().isPlaying);
		player.Run("click OptionToggle1");
		Assert.True(Music().isPlaying);

		// These clicks turn set_b, set_c, set_d and set_g off and leave set_h on with quality 0.
		// Clicking toggle 8 again sets quality 3, and both changes are printed.
		player.Clear().Run("click OptionToggle2", "click OptionToggle3", "click OptionToggle4", "click OptionToggle7", "click OptionToggle8");
		Assert.False(Globle.set_b || Globle.set_c || Globle.set_d || Globle.set_g);
		Assert.True(Globle.set_h);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		player.Run("click OptionToggle8");
		Assert.Equal("quality: 0 (Fastest)\nquality: 3 (Good)", player.Output());

		// The orientation toggle turns the screen to the other side from the device's.
		player.Run("click OptionToggle5");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		// Sets the simulated device side so the toggle's choice can be checked against it.
		Engine.Orientation = DeviceOrientation.LandscapeRight;
		player.Run("click OptionToggle5");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

		// OptionBtn11 closes settings and opens the mail panel, and OptionBtn9 quits the
		// application.
		player.Clear().Run("click SettingClose", "click SettingBtn", "click OptionBtn11", "wait 0.1", "screen");
		Assert.DoesNotContain("Settings(Clone)", player.Output());
		Assert.Contains("MailPanel(Clone)/MailList/cell2", player.Output());

		player.Run("click MailClose", "click SettingBtn", "click OptionBtn9");
		Assert.True(player.Ended);
		Assert.EndsWith("application: quit\nquit", player.Output());
	}

	[Fact]
	public void PhonePanelCallsAndCloses() {
		Player player = Play.NewPilot().Clear().Run("click PhoneBtn", "screen", "click Call");
		Assert.Contains("sprite UI Root/Phone(Clone)/Call: Call", player.Output());
		Assert.EndsWith("android: call ", player.Output());

		player.Clear().Run("click PhoneClose", "screen");
		Assert.DoesNotContain("Phone(Clone)", player.Output());
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndAnotherTapLeavesTheNameBoxAlone() {
		// Confirming with an empty name does nothing, and a further tap and wait leave the name
		// box in place.
		Player player = Play.Start().Run("tap", "click confirm", "tap", "wait 1", "screen");
		Assert.Contains("sprite UI Root/Panel/inPutName/confirm: confirm", player.Output());
		Assert.DoesNotContain("accountCreate", player.Output());
		Assert.DoesNotContain("IndexScene", player.Output());
		Assert.Equal(string.Empty, PlayerPrefs.GetString("playerName"));
		// No table is loaded until a name has been accepted.
		Assert.Empty(Globle.allPlanes);
	}

	[Fact]
	public void MusicTurnedOffStaysOffInTheNextSceneAndItsSettings() {
		// Music is turned off, then Invite loads another scene, and settings are opened there.
		Player player = Play.NewPilot().Run("click SettingBtn", "click OptionToggle1", "click Invite", "click SettingBtn", "wait 0.1");
		Assert.Contains("scene: Invite", player.Output());
		Assert.False(Music().isPlaying);
		Assert.False(GameObject.Find("OptionToggle1").GetComponent<UIToggle>().value);

		player.Run("click OptionToggle1");
		Assert.True(Music().isPlaying);
	}

	[Fact]
	public void BackKeyAtLoginAndInTheMenuAsksOnceThenCancelStaysAndConfirmQuits() {
		// At login, two presses of Escape still give only one quit alert.
		Assert.Single(Play.Start().Run("key Escape", "key Escape", "screen").Lines, line => line.Contains("SelectAlert(Clone)/Board/Title"));
		Player player = Play.NewPilot().Clear().Run("key Escape", "key Escape", "screen", "click SelectCancel", "wait 0.1");
		Assert.Single(player.Lines, line => line.Contains("SelectAlert(Clone)/Board/Title"));
		Assert.Contains("label UI Root/Panel/SelectAlert(Clone)/Board/Title: 若要退出游戏，请按确认按钮。", player.Output());
		Assert.False(player.Ended);

		// After cancelling, one Escape and a confirm end the run.
		player.Clear().Run("key Escape", "click SelectConfirm");
		Assert.True(player.Ended);
		Assert.Equal("back\nback\napplication: quit\nquit", player.Output());
	}
}
