/*
 * Checks the ready room entered from the fight button: the pilot's own rank, gun, plane, name and
 * streak, the timed search that matches an opponent whose strength follows the current streak, the
 * items board and the countdown that loads FightScene. Room stocks 3 of each listed item and
 * missile, by board index, and sets the streak before entering; Screen clears the output and
 * returns only a fresh screen dump of "sprite path: name" and "label path: text" lines. Loadout
 * choices take effect only on ConfirmBtn, which writes item_a, item_b and missile to Globle and
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The ready room — own pilot, matching by streak, the items board, the countdown into the fight.</summary>
public class ReadyRoomTests {
	/// <summary>A new pilot in the ready room, with stock of the given items and missiles (board indexes).</summary>
	static Player Room(int[] items, int[] missiles, int streak = 0) {
		Player player = Play.NewPilot();
		// Only stocked entries can be picked on the board, so indexes left out here stay unusable.
		foreach (int i in items) Globle.allItems[i]._num = 3;
		foreach (int i in missiles) Globle.allMissiles[i]._num = 3;
		Globle.currentStreak = streak;
		// lastFight is set to 1 before every room visit made through Room.
		Globle.lastFight = 1;
		return player.Run("click FightBtn", "wait 0.1");
	}

	static string Screen(Player player) {
		return player.Clear().Run("screen").Output();
	}

	[Fact]
	public void MatchesAnOpponentEquipsAndCountsDownIntoTheFight() {
		Player player = Play.NewPilot().Run("click FightBtn", "wait 0.1");
		string room = Screen(player);
		Assert.Contains("sprite UI Root/Panel/ReadyRoom/Rank: Rank_000", room);
		Assert.Contains("sprite UI Root/Panel/ReadyRoom/Gun: Weapon10001", room);
		Assert.Contains("sprite UI Root/Panel/ReadyRoom/Plane: Plane12001", room);
		Assert.Contains("label UI Root/Panel/ReadyRoom/Name: Ace", room);
		Assert.Contains("label UI Root/Panel/ReadyRoom/Streak: 0", room);
		Assert.DoesNotContain("Enemy", room);
		// Four dumps taken 0.2 s apart must show the search label with no, one, two and three
		// dots.
		string search = string.Join("\n", Enumerable.Range(0, 4).Select(i => Screen(player.Run("wait 0.2"))));
		foreach (string dots in new[] { "", ".", "..", "..." }) {
			// Adding "\n" to both sides makes each dot count match a whole line, so the dotless
			// text cannot match a dotted line and the last line still ends with a newline.
			Assert.Contains("SearchLbl: 正在匹配对手" + dots + "\n", search + "\n");
		}

		// By this point about 5 s have passed and the opponent is matched: the enemy panel and
		// GoFightBtn appear while BackBtn and the search label go.
		string matched = Screen(player.Run("wait 4.3"));
		Assert.Contains("label UI Root/Panel/ReadyRoom/Enemy/EnemyStreak:", matched);
		Assert.Contains("BotBtns/GoFightBtn", matched);
		Assert.DoesNotContain("BackBtn", matched);
		Assert.DoesNotContain("SearchLbl", matched);
		// Streak 0: one of the first three planes, the first gun, level 0, the slowest turns.
		Assert.Contains(Globle.enemyPlane, Enumerable.Range(0, 3).Select(i => plane.Instance().get(i, "planeId")));
		Assert.Equal(machineGun.Instance().get(0, "machineGunId"), Globle.enemyGun);
		Assert.Equal(0, Globle.enemyHpLv);
		Assert.InRange(Globle.enemyTurnSpeed, 100f, 120f);
		Assert.InRange(Globle.enemyTurnCycleTime, 8f, 10f);
		csvDataParent names = nameList.Instance();
		// The enemy name must be one of the first 258 surnames of nameList followed by one of its
		// first 1899 given names.
		Assert.Contains(Enumerable.Range(0, 258).Select(i => names.get(i, "surname")), s => Globle.enemyName.StartsWith(s)
			&& Enumerable.Range(0, 1899).Any(j => names.get(j, "name") == Globle.enemyName.Substring(s.Length)));

		// GoFightBtn starts the countdown at Countdown03 and hides itself; FightScene loads within
		// the next 4 s.
		string fight = player.Clear().Run("click GoFightBtn", "wait 0.5", "screen", "wait 3.5").Output();
		Assert.Contains("sprite UI Root/Panel/ReadyRoom/CutDownNum: Countdown03", fight);
		Assert.DoesNotContain("GoFightBtn", fight);
		Assert.Contains("scene: FightScene", fight);
	}

	[Fact]
	public void WithoutFightTheCountdownRunsOutAndTheClipEventsLoadTheFight() {
		// Without a click, the countdown starts on its own and shows Countdown02 by 7.5 s and
		// Countdown00 2 s later, and FightScene loads only after a further 3 s.
		Player player = Play.NewPilot().Run("click FightBtn", "wait 7.5");
		Assert.Contains("CutDownNum: Countdown02", Screen(player));
		Assert.Contains("CutDownNum: Countdown00", Screen(player.Run("wait 2")));
		Assert.DoesNotContain("scene: FightScene", player.Output());
		Assert.Contains("scene: FightScene", player.Clear().Run("wait 3").Output());
	}

	[Theory]
	[InlineData(10, "5", 0, 5, 100f, 120f, 8f, 10f)]
	[InlineData(25, "1 2 3", 2, 2, 140f, 160f, 4f, 6f)]
	[InlineData(60, "5", 3, 5, 180f, 200f, 1f, 2f)]
	public void TheStreakChoosesTheOpponent(int streak, string planeRows, int gunRow, int level, float turnMin, float turnMax, float cycleMin, float cycleMax) {
		// The 5 s wait covers the matching delay before the enemy fields are read.
		Room(new int[0], new int[0], streak).Run("wait 5");
		Assert.Contains(Globle.enemyPlane, planeRows.Split(' ').Select(r => plane.Instance().get(int.Parse(r), "planeId")));
		Assert.Equal(machineGun.Instance().get(gunRow, "machineGunId"), Globle.enemyGun);
		Assert.Equal(new[] { level, level, level, level }, new[] { Globle.enemyHpLv, Globle.enemySpeedLv, Globle.enemySuperHeatLv, Globle.enemyDamagerLv });
		Assert.InRange(Globle.enemyTurnSpeed, turnMin, turnMax);
		Assert.InRange(Globle.enemyTurnCycleTime, cycleMin, cycleMax);
	}

	[Fact]
	public void OnlyStockedItemsEquipAndAThirdReplacesTheEarlierPickOnConfirm() {
		Player player = Room(new[] { 0, 1, 2 }, new[] { 4 });
		// Item 3 and missile 0 have no stock, so these clicks equip nothing.
		player.Run("click ItemBtn3", "click MissileBtn0");
		Assert.False(Globle.allItems[3]._isEquiped);
		Assert.False(Globle.allMissiles[0]._isEquiped);
		Assert.Contains("label UI Root/Panel/ReadyRoom/Board/ItemBtn0/Num: 3", Screen(player));

		// There are two item slots; picking items 0, 1 and 2 keeps the last two picks, so item_a
		// is item 1, item_b is item 2 and item 0 ends up unequipped.
		player.Run("click ItemBtn0", "click ItemBtn1", "click ItemBtn2", "click MissileBtn4", "click ConfirmBtn");
		Assert.Equal(new[] { false, true, true, false, false }, Globle.allItems.Select(i => i._isEquiped));
		Assert.Equal(Globle.allItems[1]._id, Globle.item_a);
		Assert.Equal(Globle.allItems[2]._id, Globle.item_b);
		Assert.Equal(Globle.allMissiles[4]._id, Globle.missile);
		Assert.Equal(Globle.item_b, PlayerPrefs.GetString("item_b"));
		Assert.Equal(Globle.missile, PlayerPrefs.GetString("missile"));
		string room = Screen(player);
		Assert.Contains("ReadyRoom/ItemSlot1: Item" + Globle.item_a, room);
		Assert.Contains("ReadyRoom/ItemSlot2: Item" + Globle.item_b, room);
		Assert.Contains("ReadyRoom/MissileSlot: Missile" + Globle.missile, room);
		Assert.DoesNotContain("Board/", room);
	}

	[Fact]
	public void ResetAndUnequipEmptyTheLoadoutOnConfirm() {
		Player player = Room(new[] { 0, 1 }, new[] { 2 });
		player.Run("click ItemBtn0", "click ItemBtn1", "click MissileBtn2", "click ConfirmBtn");
		Assert.Equal(Globle.allItems[1]._id, Globle.item_b);

		// Clicking a filled slot reopens the board, and clicking the same item again unpicks it,
		// so item_b is saved empty and the slot shows the empty frame.
		player.Run("click ItemSlot2", "click ItemBtn1", "click ConfirmBtn");
		Assert.Equal(Globle.allItems[0]._id, Globle.item_a);
		Assert.Equal(string.Empty, Globle.item_b);
		Assert.Contains("ReadyRoom/ItemSlot2: Frame_Item_Empty02", Screen(player));

		// The reset buttons clear every selection on the board before confirm saves all three
		// slots empty.
		player.Run("click MissileSlot", "click ItemResetBtn", "click MissileResetBtn");
		Assert.DoesNotContain("Board/Selected0", Screen(player));
		player.Run("click ConfirmBtn");
		Assert.Equal(new[] { "", "", "" }, new[] { PlayerPrefs.GetString("item_a"), PlayerPrefs.GetString("item_b"), PlayerPrefs.GetString("missile") });
		Assert.Contains("ReadyRoom/MissileSlot: Frame_Item_Empty01", Screen(player));
	}

	[Fact]
	public void ASavedMissileIsSwappedForTheNewPickOnTheNextVisit() {
		Player player = Room(new int[0], new[] { 1, 3 });
		// Leaving and re-entering the room reopens the board with the saved missile 3 already
		// selected.
		player.Run("click MissileBtn3", "click ConfirmBtn", "click BackBtn", "wait 0.1", "click FightBtn", "wait 0.1");
		Assert.Contains("sprite UI Root/Panel/ReadyRoom/Board/Selected03", Screen(player));

		// Picking missile 1 swaps it in, so exactly one missile stays equipped.
		player.Run("click MissileBtn1", "click ConfirmBtn");
		Assert.Equal(Globle.allMissiles[1]._id, Globle.missile);
		Assert.Equal(1, Globle.allMissiles.Count(m => m._isEquiped));
	}
}
