/*
 * Drives the end-of-battle results screen: it wires the NGUI buttons, shows a rank effect, then
 * opens the score summary, the streak reward boxes or the paid gift offers. The flow runs in a
 * fixed order. awardSureBtnClick spawns the rank effect and updates level and stars on a win.
 * Update destroys that effect after a short delay, or after a touch on phones, and calls
 * afterRankAct. afterRankAct branches on isWin into the gift panel, the first-win panel, the box
 * choice or closeBtnClick. Shared state lives in Globle and is persisted with Globle.saveData
 * after each change.
 */
using UnityEngine;
using System.Collections;

public class balanceBtn : MonoBehaviour {
	
	/// <summary>
	/// Start resets this to false, so it must be set after Start and before awardSureBtnClick.
	/// Every later step branches on it: the grade, the streak label, the level-up and which panel
	/// follows the rank effect.
	/// </summary>
	public bool isWin;			//胜利标志
	public GameObject textLabel;
	public GameObject goldLabel;
	
	public GameObject taskGoldLabel;
	public GameObject awardSureBtn;
	public GameObject awardPanel;
	
	public GameObject shopBtn;
	public GameObject winBtn;
	
	public GameObject levelSprite;			//等级
	public GameObject winningSprite;		//连胜图片
	public GameObject winningLabel;		//连胜数目
	public GameObject winBtnLabel;			//继续战斗上显示的连胜数
	
	public GameObject movePanel;
	public GameObject movePanelClose;
	public GameObject giftBtn_1;
	public GameObject giftBtn_2;
	public GameObject giftBtn_3;
	
	public GameObject choicePanel;
	public GameObject box_1;
	public GameObject box_2;
	public GameObject box_3;
	public GameObject sprite_1;
	public GameObject sprite_2;
	public GameObject sprite_3;
	public GameObject infoText;
	public GameObject awardBack;
	public GameObject sureBtn;
	
	public GameObject shellHitLabel;		// 命中率
	public GameObject weaponHitLabel;		// 命中率
	public GameObject hitRateLabel;		// 命中率
	public GameObject shellHurtLabel;		// 伤害
	public GameObject weaponHurtLabel;		// 伤害
	public GameObject rankGradeLabel;		// 评分
	public GameObject winGradeLabel;		// 连胜分
	public GameObject levelGradeLabel;		// 血量
	public GameObject allGradetLabel;		// 总分
	public GameObject maxGradeLabel;		// 最高总分
	
	public GameObject firstWinPanel;		// 第一次胜利提示
	
	
	/// <summary>
	/// Both are fetched in Start from this same GameObject. closeBtnClick reads all battle
	/// statistics from m_fightManager.
	/// </summary>
	private sensor m_sensor;
	private fightManager m_fightManager;
	
	/// <summary>
	/// Set by giftBtnClick and kept until the purchase result arrives. conFirmClicked reads its
	/// mmId, and billingFished passes it to giftInfo on success.
	/// </summary>
	public GiftData choosedGift;
	private GiftData[] allGifts;
	/// <summary>
	/// The three offers behind gift buttons 1 to 3, filled by giftShow. giftBtnClick indexes it by
	/// the button tag minus one.
	/// </summary>
	private GiftData[] show=new GiftData[3];
	
	
	/// <summary>
	/// Filled by boxShow with the "boxeffect" and "box" children of each spawned box. boxAct
	/// assumes boxShow ran first.
	/// </summary>
	private GameObject[] boxEffect=new GameObject[3];
	private GameObject[] boxModel=new GameObject[3];
	
	private GameObject infoObj;
	private GameObject rankEffect;
	/// <summary>
	/// Zero means no texture swap is pending. Update only acts when it is non-zero and reached,
	/// then clears it.
	/// </summary>
	private float rankChangeTime;

