#define __DEBUG__
using UnityEngine;

public class fightManager : MonoBehaviour {
	public bool bFire = false;
	public itemsState[] shellState; //炸弹状态
	public itemsState[] itemState; //物品状态
	public planeData minePlane;
	public planeData enemyPlane;
	public gunData mineGun;
	public gunData enemyGun;
	
	private itemData[] item_L;
	private itemData[] item_R;

	
	public sensor fightScene;
	private EnemyAI enemyAi;
	
	public bool isOver = false;
	public float shellHit = 0; //炸弹伤害
	private float shellHitTime;
	private itemsState enemyShellState;
	private itemData enemyShellData;
	private bool isEnemyShell = false;
	private float enemyShellHitTime;
	private float enemyShellHit; //敌方炸弹伤害
	private int superShellID;
	private float superShellTime;
	private int enemySuperShellID;
	private float enemySuperShellTime;
	private int hurtDouble; //道具使用翻倍伤害

	
	private bool buffIsUsed = false;
	public bool isSuperView = false;
	public float superViewTime = 0;
	public int superViewMark = 0;
	
	//结算数据
	public balanceData m_balanceData;

	//定义判定分数
	private float headHit = 1.2f;
	private float wingHit = 0.6f;
	private float bodyHit = 1f;
	private float empennageHit = 0.8f;

	private TaskEvent m_taskEvent = null;
	
	//判断玩家是否闪避，如果闪避则残影分离
	public bool bDodge = false;
	
	//判断玩家是否开始填入子弹
	private bool bAddBullet = false;

