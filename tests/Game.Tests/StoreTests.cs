/*
 * Checks the store opened from the root menu: tabs that slide boards in and out of view,
 * consumables, missiles and gift packs bought singly or by ten, the supplies grid, the dodge
 * level, and the SendToSDK order path whose paid answer alone grants a pack. Screen clears the
 * output, runs the given commands and returns a fresh screen dump, and Shows matches whole-line
 * endings in that dump. Gold shortfall shows a SelectAlert, while medal shortfall in the gifts
 * board shows its own GiftsAlert. Prices and counts are read off those lines and compared with
 * Globle, the item stock lists and PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The store and SendToSDK, reached from the root menu, and the rules of its boards.</summary>
public class StoreTests {
	const string Shop = "label UI Root/Panel/ShopMenu/";
	const string Consumables = Shop + "BoardConsumables/";
	const string Missiles = Shop + "BoardMissile/";
	const string Gifts = Shop + "BoardGifts/";
	/// <summary>
	/// In the store the SelectAlert hangs under Panel, so its path differs from the one in the
	/// plane and arms shops.
	/// </summary>
	const string Alert = "label UI Root/Panel/SelectAlert(Clone)/Board/Title: ";

	/// <summary>A new pilot (saved in prefs when given) in the store.</summary>
	static Player NewPilotInStore(string prefs = null) {
		return Play.NewPilot(prefs).Run("click RootMenu/Shop");
	}

	/// <summary>What the screen shows after these commands.</summary>
	static string Screen(Player player, params string[] commands) {
		return player.Clear().Run(commands).Run("screen").Output();
	}

	/// <summary>A whole line of output ends with text (so a price of 2400 is not taken for 24000).</summary>
	static void Shows(string text, string output) {
		Assert.Contains(output.Split('\n'), line => line.EndsWith(text));
	}

	/// <summary>
	/// The tabs move boards rather than hiding them: the shown board sits at x 0 and the board it
	/// replaced at x 1280.
	/// </summary>
	static float X(string board) {
		return GameObject.Find(board).transform.localPosition.x;
	}

	[Fact]
	public void TabsSwitchBoardsAndConsumablesBuyOneOrTenForGoldAndDoubleGoldForMedals() {
		Player player = NewPilotInStore();
		Assert.Contains("scene: Store", player.Output());
		// The open tab's own button is disabled, so clicking Consumables at start is refused.
		Assert.Contains("click refused: Consumables is disabled", player.Clear().Run("click Consumables").Output());
		player.Run("click Missile");
		Assert.False(GameObject.Find("ShopMenu/Missile").GetComponent<UIButton>().isEnabled);
		Assert.True(GameObject.Find("ShopMenu/Consumables").GetComponent<UIButton>().isEnabled);
		Assert.Equal(0f, X("BoardMissile"));
		Assert.Equal(1280f, X("BoardConsumables"));
		player.Run("click Gifts", "click Consumables");
		Assert.Equal(0f, X("BoardConsumables"));
		Assert.Equal(1280f, X("BoardGifts"));

		// Large stamina Up_B costs 3000 for one and 30000 for ten.
		string output = Screen(player, "click ConsumablesUp_B");
		Shows(Consumables + "ConsumablesName: 恢复体力（大）", output);
		Shows(Consumables + "ConsumablesDes: 恢复体力", output);
		Shows(Consumables + "ConsumablesCost: 3000", output);
		Shows(Consumables + "ConsumablesCost: 30000", Screen(player, "click ConsumablesTen"));
		Assert.Contains(Alert + "金币不够", Screen(player, "click ConsumablesBuy"));

		Globle.gold = 40000;
		// 40000 gold less the 30000 for ten leaves 10000, and the count of 10 is saved as
		// item11013.
		output = Screen(player, "click SelectCancel", "click ConsumablesBuy");
		Shows(Consumables + "ConsumablesUp_B/Num: 10", output);
		Shows("TopBar/Gold: 10000", output);
		Assert.Equal(10, PlayerPrefs.GetInt("item11013"));

		// Double gold: 8 medals, one at a time; too few medals asks for medals.
		output = Screen(player, "click ConsumablesUp_I");
		Shows(Consumables + "ConsumablesCost: 8", output);
		Shows("BoardConsumables/ConsumablesCostType: Icon_Merit", output);
		Assert.Contains(Alert + "勋章不够", Screen(player, "click ConsumablesBuy"));
		Globle.money = 8;
		// Exactly 8 medals buys one double-gold and leaves gold untouched.
		Shows(Consumables + "ConsumablesUp_I/Num: 1", Screen(player, "click SelectCancel", "click ConsumablesBuy"));
		Assert.Equal(0, Globle.money);
		Assert.Equal(10000, Globle.gold);
	}

	[Fact]
	public void MissilesBuyOneOrTenForGold() {
		Player player = NewPilotInStore().Run("click Missile");
		// Slow missile Missile_B costs 24000 for ten; 25000 gold leaves 1000 and saves 10 as
		// item11008.
		string output = Screen(player, "click Missile_B", "click MissileTen");
		Shows(Missiles + "MissileName: 减速弹", output);
		Shows(Missiles + "MissileCost: 24000", output);
		Globle.gold = 25000;
		output = Screen(player, "click MissileBuy");
		Shows(Missiles + "Missile_B/Num: 10", output);
		Assert.Equal(1000, Globle.gold);
		Assert.Equal(10, PlayerPrefs.GetInt("item11008"));
		// Clicking MissileTen again goes back to one at 2400, which the 1000 left cannot pay, so
		// stock stays 10.
		Shows(Missiles + "MissileCost: 2400", Screen(player, "click MissileTen"));
		Assert.Contains(Alert + "金币不够", Screen(player, "click MissileBuy"));
		Assert.Equal(10, Globle.allMissiles[1]._num);
	}

	[Fact]
	public void GiftPacksListTheirContentsPayInMedalsAndShortfallOpensTheMedalBoard() {
		Player player = NewPilotInStore().Run("click Gifts");
		// The missile pack costs 6 medals and lists its contents, each marked X10.
		string output = Screen(player, "click BoardGifts/ConsumablesUp_G");
		Shows(Gifts + "ConsumablesName: 导弹礼包", output);
		Shows(Gifts + "ConsumablesCost: 6", output);
		Shows("GiftsPool/gifts4: Missile11011", output);
		Shows(Gifts + "GiftsPool/Label: X10", output);

		Shows(Gifts + "GiftsAlert/GiftsAlertText: 您的勋章不够，是否购买勋章？", Screen(player, "click GiftsBuy"));
		// Confirming a medal shortfall opens the medal board inside the store.
		Assert.Contains("label UI Root/Panel/ShopMenu/QuickPurchaseView(Clone)/Board/QuickTitle: 购买勋章", Screen(player, "click GiftsConfirm"));

		Globle.money = 7;
		// 7 medals less the 6 price leaves 1; after confirming, Missile_E shows 10 and the count
		// and medals are saved.
		Shows(Gifts + "GiftsAlert/GiftsAlertText: 购买成功！", Screen(player, "click QuickClose", "click GiftsBuy"));
		Assert.Equal(1, Globle.money);
		Shows(Missiles + "Missile_E/Num: 10", Screen(player, "click GiftsConfirm", "click Missile"));
		Assert.Equal(10, PlayerPrefs.GetInt("item11007"));
		Assert.Equal(1, PlayerPrefs.GetInt("money"));

		// Gold packs show their bag and pay in gold.
		Globle.money = 30;
		// 30 medals drop to 11, so this gold pack costs 19 medals, and it grants its 210000 gold.
		output = Screen(player, "click Gifts", "click BoardGifts/ConsumablesUp_B", "click GiftsBuy");
		Shows(Gifts + "GiftsPool/Label: X210000", output);
		Assert.Equal(210000, Globle.gold);
		Assert.Equal(11, Globle.money);
	}

	[Fact]
	public void SuppliesBoardShowsFourteenCellsWithTitlesTextsPricesAndCostTypes() {
		// Fourteen supply cells only; cell 11 shows medal prices and button style B, cell 12 gold
		// prices and style A.
		string output = Screen(NewPilotInStore());
		Shows("Grid/cell1/Title: supply0", output);
		Shows("Grid/cell1/Contain: supply0", output);
		Shows("Grid/cell1/Cost: 10", output);
		Shows("Grid/cell11/CostType: Icon_Merit", output);
		Shows("Grid/cell11/Buy: ButtonB_001", output);
		Shows("Grid/cell12/CostType: Icon_GMoney", output);
		Shows("Grid/cell12/Buy: ButtonA_001", output);
		Shows("Grid/cell14/Cost: 23", output);
		Assert.DoesNotContain("cell15", output);
	}

	[Fact]
	public void SendToSDKOrdersUnpaidAndOnlyThePaidAnswerGrantsTheChosenPack() {
		Player player = NewPilotInStore().Run("click Gifts", "click BoardGifts/ConsumablesUp_B");
		GameObject sdk = GameObject.Find("SendToSDK");
		player.Clear();
		// sendToSDK only logs the pay code order; gold stays 0 until an answer arrives.
		sdk.GetComponent<SendToSDK>().sendToSDK("MM_PAYCODE_02");
		player.Run("wait 1");
		Assert.Contains("android: Unity_Order MM_PAYCODE_02", player.Output());
		Assert.Equal(0, Globle.gold);

		// SendMessage calls the handler at once, so the checks can follow without a wait; the
		// failure answer grants nothing.
		sdk.SendMessage("Handler_PayFailed", "fail");
		Assert.Equal(0, Globle.gold);
		// The billing plugin's paid answer, given by the test itself.
		sdk.SendMessage("Handler_PaySucceed", "ok");
		// The paid answer grants the chosen gold pack, the same 210000 gold the store pack gives,
		// and saves it.
		Assert.Equal(210000, Globle.gold);
		Assert.Equal(210000, PlayerPrefs.GetInt("gold"));
	}

	[Fact]
	public void TheDodgeLevelCostsItsItemsRowAndStopsAt90() {
		Player player = NewPilotInStore();
		// At dodge level 0 the next level costs 3000, and there is no buy-ten button.
		string output = Screen(player, "click ConsumablesUp_J");
		Shows(Consumables + "ConsumablesCost: 3000", output);
		Shows(Consumables + "ConsumablesUp_J/Num: 0", output);
		Assert.Null(GameObject.Find("ConsumablesTen"));

		Globle.gold = 1000000;
		Globle.sidestepLv = 89;
		// At level 89 the next level costs 910800, so 1000000 gold leaves 89200.
		Shows(Consumables + "ConsumablesCost: 910800", Screen(player, "click ConsumablesUp_J"));
		output = Screen(player, "click ConsumablesBuy");
		Shows(Consumables + "ConsumablesCost: -", output);
		Shows(Consumables + "ConsumablesUp_J/Num: 90", output);
		Assert.Equal(89200, Globle.gold);
		Assert.Equal(90, PlayerPrefs.GetInt("sidestepLv"));
		// At level 90 the price reads "-" and a further buy takes nothing and shows no alert.
		Assert.DoesNotContain("SelectAlert", Screen(player, "click ConsumablesBuy"));
		Assert.Equal(90, Globle.sidestepLv);
		Assert.Equal(89200, Globle.gold);
	}

	[Fact]
	public void GoldEqualToThePriceBuysAnItemButNotAMissile() {
		Player player = NewPilotInStore();
		Globle.gold = 1100;
		// With gold equal to the 1100 price, the missile is refused and nothing is taken.
		Assert.Contains(Alert + "金币不够", Screen(player, "click Missile", "click MissileBuy"));
		Assert.Equal(0, Globle.allMissiles[0]._num);
		Assert.Equal(1100, Globle.gold);
		// The same 1100 does buy the first consumable, leaving 0 gold.
		player.Run("click SelectCancel", "click Consumables", "click ConsumablesBuy");
		Assert.Equal(1, Globle.allItems[0]._num);
		Assert.Equal(0, Globle.gold);
	}

	[Fact]
	public void Pack15004GrantsItsGoldAndMedalsOnceEvenInALaterRun() {
		string prefs = Play.NewPrefs();
		// Pack D grants 500 gold and 5 medals to a pilot with no medals.
		NewPilotInStore(prefs).Run("click Gifts", "click BoardGifts/ConsumablesUp_D", "click GiftsBuy", "quit");
		Assert.Equal(500, Globle.gold);
		Assert.Equal(5, Globle.money);

		// In a later run from the same prefs, buying pack D again shows no alert and grants
		// nothing more.
		Player player = Play.Start(prefs).Run("tap", "wait 1", "click RootMenu/Shop", "click Gifts", "click BoardGifts/ConsumablesUp_D");
		Assert.DoesNotContain("GiftsAlertText", Screen(player, "click GiftsBuy"));
		Assert.Equal(500, Globle.gold);
		Assert.Equal(5, Globle.money);
	}

	[Fact]
	public void PacksFrom15008AskFirstAndNeedMoreMedalsThanThePrice() {
		Player player = NewPilotInStore().Run("click Gifts", "click BoardGifts/ConsumablesUp_H");
		Globle.money = 15;
		// Pack H first shows a note that each plane or gun model can be owned only once, taking
		// nothing.
		Assert.Contains("GiftsAlertText: 一个型号的飞机和枪分别只能拥有一件", Screen(player, "click GiftsBuy"));
		Assert.Equal(15, Globle.money);
		// 15 medals are refused on confirm; 16 leave 1, so the pack costs 15 and needs more than
		// that.
		Assert.Contains("GiftsAlertText: 您的勋章不够", Screen(player, "click GiftsConfirm"));
		Assert.Equal(15, Globle.money);

		Globle.money = 16;
		Assert.Contains("GiftsAlertText: 购买成功！", Screen(player, "click GiftsClose", "click GiftsBuy", "click GiftsConfirm"));
		Assert.Equal(1, Globle.money);
		// The pack grants the gun at index 2, saved as Gun_Name10004, and 10 of buff 1; a further
		// confirm takes nothing.
		Assert.True(((GunData)Globle.allGuns[2])._hasGet);
		Assert.Equal("复仇者重机枪", PlayerPrefs.GetString("Gun_Name10004"));
		Assert.Equal(10, Globle.allBuff[1]._num);
		Assert.DoesNotContain("GiftsAlert", Screen(player, "click GiftsConfirm"));
		Assert.Equal(1, Globle.money);
	}
}