	/// <summary>
	/// Earliest time the rank effect may be dismissed; awardSureBtnClick sets it half a second
	/// ahead.
	/// </summary>
	private float markTime;
	/// <summary>
	/// The live rank effect instance. Update only runs its timed steps while this exists, and
	/// destroying it ends them.
	/// </summary>
	GameObject rank;
	
	//联网变量
	public mmCallback mm;
	
	
	/// <summary>
	/// Registers every click handler before Start runs, so the buttons work as soon as the panel is
	/// shown.
	/// </summary>
	void Awake(){
		
		initAllGifts();	
	
		rankChangeTime=0;		// 升级特效
		UIEventListener.Get(awardSureBtn).onClick=awardSureBtnClick;
		UIEventListener.Get(shopBtn).onClick=shopBtnClick;
		UIEventListener.Get(winBtn).onClick=winBtnClick;
		UIEventListener.Get(movePanelClose).onClick=closeBtnClick;
		
		UIEventListener.Get(giftBtn_1).onClick=giftBtnClick;
		// The tag carries the button's index as text. giftBtnClick compares it and GiftTips gets
		// it via int.Parse, so it must stay "1", "2" or "3".
		giftBtn_1.tag="1";
		UIEventListener.Get(giftBtn_2).onClick=giftBtnClick;
		giftBtn_2.tag="2";
		UIEventListener.Get(giftBtn_3).onClick=giftBtnClick;
		giftBtn_3.tag="3";
		
		UIEventListener.Get(sureBtn).onClick=closeBtnClick;
		UIEventListener.Get(box_1).onClick=boxBtnClick_1;
		UIEventListener.Get(box_2).onClick=boxBtnClick_2;
		UIEventListener.Get(box_3).onClick=boxBtnClick_3;
	}
	
	// Use this for initialization
	void Start () {
		// All three overlay panels start hidden; afterRankAct and closeBtnClick decide which one
		// appears.
		isWin=false;
		awardPanel.SetActive(false);
		movePanel.SetActive(false);
		choicePanel.SetActive(false);
		m_sensor=GetComponent<sensor>();
		m_fightManager=GetComponent<fightManager>();
	}
	
