// The dogfight: the chase camera carrying the fight's scripts, the HUD (bars, countdown, crosshair, heat and
// bullets, items and missiles, warnings), the audio, the rank badge, and the results: outcome, award, loss offers,
// first-win offer, streak boxes and the score panel.
using UnityEngine;

public static class FightScene {
	[Scene("FightScene")]
	static void Build() {
		// The chase camera: behind the enemy's start (0, 0, 15), looking ahead; its skybox child.
		GameObject cam = Make.Go("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -50f);
		Camera world = cam.AddComponent<Camera>();
		Make.Go("Skybox", cam).AddComponent<Skybox>();

		GameObject panel = Common.UiRoot();
		GameObject uiRoot = panel.transform.parent.gameObject;
		Camera gui = uiRoot.transform.FindChild("Camera").gameObject.AddComponent<Camera>();
		gui.orthographic = true;
		gui.orthographicSize = 1f;

		// Start runs in this order: the sensor takes the pilot's plane's follow speeds, then the fight manager sets
		// them from the two planes' speeds (5 and 7 times their ratio), quick enough to keep the enemy in the sights.
		sensor s = cam.AddComponent<sensor>();
		s.worldcamera = world;
		s.guiCamera = gui;
		Hud(panel, s);
		cam.AddComponent<fightManager>();
		cam.AddComponent<EnemyAI>();
		cam.AddComponent<TaskEvent>();
		balanceBtn balance = cam.AddComponent<balanceBtn>();
		balance.mm = Billing(cam, "BalanceBilling", 2);
		balance.mm.balance = balance;

		Make.Go("Anchor", uiRoot);
		Results(uiRoot, balance);
		Badge();
		GameObject audio = Make.Go("Audio", null);
		foreach (string name in new[] { "gunHitAudio", "warnAudio", "missileHit", "missileMissing", "reloadNeed", "iconAudio", "missileAudio", "countAudio", "countEndAudio" }) {
			Make.Go(name, audio).AddComponent<AudioSource>();
		}
	}

	// The HUD in the main panel (hidden when the results come up).
	static void Hud(GameObject panel, sensor s) {
		foreach (bool mine in new[] { true, false }) {
			string side = mine ? "mine" : "enemy";
			GameObject bar = Make.Go(side + "HpBar", panel);
			UISprite fore = Make.Sprite(bar, side + "Fore", "HpBar");
			HpBarAct show = Make.Go(side + "ShowBar", bar).AddComponent<HpBarAct>();
			show.back = Make.Sprite(show.gameObject, "Back", "HpBarBack").gameObject;
			show.fore = Make.Sprite(show.gameObject, "Fore", "HpBarShow").gameObject;
			show.hpCursor = Make.Sprite(show.gameObject, "ShowCursor", "HpCursor").gameObject;
			show.foreValue = 1f;
			GameObject cursor = Make.Sprite(bar, side + "HpCursor", "HpCursor").gameObject;
			GameObject rate = Make.Label(bar, side + "HpRate", "50%").gameObject;
			GameObject name = Make.Label(bar, side + "Name", string.Empty).gameObject;
			GameObject up = Make.Sprite(bar, side + "HpUp", "HpUp").gameObject;
			for (int i = 1; i <= (mine ? 3 : 2); i++) {
				Make.Sprite(bar, side + "BuffSp_" + i, "Buff" + i);
			}
			if (mine) {
				s.mineFore = fore.gameObject; s.mineShowBar = show.gameObject; s.mineHpCursor = cursor;
				s.mineHpRate = rate; s.mineName = name; s.mineHpUp = up;
			} else {
				s.enemyFore = fore.gameObject; s.enemyShowBar = show.gameObject; s.enemyHpCursor = cursor;
				s.enemyHpRate = rate; s.enemyName = name; s.enemyHpUp = up;
			}
		}
		s.enemyHpBar_s = Slider(panel, "enemyHpSmall", "HpSmall");
		s.gameStartTime = Make.Label(panel, "GameStartTime", string.Empty).gameObject;
		// The start banner and the task fade in sliding, hold and fade out; the task result rises; sensor puts them back.
		s.gameStart = Make.Sprite(panel, "GameStart", "start").gameObject;
		Banner(s.gameStart, new Vector3(0, 120, 0), new Vector3(0, 0, 0));
		s.taskDes = Make.Sprite(panel, "TaskDes", "task").gameObject;
		s.desLabel = Make.Label(s.taskDes, "Des", string.Empty).gameObject;
		Banner(s.taskDes, new Vector3(-400, 325, 0), new Vector3(-250, 325, 0)).label = s.desLabel;
		s.taskResult = Make.Go("TaskResult", panel);
		s.taskResult.transform.localPosition = new Vector3(438, 165, 0);
		s.taskResult.AddComponent<LabelAct>().position = new Vector3(438, 215, 0);
		s.resultSprite = Make.Sprite(s.taskResult, "Result", string.Empty).gameObject;

		// Crosshair (shrinking from 2 to 1 on target), its centre, the missile's aim, the missile cool-down clock.
		Make.Sprite(panel, "aimPoint", "point_001").transform.localScale = new Vector3(2f, 2f, 2f);
		Make.Sprite(panel, "aimPoint1", "point_003");
		Make.Sprite(panel, "shellAim", "shellAim");
		Make.Sprite(Make.Go("CD", panel), "CDSprite", "CD").fillAmount = 0f;
		s.bullet = Make.Go("Bullet", panel);
		s.bulletLabel = Make.Label(s.bullet, "BulletNum", string.Empty).gameObject;
		s.heatBar = Slider(panel, "HeatBar", "Heat");
		s.heatBarMark = Make.Sprite(s.heatBar, "HeatMark", "HeatMark").gameObject;
		s.heatBar.GetComponent<UISlider>().value = 0f;

		// Overlays: low life, the incoming missile's warning and icon, the charged missile's power.
		s.lifeSprite = Fade(panel, "LifeSprite", "life");
		s.missileWarn = Fade(panel, "MissileWarn", "warn");
		s.shellSprite = Fade(panel, "ShellSprite", "Missile00");
		s.shellPowerLabel = Make.Label(panel, "ShellPower", "100%").gameObject;

		// Items 1-3 (two chosen, the third the dodge skill) and missiles 1-2 (the chosen one, the plane's own).
		for (int i = 1; i <= 5; i++) {
			string kind = i <= 3 ? "Item" : "Shell";
			int n = i <= 3 ? i : i - 3;
			GameObject btn = Make.Button(panel, kind + "Btn_" + n, null, null);
			Make.Sprite(btn, kind + "Back_" + n, "Frame_Item_Empty");
			Make.Sprite(btn, kind + "Sprite_" + n, string.Empty);
			Make.Label(btn, kind + "Label_" + n, string.Empty);
			Make.Sprite(btn, kind + "Mask_" + n, "Mask");
			Make.Sprite(btn, kind + "Light_" + n, "Light");
		}
	}

	static GameObject Slider(GameObject parent, string name, string sprite) {
		GameObject go = Make.Go(name, parent);
		go.AddComponent<UISlider>().foregroundWidget = Make.Sprite(go, "Fore", sprite);
		return go;
	}

	static GameObject Fade(GameObject parent, string name, string sprite) {
		GameObject go = Make.Sprite(parent, name, sprite).gameObject;
		go.AddComponent<FadeAct>();
		return go;
	}

	// The results, outside the HUD: the outcome panel, the score panel, the loss offers, the streak boxes and the
	// first-win offer (each opened by balanceBtn).
	static void Results(GameObject uiRoot, balanceBtn b) {
		GameObject result = Make.Go("balancePanel", uiRoot);
		Make.Sprite(result, "WinPanel", "win");
		Make.Sprite(result, "LosePanel", "lose");
		b.textLabel = Make.Label(result, "ResultText", string.Empty).gameObject;
		b.goldLabel = Make.Label(result, "Gold", "0").gameObject;
		b.taskGoldLabel = Make.Label(result, "TaskGold", "0").gameObject;
		b.awardSureBtn = Make.Button(result, "AwardSureBtn", null, null);

		GameObject award = b.awardPanel = Make.Go("AwardPanel", uiRoot);
		b.levelSprite = Make.Sprite(award, "Grade", string.Empty).gameObject;
		b.winningSprite = Make.Sprite(award, "Winning", string.Empty).gameObject;
		b.winningLabel = Make.Label(award, "WinningNum", string.Empty).gameObject;
		b.shellHitLabel = Make.Label(award, "ShellHit", string.Empty).gameObject;
		b.weaponHitLabel = Make.Label(award, "WeaponHit", string.Empty).gameObject;
		b.hitRateLabel = Make.Label(award, "HitRate", string.Empty).gameObject;
		b.shellHurtLabel = Make.Label(award, "ShellHurt", string.Empty).gameObject;
		b.weaponHurtLabel = Make.Label(award, "WeaponHurt", string.Empty).gameObject;
		b.rankGradeLabel = Make.Label(award, "RankGrade", string.Empty).gameObject;
		b.winGradeLabel = Make.Label(award, "WinGrade", string.Empty).gameObject;
		b.levelGradeLabel = Make.Label(award, "LevelGrade", string.Empty).gameObject;
		b.allGradetLabel = Make.Label(award, "AllGrade", string.Empty).gameObject;
		b.maxGradeLabel = Make.Label(award, "MaxGrade", string.Empty).gameObject;
		b.shopBtn = Make.Button(award, "ShopBtn", null, null);
		b.winBtn = Make.Button(award, "WinBtn", null, null);
		b.winBtnLabel = Make.Label(b.winBtn, "Label", string.Empty).gameObject;

		GameObject move = b.movePanel = Make.Go("MovePanel", uiRoot);
		Make.Sprite(move, "blackSprite", "black");
		b.giftBtn_1 = Make.Button(move, "GiftBtn_1", null, null);
		b.giftBtn_2 = Make.Button(move, "GiftBtn_2", null, null);
		b.giftBtn_3 = Make.Button(move, "GiftBtn_3", null, null);
		b.movePanelClose = Make.Button(move, "MoveClose", null, null);

		GameObject choice = b.choicePanel = Make.Go("ChoicePanel", uiRoot);
		Make.Sprite(choice, "blackSprite", "black");
		b.box_1 = Make.Button(choice, "Box_1", null, null);
		b.box_2 = Make.Button(choice, "Box_2", null, null);
		b.box_3 = Make.Button(choice, "Box_3", null, null);
		b.sprite_1 = Make.Sprite(choice, "BoxSprite_1", "Frame_Box").gameObject;
		b.sprite_2 = Make.Sprite(choice, "BoxSprite_2", "Frame_Box").gameObject;
		b.sprite_3 = Make.Sprite(choice, "BoxSprite_3", "Frame_Box").gameObject;
		b.awardBack = Make.Go("AwardBack", choice);
		b.infoText = Make.Label(b.awardBack, "InfoText", string.Empty).gameObject;
		b.sureBtn = Make.Button(b.awardBack, "SureBtn", null, null);

		// First win: the offer of 30 of each item for 30 by SMS (order 020), through its own billing.
		GameObject first = b.firstWinPanel = Make.Hidden(Make.Go("FirstWinPanel", uiRoot));
		FirstWin firstWin = first.AddComponent<FirstWin>();
		firstWin.balance = b;
		firstWin.mm = Billing(first, "FirstWinBilling", 4);
		firstWin.mm.firstWinObj = firstWin;
		firstWin.spLabel = Make.Go("spLabel", first);
		Make.Label(firstWin.spLabel, "Label", string.Empty);
		firstWin.normalLabel = Make.Label(first, "normalLabel", "短信资费").gameObject;
		firstWin.infoLable = Make.Label(first, "Info", string.Empty);
		firstWin.btnLable = Make.Label(Make.Button(first, "FirstWinBuy", first, "buyCallBack"), "Label", "领 取");
		Make.Button(first, "FirstWinClose", first, "closeCallBack");
	}

	// The rank badge: cuberoot (test) with its three stars, beside it the medal and the stars' lights.
	static void Badge() {
		GameObject badge = Make.Go("Badge", null);
		test t = Make.Go("cuberoot", badge).AddComponent<test>();
		t.metal = Part(badge, "Medal").transform;
		for (int i = 0; i < 3; i++) {
			Part(t.gameObject, "Star" + (i + 1));
			t.starLight[i] = Make.Go("StarLight" + (i + 1), badge).transform;
		}
		for (int i = 0; i < t.metals.Length; i++) {
			t.metals[i] = new Material(Shader.Find("Diffuse")) { name = "Rank_00" + i };
		}
		t.starColor[0] = new Material(Shader.Find("Diffuse")) { name = "StarDark", color = new Color(0.3f, 0.3f, 0.3f) };
		t.starColor[1] = new Material(Shader.Find("Diffuse")) { name = "StarLit", color = new Color(1f, 0.85f, 0.2f) };
	}

	static GameObject Part(GameObject parent, string name) {
		GameObject go = Make.Go(name, parent);
		go.AddComponent<Renderer>();
		go.AddComponent<Animator>();
		return go;
	}

	static mmCallback Billing(GameObject owner, string name, int type) {
		mmCallback mm = Make.Go(name, owner).AddComponent<mmCallback>();
		mm.type = type;
		return mm;
	}

	static FadeInAndOut Banner(GameObject go, Vector3 from, Vector3 to) {
		go.transform.localPosition = from;
		FadeInAndOut fade = go.AddComponent<FadeInAndOut>();
		fade.position_1 = from;
		fade.position_2 = to;
		return fade;
	}
}
