/*
 * Holds the game's shared state as static fields, read and changed directly by screens such as the
 * shop and loadout panels. This covers player profile and currency, owned planes and guns,
 * missiles, items and buffs, the AI opponent's setup, rankings, statistics and settings. saveData
 * writes the persistent subset to PlayerPrefs: owned planes and guns keyed by id, stock counts of
 * items, buffs and missiles, then scalar player fields. The defaults below stand until other code
 * changes them.
 */
using UnityEngine;
using System.Collections;

public class Globle {

	#region player
	/// <summary>
	/// Defaults for a fresh profile: level 3 and 3 stars.
	/// </summary>
	public static int lv = 3;
	public static int star = 3;
	public static string name = string.Empty;

	public static int gold = 0;
	public static int money = 0;

	public static int currentStreak = 0;

	/// <summary>
	/// FirstPayBtn grants the first-pay reward only while this is 1, then sets it to 2.
	/// </summary>
	public static int isFirstPay = 0;
	public static int isFirstWin = 0;

	public static int isPayA = 0;
	public static int isPayB = 0;
	
	//0. unknown, 1. China Mobile , 2. China Unicom ,3 China Telecom, 4. From market;
	public static int phoneType = 4;
	public static bool isPhone = true;
	#endregion

	#region plane
	public static int unlockLv_Plane = 1;

	/// <summary>
	/// ArrayList of PlaneData, cast on every read; saveData stores only entries with _hasGet set.
	/// </summary>
	public static ArrayList allPlanes = new ArrayList();
	
	public static string usedPlane = string.Format("12001");
	public static int usedPlaneHpLv = 1;
	public static int usedPlaneSpeedLv = 1;

	/// <summary>
	/// 88 fixed slots; each stays at its default until assigned.
	/// </summary>
	public static PlaneData[] evolvePlane = new PlaneData[88];
	#endregion

	#region gun
	public static int unlockLv_Gun = 1;

	public static ArrayList allGuns = new ArrayList();
	
	public static string usedGun = string.Format("10001");
	public static int usedGunSuperHeatLv = 1;
	public static int usedGunDamagerLv = 1;

	public static float usedPlanWearExpend = 0;
	#endregion

	#region Missile && Item && Buff
	/// <summary>
	/// Fixed-length arrays that shop and loadout code index directly; ChooseMissile's labels and
	/// loops rely on five missiles.
	/// </summary>
	public static MissileData[] allMissiles = new MissileData[5];
	public static ItemData[] allItems = new ItemData[5];
	public static BuffData[] allBuff = new BuffData[3];
	#endregion

	#region sidestep
	public static int sidestepLv = 1;
	#endregion

	#region AI
	public static string enemyName = string.Format("enemy");

	public static string enemyPlane = string.Format("12001");
	public static int enemyLv = 1;
	public static int enemyHpLv = 1;
	public static int enemySpeedLv = 1;

	public static string enemyGun = string.Format("10001");
	public static int enemySuperHeatLv = 1;
	public static int enemyDamagerLv = 1;

	public static float enemyTurnSpeed = 100f;
	public static float enemyTurnCycleTime = 10;
	
	#endregion

	#region rank
	public static int ranking = 0;
	public static int streak = 0;
	public static int score = 0;
	#endregion

	#region Statistics
	public static int win = 0;
	public static int lose = 0;

	public static int win_weak = 0;
	public static int lose_wrak = 0;

	public static int fly_time = 0;
	#endregion

	#region doubleGold
	public static int doubleGold = 0;
	#endregion

	#region PK
	public static int lastFight = 0;
	/// <summary>
	/// Streak to restore when a revive succeeds. ContinueStreak copies it into streak, or zeroes it
	/// when the player gives up.
	/// </summary>
	public static int streakBeforeLose = 0;
	#endregion
	
	#region observer
	public static bool isLastWin = false;
	#endregion

	#region set
	public static bool set_a = true;
	public static bool set_b = true;
	public static bool set_c = true;
	public static bool set_d = true;
	public static bool set_e = false;
	public static bool set_f = false;
	public static bool set_g = true;
	public static bool set_h = false;
	#endregion

	#region item loadout
	public static string item_a = string.Empty;
	public static string item_b = string.Empty;
	#endregion

	public static string missile = string.Format("11007");

	public static ArrayList allSupplies = new ArrayList();

