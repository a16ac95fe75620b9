/*
 * Runs the opponent plane in a fight. Start copies the gun stats from the fightManager on the same
 * object, loads the normal shell and a randomly chosen super shell from the items table, and may
 * raise hit points or damage. Update then fires the gun at its firing rate and tries a shell every
 * 12 seconds, but only once 5 seconds have passed since fightTime and while the fight is not over.
 * dodge returns a value based on the streak and is not called within this class.
 */
using UnityEngine;

/// <summary>
/// Enemy firing and shell timing, and the enemy's chance to dodge the player's missiles. Hit
/// rates, buffs and shell odds all scale with Globle.currentStreak.
/// </summary>
public class EnemyAI : MonoBehaviour {

	public class gunData{
		public float firingRate;		//射速
		public float damage;			//火力
		public float critDamager;
		public float superHeat;			//超热
		public int bulletMax;			//子弹数
		public float reloadSpeed;		//装弹速度

		public float useTime;			//使用时间
		public float nowHeat;			//当前热量
		public int nowBullet;
		public float bulletTime;		//弹匣持续时间
		public float coolDownTime;		//冷却时间
	}

	public class itemData{
		public int itemId;				//编号
		public int effectType;			//效果类型
		public float cd;				//冷却时间
		public int range;				//范围
		public int useType;				//使用类型
		public int useMax;				//使用上限
		public float value;				//数值

		public float useTime;			//使用时间
	};

	public class itemsState{
		public bool bNull;
		public string show;
		public bool bUse;
	}

	public itemData enemyShell;
	public itemData enemySuperShell;
	private float shellUseTime;
	private gunData enemyGun;

	//技能暴击是人工设计的概率，和平A有随机性那一套不太一样
	private float headHit = 1.2f;
	private float wingHit = 0.6f;
	private float bodyHit = 1.0f;
	private float empennageHit = 0.8f;

	private fightManager m_fightManager;
	// Use this for initialization
	void Start () {
		m_fightManager = GetComponent<fightManager>();
		shellUseTime = Time.time;

		// This is a separate object, so the damage buff below changes this class's gun and not
		// fightManager.enemyGun.
		enemyGun = new gunData();
		enemyGun.firingRate = m_fightManager.enemyGun.firingRate;
		enemyGun.damage = m_fightManager.enemyGun.damage;
		enemyGun.critDamager = m_fightManager.enemyGun.critDamager;
		enemyGun.superHeat = m_fightManager.enemyGun.superHeat;
		enemyGun.bulletMax = m_fightManager.enemyGun.bulletMax;
		enemyGun.reloadSpeed = m_fightManager.enemyGun.reloadSpeed;

		enemyGun.nowHeat = m_fightManager.enemyGun.nowHeat;
		enemyGun.nowBullet = m_fightManager.enemyGun.nowBullet;
		enemyGun.useTime = m_fightManager.enemyGun.useTime;
		enemyGun.bulletTime = m_fightManager.enemyGun.bulletTime;
		enemyGun.coolDownTime = m_fightManager.enemyGun.coolDownTime;

		// This replaces the earlier assignment, so the first shell attempt comes 12 seconds after
		// Start.
		shellUseTime = Time.time + 12;
		
		int itemNum = items.Instance().num();

		enemySuperShell = new itemData();
		// The int overload excludes the upper bound, so the id is 11007 to 11011. If no table row
		// carries the chosen id, the super shell keeps value 0 and cd 0.
		enemySuperShell.itemId = Random.Range(11007,11012);

		enemyShell = new itemData();
		for(int i=0;i<itemNum;i++){
			if(items.Instance().getInt(i,"itemId")==m_fightManager.enemyPlane.shellId){
				enemyShell.itemId = items.Instance().getInt(i,"itemId");
				enemyShell.value = items.Instance().getFloat(i,"itemDamager");
				enemyShell.cd = items.Instance().getInt(i,"itemCd");
				enemyShell.range = items.Instance().getInt(i,"range");
				enemyShell.effectType = items.Instance().getInt(i,"effectType");
				enemyShell.useType = items.Instance().getInt(i,"useType");
				enemyShell.useMax = items.Instance().getInt(i,"useMax");

				enemyShell.useTime = 0;
				
			}

			if(items.Instance().getInt(i,"itemId")==enemySuperShell.itemId){
				enemySuperShell.itemId = items.Instance().getInt(i,"itemId");
				enemySuperShell.value = items.Instance().getFloat(i,"itemDamager");
				enemySuperShell.cd = items.Instance().getInt(i,"itemCd");
				enemySuperShell.range = items.Instance().getInt(i,"range");
				enemySuperShell.effectType = items.Instance().getInt(i,"effectType");
				enemySuperShell.useType = items.Instance().getInt(i,"useType");
				enemySuperShell.useMax = items.Instance().getInt(i,"useMax");

				enemySuperShell.useTime = 0;
			}
		}
		
		// The chance is 5% per streak point, so from a streak of 20 each buff always applies. The
		// hit-point buff also refills current hit points to the new maximum.
		if(Random.Range(0f,1f)<0.05f * Globle.currentStreak){
			GameObject.Find("enemyBuffSp_"+1).SetActive(true);
			m_fightManager.enemyPlane.maxHp = m_fightManager.enemyPlane.maxHp*1.1f;
			m_fightManager.enemyPlane.nowHp = m_fightManager.enemyPlane.maxHp;
		}else{
			GameObject.Find("enemyBuffSp_"+1).SetActive(false);
		}

		if(Random.Range(0f,1f)<0.05f * Globle.currentStreak){
			GameObject.Find("enemyBuffSp_"+2).SetActive(true);
			enemyGun.damage = enemyGun.damage *1.1f;
		}else{
			GameObject.Find("enemyBuffSp_"+2).SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_fightManager.isOver){
			return;
		}

		if(Time.time - m_fightManager.fightScene.fightTime <= 5 ){
			return;
		}

		if(Time.time >= enemyGun.useTime){
			enemyFight();
		}

		if(Time.time >= shellUseTime ){
			enemyShellFight();
		}
	}