	//初始化
	void Awake () {
		buffIsUsed = false;
		bAddBullet = false;

		//加载已经使用的飞机数据
		int num_p = plane.Instance ().num ();
		minePlane = new planeData ();
		enemyPlane = new planeData ();
		for (int i = 0; i < num_p; i++) {
			if (plane.Instance ().get (i, "planeId") == Globle.usedPlane) {
				minePlane.planeId = plane.Instance ().getInt (i, "planeId");
				minePlane.shellId = plane.Instance ().getInt (i, "weaponsId");
				minePlane.maxHp = 5 * plane.Instance ().getFloat (i, "planeHp") * (1 + plane.Instance ().getFloat (i, "hpUpgrade") * Globle.usedPlaneHpLv);
#if __DEBUG__
				Debug.Log (minePlane.maxHp);
#endif
				minePlane.hardiness = plane.Instance ().getFloat (i, "planeWear");
				minePlane.speed = plane.Instance ().getFloat (i, "speed") * (1 + plane.Instance ().getFloat (i, "speedUpgrade") * Globle.usedPlaneSpeedLv);
				minePlane.modelId = plane.Instance ().get (i, "modelId");
				minePlane.chartletId = plane.Instance ().get (i, "chartletId");
				minePlane.followSpeed = plane.Instance ().getFloat (i, "followSpeed");
				minePlane.followAngleSpeed = plane.Instance ().getFloat (i, "followAngleSpeed");
			}
			if (plane.Instance ().get (i, "planeId") == Globle.enemyPlane) {
				enemyPlane.planeId = plane.Instance ().getInt (i, "planeId");
				enemyPlane.shellId = plane.Instance ().getInt (i, "weaponsId");
				enemyPlane.maxHp = 5 * plane.Instance ().getFloat (i, "planeHp") * (1 + plane.Instance ().getFloat (i, "hpUpgrade") * Globle.enemyHpLv);
				enemyPlane.hardiness = plane.Instance ().getFloat (i, "planeWear");
				enemyPlane.speed = plane.Instance ().getFloat (i, "speed") * (1 + plane.Instance ().getFloat (i, "speedUpgrade") * Globle.enemySpeedLv);
				enemyPlane.modelId = plane.Instance ().get (i, "modelId");
				enemyPlane.chartletId = plane.Instance ().get (i, "chartletId");
			}
		}
		if (Globle.allBuff [0]._num > 0) {
			minePlane.maxHp = minePlane.maxHp * 1.1f;
			Globle.allBuff [0]._num = Globle.allBuff [0]._num - 1;
		}
		//初始化飞机血量
		minePlane.nowHp = minePlane.maxHp;
		enemyPlane.nowHp = enemyPlane.maxHp;


		//加载已经使用的机炮数据
		int num_g = machineGun.Instance ().num ();
		mineGun = new gunData ();
		enemyGun = new gunData ();
		for (int i = 0; i < num_g; i++) {
			if (machineGun.Instance ().get (i, "machineGunId") == Globle.usedGun) {
				mineGun.gunId = machineGun.Instance ().getInt (i, "machineGunId");
				mineGun.firingRate = machineGun.Instance ().getFloat (i, "firingRate");
				mineGun.damage = machineGun.Instance ().getFloat (i, "damage") * (1 + machineGun.Instance ().getFloat (i, "damageUpgrade") * Globle.usedGunDamagerLv);
				mineGun.critDamager = machineGun.Instance ().getFloat (i, "critDamager");
				mineGun.superHeat = machineGun.Instance ().getFloat (i, "superheat") * (1 + machineGun.Instance ().getFloat (i, "heatUpgrade") * Globle.usedGunSuperHeatLv);
				mineGun.bulletMax = machineGun.Instance ().getInt (i, "bulletMax");
				mineGun.reloadSpeed = machineGun.Instance ().getFloat (i, "reloadSpeed");
				mineGun.modelId = machineGun.Instance ().get (i, "modelId");
				
			}
			if (machineGun.Instance ().get (i, "machineGunId") == Globle.enemyGun) {
				enemyGun.firingRate = machineGun.Instance ().getFloat (i, "firingRate");
				enemyGun.damage = machineGun.Instance ().getFloat (i, "damage") * (1 + machineGun.Instance ().getFloat (i, "damageUpgrade") * Globle.enemyDamagerLv);
				enemyGun.critDamager = machineGun.Instance ().getFloat (i, "critDamager");
				enemyGun.superHeat = machineGun.Instance ().getFloat (i, "superheat") * (1 + machineGun.Instance ().getFloat (i, "heatUpgrade") * Globle.enemySuperHeatLv);
				enemyGun.bulletMax = machineGun.Instance ().getInt (i, "bulletMax");
				enemyGun.reloadSpeed = machineGun.Instance ().getFloat (i, "reloadSpeed");
			}
		}
		if (Globle.allBuff [1]._num > 0) {
			mineGun.damage = mineGun.damage * 1.1f;
			Globle.allBuff [1]._num = Globle.allBuff [1]._num - 1;
		}
		//初始化机枪数值
		mineGun.nowHeat = 0;
		mineGun.nowBullet = mineGun.bulletMax;
		mineGun.useTime = Time.time;
		mineGun.bulletTime = Time.time;
		mineGun.coolDownTime = Time.time;
		enemyGun.nowHeat = 0;
		enemyGun.nowBullet = enemyGun.bulletMax;
		enemyGun.useTime = Time.time;
		enemyGun.bulletTime = Time.time;
		enemyGun.coolDownTime = Time.time;
		
		//加载已经使用的物品数据
		int num_i = items.Instance ().num ();
		item_L = new itemData[3];
		itemState = new itemsState[3];
		
		item_L [0] = new itemData ();
		itemState [0] = new itemsState ();
		Debug.Log ("item");
		Debug.Log (Globle.item_a);
		Debug.Log (Globle.item_b);
		Debug.Log (Globle.missile);
		if (Globle.item_a != string.Empty) {
			
			for (int i = 0; i < num_i; i++) {
				if (items.Instance ().get (i, "itemId") == Globle.item_a) {
					item_L [0].itemId = items.Instance ().getInt (i, "itemId");
					item_L [0].value = items.Instance ().getFloat (i, "itemDamager");
					item_L [0].cd = items.Instance ().getInt (i, "itemCd");
					item_L [0].range = items.Instance ().getInt (i, "range");
					item_L [0].effectType = items.Instance ().getInt (i, "effectType");
					item_L [0].useType = items.Instance ().getInt (i, "useType");
					item_L [0].useMax = items.Instance ().getInt (i, "useMax");
					item_L [0].useTime = Time.time;
				
					itemState [0].ID = item_L [0].itemId;
					itemState [0].bNull = false;
					itemState [0].bUse = false;
					break;
				}
			}
		} else {
			itemState [0].bNull = true;
		}
		
		item_L [1] = new itemData ();
		itemState [1] = new itemsState ();
		if (Globle.item_b != string.Empty) {
			
			for (int i = 0; i < num_i; i++) {
				if (items.Instance ().get (i, "itemId") == Globle.item_b) {
					item_L [1].itemId = items.Instance ().getInt (i, "itemId");
					item_L [1].value = items.Instance ().getFloat (i, "itemDamager");
					item_L [1].cd = items.Instance ().getInt (i, "itemCd");
					item_L [1].range = items.Instance ().getInt (i, "range");
					item_L [1].effectType = items.Instance ().getInt (i, "effectType");
					item_L [1].useType = items.Instance ().getInt (i, "useType");
					item_L [1].useMax = items.Instance ().getInt (i, "useMax");
					item_L [1].useTime = Time.time;

				itemState [1].ID = item_L [1].itemId;
				itemState [1].bNull = false;
				itemState [1].bUse = false;
				break;
				}
			}
			
		} else {
			itemState [1].bNull = true;
		}
		item_L[2] = new itemData();
		itemState[2] = new itemsState();
		for (int i = 0; i < num_i; i++) {
			if (items.Instance().get(i, "itemId") == ("" + (1102100+Globle.sidestepLv))) {
				item_L[2].itemId = items.Instance().getInt(i, "itemId");
				item_L[2].value = items.Instance().getFloat(i, "itemDamager");
				item_L[2].cd = items.Instance().getInt(i, "itemCd");
				item_L[2].range = items.Instance().getInt(i, "range");
				item_L[2].effectType = items.Instance().getInt(i, "effectType");
				item_L[2].useType = items.Instance().getInt(i, "useType");
				item_L[2].useMax = items.Instance().getInt(i, "useMax");
				item_L[2].useTime = Time.time;
				
				itemState[2].ID = item_L[2].itemId;
				itemState[2].bNull = false;
				itemState[2].bUse = false;
				itemState[2].show = ""+item_L[2].value*100+"%";
				break;
			}
		}
		//加载已使用炸弹

		item_R = new itemData[2];
		shellState = new itemsState[2];
		
		item_R [0] = new itemData ();
		shellState [0] = new itemsState ();
		if (Globle.missile != string.Empty) {
			for (int i = 0; i < num_i; i++) {
				if (items.Instance ().get (i, "itemId") == Globle.missile) {
					item_R [0].itemId = items.Instance ().getInt (i, "itemId");
					item_R [0].value = items.Instance ().getFloat (i, "itemDamager");
					item_R [0].cd = items.Instance ().getInt (i, "itemCd");
					item_R [0].range = items.Instance ().getInt (i, "range");
					item_R [0].effectType = items.Instance ().getInt (i, "effectType");
					item_R [0].useType = items.Instance ().getInt (i, "useType");
					item_R [0].useMax = items.Instance ().getInt (i, "useMax");
					item_R [0].useTime = 0;
				
					shellState [0].ID = item_R [0].itemId;
					shellState [0].bNull = false;
					shellState [0].bUse = false;
					int index = 1;
					if (shellState [0].ID < 11010 && shellState [0].ID > 11006) {
						index = shellState [0].ID - 11005;
					}
					
					GameObject missileInit = Resources.Load ("Models/Missile/missile_effects/missile0" + index, typeof(GameObject)) as GameObject;
				break;
				}
			}
		} else {
			shellState [0].bNull = true;
		}
		item_R [1] = new itemData ();
		shellState [1] = new itemsState ();

		for (int i = 0; i < num_i; i++) {
			if (items.Instance ().getInt (i, "itemId") == minePlane.shellId) {
				item_R [1].itemId = items.Instance ().getInt (i, "itemId");
				item_R [1].value = items.Instance ().getFloat (i, "itemDamager");
				item_R [1].cd = items.Instance ().getInt (i, "itemCd");
				item_R [1].range = items.Instance ().getInt (i, "range");
				item_R [1].effectType = items.Instance ().getInt (i, "effectType");
				item_R [1].useType = items.Instance ().getInt (i, "useType");
				item_R [1].useMax = items.Instance ().getInt (i, "useMax");
				item_R [1].useTime = 0;
				
				shellState [1].ID = item_R [1].itemId;
				shellState [1].bNull = false;
				shellState [1].bUse = false;
				break;
			}
		}
		
		isEnemyShell = false;
		
		m_balanceData = new balanceData();
		m_balanceData.gunAllHurt = 0;
		m_balanceData.shellAllHurt = 0;
		
		m_balanceData.gunAllHit = 0;
		m_balanceData.shellAllHit = 0;
		
		m_balanceData.hitNumber = 0;
		m_balanceData.aimNumber = 0;

		m_balanceData.criticalNumber = 0;
	}
	