	/// <summary>
	/// Builds the score summary and shows awardPanel. It is used both as the close handler of the
	/// gift and box panels and directly by afterRankAct when no box reward is due.
	/// </summary>
	void closeBtnClick(GameObject button){
		movePanel.SetActive(false);
		choicePanel.SetActive(false);
		awardPanel.SetActive(true);
		
		// Accuracy part of the score. If aimNumber equals hitNumber it yields 50.
		int hit = Mathf.FloorToInt(m_fightManager.m_balanceData.aimNumber/m_fightManager.m_balanceData.hitNumber*50);
		// When hitNumber is zero, this discards whatever the division above produced and uses 0.
		if(m_fightManager.m_balanceData.hitNumber==0)
		{
			hit=0;
		}
		// Health part of the score: at full health, nowHp equal to maxHp, it yields 200. Negative
		// health is clamped to 0 below.
		int hp=Mathf.FloorToInt(m_fightManager.minePlane.nowHp/m_fightManager.minePlane.maxHp*200);
		
		if(hp<0)
		{
			hp=0;
		}
			
		if(isWin){
			winningSprite.GetComponent<UISprite>().spriteName="winning_streak";
			// Grade from accuracy plus health. Example: hit 50 and hp 200 give 250, which is above
			// 180, so the top sprite is used. Hit 25 and hp 100 give 125, which falls in the 90 to
			// 135 band and uses grade_b.
			int rank=hit+hp;
			if(rank>180){
				levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_a_";
			}else if(rank>135){
				levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_a";	
			}else if(rank>90){
				levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_b";	
			}else if(rank>44){
				levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_C";	
			}else if(rank>=0){
				levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_D";	
			}
			winningLabel.GetComponent<UILabel>().text=""+Globle.currentStreak;

		}else{
			// A loss always shows grade F and the failure streak sprite, whatever the score.
			winningSprite.GetComponent<UISprite>().spriteName="winning_streak_fail";
			levelSprite.GetComponent<UISprite>().spriteName="reward_text_grade_F";
			
			// On a loss the label shows one more than Globle.currentStreak, while a win shows the
			// value as is.
			winningLabel.GetComponent<UILabel>().text=""+(Globle.currentStreak+1);
		}
		
		// The continue button always advertises the next streak target, currentStreak + 1.
		winBtnLabel.GetComponent<UILabel>().text="挑战"+(Globle.currentStreak+1)+"连胜";
		
		shellHitLabel.GetComponent<UILabel>().text=""+Mathf.FloorToInt(m_fightManager.m_balanceData.shellAllHit);
		weaponHitLabel.GetComponent<UILabel>().text=""+Mathf.FloorToInt(m_fightManager.m_balanceData.gunAllHit);
		
		
		if(m_fightManager.m_balanceData.hitNumber==0)
		{
			hitRateLabel.GetComponent<UILabel>().text="0%";
		}else{
			hitRateLabel.GetComponent<UILabel>().text=""+Mathf.FloorToInt(m_fightManager.m_balanceData.aimNumber/m_fightManager.m_balanceData.hitNumber*50)+"%";
		}
		shellHurtLabel.GetComponent<UILabel>().text=""+Mathf.FloorToInt(m_fightManager.m_balanceData.shellAllHurt);
		weaponHurtLabel.GetComponent<UILabel>().text=""+Mathf.FloorToInt(m_fightManager.m_balanceData.gunAllHurt);
		
		rankGradeLabel.GetComponent<UILabel>().text=""+hit;
		// Streak bonus: 300 plus 50 per streak, so a streak of 2 gives 400.
		int winGrade=300+Globle.currentStreak*50;
		winGradeLabel.GetComponent<UILabel>().text=""+winGrade;
		levelGradeLabel.GetComponent<UILabel>().text=""+hp;
	
		// Total is accuracy plus streak bonus plus health. With hit 50, streak 2 and hp 200 it is
		// 650.
		int allGradet=hit+winGrade+hp;
		allGradetLabel.GetComponent<UILabel>().text=""+(hit+winGrade+hp);
		
		// Globle.score only ever rises here, so the best-total label shows the all-time maximum.
		if(allGradet>Globle.score)
		{
			Globle.score=allGradet;
		}
		Globle.saveData();
		
		
		maxGradeLabel.GetComponent<UILabel>().text=""+Globle.score;
		awardPanel.SetActive(true);
	}
	
	void shopBtnClick(GameObject button){
		Application.LoadLevel("Store");
	}


	
	/// <summary>
	/// After a loss with a streak above 1, the player gets the ContinueStreak prompt under "Anchor"
	/// instead of leaving. Every other case returns to ReadyRoomScene.
	/// </summary>
	void winBtnClick(GameObject button){
		
		if(!isWin){
			if(Globle.currentStreak>1){
				GameObject continueStreakPrefab=Resources.Load("Prefab/ContinueStreak",typeof(GameObject)) as GameObject;
        		GameObject continueStreakPrompt=Instantiate(continueStreakPrefab)as GameObject; 
			    continueStreakPrompt.transform.parent=GameObject.Find("Anchor").transform;
			    continueStreakPrompt.transform.localScale=new Vector3(1f,1f,1f);
			}else{
				Application.LoadLevel("ReadyRoomScene");
			}
			
		}else{
			Application.LoadLevel("ReadyRoomScene");
		}
	}
	
