/*
 * Plays whole fights through the scripted Player and asserts on the printed screen dump, the
 * fightManager on the Main Camera, Globle and PlayerPrefs. Each test starts from Play.NewPilot.
 * Fight, Won and Lost build the common starting points, and the setup action writes Globle values
 * after the pilot exists and before the fight scene loads. Screen, Shows and Number turn the text
 * dump into checks. Waits add up in simulated time, so each later step in a test depends on the
 * time already spent by the steps before it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The dogfight and its results, played through the player.</summary>
public class FightTests {
	/// <summary>
	/// Clears earlier output first, so the returned text holds only this one dump. Callers that
	/// need the output of earlier commands must read it before calling this.
	/// </summary>
	static string Screen(Player p) {
		return p.Clear().Run("screen").Output();
	}

	/// <summary>
	/// These are substring checks only, so a part such as "GameStartTime: 2" also matches a longer
	/// label. Parts that must end at a line break are written with a trailing newline.
	/// </summary>
	static void Shows(string screen, params string[] parts) {
		foreach (string part in parts) Assert.Contains(part, screen);
	}

	/// <summary>
	/// Reads the digits right after "label: ". If the label is absent the group value is empty and
	/// int.Parse throws, which fails the test. For example, "enemyHpRate: 77%" with label
	/// "enemyHpRate" gives 77.
	/// </summary>
	static int Number(string screen, string label) {
		return int.Parse(Regex.Match(screen, label + ": (\\d+)").Groups[1].Value);
	}

	/// <summary>
	/// Looked up on every call rather than cached, so it always returns the component in the scene
	/// that is currently loaded.
	/// </summary>
	static fightManager Manager() {
		return GameObject.Find("Main Camera").GetComponent<fightManager>();
	}

	// A new pilot set up as given, then the fight against the default opponent (plane 12001, gun 10001), countdown over.
	static Player Fight(Action setup) {
		Player p = Play.NewPilot();
		// Runs after NewPilot has set up the profile and before the scene loads, so the values
		// written here replace the new pilot's values for this fight.
		setup();
		Engine.LoadScene("FightScene");
		// The 5.1 s of simulated time lets the start countdown run out, so callers act from the
		// first moment of play.
		return p.Run("wait 5.1");
	}

	// Bursts of fire with a far upgraded gun, cooling between them, until the enemy is down.
	static Player Won(int streak = 0, int firstWin = 0, int doubleGold = 0, int star = 0, int lv = 0) {
		// Gun damage level 90 makes each burst hit hard. The other arguments let a test begin with
		// a given streak, first-win flag, double gold, star count or level.
		Player p = Fight(() => { Globle.usedGunDamagerLv = 90; Globle.currentStreak = streak; Globle.isFirstWin = firstWin; Globle.doubleGold = doubleGold; Globle.star = star; Globle.lv = lv; });
		// Each round fires for 6 s and then releases for 3 s so the heat can fall. The loop stops
		// as soon as the fight is over, or after 30 rounds (270 s), so the test cannot hang.
		for (int i = 0; i < 30 && !Manager().isOver; i++) {
			p.Run("hold", "wait 6", "release", "wait 3");
		}
		// The short final wait lets the win handling run before the caller reads any results.
		return p.Run("wait 0.1");
	}

	static Player Lost(int streak = 0) {
		// With no input at all, 60 s after the countdown is enough for the enemy to win.
		return Fight(() => Globle.currentStreak = streak).Run("wait 60");
	}

	[Fact]
	public void CountdownFireHitsMissileItemsAndEnemyFireUntilTheLossIsPaidAndSaved() {
		Player p = Play.NewPilot();
		// Three each of the first and third items, so both can be picked as carried items in the
		// hangar.
		Globle.allItems[0]._num = Globle.allItems[2]._num = 3;
		// Picks items 0 and 2 and confirms. The 4 s wait after GoFightBtn leaves the countdown
		// showing 4.
		p.Run("click FightBtn", "wait 0.1", "click ItemBtn0", "click ItemBtn2", "click ConfirmBtn", "wait 6", "click GoFightBtn", "wait 4");
		Assert.Contains("scene: FightScene\n", p.Output());
		string s = Screen(p);
		// During the countdown the life bars are still filling: the pilot's shows 50% here, and
		// the enemy's shows 77% two seconds later and 100% at the start.
		Shows(s, "Panel/GameStartTime: 4", "mineHpRate: 50%", "mineName: Ace", "enemyName: " + Globle.enemyName, "BulletNum: 0450",
			"ItemSprite_1: Item11012", "ItemSprite_2: Item11014", "ItemSprite_3: Skill110210", "ShellBack_1: Frame_Item_Empty01", "ShellSprite_2: Missile00");
		Assert.DoesNotContain("BuffSp_", s);
		Shows(Screen(p.Run("wait 2")), "GameStartTime: 2", "enemyHpRate: 77%");
		s = Screen(p.Run("wait 2.5"));
		Shows(s, "Panel/GameStart: start", "enemyHpRate: 100%");
		// The task is chosen at the start, so any of the three leading words is accepted.
		Assert.Matches("TaskDes/Des: (枪支|导弹|子弹)", s);

		// Holding fires: bullets and heat, hits on the parts with their damage, the enemy's gun hitting back.
		p.Clear().Run("wait 0.5", "hold", "wait 4");
		// Each hit prints the part struck on a line of its own, and any of the four parts passes.
		Assert.Matches("\n(head|wing|body|empennage) \n", p.Output());
		s = Screen(p.Run("wait 0.1"));
		// A value from 1 to 95 proves damage was dealt while the enemy is still flying.
		Assert.InRange(Number(s, "enemyHpRate"), 1, 95);
		Shows(s, "mineHpBar/mineHpCursor", "Panel/Sprite: Bullet_Hit");
		// Starting from 450 rounds, 4 s of fire leaves a count in the 300s or 400s.
		Assert.Matches("BulletNum: 0[34]\\d\\d", s);
		Assert.Matches("HeatBar/Fore: Heat fill 0\\.[2-9]", s);
		Assert.Matches("Panel/GameObject: \\d+", p.Clear().Run("wait 1", "screen").Output());
		// After many enemy attacks the fire's sheet is still shown and steps its frames.
		Material flash = GameObject.Find("enemyFire(Clone)/flash").renderer.material;
		Vector2 frame = flash.mainTextureOffset;
		p.Run("wait 0.1");
		Assert.NotNull(GameObject.Find("enemyFire(Clone)/flash"));
		Assert.NotEqual(frame, flash.mainTextureOffset);

		// The plane's missile (1000 times the part hit), ready after 5 s on target: the missile camera, then the hit.
		Assert.Contains("ShellBtn_2/ShellLight_2", Screen(p.Run("wait 3")));
		// Life is read just before the missile is fired, so the difference measures only the
		// missile's damage.
		float before = Manager().enemyPlane.nowHp;
		s = Screen(p.Run("click ShellBtn_2", "wait 0.3"));
		Shows(s, "aimPoint1: point_002", "Panel/shellAim");
		// While the missile view is shown, the bullet counter is hidden.
		Assert.DoesNotContain("BulletNum", s);
		p.Run("release", "wait 2.5");
		// The range 480 to 1440 allows for whichever part is hit. The next check ties the same
		// amount to shellAllHit, so the balance tally matches the real damage.
		Assert.InRange(before - Manager().enemyPlane.nowHp, 480f, 1440f);
		Assert.Equal(Manager().m_balanceData.shellAllHit, before - Manager().enemyPlane.nowHp, 0);

		// Repair heals a fifth of full life, then cools down 5 s; cooling empties the heat.
		float hp = Manager().minePlane.nowHp;
		// Clicked twice: the second click falls inside the 5 s cooldown and adds nothing, so life
		// rises by exactly one fifth of maximum.
		p.Run("click ItemBtn_1", "click ItemBtn_1");
		Assert.Equal(hp + Manager().minePlane.maxHp * 0.2f, Manager().minePlane.nowHp, 0);
		// Fires for 5 s to build heat, then the cooling item drops heat to zero while the trigger
		// is still held.
		p.Run("hold", "wait 5", "click ItemBtn_2");
		Assert.Equal(0f, Manager().mineGun.nowHeat);

		// Without firing the enemy wins: the loss is counted, the streak kept, the pay saved.
		p.Clear().Run("release", "wait 60");
		// The outcome is printed twice and reported as mission false on the android channel.
		Assert.Contains("lose\n-------lose\nandroid: mission false", p.Output());
		s = Screen(p);
		Shows(s, "balancePanel/LosePanel: lose", "balancePanel/ResultText: 失 败");
		// In order, the expected values are: one loss, no wins, streak 0, lastFight 0, gold equal
		// to fight pay plus task pay, two of item 0 left after one use, and a fight pay above
		// zero.
		Assert.Equal(new[] { 1, 0, 0, 0, Number(s, "Gold") + Number(s, "TaskGold"), 2, 1 },
			new[] { Globle.lose, Globle.win, Globle.currentStreak, Globle.lastFight, Globle.gold, Globle.allItems[0]._num, Math.Sign(Number(s, "Gold")) });
		// The same values must also be in PlayerPrefs under the listed keys, so the loss is saved
		// and not only held in Globle.
		Assert.Equal(new[] { Globle.gold, 1, 2 }, new[] { "gold", "Lose", "item11012" }.Select(k => PlayerPrefs.GetInt(k)));
		// A value above 40 shows that the seconds flown in this fight were added and saved.
		Assert.True(PlayerPrefs.GetInt("Fly_time") > 40);
	}

	[Fact]
	public void AfterALossTheGiftOffersOrderUnpaidThenTheScorePanelAndTheReadyRoom() {
		// Passes through the hangar without picking items. The 64 s cover the countdown and the
		// enemy's win.
		Player p = Play.NewPilot().Run("click FightBtn", "wait 6", "click GoFightBtn", "wait 64");
		Assert.Contains("balancePanel/ResultText: 失 败", Screen(p));
		int star = Globle.star;
		// Confirming the award closes the balance panel, and after a loss the star count stays the
		// same.
		Assert.DoesNotContain("balancePanel", Screen(p.Run("click AwardSureBtn", "wait 1")));
		Assert.Equal(star, Globle.star);
		Shows(Screen(p.Run("tap")), "MovePanel/blackSprite", "MovePanel/GiftBtn_3");
		// Each entry holds the offer text, its price and the pay code it orders, split on spaces,
		// so neither the text nor the price may contain a space.
		string[] offers = { "生命礼包获得生命回复（小）*5和生命回复（大）*5 1 002", "武器礼包获得S级武器*1和强化伤害*10 20 016", "飞机礼包获得S级飞机*1强化体力*10 10 015" };
		for (int i = 0; i < 3; i++) {
			string[] offer = offers[i].Split(' ');
			string s = Screen(p.Run("click GiftBtn_" + (i + 1)));
			Shows(s, "giftInfoPanel(Clone)/Board/Info: 尊敬的用户，您确定要购买" + offer[0], "Board/Price: ¥" + offer[1],
				"Board/spLabel/Label: 您将通过运营商短信支付" + offer[1] + "元", "Board/Confirm/Label: 购 买");
			Assert.DoesNotContain("normalLabel", s);
			// Confirm sends an order on the android channel and closes the panel. No billing
			// result follows, so nothing is granted.
			Assert.Contains("android: order " + offer[2], p.Clear().Run("click Confirm", "wait 0.1").Output());
			Assert.Null(GameObject.Find("giftInfoPanel(Clone)"));
		}
		// Item 0 is still zero, so none of the three unpaid orders granted anything.
		Assert.Equal(0, Globle.allItems[0]._num);

		string score = Screen(p.Run("click MoveClose"));
		// For a new pilot, MaxGrade must equal this fight's AllGrade, and WeaponHurt is the
		// floored total of gun damage taken.
		Shows(score, "AwardPanel/Grade: reward_text_grade_F", "Winning: winning_streak_fail", "WinningNum: 1", "LevelGrade: 0", "WinGrade: 300",
			"WeaponHurt: " + Mathf.FloorToInt(Manager().m_balanceData.gunAllHurt), "MaxGrade: " + Number(score, "AllGrade"), "WinBtn/Label: 挑战1连胜");
		Assert.Matches("AwardPanel/HitRate: \\d+%", score);
		// The total is also saved under "score".
		Assert.Equal(Number(score, "AllGrade"), PlayerPrefs.GetInt("score"));
		Assert.EndsWith("scene: ReadyRoomScene", p.Clear().Run("click WinBtn").Output());
	}

	[Fact]
	public void AWinPaysFivePercentOfTheHitsAndTheTaskDoubledAndRaisesStreakWinsAndStarsSaved() {
		// With double gold set, both the fight pay and the task pay are doubled.
		Player p = Won(doubleGold: 1);
		Assert.Contains("win\n-------win\nandroid: mission true", p.Output());
		balanceData d = Manager().m_balanceData;
		TaskEvent task = GameObject.Find("Main Camera").GetComponent<TaskEvent>();
		// Fight pay is 5% of gun plus missile damage, floored and then doubled. For example, 10000
		// + 2000 damage gives 600, and 1200 once doubled.
		int gold = Mathf.FloorToInt((d.gunAllHit + d.shellAllHit) * 0.05f) * 2;
		Shows(Screen(p), "balancePanel/WinPanel: win", "ResultText: 成 功", "Gold: " + gold + "\n", "TaskGold: " + task.taskGoldAward * 2 + "\n");
		Assert.Null(GameObject.Find("jm01"));
		// Stars rise by the task's experience award plus one for the win. Streak, wins, best
		// streak and lastFight all become 1, and losses stay 0.
		Assert.Equal(new[] { gold + task.taskGoldAward * 2, task.taskExpAward + 1, 1, 1, 1, 1, 0 },
			new[] { Globle.gold, Globle.star, Globle.currentStreak, Globle.win, Globle.streak, Globle.lastFight, Globle.lose });
		Assert.Equal(new[] { Globle.gold, Globle.star, 1, 1, 1 }, new[] { "gold", "playerStar", "Win", "Streak", "LastFight" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void AfterTheFirstWinTheBadgeRanksUpTheOfferOrders020UnpaidAndTheScorePanelLeadsToTheStore() {
		// Starting from three stars, the win lifts the pilot from level 0 to 1 and leaves 2 plus
		// the task's experience award. Both values are saved under playerLv and playerStar.
		Player p = Won(star: 3).Run("click AwardSureBtn");
		int star = 2 + GameObject.Find("Main Camera").GetComponent<TaskEvent>().taskExpAward;
		Assert.Equal(new[] { 1, star, 1, star }, new[] { Globle.lv, Globle.star, PlayerPrefs.GetInt("playerLv"), PlayerPrefs.GetInt("playerStar") });
		Assert.DoesNotContain("FirstWinPanel", Screen(p.Run("wait 2")));
		// Before the tap the medal already shows the new rank, and no star light is on yet.
		Assert.Equal("Rank_001", GameObject.Find("Medal").renderer.material.name);
		Assert.Null(GameObject.Find("StarLight1"));

		string s = Screen(p.Run("tap", "wait 0.2"));
		// After the tap only the first star light is shown, and the first-win flag is saved as 1
		// while its panel is open.
		Assert.Equal(new[] { true, false }, new[] { "StarLight1", "StarLight2" }.Select(l => GameObject.Find(l) != null));
		Assert.Equal(1, PlayerPrefs.GetInt("isFirstWin"));
		Shows(s, "FirstWinPanel/spLabel/Label: 您将通过运营商短信支付30元", "FirstWinPanel/Info: 您已经成为了一名真正的飞行员", "FirstWinBuy/Label: 购 买");
		Assert.DoesNotContain("normalLabel", s);
		// Buying orders the first-win pay code with no billing result, so item 0 stays zero.
		Assert.Contains("android: order 020", p.Clear().Run("click FirstWinBuy", "wait 1").Output());
		Assert.Equal(0, Globle.allItems[0]._num);

		s = Screen(p.Run("click FirstWinClose"));
		// Closing the panel saves the flag back as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstWin"));
		Assert.DoesNotContain("FirstWinPanel", s);
		// Score parts are aimNumber over hitNumber times 50, plus remaining life scaled to 200,
		// plus 350 for a one-win streak. For example, life at 60% gives 120.
		int hit = Mathf.FloorToInt(Manager().m_balanceData.aimNumber / Manager().m_balanceData.hitNumber * 50);
		int hp = Mathf.FloorToInt(Manager().minePlane.nowHp / Manager().minePlane.maxHp * 200);
		Shows(s, "Winning: winning_streak\n", "WinningNum: 1", "WinGrade: 350", "AllGrade: " + (hit + 350 + hp), "WinBtn/Label: 挑战2连胜",
			"Grade: reward_text_grade_" + (hit + hp > 180 ? "a_" : hit + hp > 135 ? "a" : "b") + "\n");
		Assert.Contains("scene: Store", p.Clear().Run("click ShopBtn").Output());
	}

	[Fact]
	public void PastTheLastMedalARankUpKeepsItAndStopsItsSpin() {
		// Level 5 still rises to 6 without any exception, but the medal stays Rank_005 and its
		// Isrotate flag is cleared.
		Player p = Won(star: 3, lv: 5).Run("click AwardSureBtn", "wait 2");
		Assert.Equal(6, Globle.lv);
		Assert.DoesNotContain("Exception", p.Output());
		Assert.Equal("Rank_005", GameObject.Find("Medal").renderer.material.name);
		Assert.False(GameObject.Find("Medal").GetComponent<Animator>().GetBool("Isrotate"));
	}

	[Fact]
	public void AtThreeWinsInARowThePickedBoxShowsTheThreeRewards() {
		// A streak of 2 with the first-win flag at 1: this win makes three in a row and clears the
		// flag, so the tap opens the box choice instead.
		Player p = Won(2, 1).Run("click AwardSureBtn", "wait 1", "tap");
		Assert.Equal(0, Globle.isFirstWin);
		string s = Screen(p);
		Assert.Contains("ChoicePanel/Box_2", s);
		Assert.DoesNotContain("Award", s);
		s = Screen(p.Run("click Box_2", "wait 1.1"));
		Assert.DoesNotContain("Box_", s);
		// The appended newline lets each "+N" line be matched whole.
		Shows(s + "\n", "AwardBack/InfoText: 这是3连胜奖励", "BoxSprite_2/Sprite: Frame_Light", "GameObject: +350\n", "GameObject: +400\n", "GameObject: +450\n");
		Assert.Contains("AwardPanel/WinningNum: 3", Screen(p.Run("click SureBtn")));
	}

	[Fact]
	public void ALossKeepsTheBestStreakAndWithAStreakAboveOneContinueOffersTheRevive() {
		// Losing with a current streak of 3 keeps both the best and the current streak at 3, and
		// saves the best streak.
		Player p = Lost(3);
		Assert.Equal(new[] { 3, 3, 1, 3 }, new[] { Globle.streak, Globle.currentStreak, Globle.lose, PlayerPrefs.GetInt("Streak") });
		// The score panel then shows 4 and a WinGrade of 450 even though the fight was lost.
		Shows(Screen(p.Run("click AwardSureBtn", "wait 1", "tap", "click MoveClose")), "AwardPanel/WinningNum: 4", "AwardPanel/WinGrade: 450");
		Assert.Contains("Anchor/ContinueStreak(Clone)/Board/StreakText: 很遗憾，您3连胜失败", Screen(p.Run("click WinBtn", "wait 0.1")));
		// While the revive offer is open, the scene stays FightScene.
		Assert.Equal("FightScene", Engine.SceneName);
	}

	[Theory]
	[InlineData(2, "true", "MovePanel/Alert(Clone)/Board/Title: 购买成功！", "11012+5 11013+5")]
	[InlineData(2, "false", "MovePanel/Alert(Clone)/Board/Title: 购买失败！", "")]
	[InlineData(4, "true", "Root/Alert(Clone)/Board/Title: 成功获得礼包！", "11012+30 11013+30 11014+30 11015+30 11016+30 11017+30 11018+30 11019+30")]
	[InlineData(4, "false", "Root/Alert(Clone)/Board/Title: 未能获取礼包！", "")]
	public void BillingResultsGrantTheOfferOnlyWhenPaid(int type, string info, string alert, string grants) {
		// Type 2 is the balance panel's billing object, reached after a loss; type 4 is the
		// first-win object, reached after a win. The clicks open the matching offer and order it.
		Player p = (type == 2 ? Lost() : Won()).Run("click AwardSureBtn", "wait 1", "tap");
		p.Run(type == 2 ? new[] { "click GiftBtn_1", "click Confirm" } : new[] { "click FirstWinBuy" });
		// Counts are taken after ordering and before the result, so any change comes from
		// billingFished alone.
		int[] before = Stock();
		GameObject.Find(type == 2 ? "BalanceBilling" : "FirstWinBilling").GetComponent<mmCallback>().billingFished(info);
		string s = Screen(p.Run("wait 0.1"));
		Assert.Contains(alert, s);
		string[] ids = Globle.allItems.Select(i => i._id).Concat(Globle.allBuff.Select(b => b._id)).ToArray();
		// Lists each id whose count changed with its delta, items before buffs. For example, 11012
		// going from 0 to 5 gives "11012+5", and an empty list means nothing was granted.
		Assert.Equal(grants, string.Join(" ", ids.Select((id, i) => Stock()[i] == before[i] ? null : id + "+" + (Stock()[i] - before[i])).Where(g => g != null)));
		// Every count must also be saved under "item" plus its id.
		Assert.Equal(Stock(), ids.Select(id => PlayerPrefs.GetInt("item" + id)));
		// The first-win panel stays open only after a failed first-win payment.
		Assert.Equal(type == 4 && info == "false", s.Contains("FirstWinPanel"));
	}

	/// <summary>
	/// Items come first and buffs after, so an index here lines up with the ids list in the billing
	/// test.
	/// </summary>
	static int[] Stock() {
		return Globle.allItems.Select(i => i._num).Concat(Globle.allBuff.Select(b => b._num)).ToArray();
	}

	[Fact]
	public void TheGunOverheatsUntilCooledTheAmmoBuffRefillsItOnceThenItReloadsAfterRunningDry() {
		// Life level 100 for both planes, and one each of buffs 0 and 2. Buff 0 is spent when the
		// fight starts, while buff 2's marker mineBuffSp_3 stays until that buff is used up.
		Player p = Fight(() => { Globle.usedPlaneHpLv = Globle.enemyHpLv = 100; Globle.allBuff[0]._num = Globle.allBuff[2]._num = 1; });
		// Precision 0 compares the values after rounding, so the float product only has to match
		// to the unit.
		Assert.Equal(5 * 1488 * 11 * 1.1f, Manager().minePlane.maxHp, 0);
		Assert.Equal(0, Globle.allBuff[0]._num);
		Assert.Contains("mineBuffSp_3", Screen(p));
		// Twelve seconds of fire reach heat 1000 or more. A second later the bar shows no fill,
		// the bullet count has not moved, the reload warning plays and gunfire is gone, so an
		// overheated gun stops even while held.
		p.Run("hold", "wait 12");
		int bullets = Manager().mineGun.nowBullet;
		Assert.True(Manager().mineGun.nowHeat >= 1000);
		Assert.Contains("HeatBar/Fore: Heat\n", Screen(p.Run("wait 1")));
		Assert.Equal(bullets, Manager().mineGun.nowBullet);
		Assert.True(GameObject.Find("reloadNeed").GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("gunfire"));
		// Releasing for 5 s brings the heat back to zero.
		p.Run("release", "wait 5");
		Assert.Equal(0f, Manager().mineGun.nowHeat);

		// Fires 8 s bursts with 4 s pauses until buff 2 is spent, for at most 20 rounds. The
		// refill it gives leaves 380 to 449 rounds afterwards.
		for (int i = 0; i < 20 && Globle.allBuff[2]._num > 0; i++) {
			p.Run("hold", "wait 8", "release", "wait 4");
		}
		Assert.DoesNotContain("mineBuffSp_3", Screen(p));
		Assert.InRange(Manager().mineGun.nowBullet, 380, 449);
		// Fires in half-second steps and releases whenever heat passes 900, so the gun never
		// overheats. It stops at one bullet or fewer, capped at 2000 steps.
		for (int i = 0; i < 2000 && Manager().mineGun.nowBullet > 1; i++) {
			p.Run(Manager().mineGun.nowHeat > 900 ? "release" : "hold", "wait 0.5");
		}
		p.Run("release", "wait 2");
		// Two seconds after running dry the count is back at 6 to 8, and the fight is still on.
		Assert.InRange(Manager().mineGun.nowBullet, 6, 8);
		Assert.False(Manager().isOver);
	}

	[Fact]
	public void TheWiderViewEnlargesTheEnemyForFiveSecondsAndTheChargedMissileHitsByItsCharge() {
		// Plane life level 20, item a set to 11015 and missile set to 11007, with two each of item
		// 3 and missile 0.
		Player p = Fight(() => { Globle.usedPlaneHpLv = 20; Globle.item_a = "11015"; Globle.missile = "11007"; Globle.allItems[3]._num = Globle.allMissiles[0]._num = 2; });
		Transform enemy = GameObject.Find("Main Camera").GetComponent<sensor>().enemy.transform;
		// The fires, still hidden, are sized to the enemy's scale.
		ParticleEmitter fire = enemy.GetComponentsInChildren<ParticleEmitter>(true)[0];
		Assert.Equal(0.4f, fire.minSize, 3);
		// The click scales the enemy from 4 to 7 and the fire's minSize from 0.4 to 0.7, which is
		// one tenth of the scale. Five seconds later the item icon is gone and the scale is back
		// to 4.
		Assert.Contains("ItemBtn_1/ItemLabel_1: 4", Screen(p.Run("click ItemBtn_1", "wait 0.1")));
		Assert.Equal(new Vector3(7, 7, 7), enemy.localScale);
		Assert.Equal(0.7f, fire.minSize, 3);
		Assert.Equal(1, Globle.allItems[3]._num);
		Assert.DoesNotContain("ItemSprite_1", Screen(p.Run("wait 5")));
		Assert.Equal(new Vector3(4, 4, 4), enemy.localScale);

		string charges = string.Empty;
		// Samples the charge once a second for 25 s and records a percentage only when it differs
		// from the last one recorded, so the string lists each step once, in order.
		for (int i = 0; i < 25; i++) {
			Match power = Regex.Match(Screen(p.Run("wait 1")), "Panel/ShellPower: (\\d+%)");
			if (power.Success && !charges.EndsWith(power.Groups[1].Value)) {
				charges += " " + power.Groups[1].Value;
			}
		}
		Assert.Equal(" 100% 150% 200%", charges);
		Assert.Contains("ShellBtn_1/ShellLight_1", Screen(p));
		float hp = Manager().enemyPlane.nowHp;
		Assert.DoesNotContain("ShellLight", Screen(p.Run("click ShellBtn_1", "wait 3")));
		// The damage must exceed 1.3 * 1000 * 1.2 * 1.2 = 1872.
		Assert.True(hp - Manager().enemyPlane.nowHp > 1.3f * 1000 * 1.2f * 1.2f);
		Assert.Equal(Manager().m_balanceData.shellAllHit, hp - Manager().enemyPlane.nowHp, 0);
		Assert.Equal(1, Globle.allMissiles[0]._num);
		float left = Manager().enemyPlane.nowHp / Manager().enemyPlane.maxHp;
		// The fire effect expected from the life left: below 10% gives L, below 40% gives M, below
		// 70% gives S, and otherwise none. Found effects are joined in S, M, L order, so for
		// example 35% left must give exactly "M".
		Assert.Equal(left < 0.1f ? "L" : left < 0.4f ? "M" : left < 0.7f ? "S" : "", string.Concat("SML".Where(f => GameObject.Find("planefire-" + f) != null)));
	}

	[Fact]
	public void TheFireMissileBurnsAFifthOfTheEnemysLifeOverThreeSecondsAfterItsHit() {
		// After 7 s the single 11009 missile is fired, and 2.1 s later it has hit.
		Player p = Fight(() => { Globle.missile = "11009"; Globle.allMissiles[2]._num = 1; }).Run("wait 7", "click ShellBtn_1", "wait 2.1");
		float hp = Manager().enemyPlane.nowHp;
		// The hit is already counted in shellAllHit, and life was read after it, so only the burn
		// is measured next.
		Assert.True(Manager().m_balanceData.shellAllHit > 0);
		p.Run("wait 1");
		// Each second of burn takes a third of a fifth of maximum life. For example, 9000 maximum
		// life loses 600 per second.
		Assert.Equal(Manager().enemyPlane.maxHp * 0.2f / 3, hp - Manager().enemyPlane.nowHp, 0);
		hp = Manager().enemyPlane.nowHp;
		// Burning continues over the next two seconds, and one more second then shows no change,
		// so the burn lasts three seconds in all.
		p.Run("wait 2");
		Assert.True(hp - Manager().enemyPlane.nowHp > 0);
		hp = Manager().enemyPlane.nowHp;
		p.Run("wait 1");
		Assert.Equal(hp, Manager().enemyPlane.nowHp);
	}

	[Fact]
	public void AtALongStreakTheEnemyIsBuffedAndItsMissileLightsTheDodgeSkill() {
		// A current streak of 30 shows both enemy buff markers and raises the enemy's full life to
		// the product checked below.
		Player p = Fight(() => Globle.currentStreak = 30);
		Shows(Screen(p), "enemyHpBar/enemyBuffSp_1", "enemyHpBar/enemyBuffSp_2");
		Assert.Equal(5 * 1488 * 1.1f * 1.1f, Manager().enemyPlane.maxHp, 0);
		Assert.Equal(Manager().enemyPlane.maxHp, Manager().enemyPlane.nowHp);
		// Forces the enemy's super missile to 11009 so the burn at the end can be measured.
		GameObject.Find("Main Camera").GetComponent<EnemyAI>().enemySuperShell.itemId = 11009;
		// Two presses of Escape must open the quit alert only once.
		Assert.Single(Screen(p.Run("key Escape", "key Escape")).Split('\n'), line => line.Contains("Anchor/SelectAlert(Clone)/Board/Title: 若要退出游戏，请按确认按钮。"));

		// Within 6.9 s more, the enemy fires its missile and the dodge item is shown.
		Assert.Contains("enemyShellAttack\nshowShellItem", p.Clear().Run("wait 6.9").Output());
		string s = Screen(p);
		Shows(s, "Panel/MissileWarn: warn", "ItemBtn_3/ItemLight_3");
		Assert.Matches("Panel/ShellSprite: Missile110(07|08|09|10|11)", s);
		// itemState[2].bUse is set while the dodge item is lit and cleared once it is clicked.
		Assert.True(Manager().itemState[2].bUse);
		Assert.DoesNotContain("ItemLight_3", Screen(p.Run("click ItemBtn_3")));
		Assert.False(Manager().itemState[2].bUse);
		AudioSource warn = GameObject.Find("warnAudio").GetComponent<AudioSource>();
		Assert.True(warn.isPlaying);
		// The warning sound has stopped 2.1 s later.
		p.Run("wait 2.1");
		Assert.False(warn.isPlaying);
		// Its fire missile then burns a fifth of the pilot's life over three seconds.
		float hurt = Manager().m_balanceData.shellAllHurt;
		p.Run("wait 1");
		// A one-second window of the burn adds a third of a fifth of the pilot's maximum life to
		// shellAllHurt.
		Assert.Equal(Manager().minePlane.maxHp * 0.2f / 3, Manager().m_balanceData.shellAllHurt - hurt, 0);
	}
}