	// Use this for initialization
	void Start () {
		fightScene = GetComponent<sensor> ();
		fightScene.bulletChange (mineGun.bulletMax);
		fightScene.followSpeed = 5 * minePlane.speed / enemyPlane.speed;
		fightScene.followAngleSpeed = 7 * minePlane.speed / enemyPlane.speed;

		//获得任务事件实体
		m_taskEvent = GetComponent<TaskEvent> ();

		enemyAi = GetComponent<EnemyAI> ();
	}

	//这里我们开始就不需要通过键盘来管理射击速度，机炮每次射出时候计算机炮CD，在每帧更新中来管理子弹填充速度
	//子弹填充速度为普通子弹填充速度，每个刷新率时间内填充1发，爆炸弹填充速度由玩家决定，具体填充速度根据布局文件
	//的数值。每个刷新时间内玩家可以点击按钮来发射爆炸弹，发射之后爆炸弹按钮失效一段时间。
	
	
	// Update is called once per frame
	void Update () {
		if (isOver) {
			return;
		}
		if (Time.time - fightScene.fightTime <= 5) {
			return;
		}
		for (int i = 0; i < 5; i++) {
			if (i < 3) {
				if (item_L [i].cd == 0 && item_L [i].useType == 1 && item_L [i].useMax > 0) {
					itemState [i].bUse = true;
				}
				if (item_L [i].cd != 0 && !itemState [i].bNull && item_L [i].useMax > 0) {
					if (item_L [i].useTime > Time.time) {
						itemState [i].bUse = false;
						fightScene.itemCD (i, (item_L [i].cd - item_L [i].useTime + Time.time) / item_L [i].cd);
					} else {
						itemState [i].bUse = true;
						fightScene.itemCD (i, (item_L [i].cd - item_L [i].useTime + Time.time) / item_L [i].cd);
					}
				}
				if (item_L [i].effectType == 7 && item_L [i].useMax > 0 && mineGun.nowBullet <= 0) {
					BtnClick (i);

				}
			}
		}

		if (mineGun.nowBullet <= 1) {
			bAddBullet = true;
		}
		if (bAddBullet && Time.time >= mineGun.bulletTime) {
			mineGun.nowBullet = mineGun.nowBullet + 1;
			if (mineGun.nowBullet > mineGun.bulletMax) {
				mineGun.nowBullet = mineGun.bulletMax;
				bAddBullet = false;
			}
			mineGun.bulletTime = Time.time + 1 / mineGun.reloadSpeed;
			fightScene.bulletChange (mineGun.nowBullet);
		}
		if (shellHit != 0 && Time.time >= shellHitTime) {
			shellHit = 0;
			fightScene.shellHitOver ();
			if (superShellID != 0) {
				if (superShellID == 11008) {
					superShellTime = Time.time + 5;
				}
				if (superShellID == 11009) {
					superShellTime = Time.time + 3;
				}
				if (superShellID == 11011) {
					superShellTime = Time.time + 3;
				}
			}
		}
		if (superShellID != 0) {
			if (Time.time < superShellTime) {
				if (superShellID == 11009) {
					enemyPlane.nowHp = enemyPlane.nowHp - enemyPlane.maxHp * 0.2f / 3 * Time.deltaTime;
					m_balanceData.shellAllHit = m_balanceData.shellAllHit + enemyPlane.maxHp * 0.2f / 3 * Time.deltaTime;
				}
			} else if (shellHit == 0) {
				superShellID = 0;
			}
		}
		if (isEnemyShell && Time.time >= enemyShellHitTime) {
			isEnemyShell = false;
			if (enemySuperShellID == 11010) {
				enemySuperShellID = 0;
			}
			m_balanceData.shellAllHurt = m_balanceData.shellAllHurt + enemyShellHit;
			minePlane.nowHp = minePlane.nowHp - enemyShellHit;
			GameObject.Find("warnAudio").GetComponent<AudioSource>().Stop();
			if (enemyShellHit > 0) {
				if (Globle.set_g) {
					iPhoneUtils.Vibrate(); //震动
					StartCoroutine(fightScene.Shake(1.0f));
				}
				if (Globle.set_a) {
					//命中声音
					GameObject.Find("missileHit").GetComponent<AudioSource>().Play();
				}
			} else {
				if (Globle.set_a) {
					//未击中声音
					GameObject.Find("missileMissing").GetComponent<AudioSource>().Play();
				}
			}
			for (int i = 0; i < 3; i++) {
				if (item_L [i].effectType == 3 && item_L [i].useMax > 0 && !itemState [i].bNull) {
					itemState [i].bUse = false;
				}
			}
			if (enemySuperShellID != 0) {
				if (enemySuperShellID == 11008) {
					enemySuperShellTime = Time.time + 5;
				}
				if (enemySuperShellID == 11009) {
					enemySuperShellTime = Time.time + 3;
				}
				if (enemySuperShellID == 11011) {
					enemySuperShellTime = Time.time + 3;
				}
			}
			
		}
		if (enemySuperShellID != 0) {
			if (Time.time < enemySuperShellTime) {
				if (enemySuperShellID == 11009) {
					minePlane.nowHp = minePlane.nowHp - minePlane.maxHp * 0.2f / 3 * Time.deltaTime;
					m_balanceData.shellAllHurt = m_balanceData.shellAllHurt + minePlane.maxHp * 0.2f / 3 * Time.deltaTime;
				}
			} else if (!isEnemyShell) {
				enemySuperShellID = 0;
			}
		}
		if (minePlane.nowHp <= 0) {
			isOver = true;

			//判断匹配任务是否完成
			if(m_taskEvent.taskGoldAward == 0)
			{
				fightScene.taskDone(false);
			}
			UnityEngine.Debug.Log("lose");
			Globle.lose++;

			Globle.isLastWin = false;
			if (Globle.streak < Globle.currentStreak) {
				Globle.streak = Globle.currentStreak;
			}
			minePlane.nowHp = 0;
			Globle.usedPlanWearExpend = (minePlane.maxHp - minePlane.nowHp) / minePlane.maxHp * 0.1f * minePlane.hardiness;
			Globle.fly_time += Mathf.FloorToInt(Time.time - fightScene.fightTime);
			Globle.lastFight = 0;
			Globle.saveData();
			fightScene.Balance (false, m_taskEvent.taskGoldAward, m_taskEvent.taskExpAward);
		}
		if (enemyPlane.nowHp <= 0) {
			isOver = true;

			//判断匹配任务是否完成
			if(m_taskEvent.taskGoldAward == 0)
			{
				fightScene.taskDone(false);
			}
			UnityEngine.Debug.Log("win");
			Globle.usedPlanWearExpend = (minePlane.maxHp - minePlane.nowHp) / minePlane.maxHp * 0.1f * minePlane.hardiness;
			//机体磨损
			Globle.currentStreak++;
			Globle.win++;
			Globle.isLastWin = true;
			if (Globle.streak < Globle.currentStreak) {
				Globle.streak = Globle.currentStreak;
			}
			Globle.fly_time += Mathf.FloorToInt(Time.time - fightScene.fightTime);
			Globle.lastFight = 1;
			Globle.saveData();
			fightScene.Balance (true, m_taskEvent.taskGoldAward, m_taskEvent.taskExpAward);

		}
	}
	
	
	//机炮CD
	public void gunCoolDown()
	{
		if (mineGun.nowHeat > 0)
		{
			if (mineGun.nowHeat / 1000 > 0.9f)
			{
				mineGun.nowHeat = mineGun.nowHeat - 150 * Time.deltaTime;
			}
			else if (mineGun.nowHeat / 1000 > 0.6f)
			{
				mineGun.nowHeat = mineGun.nowHeat - 225 * Time.deltaTime;
			}
			else if (mineGun.nowHeat / 1000 > 0)
			{
				mineGun.nowHeat = mineGun.nowHeat - 300 * Time.deltaTime;
			}
			if (mineGun.nowHeat < 0)
			{
				mineGun.nowHeat = 0;
			}
			fightScene.heatChange (mineGun.nowHeat / 1000);
		}
	}
	//计算炸弹CD
	public void aimAt()
	{
		for (int i = 0; i < 2; i++)
		{
			item_R [i].useTime = item_R [i].useTime + Time.deltaTime;
			if (item_R [i].cd != 0 && !shellState [i].bNull && item_R [i].useMax > 0) {
				if (item_R [i].useTime < item_R [i].cd) {
					shellState [i].bUse = false;
					fightScene.itemCD (i + 3, item_R [i].useTime / item_R [i].cd);
				} else {
					if (!shellState [i].bUse && Globle.set_a) {
						GameObject.Find ("iconAudio").GetComponent<AudioSource> ().Play ();
					}
					shellState [i].bUse = true;
					fightScene.itemCD (i + 3, item_R [i].useTime / item_R [i].cd);
				}
			}
		}
	}