	/// <summary>
	/// Starts the rank sequence: hides the balance view through sensor and puts the rank effect in
	/// front of "Main Camera". On a win it also advances the star and level progress.
	/// </summary>
	void awardSureBtnClick(GameObject button){
		
		m_sensor.BalanceHide();
		GameObject effectObj=Resources.Load("Models/Items/Rank/effects/rank_effects",typeof(GameObject)) as GameObject;
        rank=Instantiate(effectObj)as GameObject;                                                  
        // Update will not dismiss the effect before this time, which keeps an immediate input from
        // skipping it.
        markTime=Time.time + 0.5f;
        rank.transform.parent=GameObject.Find("Main Camera").transform;
        rank.transform.localPosition=new Vector3(1.6f,0,4.5f);
		rank.transform.localScale=new Vector3(1f,1f,1f);
		rank.transform.localRotation=Quaternion.identity;
		
        // The scene must contain "cuberoot" with a test component. Its starandmetal call runs only
        // on a win that is below the cap.
        test testScript = GameObject.Find("cuberoot").GetComponent<test>();

        Debug.Log("--------------1");
		if(isWin){
            // Level 4 with 3 stars is the cap; a win there changes nothing and saves nothing.
            if (Globle.lv != 4 || Globle.star != 3)
            {
                Debug.Log("--------------2");

                testScript.starandmetal(1);


                Globle.star ++;
                // Three stars make a level. Level 2 with 3 stars becomes star 4 here, then level 3
                // with star 1.
                if (Globle.star > 3)
                {
                    Globle.lv++;
                   
                    Globle.star = Globle.star-3;
                  

                }

                Globle.saveData();
            }
			
            
		}
	}
	
	/// <summary>
	/// Called from Update once the rank effect is gone. A loss opens the gift offers; a win opens
	/// the first-win panel, a streak box choice or the plain summary.
	/// </summary>
	public void afterRankAct(){
		if(!isWin){
			movePanel.SetActive(true);
			GameObject temPrefab=Resources.Load("Prefab/infoFrame",typeof(GameObject)) as GameObject;
        	infoObj=Instantiate(temPrefab)as GameObject; 
		    infoObj.transform.parent=movePanel.transform;
		    infoObj.transform.localScale=new Vector3(1f,1f,1f);
		    // The info frame is created hidden inside movePanel.
		    infoObj.SetActive(false);
			 
			giftShow();
			// Stretches the backdrop to the screen aspect at a fixed width of 1280. A 1920x1080
			// screen gives 1280*1080/1920 = 720.
			GameObject.Find("blackSprite").GetComponent<UISprite>().SetDimensions(1280,1280*Screen.height/Screen.width);
		}else{
			// The flag alternates on each win. A win with 0 stores 1 and shows firstWinPanel. A
			// win with 1 stores 0 and goes on to the streak rewards.
			if(Globle.isFirstWin==0){
				Globle.isFirstWin=1;
				Globle.saveData();
				firstWinPanel.SetActive(true);
			}else{
				Globle.isFirstWin=0;
				Globle.saveData();
				// Only streaks 3, 6, 9 and 10 give a box choice. Every branch below picks the same
				// prefab name, and the >=10 test only ever sees 10 here.
				if(Globle.currentStreak==3||Globle.currentStreak==6||Globle.currentStreak==9||Globle.currentStreak==10){
					string s=string.Empty;
					if(Globle.currentStreak==3){
						s="boxeffects1";
					}
					if(Globle.currentStreak==6){
						s="boxeffects1";
					}
					if(Globle.currentStreak==9){
						s="boxeffects1";
					}
					if(Globle.currentStreak>=10){
						s="boxeffects1";
					}
					choicePanel.SetActive(true);
					// The award backdrop and the three result sprites stay hidden until waitShow
					// reveals them after a box is opened.
					awardBack.SetActive(false);
					boxShow(s);
					
					GameObject.Find("blackSprite").GetComponent<UISprite>().SetDimensions(1280,1280*Screen.height/Screen.width);
					sprite_1.SetActive(false);
					sprite_2.SetActive(false);
					sprite_3.SetActive(false);
				}else{
					// No box reward is due, so the summary opens at once, as if the close button
					// had been pressed.
					closeBtnClick(sureBtn);
				}
				
			}
			
			
		}
	}
	
