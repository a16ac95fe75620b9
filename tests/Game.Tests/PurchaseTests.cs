/*
 * Drives the game through Player command scripts ("click", "wait", "screen", "quit") and checks
 * the shared Globle fields, PlayerPrefs and the UILabel text found in the live scene. Medal
 * purchases and medal revives only log an order code; nothing is credited until a test calls
 * billingFished on the mmCallback of the view that placed the order. Streak sets up the
 * lost-streak state before the fight button, so the ContinueStreak dialog opens in place of the
 * ready room. Clear empties the captured output, so later Output checks see only what followed it.
 */
using UnityEngine;
using Xunit;

/// <summary>Quick purchase (TopBar gold and medal boards, SelectAlert) and starting a match (StartGame, GameModeBtn, ContinueStreak).</summary>
public class PurchaseTests {
	/// <summary>
	/// GameObject.Find returns null for a path it cannot find, so a missing label makes this throw
	/// instead of returning empty text.
	/// </summary>
	static string Text(string path) {
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Unity names a spawned prefab copy with a "(Clone)" suffix, so the bare prefab name is enough
	/// here.
	/// </summary>
	static mmCallback Billing(string prefab) {
		return GameObject.Find(prefab + "(Clone)").GetComponent<mmCallback>();
	}

	/// <summary>A new pilot on a losing streak (the state a loss after wins leaves), clicking the fight button.</summary>
	static Player Streak(int gold) {
		Player player = Play.NewPilot();
		// The dialog text checked later is built from these fields: currentStreak 3 and
		// streakBeforeLose 2 give the "3-win streak lost, revive to keep 2" message.
		Globle.currentStreak = 3;
		Globle.streak = 3;
		Globle.streakBeforeLose = 2;
		Globle.gold = gold;
		return player.Clear().Run("click FightBtn", "wait 0.5");
	}

	[Fact]
	public void GoldBoardRefusesTooFewMedalsAndMedalBoardOrdersEachPayCodeUnpaid() {
		// The power board has no rows: it opens empty over the menu and closes.
		Player player = Play.NewPilot().Clear().Run("click PowerBtn", "screen");
		Assert.DoesNotContain("Exception", player.Output());
		Assert.Contains("UI Root/QuickPurchaseView(Clone)/Board/QuickClose", player.Output());
		player.Run("click QuickClose").Clear().Run("click GoldBtn");
		Assert.Equal("购买金币", Text("Board/QuickTitle"));
		string[] medals = { "10", "30", "50", "100", "500" };
		// Cost01 to Cost05 must show the five medal prices in order, 10 to 500.
		for (int i = 1; i <= 5; i++) {
			Assert.Equal(medals[i - 1], Text("Board/Cost0" + i));
		}
		// A new pilot has no medals, so even the cheapest offer (10) is refused with the
		// too-few-medals alert and gold stays 0.
		player.Run("click Buy01", "wait 0.5", "screen");
		Assert.Contains("Alert(Clone)/Board/Title: 您的勋章不够，请购买勋章。", player.Output());
		Assert.Equal(0, Globle.gold);

		player.Run("click AlertConfirm", "click QuickClose", "click MoneyBtn", "wait 0.5").Clear();
		Assert.Equal("购买勋章", Text("Board/QuickTitle"));
		Assert.Equal("¥2", Text("Board/Cost01"));
		Assert.Equal("20", Text("Board/Get01"));
		// Each of the five medal offers places an order with its own pay code, and none is paid,
		// so money stays 0 both in Globle and in the saved prefs.
		player.Run("click Buy01", "click Buy02", "click Buy03", "click Buy04", "click Buy05", "wait 1", "quit");
		foreach (string code in new[] { "007", "011", "012", "013", "014" }) {
			Assert.Contains("android: order " + code, player.Output());
		}
		Assert.Equal(0, Globle.money);
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void PaidMedalsAreCreditedForTheLastOfferAndTradedForGoldDownToTheLastMedal() {
		Player player = Play.NewPilot().Run("click MoneyBtn", "click Buy03", "click Buy02");
		// Two orders were placed, Buy03 then Buy02; the unpaid answer only shows the failure
		// title, and the paid answer credits 50 medals, the offer of the last order, and sets
		// isFirstPay to 1.
		Billing("QuickPurchaseView").billingFished("false");
		Assert.Equal(0, Globle.money);
		Billing("QuickPurchaseView").billingFished("true");
		player.Run("wait 0.5", "screen");
		Assert.Contains("Title: 勋章购买失败！", player.Output());
		Assert.Contains("Title: 勋章购买成功！", player.Output());
		Assert.Equal(50, Globle.money);
		Assert.Equal(1, Globle.isFirstPay);
		Assert.Equal(50, PlayerPrefs.GetInt("money"));

		// With 50 medals, Buy05 (500) and Buy04 (100) are refused, Buy03 spends exactly 50 and
		// adds 54000 gold, and Buy01 (10) then finds 0 medals; so a price equal to the balance is
		// accepted on this board.
		player.Run("click QuickClose", "wait 0.1", "click GoldBtn", "click Buy05", "click Buy04", "click Buy03", "click Buy01").Clear();
		Assert.Equal(0, Globle.money);
		Assert.Equal(54000, Globle.gold);
		Assert.Equal(54000, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		player.Run("screen");
		Assert.Contains("Title: 购买成功！", player.Output());
		Assert.Contains("Title: 您的勋章不够，请购买勋章。", player.Output());
	}

	[Fact]
	public void FightAndModeOneGoToTheReadyRoomAndALostStreakOffersARevive() {
		Player player = Play.NewPilot().Clear().Run("click FightBtn");
		Assert.Contains("scene: ReadyRoomScene", player.Output());
		player = Play.NewPilot().Clear().Run("click Btn01");
		// Mode button 01 logs "btn01" before loading the same ready room as the fight button.
		Assert.Contains("btn01", player.Output());
		Assert.Contains("scene: ReadyRoomScene", player.Output());

		player = Streak(0);
		Assert.DoesNotContain("scene: ReadyRoomScene", player.Output());
		Assert.Equal("很遗憾，您3连胜失败，请问是否立即复活保持2连胜继续挑战3连胜？", Text("ContinueStreak(Clone)/Board/StreakText"));
		Assert.Equal("650", Text("GoldRevive/Label"));
		player.Run("click MedalRevive", "wait 0.5");
		// The medal revive only orders pay code 022; the scene stays put until the paid answer,
		// which restores streak to streakBeforeLose (2) and then loads the ready room.
		Assert.Contains("android: order 022", player.Output());
		Assert.DoesNotContain("scene: ReadyRoomScene", player.Output());
		Billing("ContinueStreak").billingFished("true");
		player.Run("wait 0.1");
		Assert.Equal(2, Globle.streak);
		Assert.Contains("scene: ReadyRoomScene", player.Output());
	}

	[Fact]
	public void GoldReviveNeedsMoreThanItsPriceAndAShortfallLeadsToTheGoldBoard() {
		// Gold revive costs 650: 651 gold leaves 1 and restores the streak to 2.
		Player player = Streak(651).Run("click GoldRevive", "wait 0.1");
		Assert.Equal(1, Globle.gold);
		Assert.Equal(2, Globle.streak);
		Assert.Contains("scene: ReadyRoomScene", player.Output());

		// Exactly 650 is not enough: the dialog closes, a SelectAlert offers more gold, and
		// confirming opens the gold board with gold and streak left at 650 and 3.
		player = Streak(650).Run("click GoldRevive", "wait 0.5");
		Assert.Null(GameObject.Find("ContinueStreak(Clone)"));
		Assert.Equal("金币不够，是否获取更多的金币?", Text("SelectAlert(Clone)/Board/Title"));
		player.Run("click SelectConfirm", "wait 0.5");
		Assert.Null(GameObject.Find("SelectAlert(Clone)"));
		Assert.Equal("购买金币", Text("Board/QuickTitle"));
		Assert.Equal(650, Globle.gold);
		Assert.Equal(3, Globle.streak);
	}

	[Fact]
	public void UnpaidMedalReviveOffersGoldAndCancelAsksOnceMore() {
		// An unpaid medal revive leads to the same gold prompt as a gold shortfall.
		Player player = Streak(0).Run("click MedalRevive");
		Billing("ContinueStreak").billingFished("false");
		player.Run("wait 0.5");
		Assert.Equal("金币不够，是否获取更多的金币?", Text("SelectAlert(Clone)/Board/Title"));
		player.Run("click SelectConfirm", "wait 0.5");
		Assert.Equal("购买金币", Text("Board/QuickTitle"));

		// The first cancel turns the dialog into a confirmation, hides GoldRevive and relabels the
		// cancel button; only the second click clears streakBeforeLose and moves on to the ready
		// room.
		player = Streak(0).Run("click StreakCancel", "wait 0.1");
		Assert.Equal("您是否真的取消？", Text("Board/StreakText"));
		Assert.Null(GameObject.Find("GoldRevive"));
		Assert.Equal("确 定", Text("StreakCancel/Label"));
		Assert.DoesNotContain("scene: ReadyRoomScene", player.Output());
		player.Run("click StreakCancel", "wait 0.1");
		Assert.Equal(0, Globle.streakBeforeLose);
		Assert.Contains("scene: ReadyRoomScene", player.Output());
	}
}