	/// <summary>
	/// 通过Item的值来执行相对应的功能
	/// </summary>
	/// <param name="mark">物品序号.</param>
	public void BtnClick(int mark) {
		if (mark > 2) {
			for (int i = 0; i < 5; i++) {
				if (Globle.allMissiles [i]._id == "" + item_R [mark - 3].itemId) {
					Globle.allMissiles [i]._num = Globle.allMissiles [i]._num - 1;
					break;
				}
			}
			hurtDouble = Mathf.FloorToInt(item_R [mark - 3].useTime / item_R [mark - 3].cd);
			for (int i = 0; i < 2; i++) {
				if (!shellState [i].bNull) {
					shellState [i].bUse = false;
					item_R [i].useTime = 0;
				}
			}
			float random = Random.Range (0f, 100f);
			if (mark == 3) {
				superShellID = item_R [0].itemId;
				if (superShellID == 11010) {
					random = Random.Range (0f, 90f);
				}
			}
			if (random > 90) {
				shellAttack (4, mark);
			}
			else if (random > 65) {
				shellAttack (3, mark);
			}
			else if (random > 35) {
				shellAttack (1, mark);
				
			}
			else if (random > 15.000001f) {
				shellAttack (2, mark);
				
			}
			else if (random >= 0) {
				shellAttack (0, mark);
			}
			fightScene.itemCD (4, 0); //使用炸弹后闹钟消失
		}
		
		if (mark < 3) {
			item_L [mark].useMax = item_L [mark].useMax - 1;
			item_L [mark].useTime = Time.time + item_L [mark].cd;
			for (int i = 0; i < 5; i++) {
				if (Globle.allItems [i]._id == "" + item_L [mark].itemId) {
					Globle.allItems [i]._num = Globle.allItems [i]._num - 1;
					break;
				}
			}
			
			if (item_L [mark].effectType == 1) {
				fightScene.gunRepair.SetActive(true);
				minePlane.nowHp = minePlane.nowHp + minePlane.maxHp * item_L [mark].value;
				if (minePlane.nowHp > minePlane.maxHp) {
					minePlane.nowHp = minePlane.maxHp;
				}
			}
			if (item_L [mark].effectType == 2) {
				if (item_L [mark].range == 2) {
					fightScene.gunCool.SetActive(true);
					mineGun.nowHeat = 0;
					fightScene.heatChange (mineGun.nowHeat / 1000);
				}
				if (item_L [mark].range == 3) {
					for (int i = 0; i < 2; i++) {
						if (!shellState [i].bNull && item_R [i].useMax > 0) {
							item_R [i].useMax = item_R [i].useMax - 1;
							item_R [i].useTime = Time.time; //设置动作
						}
					}
				}
				
			}
			if (item_L [mark].effectType == 3) {
				itemState [mark].bUse = false;
				if (enemySuperShellID != 11010) {
					if (UnityEngine.Random.Range (0, 1f) < item_L [mark].value) {
						enemyShellHit = 0;
					}
				}
				for (int i = 0; i < 3; i++) {
					if (item_L [i].effectType == 3 && item_L [i].useMax > 0 && !itemState [i].bNull) {
						itemState [i].bUse = false;
					}
				}
			}
			if (item_L [mark].effectType == 7) {
				mineGun.nowBullet = mineGun.bulletMax;
			}
			if (item_L [mark].effectType == 9) {
				isSuperView = true;
				superViewMark = mark;
				superViewTime = Time.time + item_L [mark].value;
				fightScene.enemy.transform.localScale = new Vector3 (7, 7, 7);
				fightScene.ParticleScale (7);
			}
			if (item_L [mark].useMax == 0) {
				itemState [mark].bUse = false;
				fightScene.itemShowChange (mark, true);
			}
		}
	}
	/// <summary>
	/// 玩家机枪命中
	/// </summary>
	/// <param name="mark">Mark:0,1,2,3分别代表机枪命中的区域</param>
	public void HitEnemy(int mark) {
		//射击命中
		float hitSource = 0; //0部位的攻击力
		if (mark == 0) {
			hitSource = headHit;	//头部伤害1.2倍
		}
		if (mark == 1) {
			hitSource = wingHit; //翼部伤害0.6倍
		}
		if (mark == 2) {
			hitSource = bodyHit; //体侧伤害1.0
		}
		if (mark == 3) {
			hitSource = empennageHit; //垂尾伤害0.8
		}
		float baseHurt = hitSource * Random.Range(0.8f,1.2f);//命中偏移0.8-1.2倍
		float hit = mineGun.damage * baseHurt;//理论命中
		if (baseHurt > 1.0f) {
			hit = hit + mineGun.critDamager; //暴击命中
			m_balanceData.criticalNumber = m_balanceData.criticalNumber + 1;
			//判断是否触发任务6，7，8
			if(m_balanceData.criticalNumber == 8 && m_taskEvent.taskMath(6))
			{
				fightScene.taskDone(true);
			}
			if(m_balanceData.criticalNumber == 15 && m_taskEvent.taskMath(7))
			{
				fightScene.taskDone(true);
			}
			if(m_balanceData.criticalNumber == 30 && m_taskEvent.taskMath(8))
			{
				fightScene.taskDone(true);
			}
		}
		m_balanceData.gunAllHit = m_balanceData.gunAllHit + hit;
		m_balanceData.aimNumber = m_balanceData.aimNumber + 1;
		enemyPlane.nowHp = enemyPlane.nowHp - hit;
		//判断触发任务0，1，2 且防止任务重复提示
		if(m_balanceData.gunAllHit / enemyPlane.maxHp >= 0.3 && m_taskEvent.taskMath(0)){
			fightScene.taskDone(true);
		}
		if(m_balanceData.gunAllHit / enemyPlane.maxHp >= 0.6 && m_taskEvent.taskMath(1)){
			fightScene.taskDone(true);
		}
		if(m_balanceData.gunAllHit / enemyPlane.maxHp >= 0.9 && m_taskEvent.taskMath(2)){
			fightScene.taskDone(true);
		}
		if (hit != 0) {
			string sHurt = "" + Mathf.FloorToInt(hit);
			fightScene.mineAttack (sHurt);
		}
	}
	