	/// <summary>
	/// Writes to PlayerPrefs only; any count below zero is stored as 0.
	/// </summary>
	public static void saveData()
	{
		for(int i = 0 ; i < Globle.allPlanes.Count ; i ++)
		{
			if(((PlaneData)Globle.allPlanes[i])._hasGet)
			{
				PlaneData plane = (PlaneData)Globle.allPlanes[i];
				
				PlayerPrefs.SetString(string.Format("Plane_Name{0}",plane._id),plane._name);
				PlayerPrefs.SetInt(string.Format("Plane_Lv_A{0}",plane._id),plane._lv_a);
				PlayerPrefs.SetInt(string.Format("Plane_Lv_B{0}",plane._id),plane._lv_b);
				// Only owned planes reach this line, so this flag is always stored as 1.
				PlayerPrefs.SetInt(string.Format("Plane_Get{0}",plane._id),plane._hasGet?1:0);
				PlayerPrefs.SetInt(string.Format("Evolution{0}",plane._id),plane._evolutionLv);
				PlayerPrefs.SetInt(string.Format("Durability{0}",plane._id),plane._durability);
				PlayerPrefs.SetInt(string.Format("Durability_full{0}",plane._id),plane._durability_full);
			}
		}

		for(int i = 0 ; i < Globle.allGuns.Count ; i ++)
		{
			if(((GunData)Globle.allGuns[i])._hasGet)
			{
				GunData gun = (GunData)Globle.allGuns[i];
			
				PlayerPrefs.SetString(string.Format("Gun_Name{0}",gun._id),gun._name);
				PlayerPrefs.SetInt(string.Format("Gun_Lv_A{0}",gun._id),gun._lv_a);
				PlayerPrefs.SetInt(string.Format("Gun_Lv_B{0}",gun._id),gun._lv_b);
			}
		}
		
		for(int i = 0 ; i < Globle.allItems.Length ; i++)
		{
			// Items, buffs and missiles all use the key "item" + id, so their ids must differ
			// across the three arrays or one count overwrites another.
			PlayerPrefs.SetInt(string.Format("item{0}",Globle.allItems[i]._id),Globle.allItems[i]._num<0?0:Globle.allItems[i]._num);
			
			// Clears an equipped item slot only when the in-memory count is exactly 0; a negative
			// count is stored as 0 but leaves the slot set.
			if(Globle.allItems[i]._id == Globle.item_a && Globle.allItems[i]._num == 0)
			{
				Globle.item_a = string.Empty;
			}
			if(Globle.allItems[i]._id == Globle.item_b && Globle.allItems[i]._num == 0)
			{
				Globle.item_b = string.Empty;
			}
		}
		
		for(int i = 0 ; i < Globle.allBuff.Length ; i++)
		{
			PlayerPrefs.SetInt(string.Format("item{0}",Globle.allBuff[i]._id),Globle.allBuff[i]._num<0?0:Globle.allBuff[i]._num);
		}
		
		for(int i = 0 ; i < Globle.allMissiles.Length ; i++)
		{
			PlayerPrefs.SetInt(string.Format("item{0}",Globle.allMissiles[i]._id),Globle.allMissiles[i]._num<0?0:Globle.allMissiles[i]._num);
		}
		
		PlayerPrefs.SetString("playerName",Globle.name);
		PlayerPrefs.SetInt("playerLv",Globle.lv);
		PlayerPrefs.SetInt("playerStar",Globle.star);
		PlayerPrefs.SetInt("money",Globle.money);
		PlayerPrefs.SetInt("gold",Globle.gold);
		PlayerPrefs.SetString("usedPlane",Globle.usedPlane);
		PlayerPrefs.SetString("usedGun",Globle.usedGun);
		PlayerPrefs.SetString("missile",Globle.missile);
		PlayerPrefs.SetString("item_a",Globle.item_a);
		PlayerPrefs.SetString("item_b",Globle.item_b);
		PlayerPrefs.SetInt("sidestepLv",Globle.sidestepLv);
		PlayerPrefs.SetInt("Ranking",Globle.ranking);
		PlayerPrefs.SetInt("Streak",Globle.streak);
		PlayerPrefs.SetInt("score",Globle.score);
		PlayerPrefs.SetInt("Win",Globle.win);
		PlayerPrefs.SetInt("Lose",Globle.lose);
		PlayerPrefs.SetInt("Win_weak",Globle.win_weak);
		// lose_wrak is saved under the key "Lose_weak".
		PlayerPrefs.SetInt("Lose_weak",Globle.lose_wrak);
		PlayerPrefs.SetInt("Fly_time",Globle.fly_time);
		PlayerPrefs.SetInt("LastFight",Globle.lastFight);
		PlayerPrefs.SetInt("StreakBeforeLose",Globle.streakBeforeLose);

		PlayerPrefs.SetInt("isFirstPay",Globle.isFirstPay);
		PlayerPrefs.SetInt("isFirstWin",Globle.isFirstWin);

		PlayerPrefs.SetInt("isPayA",Globle.isPayA);
		PlayerPrefs.SetInt("isPayB",Globle.isPayB);
	}
}