	void enemyFight(){
		// The next shot is scheduled 1 / firingRate seconds ahead, for example 0.25 s at a rate of
		// 4.
		enemyGun.useTime = Time.time + 1.0f /  enemyGun.firingRate;
		float p = Random.Range(0f,100f);
		float hit = 0f;
		// p lies in [0, 100], so this first branch never runs. The remaining branches split as
		// empennageHit 10%, wingHit 20%, bodyHit 30% and headHit 40%.
		if(p>100.0f){
			hit = 0f;
		}else if(p>90.0f){
			hit = empennageHit;
		}else if(p>70.0f){
			hit = wingHit;
		}else if(p>40.0f){
			hit = bodyHit;
		}else if(p>=0f){
			hit = headHit;
		}

		float sudoHit = hit*Random.Range(0.8f,1.2f);
		float makeDamager = enemyGun.damage * sudoHit;
		// Crit damage is added only when the scaled multiplier exceeds 1. wingHit and empennageHit
		// reach at most 0.72 and 0.96, so they never crit, while headHit crits unless the random
		// factor is at or below about 0.83. Example: damage 10, a head hit and factor 1.0 give 12
		// plus critDamager.
		if(sudoHit>1.0f){
			makeDamager = makeDamager + enemyGun.critDamager;
		}
		
		m_fightManager.enemyFight(
			makeDamager
		);

	}

	void enemyShellFight(){
		Debug.Log("enemyShellFight");
		shellUseTime = Time.time + 12;
		// This reaches 1 once the streak is at least 10. Below that, a normal shell fires with
		// chance 0.5 + 0.05 × streak. From a streak of 10 on, the super shell is used instead,
		// with chance 0.25 + 0.025 × streak (0.5 at a streak of 10).
		float randomGetDodgeOrDamagerProb = 0.5f + 0.05f * Globle.currentStreak;
		// Traced: a streak of 4 gives 0.7, a 70% chance of enemyShellAttack(false,
		// enemySuperShell.value). A streak of 12 gives makeProb 0.55 for enemyShellAttack(true,
		// enemyShell.value).
		if(randomGetDodgeOrDamagerProb>= 1){
			float makeProb = 0.25f + 0.025f * Globle.currentStreak;
			if(Random.Range(0f,1f)<makeProb){
				m_fightManager.enemyShellAttack(true,enemyShell.value);
			}
		}else if(Random.Range(0f,1f)<randomGetDodgeOrDamagerProb){
			m_fightManager.enemyShellAttack(false,enemySuperShell.value);
		}

	}

	public float dodge(){
		float randomGetDodgeOrDamagerProb = 0.5f + 0.05f * Globle.currentStreak;
		// Uses the same branching as enemyShellFight. At streak 0 it returns 0.1 half the time and
		// 0 otherwise. At streaks 1 to 9 the chance rises from 0.55 to 0.95 and the value is
		// capped at 0.19. From streak 10 it returns 0.5 with chance 0.25 + 0.025 × streak, which
		// reaches 1 at a streak of 30; otherwise it returns 0.
		if(randomGetDodgeOrDamagerProb>= 1){
			float makeProb = 0.25f + 0.025f * Globle.currentStreak;
			if(Random.Range(0f,1f)<makeProb){
				return 0.5f;
			}
		}else if(Random.Range(0f,1f)<randomGetDodgeOrDamagerProb){
			float dodgeProb = 0.1f + 0.1f * Globle.currentStreak;
			if(dodgeProb>0.19f){
				dodgeProb = 0.19f;
			}
			return dodgeProb;
		}

		return 0f;
	}
}