	public void enemyFight(float hurt) {
		if (superShellID == 11011 && Time.time < superShellTime) {
			hurt = 0;
		}
		//计算机炮受击伤害
		m_balanceData.gunAllHurt = m_balanceData.gunAllHurt + hurt;
		minePlane.nowHp = minePlane.nowHp - hurt;
		float baseHurt = hurt / enemyGun.damage;
		fightScene.enemyAttack (baseHurt / 2);
	}
	
	public bool isAttack()
	{
		//修正玩家攻击
		if (Time.time >= mineGun.useTime && mineGun.nowBullet >= 1 && mineGun.nowHeat < 1000) {
			mineGun.nowBullet = mineGun.nowBullet - 1;
			if (mineGun.nowBullet == 0 && Globle.allBuff [2]._num > 0 && !buffIsUsed) {
				mineGun.nowBullet = mineGun.bulletMax;
				Globle.allBuff [2]._num = Globle.allBuff [2]._num - 1;
				buffIsUsed = true;
				GameObject.Find ("mineBuffSp_3").SetActive (false);
			}
			fightScene.bulletChange (mineGun.nowBullet);
			mineGun.useTime = Time.time + 1 / mineGun.firingRate;
			if (mineGun.nowHeat / 1000 > 0.9f)
			{
				mineGun.nowHeat = mineGun.nowHeat + mineGun.superHeat * 1.5f;
			}
			else if (mineGun.nowHeat / 1000 > 0.6f)
			{
				mineGun.nowHeat = mineGun.nowHeat + mineGun.superHeat * 1.25f;
			}
			else if (mineGun.nowHeat / 1000 >= 0)
			{
				mineGun.nowHeat = mineGun.nowHeat + mineGun.superHeat * 1.0f;
			}
			fightScene.heatChange (mineGun.nowHeat / 1000);
			m_balanceData.hitNumber = m_balanceData.hitNumber + 1;
			return true;
		}
		if (mineGun.nowHeat >= 1000) {
			fightScene.overHeat ();
		}
		if (mineGun.nowBullet <= 0 || mineGun.nowHeat >= 1000) {
			if (Globle.set_a) {
				//音效
				GameObject.Find ("reloadNeed").GetComponent<AudioSource> ().Play ();
			}
		}
		return false;
	}
	