	void rankAct(){
		rankEffect.SetActive(true);
		rank.transform.FindChild("Rank_anima").gameObject.animation.Play();
		rankChangeTime=Time.time+1.0f;
	}
	
	/// <summary>
	/// Picks the offer matching the button tag, then opens an info panel and wires its Confirm
	/// button to start the order.
	/// </summary>
	void giftBtnClick(GameObject button){
		Debug.Log(button.tag);
		if(button.tag=="1"){
			choosedGift=show[0];
		}
		if(button.tag=="2"){
			choosedGift=show[1];
		}
		if(button.tag=="3"){
			choosedGift=show[2];
		}
		
		int money = Mathf.FloorToInt(choosedGift.costRMB);
		
		GameObject payTips =Instantiate(Resources.Load("prefab/giftInfoPanel",typeof(GameObject))) as GameObject;
 		payTips.transform.parent=movePanel.transform;
				payTips.transform.localScale=new Vector3(1f,1f,1f);
				payTips.transform.localPosition=new Vector3(0f,0,0); 
				
				GiftTips giftTips=payTips.GetComponent<GiftTips>();
				giftTips.type=int.Parse(button.tag);
				giftTips.init();
				
				
				// The lookup is by scene path, so it only works after the panel above is
				// instantiated. It finds the first "Board/Confirm" in the scene.
				GameObject Confirm = GameObject.Find("Board/Confirm");
				UIEventListener.Get(Confirm).onClick=conFirmClicked;
	}
	
