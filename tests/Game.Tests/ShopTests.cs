/*
 * Checks the plane and arms shops opened from the root menu: rank tabs that filter the grid, gold
 * or medal prices with a SelectAlert on shortfall, choosing the plane or gun in use, upgrades
 * priced by rank and level, and the plane evolution stages. Tests that span runs make a prefs file
 * with Play.NewPrefs, end the first run with "quit" and come back through ReturnTo, so what they
 * check afterwards is only what was saved in PlayerPrefs. The constants are the leading part of
 * the screen-dump lines each shop prints.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The plane and arms shops, reached from the root menu, and the rules of buying, choosing, upgrading and evolving.</summary>
public class ShopTests {
	const string Plane = "label UI Root/Panel/PlaneShop/";
	const string Arms = "label UI Root/Panel/ArmsShop/";
	const string Alert = "label UI Root/SelectAlert(Clone)/Board/Title: ";

	/// <summary>A new pilot (saved in prefs when given) who opens that shop from the root menu.</summary>
	static Player NewPilotIn(string menu, string prefs = null) {
		return Play.NewPilot(prefs).Run("click RootMenu/" + menu);
	}

	/// <summary>The pilot of that prefs file coming back and opening that shop.</summary>
	static Player ReturnTo(string menu, string prefs) {
		// Play.Start loads the saved pilot, and "tap" and "wait 1" get past the start screen
		// before the shop button is clicked.
		return Play.Start(prefs).Run("tap", "wait 1", "click RootMenu/" + menu);
	}

	[Fact]
	public void PlaneShopFiltersByRankBuysWithGoldAndChoosesThePlaneInUse() {
		string prefs = Play.NewPrefs();
		// Rank A fills grid cells 1 to 6, and the first plane starts in use.
		string output = NewPilotIn("Plane", prefs).Run("screen", "quit").Output();
		Assert.Contains("scene: PlaneShop", output);
		Assert.Contains("Grid/cell1: Plane12001", output);
		Assert.Contains("Grid/cell6: Plane12017", output);
		Assert.Contains(Plane + "InfuBoard/PlaneName: 角斗士-MKI", output);
		Assert.Contains(Plane + "PlaneHavGet/ChoosePlane/Label: 使用中", output);

		// Rank B holds one plane; the empty cell beside it changes nothing.
		Player player = ReturnTo("Plane", prefs).Run("click LvB", "click cell2", "screen");
		output = player.Output();
		Assert.Contains("Grid/cell1: Plane12002", output);
		Assert.Contains("Grid/cell2: Frame_Empty", output);
		Assert.DoesNotContain("Plane12001", output);
		Assert.Contains(Plane + "InfuBoard/PlaneName: 角斗士-MKII1", output);
		Assert.Contains(Plane + "InfuBoard/SpeedLv: 1", output);
		Assert.Contains("InfuBoard/SpeedBar: Bar fill 0.2", output);
		Assert.Contains(Plane + "PlaneNotGet/Buy/Cost: 35000", output);
		Assert.Contains("PlaneNotGet/Buy/Icon: Icon_GMoney", output);

		Assert.Contains(Alert + "金币不够", player.Clear().Run("click Buy", "screen").Output());
		Globle.gold = 40000;
		// With 40000 gold the purchase leaves 5000, and choosing the plane makes 12002 the plane
		// in use.
		output = player.Clear().Run("click SelectCancel", "click Buy", "click ChoosePlane", "screen", "quit").Output();
		Assert.Contains("label UI Root/Panel/TopBar/Gold: 5000", output);
		Assert.Contains(Plane + "PlaneHavGet/ChoosePlane/Label: 使用中", output);
		Assert.Equal("12002", Globle.usedPlane);

		// A second run owns it and still flies it; the first plane is no longer in use.
		player = ReturnTo("Plane", prefs).Run("screen");
		Assert.Contains(Plane + "PlaneHavGet/ChoosePlane/Label: 选 择", player.Output());
		Assert.Contains(Plane + "PlaneHavGet/ChoosePlane/Label: 使用中", player.Clear().Run("click cell2", "screen").Output());
		Assert.Equal("12002", Globle.usedPlane);
		// Reopening and reselecting costs nothing, so gold is still 5000.
		Assert.Equal(5000, Globle.gold);
	}

	[Fact]
	public void ArmsShopBuysWithMedalsEquipsAndUpgradesTheGun() {
		string prefs = Play.NewPrefs();
		Player player = NewPilotIn("Arms", prefs).Run("screen");
		string output = player.Output();
		Assert.Contains("scene: ArmsShop", output);
		// Rank A fills cells 1 to 4 and the first gun starts in use with its model shown and no
		// level-up effect.
		Assert.Contains("Grid/cell4: Weapon10007", output);
		Assert.Contains("Grid/cell5: Frame_Empty", output);
		Assert.Contains(Arms + "InfuBoard/ArmName: 通用轻机枪", output);
		Assert.Contains("InfuBoard/DamageBar: Bar fill 0.19", output);
		Assert.Contains(Arms + "ArmHavGet/ChoosePlane/Label: 使用中", output);
		Assert.NotNull(GameObject.Find("Model/gun01_animation(Clone)"));
		Assert.Null(GameObject.Find("gun_levelup"));

		// The rank B gun costs 110 medals, so with none the shortfall alert appears.
		output = player.Clear().Run("click LvB", "click Buy", "screen").Output();
		Assert.Contains("Grid/cell1: Weapon10002", output);
		Assert.DoesNotContain("Weapon10001", output);
		Assert.Contains(Arms + "ArmNotGet/Buy/Cost: 110", output);
		Assert.Contains("ArmNotGet/Buy/Icon: Icon_Merit", output);
		Assert.Contains(Alert + "勋章不够", output);

		Globle.money = 200;
		Globle.gold = 5000;
		// 200 medals less the 110 price leaves 90.
		output = player.Clear().Run("click SelectCancel", "click Buy", "click ChoosePlane", "screen").Output();
		Assert.Contains("label UI Root/Panel/TopBar/Money: 90", output);
		Assert.Contains(Arms + "ArmHavGet/ChoosePlane/Label: 使用中", output);
		Assert.Equal("10002", Globle.usedGun);
		output = player.Clear().Run("click LvUp", "click UpHeat", "screen").Output();
		// A rank B gun at level 1 pays the second price; the level-up effect shows for a second.
		Assert.Contains(Arms + "InfuBoard/HeatLv: 2", output);
		Assert.Equal(2500, Globle.gold);
		Assert.NotNull(GameObject.Find("Model/gun02_animation(Clone)/gun_levelup"));
		// The effect is gone 1.1 s later.
		player.Run("wait 1.1", "quit");
		Assert.Null(GameObject.Find("gun_levelup"));

		// The next run reads the owned gun, its use and its heat level back from the saved prefs.
		output = ReturnTo("Arms", prefs).Run("click cell2", "screen").Output();
		Assert.Contains(Arms + "ArmHavGet/ChoosePlane/Label: 使用中", output);
		Assert.Contains(Arms + "InfuBoard/HeatLv: 2", output);
		Assert.Equal("10002", Globle.usedGun);
	}

	[Fact]
	public void UpgradesChargeTheirRankAndLevelPriceOnlyToMoreGoldAndStopAtLevelSix() {
		// The first speed upgrade of a rank A plane, level 1 to 2, costs 1000.
		Player player = NewPilotIn("Plane").Run("click LvUp", "screen");
		Assert.Contains(Plane + "Upgrade/SpeedCost: 1000", player.Output());
		Assert.Contains(Plane + "Upgrade/SpeedNext: 2", player.Output());

		Globle.gold = 1000;
		// Gold equal to the price is refused with the shortfall alert and nothing is taken.
		string output = player.Clear().Run("click UpSpeed", "screen").Output();
		Assert.Contains(Alert + "金币不够", output);
		Assert.Contains(Plane + "Upgrade/SpeedNow: 1", output);
		Assert.Equal(1000, Globle.gold);

		Globle.gold = 100000;
		// Six clicks make only five upgrades, 1000 + 2500 + 5000 + 8000 + 11000, taking speed from
		// 1 to 6; the sixth click at level 6 takes nothing and shows no alert, and both price and
		// next level read "-".
		output = player.Clear().Run("click SelectCancel", "click UpSpeed", "click UpSpeed", "click UpSpeed", "click UpSpeed", "click UpSpeed", "click UpSpeed", "screen").Output();
		Assert.Contains(Plane + "InfuBoard/SpeedLv: 6", output);
		Assert.Contains(Plane + "Upgrade/SpeedCost: -", output);
		Assert.Contains(Plane + "Upgrade/SpeedNext: -", output);
		Assert.Equal(100000 - 1000 - 2500 - 5000 - 8000 - 11000, Globle.gold);
		// The saved key joins the rank letter and the plane id, as Plane_Lv_A12001 here and
		// Plane_Lv_B12002 below.
		Assert.Equal(6, PlayerPrefs.GetInt("Plane_Lv_A12001"));
		Assert.DoesNotContain("SelectAlert", output);
	}

	[Fact]
	public void UpgradingAPlaneOrGunNotInUseKeepsTheLevelsFlownAndTheNextRunReadsThoseOfTheOnesInUse() {
		string prefs = Play.NewPrefs();
		Player player = NewPilotIn("Arms", prefs);
		Globle.gold = 100000;
		Globle.money = 200;
		// The first gun, in use, gets heat level 2; the bought rank B gun is never chosen, so its
		// heat and damage upgrades leave the in-use levels at 2 and 1.
		player.Run("click LvUp", "click UpHeat", "click CloseUpgrade", "click LvB", "click Buy", "click LvUp", "click UpHeat", "click UpDamage");
		Assert.Equal(new[] { 2, 1 }, new[] { Globle.usedGunSuperHeatLv, Globle.usedGunDamagerLv });
		// The planes follow the same pattern: the in-use plane has speed 2 and armour 1, while the
		// unchosen rank B plane's own level is saved under its key.
		player.Run("click RootMenu/Plane", "click LvUp", "click UpSpeed", "click CloseUpgrade", "click LvB", "click Buy", "click LvUp", "click UpSpeed", "click UpArmour", "quit");
		Assert.Equal(new[] { 2, 1 }, new[] { Globle.usedPlaneSpeedLv, Globle.usedPlaneHpLv });
		Assert.Equal(2, PlayerPrefs.GetInt("Plane_Lv_B12002"));

		// A fresh run with no shop visit reloads the four in-use levels from the saved ones.
		Play.Start(prefs).Run("tap", "wait 1", "quit");
		Assert.Equal(new[] { 2, 1, 2, 1 }, new[] { Globle.usedGunSuperHeatLv, Globle.usedGunDamagerLv, Globle.usedPlaneSpeedLv, Globle.usedPlaneHpLv });
	}

	[Fact]
	public void EvolutionStagesShowTheirPriceAndOnlyTheNextStageEvolvesForMoreGoldThanItsPriceWhichItTakesAndSaves() {
		string prefs = Play.NewPrefs();
		// ArrowNext replaces the info board with evolution stage 1, its description and its price
		// of 10000.
		Player player = NewPilotIn("Plane", prefs).Run("click ArrowNext", "screen");
		string output = player.Output();
		Assert.Contains(Plane + "Evolution/EvolveInfo/des: 飞机速度+3.41%", output);
		Assert.Contains(Plane + "Evolution/purchase/cost: 10000", output);
		Assert.DoesNotContain("InfuBoard", output);

		// Stage 2 shows a disabled purchase button while stage 1 is not owned; two ArrowBack
		// clicks return to the info board.
		Assert.Contains("click refused: purchase is disabled", player.Clear().Run("click ArrowNext", "click purchase").Output());
		Assert.Contains(Plane + "InfuBoard/PlaneName", player.Clear().Run("click ArrowBack", "click ArrowBack", "screen").Output());

		// Stage 1 costs 10000 gold: exactly that is not enough and takes nothing; one more evolves the plane for that price.
		Globle.gold = 10000;
		player.Run("click ArrowNext", "click purchase", "click ArrowBack", "click ArrowNext");
		Assert.NotNull(GameObject.Find("Evolution/purchase"));
		Assert.Equal(10000, Globle.gold);
		Globle.gold = 10001;
		output = player.Clear().Run("click purchase", "screen").Output();
		Assert.DoesNotContain("Evolution/purchase", output);
		Assert.Equal(1, Globle.gold);
		// With stage 1 owned, stage 2 opens without error, priced 10000 and with its purchase
		// enabled.
		output = player.Clear().Run("click ArrowNext", "screen", "quit").Output();
		Assert.DoesNotContain("Exception", output);
		Assert.Contains(Plane + "Evolution/purchase/cost: 10000", output);
		Assert.True(GameObject.Find("Evolution/purchase").GetComponent<UIButton>().isEnabled);

		// The next run finds stage 1 owned.
		output = ReturnTo("Plane", prefs).Run("click ArrowNext", "screen").Output();
		Assert.Contains(Plane + "Evolution/EvolveInfo/des", output);
		Assert.DoesNotContain("Evolution/purchase", output);
		// Ownership is saved per plane id, here Evolution12001 = 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Evolution12001"));
	}
}