	/// <summary>
	/// 发射炸弹，计算命中部位与伤害
	/// </summary>
	/// <param name="mark">机身损坏部位，Mark:0,1,2,3分别代表命中的区域，4为未命中</param>
	/// <param name="tag">炸弹按钮序号，3为主炸弹（伤害按道具使用翻倍）</param>
	public void shellAttack(int mark, int tag)
	{
		GameObject explosion = new GameObject ();
		Transform explosionTran = explosion.transform;
		float hitSource = 0; //头部伤害源
		if (mark == 0) {
			hitSource = headHit;	//头部伤害1.2倍
			explosionTran = GameObject.Find ("Explosion_m").transform;
			fightScene.shellHitMark = 2;
			//判断任务11是否完成
			if(m_taskEvent.taskMath(11))
			{
				fightScene.taskDone(true);
			}
		}
		if (mark == 1) {
			hitSource = wingHit;
			explosionTran = GameObject.Find ("Explosion_l").transform;
			fightScene.shellHitMark = 1;
		}
		if (mark == 2) {
			hitSource = bodyHit;
			explosionTran = GameObject.Find ("Explosion_m").transform;
			fightScene.shellHitMark = 2;
			if(m_taskEvent.taskMath(10))
			{
				fightScene.taskDone(true);
			}
		}
		if (mark == 3) {
			hitSource = empennageHit;
			explosionTran = GameObject.Find ("Explosion_m").transform;
			fightScene.shellHitMark = 2;
			if(m_taskEvent.taskMath(9))
			{
				fightScene.taskDone(true);
			}
		}
		if (mark == 4) {
			fightScene.shellHitMark = 4;
			hitSource = -1;
			superShellID = 0;
		}
		fightScene.shellHitAct (mark, explosionTran);
		float baseHurt = hitSource * Random.Range (0.8f, 1.2f);//命中偏移0.8-1.2倍
		float hurt = item_R [tag - 3].value * baseHurt;
		if (tag == 3) {
			hurt = item_R [tag - 3].value * item_R [1].value * baseHurt * hurtDouble;
		}
		hurtDouble = 0;
		if (superShellID != 11010) {
			Debug.Log(enemyAi.dodge());
			if (Random.Range(0, 1f) < enemyAi.dodge()) {
				hurt = -1;
				bDodge = true;
				fightScene.shellHitMark = 4;
			}
		}
		if (superShellID == 11010 || superShellID == 11007) {
			superShellID = 0;
		}
		shellHit = hurt;
		if (hurt > 0) {
			m_balanceData.shellAllHit = m_balanceData.shellAllHit + hurt;
			if(m_balanceData.shellAllHit / enemyPlane.maxHp >= 0.3 && m_taskEvent.taskMath(3)){
				fightScene.taskDone(true);
			}
			if(m_balanceData.shellAllHit / enemyPlane.maxHp >= 0.6 && m_taskEvent.taskMath(4)){
				fightScene.taskDone(true);
			}
			if(m_balanceData.shellAllHit / enemyPlane.maxHp >= 0.9 && m_taskEvent.taskMath(5)){
				fightScene.taskDone(true);
			}
		}
		shellHitTime = Time.time + 2;
	}
	
