/*
 * Opens each SMS offer from the main menu, checks its text and buttons and the pay code each
 * button orders, then drives the outcome by calling billingFished on the scene's mmCallback of the
 * matching type. State snapshots every count a purchase can change, and Diff reduces two snapshots
 * to a sorted list of changes, so a test can assert exactly what a result granted. Tests about
 * saving share one prefs file across a first run and a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu's SMS offers, and the billing results that only these tests' own calls can give.</summary>
public class OffersTests {
	[Theory]
	[InlineData("GiftShop", "spLabel/Label_2: 您将通过运营商短信支付30元", "GiftBuy_1:021 GiftBuy_2:019 GiftBuy_3:017 GiftBuy_4:018")]
	[InlineData("PlaneGift", "spLabel/Label: 尊敬的用户，您确定要购买飞机礼包获得S级飞机*1强化体力*10等道具吗？", "PlaneGiftBuy:015")]
	[InlineData("GunGift", "spLabel/Label: 尊敬的用户，您确定要购买武器礼包获得S级武器*1和强化伤害*10等道具吗？", "GunGiftBuy:016")]
	public void OfferOpensWithTheMarketTextAndOrdersItsPayCodesUnpaid(string offer, string text, string buys) {
		Player p = Play.NewPilot().Clear().Run("click " + offer + "Btn", "screen");
		string screen = p.Output();
		// The snapshot is taken after the offer is open, so only the button clicks can change it.
		Dictionary<string, int> before = State();
		Assert.Contains(offer + "Panel/" + text, screen);
		Assert.DoesNotContain(offer + "Panel/normalLabel", screen);
		Assert.Contains(offer + "Btn/Label: 购 买", screen);
		// Each entry of buys is button:paycode. Every button must read buy, and its click must
		// order that code.
		foreach (string buy in buys.Split(' ')) {
			string[] button = buy.Split(':');
			Assert.Contains(offer + "Panel/" + button[0] + "/Label: 购 买", screen);
			p.Clear().Run("click " + button[0], "wait 1");
			Assert.Contains("android: order " + button[1], p.Output());
		}
		// Orders alone grant nothing and show no alert title.
		Assert.Equal(string.Empty, Diff(before, State()));
		Assert.DoesNotContain("Title:", p.Run("screen").Output());
		p.Run("click " + offer + "Close");
		Assert.Null(GameObject.Find(offer + "Panel"));
	}

	[Fact]
	public void FirstPayClaimWithoutPaymentShowsTheInfoWhosePayOpensTheMedalBoard() {
		Player p = Play.NewPilot();
		Dictionary<string, int> before = State();
		// Claiming before any payment shows FirstPayInfo instead of a reward.
		p.Run("click FirstPayBtn", "click FirstPayGet");
		Assert.NotNull(GameObject.Find("FirstPayInfo"));
		// Paying from the info closes the panel and opens the quick medal purchase, where Buy05
		// orders 014 and no result follows.
		p.Clear().Run("click FirstPayPay", "click Buy05", "wait 1", "screen");
		Assert.Null(GameObject.Find("FirstPayPanel"));
		Assert.Contains("QuickPurchaseView(Clone)/Board/QuickTitle: 购买勋章", p.Output());
		Assert.Contains("android: order 014", p.Output());
		Assert.Equal(string.Empty, Diff(before, State()));
	}

	// Each owner's paid result grants exactly its own goods, saved for the next run.
	[Theory]
	[InlineData(1, "FirstPayBtn FirstPayGet FirstPayPay Buy03", "勋章购买成功！", "isFirstPay+1 money+110")]
	[InlineData(5, "GiftShopBtn GiftBuy_1", "成功获得礼包！", "11007+10 11008+10 11009+10 11010+10 11011+10")]
	[InlineData(5, "GiftShopBtn GiftBuy_2", "成功获得礼包！", "11017+10 11018+10 gun:10007+1 isPayA+1 plane:12008+1")]
	[InlineData(5, "GiftShopBtn GiftBuy_3", "成功获得礼包！", "11016+15")]
	[InlineData(5, "GiftShopBtn GiftBuy_4", "成功获得礼包！", "11017+5 11018+5 gun:10004+1 isPayB+1 plane:12005+1")]
	[InlineData(6, "PlaneGiftBtn PlaneGiftBuy", "成功获得礼包！", "11017+10 plane:12008+1")]
	[InlineData(7, "GunGiftBtn GunGiftBuy", "成功获得礼包！", "11018+10 gun:10007+1")]
	public void PaidResultReachesItsOwnerAndGrantsItsGoodsSaved(int type, string clicks, string title, string grants) {
		// A fresh prefs file for each case, so the restart reads only this case's save.
		string prefs = Play.NewPrefs();
		Player p = Play.NewPilot(prefs);
		Dictionary<string, int> before = State();
		p.Run(clicks.Split(' ').Select(c => "click " + c).ToArray());
		// Delivers a paid result to the billing object of the offer's type.
		Billing(type).billingFished("true");
		p.Clear().Run("wait 1", "screen");
		Assert.Contains("Title: " + title, p.Output());
		Dictionary<string, int> after = State();
		Assert.Equal(grants, Diff(before, after));
		p.Run("quit");
		// Restarting from the same prefs and reaching the menu must reproduce the same state.
		Play.Start(prefs).Run("tap", "wait 1");
		Assert.Equal(string.Empty, Diff(after, State()));
	}

	[Theory]
	[InlineData(1, "FirstPayBtn FirstPayGet FirstPayPay Buy01", "勋章购买失败！")]
	[InlineData(5, "GiftShopBtn GiftBuy_2", "未能获取礼包！")]
	[InlineData(6, "PlaneGiftBtn PlaneGiftBuy", "未能获取礼包！")]
	[InlineData(7, "GunGiftBtn GunGiftBuy", "未能获取礼包！")]
	public void UnpaidResultGivesTheOwnersFailureAlertAndGrantsNothing(int type, string clicks, string title) {
		Player p = Play.NewPilot();
		Dictionary<string, int> before = State();
		p.Run(clicks.Split(' ').Select(c => "click " + c).ToArray());
		// An unpaid result must show the owner's failure title and leave every count unchanged.
		Billing(type).billingFished("false");
		p.Clear().Run("wait 1", "screen");
		Assert.Contains("Title: " + title, p.Output());
		Assert.Equal(string.Empty, Diff(before, State()));
	}

	[Fact]
	public void PacksTwoAndFourAreRefusedOncePaidAlsoInTheNextRun() {
		string prefs = Play.NewPrefs();
		Player p = Play.NewPilot(prefs).Run("click GiftShopBtn", "click GiftBuy_2");
		// Paid results for packs 2 and 4 set isPayA and isPayB, and these are saved.
		Billing(5).billingFished("true");
		p.Run("click AlertConfirm", "click GiftShopBtn", "click GiftBuy_4");
		Billing(5).billingFished("true");
		p.Run("click AlertConfirm", "quit");
		p = Play.Start(prefs).Run("tap", "wait 1", "click GiftShopBtn").Clear();
		Dictionary<string, int> before = State();
		// In the next run their buy buttons order nothing and their small buttons are inactive,
		// while pack 1 still orders 021.
		p.Run("click GiftBuy_2", "click GiftBuy_4", "click GiftSmallBtn_2", "click GiftSmallBtn_4");
		Assert.DoesNotContain("android: order", p.Output());
		Assert.Contains("no active object GiftSmallBtn_2", p.Output());
		Assert.Contains("no active object GiftSmallBtn_4", p.Output());
		p.Clear().Run("click GiftBuy_1");
		Assert.Contains("android: order 021", p.Output());
		Assert.Equal(string.Empty, Diff(before, State()));
	}

	[Fact]
	public void FirstPayRewardIsClaimedOnceAfterAPaidMedalPurchase() {
		string prefs = Play.NewPrefs();
		Player p = Play.NewPilot(prefs).Run("click FirstPayBtn", "click FirstPayGet", "click FirstPayPay", "click Buy01");
		// A paid medal purchase first, so the later claim is accepted.
		Billing(1).billingFished("true");
		p.Run("click AlertConfirm", "click QuickClose", "wait 1");
		Dictionary<string, int> before = State();
		p.Clear().Run("click FirstPayBtn", "click FirstPayGet", "wait 1", "screen");
		Assert.Contains("Title: 领取成功！", p.Output());
		Assert.Null(GameObject.Find("FirstPayGet"));
		Assert.Null(GameObject.Find("FirstPayInfo"));
		Dictionary<string, int> after = State();
		// The claim grants 5000 gold, 5 money, gun 10002 and plane 12002, and raises isFirstPay.
		Assert.Equal("gold+5000 gun:10002+1 isFirstPay+1 money+5 plane:12002+1", Diff(before, after));
		p.Run("quit");
		// After a restart, claiming again shows only the info panel and grants nothing.
		p = Play.Start(prefs).Run("tap", "wait 1", "click FirstPayBtn", "click FirstPayGet");
		Assert.NotNull(GameObject.Find("FirstPayInfo"));
		Assert.Equal(string.Empty, Diff(after, State()));
	}

	/// <summary>The scene's billing object of that type, on which the SMS SDK would report the result.</summary>
	static mmCallback Billing(int type) {
		// Single fails the test unless exactly one billing object of that type is in the scene.
		return UnityEngine.Object.FindObjectsOfType<mmCallback>().Single(m => m.type == type);
	}

	/// <summary>What a purchase can change: gold, medals, pay flags, every item, buff and missile count, planes and guns owned.</summary>
	static Dictionary<string, int> State() {
		Dictionary<string, int> s = new Dictionary<string, int> {
			{ "gold", Globle.gold }, { "money", Globle.money }, { "isFirstPay", Globle.isFirstPay },
			{ "isPayA", Globle.isPayA }, { "isPayB", Globle.isPayB },
		};
		// Item, buff and missile ids are used directly as keys, while plane and gun ids get
		// prefixes so they stay apart.
		foreach (ItemData i in Globle.allItems) s[i._id] = i._num;
		foreach (BuffData b in Globle.allBuff) s[b._id] = b._num;
		foreach (MissileData m in Globle.allMissiles) s[m._id] = m._num;
		foreach (PlaneData plane in Globle.allPlanes) s["plane:" + plane._id] = plane._hasGet ? 1 : 0;
		foreach (GunData gun in Globle.allGuns) s["gun:" + gun._id] = gun._hasGet ? 1 : 0;
		return s;
	}

	/// <summary>The changed entries, ordered, as "key+delta".</summary>
	static string Diff(Dictionary<string, int> before, Dictionary<string, int> after) {
		// The ordinal sort fixes the order, with digits before lowercase, so "11017" comes before
		// "gun:10007" and "isPayA". For example, gold going from 0 to 5000 gives "gold+5000". A
		// key missing from before throws, so both snapshots need the same ids.
		return string.Join(" ", after.Keys.OrderBy(k => k, StringComparer.Ordinal).Where(k => after[k] != before[k]).Select(k => k + "+" + (after[k] - before[k])));
	}
}