	/// <summary>
	/// Purchase result callback. Only the exact string "true" counts as success; then the chosen
	/// gift is applied through giftInfo and the data is saved.
	/// </summary>
	public void billingFished(string info){
		
		GameObject alert=Instantiate(Resources.Load("prefab/Alert",typeof(GameObject))) as GameObject;
			alert.transform.parent=movePanel.transform;
			alert.transform.localScale=new Vector3(1f,1f,1f);
			// The negative z appears to place the alert in front of the other movePanel content.
			alert.transform.localPosition=new Vector3(0f,0,-525.2236f); 	
			
		AlertScprit alertScprit=alert.GetComponent<AlertScprit>();	
		if(info=="true"){
			alertScprit.setTitle("购买成功！");
			
			new giftInfo(){choosedGift=choosedGift}.purchaseSucced();
			Globle.saveData();
		}else{
			alertScprit.setTitle("购买失败！");
		}
	}

	
	/// <summary>
	/// Removes the info panel by its clone name, then starts the order with the chosen gift's mmId
	/// through mm; the result comes back through billingFished.
	/// </summary>
	void conFirmClicked(GameObject button){
		
		Destroy(GameObject.Find("giftInfoPanel(Clone)"));
		
		
		Debug.Log(choosedGift.mmId);
		mm.order(choosedGift.mmId);
	}
	
	
	/// <summary>
	/// Box 1 is on the left (x -280). The picked box gets the low value when the roll is at least
	/// 0.6 (40%), the middle value from 0.27 to 0.6 (33%), and the high value otherwise (27%). The
	/// other two values go to the other slots in random order. With a streak of 3 the values are
	/// 350, 400 and 450.
	/// </summary>
	void boxBtnClick_1(GameObject button){
		
		boxAct(sprite_1);
		float a=Random.Range(0f,1f);
		if(a>=0.6f){
			addText("+"+(200+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(250+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}
		}else if(a>=0.27f){
			addText("+"+(250+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			
			}
		}else if(a>=0f){
			addText("+"+(300+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(250+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			
			}
		}
		
	}
	
	/// <summary>
	/// Same draw as boxBtnClick_1, but the picked value goes to the middle slot (x 0) and the rest
	/// go left and right.
	/// </summary>
	void boxBtnClick_2(GameObject button){
		
		boxAct(sprite_2);
		float a=Random.Range(0f,1f);
		if(a>=0.6f){
			addText("+"+(200+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(250+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}
		}else if(a>=0.27f){
			addText("+"+(250+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			
			}
		}else if(a>=0f){
			addText("+"+(300+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			}else{
				addText("+"+(250+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			
			}
		}
	}
	
	
	/// <summary>
	/// Same draw again, with the picked value at the right slot (x 280).
	/// </summary>
	void boxBtnClick_3(GameObject button){
		boxAct(sprite_3);
		float a=Random.Range(0f,1f);
		if(a>=0.6f){
			addText("+"+(200+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(250+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			}
		}else if(a>=0.27f){
			addText("+"+(250+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(300+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			}else{
				addText("+"+(300+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			
			}
		}else if(a>=0f){
			addText("+"+(300+50*Globle.currentStreak),new Vector3(280f,-100f,-526f));
			if(Random.Range(0f,1f)<0.5f){
				addText("+"+(200+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(250+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			}else{
				addText("+"+(250+50*Globle.currentStreak),new Vector3(-280f,-100f,-526f));
				addText("+"+(200+50*Globle.currentStreak),new Vector3(0f,-100f,-526f));
			
			}
		}
	}
	
	/// <summary>
	/// Hiding all three click targets allows only one pick. It then opens every box and enables its
	/// effect at once, and after one second marks the chosen result sprite.
	/// </summary>
	private void boxAct(GameObject obj){
		box_1.SetActive(false);
		box_2.SetActive(false);
		box_3.SetActive(false);
		StartCoroutine(waitShow(obj,1));
		for(int i=0;i<3;i++){
			boxModel[i].transform.FindChild("boxAni").gameObject.animation.Play();
			boxEffect[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// After the delay, reveals the result backdrop, the streak text and all three result sprites.
	/// It adds a Frame_Light highlight as a child of obj, the picked box's sprite.
	/// </summary>
	public IEnumerator waitShow(GameObject obj,float time){  

		yield return new WaitForSeconds(time); 
		awardBack.SetActive(true);
		infoText.GetComponent<UILabel>().text="这是"+Globle.currentStreak+"连胜奖励";
		sprite_1.SetActive(true);
		sprite_2.SetActive(true);
		sprite_3.SetActive(true);
		
		UIAtlas atlas = Resources.Load("Atlas/UI_C",typeof(UIAtlas))as UIAtlas;
		UISprite frameLight = NGUITools.AddSprite(obj, atlas, "Frame_Light");
		frameLight.transform.localPosition=new Vector3(0f,0f,0f);
		
	}
	
	/// <summary>
	/// Each value becomes a new UILabel under choicePanel at depth 10, built hidden. It appears
	/// after the same one-second delay as waitShow, so the numbers show together with the result
	/// sprites.
	/// </summary>
	private void addText(string numText,Vector3 position){
		Font font=Resources.Load("Atlas/fly",typeof(Font)) as Font;
		GameObject  label=NGUITools.AddChild(choicePanel);
		UILabel text=label.AddComponent<UILabel>();
		text.keepCrispWhenShrunk=UILabel.Crispness.Never;
		text.GetComponent<UILabel>().depth=10;
		text.GetComponent<UILabel>().trueTypeFont=font;
		text.GetComponent<UILabel>().fontSize=40;
		text.GetComponent<UILabel>().text=numText;
		text.transform.localPosition=position;
		label.SetActive(false);
		StartCoroutine(waitShowText(label,1));
	}
	
	public IEnumerator waitShowText(GameObject obj,float time){  
		yield return new WaitForSeconds(time); 
		obj.SetActive(true);
	}
	
	
	// Update is called once per frame
	void Update () {
		// This only fires after rankAct has set rankChangeTime. It changes the main texture on the
		// shared Rank_001 material asset, so anything else using that material changes too.
		if(rank&&Time.time>=rankChangeTime&&rankChangeTime!=0){
			rankChangeTime=0;

            Material tmpMaterial;
            tmpMaterial = Resources.Load("Models/Items/Rank/Materials/Rank_001", typeof(Material)) as Material;
            Texture tmp;
            tmp = Resources.Load("Models/Items/Rank/rankMap/Rank_002", typeof(Texture)) as Texture;
            tmpMaterial.mainTexture = tmp;
		}
		
		// After markTime, a phone waits for the first touch to end, while other platforms dismiss
		// at once. Destroying rank stops this block from running again before afterRankAct runs.
		if(rank&&Time.time>markTime){
			if(Globle.isPhone){
				if (Input.touchCount > 0) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						Destroy(rank);
						afterRankAct();
					}
				}
			}else{
				Destroy(rank);
				afterRankAct();
			}
		}
		
	}
	
	/// <summary>
	/// Spawns three copies of the named box prefab across choicePanel at x -278, 11 and 300, each
	/// scaled by 17. It keeps references to their "boxeffect" and "box" children, with the effects
	/// off until boxAct.
	/// </summary>
	void boxShow(string name){
		GameObject tempPrefab=Resources.Load("Models/Items/BOX/BOXeffects/"+name,typeof(GameObject)) as GameObject;
        GameObject[] tempObject=new GameObject[3]; 
		for(int i=0;i<3;i++){
			tempObject[i]=Instantiate(tempPrefab)as GameObject;                                            
	        tempObject[i].transform.parent=choicePanel.transform;
	        boxEffect[i]=tempObject[i].transform.FindChild("boxeffect").gameObject;
	        boxModel[i]=tempObject[i].transform.FindChild("box").gameObject;
	        boxEffect[i].SetActive(false);
	        tempObject[i].transform.localPosition=new Vector3(-278+i*289,-83,-246);
			tempObject[i].transform.localScale=new Vector3(17f,17f,17f);
		}
		
	}
	
	/// <summary>
	/// The loss screen always offers the same three entries: indices 4, 9 and 8 of allGifts.
	/// </summary>
	void giftShow(){

		show[0]=allGifts[4];
		show[1]=allGifts[9];
		show[2]=allGifts[8];
	}
	
	/// <summary>
	/// Fixed table of ten purchasable gifts. giftId and giftNum are parallel arrays, item id and
	/// amount. mmId is the code sent to mm.order, and only indices 4, 8 and 9 are offered on this
	/// screen.
	/// </summary>
	void initAllGifts(){
		
		allGifts=new GiftData[10];
		
		//大袋银子，count为-1时，表示不限次数购买
		allGifts[0].id="15001";
		allGifts[0].count=-1;
		allGifts[0].addGold=340000;
		allGifts[0].addMoney=0;
		allGifts[0].costMoney=29;
		allGifts[0].costRMB=29;
		allGifts[0].name="大袋银币";
		allGifts[0].giftId=new int[]{};
		allGifts[0].giftNum=new int[]{};
		allGifts[0].mmId="MM_PAYCODE_PLACEHOLDER_04";

		//中袋银子，count为-1时，表示不限次数购买
		allGifts[1].id="15002";
		allGifts[1].count=-1;
		allGifts[1].addGold=210000;
		allGifts[1].addMoney=0;
		allGifts[1].costMoney=19;
		allGifts[1].costRMB=19;
		allGifts[1].name="中袋银币";
		allGifts[1].giftId=new int[]{};
		allGifts[1].giftNum=new int[]{};
		allGifts[1].mmId="MM_PAYCODE_PLACEHOLDER_05";

		//小袋银子，count为-1时，表示不限次数购买
		allGifts[2].id="15003";
		allGifts[2].count=-1;
		allGifts[2].addGold=900000;
		allGifts[2].addMoney=0;
		allGifts[2].costMoney=9;
		allGifts[2].costRMB=9;
		allGifts[2].name="小袋银币";
		allGifts[2].giftId=new int[]{};
		allGifts[2].giftNum=new int[]{};
		allGifts[2].mmId="MM_PAYCODE_PLACEHOLDER_06";

		allGifts[3].id="15004";
		// Unlike the others, this entry has a count of 1 rather than -1, so it is not marked
		// unlimited.
		allGifts[3].count=1;
		allGifts[3].addGold=500;
		allGifts[3].addMoney=5;
		allGifts[3].costMoney=0;
		allGifts[3].costRMB=0.01f;
		allGifts[3].name="优惠大礼包";
		allGifts[3].giftId=new int[]{};
		allGifts[3].giftNum=new int[]{};
		allGifts[3].mmId="MM_PAYCODE_PLACEHOLDER_07";
		
		//生命炸弹*5 +生命+量*5；
		allGifts[4].id="15005";
		allGifts[4].count=-1;
		allGifts[4].addGold=0;
		allGifts[4].addMoney=0;
		allGifts[4].costMoney=10;
		allGifts[4].costRMB=1f;
		allGifts[4].name="生命礼包";
		allGifts[4].giftId=new int[]{11012,11013};
		allGifts[4].giftNum=new int[]{5,5};
		allGifts[4].mmId="002";
		
		//闪避炸弹*60;
		allGifts[5].id="15006";
		allGifts[5].count=-1;
		allGifts[5].addGold=0;
		allGifts[5].addMoney=0;
		allGifts[5].costMoney=8;
		allGifts[5].costRMB=8;
		allGifts[5].name="闪避礼包";
		allGifts[5].giftId=new int[]{11016};
		allGifts[5].giftNum=new int[]{60};
		allGifts[5].mmId="MM_PAYCODE_PLACEHOLDER_10";
		
		//追踪炸弹+左右炸弹+上下炸弹+扇形炸弹+连环炸弹 
		allGifts[6].id="15007";
		allGifts[6].count=-1;
		allGifts[6].addGold=0;
		allGifts[6].addMoney=0;
		allGifts[6].costMoney=6;
		allGifts[6].costRMB=6;
		allGifts[6].name="导弹礼包";
		allGifts[6].giftId=new int[]{11007,11008,11009,11010,11011};
		allGifts[6].giftNum=new int[]{10,10,10,10,10};
		allGifts[6].mmId="MM_PAYCODE_PLACEHOLDER_11";
		
		//强震炸弹*1+机枪子弹*10
		allGifts[7].id="15008";
		allGifts[7].count=-1;
		allGifts[7].addGold=0;
		allGifts[7].addMoney=0;
		allGifts[7].costMoney=15;
		allGifts[7].costRMB=15;
		allGifts[7].name="武器礼包1";
		allGifts[7].giftId=new int[]{10004,11018};
		allGifts[7].giftNum=new int[]{1,10};
		allGifts[7].mmId="MM_PAYCODE_PLACEHOLDER_12";
		
		//r8,y8飞机+外星电弧炮+机枪子弹*10
		allGifts[8].id="15009";
		allGifts[8].count=-1;
		allGifts[8].addGold=0;
		allGifts[8].addMoney=0;
		allGifts[8].costMoney=100;
		allGifts[8].costRMB=10;
		allGifts[8].name="飞机礼包";
		allGifts[8].giftId=new int[]{12008,11017};
		allGifts[8].giftNum=new int[]{1,10};
		allGifts[8].mmId="015";
		
		//等离子光束炮+机枪子弹*10
		allGifts[9].id="15010";
		allGifts[9].count=-1;
		allGifts[9].addGold=0;
		allGifts[9].addMoney=0;
		allGifts[9].costMoney=200;
		allGifts[9].costRMB=20;
		allGifts[9].name="武器礼包";
		allGifts[9].giftId=new int[]{10007,11018};
		allGifts[9].giftNum=new int[]{1,10};
		allGifts[9].mmId="016";
	}
}