	public void enemyShellAttack(bool isSuper, float baseValue) {
		UnityEngine.Debug.Log("enemyShellAttack");
		enemyShellData = new itemData ();
		if (isSuper) {
			enemyShellData.itemId = enemyAi.enemySuperShell.itemId;
			enemyShellData.value = enemyAi.enemySuperShell.value;
			enemyShellData.cd = enemyAi.enemySuperShell.cd;
			enemyShellData.range = enemyAi.enemySuperShell.range;
			enemyShellData.effectType = enemyAi.enemySuperShell.effectType;
			enemyShellData.useType = enemyAi.enemySuperShell.useType;
			enemyShellData.useMax = enemyAi.enemySuperShell.useMax;
			enemyShellData.useTime = enemyAi.enemySuperShell.useTime;
		} else {
			enemyShellData.itemId = enemyAi.enemyShell.itemId;
			enemyShellData.value = enemyAi.enemyShell.value;
			enemyShellData.cd = enemyAi.enemyShell.cd;
			enemyShellData.range = enemyAi.enemyShell.range;
			enemyShellData.effectType = enemyAi.enemyShell.effectType;
			enemyShellData.useType = enemyAi.enemyShell.useType;
			enemyShellData.useMax = enemyAi.enemyShell.useMax;
			enemyShellData.useTime = enemyAi.enemyShell.useTime;
		}
		isEnemyShell = true;
		enemyShellHitTime = Time.time + 2;
		float random = Random.Range(0f, 100f);
		if (enemyShellData.itemId == 11010) {
			random = Random.Range(0f, 90f);
		}
		float hitSource = 0; //0部位的攻击力
		if (random > 100) {
			//命中弹片无损伤
			hitSource = 0;
		}else if (random > 90) {
			hitSource = empennageHit;//垂尾伤害0.8
		}
		else if (random > 70) {
			hitSource = wingHit;//翼部伤害0.6倍
		}
		else if (random > 40) {
			hitSource = bodyHit; //体侧伤害1.0
		}
		else if (random >= 0) {
			hitSource = headHit;	//头部伤害1.2倍
		}
		
		
		float baseHurt = hitSource * Random.Range(0.8f,1.2f);//命中偏移0.8-1.2倍
		float hurt = baseValue * baseHurt;
		if (enemyShellData.itemId > 11006) {
			enemySuperShellID = enemyShellData.itemId;
			hurt = enemyShellData.value * baseValue * baseHurt;
		}
		//蔽弹筒会使玩家伤害变0
		if (enemySuperShellID == 11007) {
			superShellID = 0;
		}
		//天剑会使玩家与敌方伤害变0
		if (superShellID == 11011 && Time.time < superShellTime) {
			hurt = 0;
		}
		enemyShellHit = hurt;
		for (int i = 0; i < 3; i++) {
			if (item_L[i].effectType == 3 && item_L[i].useMax > 0 && !itemState[i].bNull) {
				itemState[i].bUse = true;
				fightScene.itemLightAct(i);
			}
		}
		fightScene.showShellItem (enemyShellData.itemId);
	}
	
	public void hpCut(float value) {
		enemyPlane.nowHp = enemyPlane.nowHp - shellHit;
	}
}
