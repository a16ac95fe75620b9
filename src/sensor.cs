/*
 * Runs the player's camera and HUD for one dogfight against a single enemy plane, reading combat
 * state from the fightManager on the same object and drawing it with NGUI widgets. Awake caches
 * scene objects by name and hides overlays. Start spawns the enemy, the player's gun and the
 * damage fires, then fills five slots (three items, two missiles) from fightManager state. Each
 * Update the camera either chases the enemy or, while shellHit is set, flies a short missile run
 * that resolves once and leaves missileRunState at 2, so normal following can be restored later.
 * FixedUpdate runs a five-second countdown, then aiming raycasts, touch firing, HP bars and fire
 * effects. Public methods update the display on demand; shellHitAct starts a missile run and
 * shellHitOver ends it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Expects fightManager, balanceBtn and TaskEvent components on this same GameObject, since Awake,
/// Start and FixedUpdate fetch them with GetComponent.
/// </summary>
public class sensor : MonoBehaviour
{
	/// <summary>
	/// Replaced in Start by the instantiated enemy model; Update and FixedUpdate read its transform
	/// every frame, so both rely on Start having run.
	/// </summary>
	public GameObject enemy;
	
	/// <summary>
	/// worldcamera projects the enemy to screen pixels and guiCamera maps that point back into UI
	/// space, which places the small enemy HP bar, the missile aim and the damage numbers over the
	/// enemy.
	/// </summary>
	public Camera worldcamera;
	public Camera guiCamera;
	
	/// <summary>
	/// Five slots: indexes 0 to 2 are item buttons and indexes 3 and 4 are missile buttons. Awake
	/// overwrites whatever the inspector assigned.
	/// </summary>
	public itemBtn[] m_itemBtn;
	public GameObject bulletLabel;
	public GameObject heatBar;
	public GameObject heatBarMark;
	public GameObject enemyHpBar_s;
	public GameObject bullet;
	public GameObject lifeSprite;
	public GameObject mineHpUp;
	public GameObject enemyHpUp;
	public GameObject mineHpRate;
	public GameObject enemyHpRate;
	public GameObject gameStartTime;
	public GameObject moveMark;
	public GameObject taskDes;
	public GameObject desLabel;
	public GameObject taskResult;
	public GameObject resultSprite;
    public GameObject gameStart;
	public GameObject missileWarn;
	
	private Transform myTransform;
	private Vector3 g;
	/// <summary>
	/// Device acceleration captured once in Start.
	/// </summary>
	private Vector3 initG;
	private float mineHpNow;
	private float enemyHpNow;
	private GameObject enemyHpBar;
	private GameObject mineHpBar;
	public GameObject enemyFore;
	public GameObject mineFore;
	public GameObject enemyShowBar;
	public GameObject mineShowBar;
	public GameObject shellSprite;
	public GameObject shellPowerLabel;
	private GameObject CDObj;
	private GameObject aimObj;
	private GameObject shellAimObj;
	private GameObject alertObj;
	public GameObject winBalance;
	public GameObject loseBalance;
	private GameObject mainPanel;
	
	private GameObject[] gunL;
	private GameObject[] gunR;
	private GameObject shell;
	private GameObject shellEffect;
	/// <summary>
	/// True from shellHitAct until shellHitOver or Balance. While it is set, the camera flies the
	/// missile run instead of chasing, the gun UI is hidden, and touch firing and slot cooldown
	/// display are suppressed.
	/// </summary>
	private bool shellHit=false;
	/// <summary>
	/// Point the camera looks at during a missile run. shellHitAct supplies it, and when no damage
	/// is pending Update moves it beside the enemy each frame.
	/// </summary>
	private Transform hitPoint;
	private balanceBtn balance;
	public GameObject balancePanel;
	
	public GameObject mineName;
	public GameObject enemyName;
	public GameObject mineHpCursor;
	public GameObject enemyHpCursor;
	
	
	fightManager m_fightManager;
	GameObject mineGun;
	GameObject gunHitAudio;
	/// <summary>
	/// Toggles between 0 and 1 so the icon sound in itemCD plays once when missile charge reaches 2
	/// and once when it reaches 3, rather than on every call.
	/// </summary>
	int shellAudioMark=0;
	
	/// <summary>
	/// Time.time at Start. The five seconds after it are the countdown in FixedUpdate, and Update
	/// skips the super-view and slot-frame refresh until then.
	/// </summary>
	public float fightTime;
	private GameObject gunOverload;
	private GameObject gunLevelup;
	private GameObject gunFire;
	private GameObject planefireM;
	private GameObject planefireL;
	private GameObject planefireS;
	public GameObject gunRepair;
	public GameObject gunCool;
	private GameObject enemyFire;
	/// <summary>
	/// Only compared here. A value of 4 stops Update from re-aiming at hitPoint after the first run
	/// frame, lets a missed run end at speed 270, and enables the enemy roll dodge.
	/// </summary>
	public int shellHitMark=0;
	
	/// <summary>
	/// Starts at 1, meaning a missile run may still fly and resolve.
	/// </summary>
	private int missileRunState=1;
	
	public GameObject mainCamera;
	/// <summary>
	/// Saved in Start so Shake can offset a fresh copy every frame without the offsets piling up.
	/// </summary>
	private Matrix4x4 originalProjection;
	float timer;
	/// <summary>
	/// Scale last applied by ParticleScale. Dividing by it first makes each call set sizes to base
	/// times scale instead of compounding. Sizes start at base with scaleMark 1; ParticleScale(4)
	/// gives base×4, and a second ParticleScale(4) gives (base×4/4)×4, which is base×4 again.
	/// </summary>
	float scaleMark=1f;
	
	AssetBundle bundle;
	
	
	//跟随
	public float followSpeed = 1.57f; //跟随的速度	
	/// <summary>
	/// Forward speed of the camera during a missile run. It grows by 150 per second from 150 and is
	/// set back to 150 when the run is restored.
	/// </summary>
	float speed = 150f;
	/// <summary>
	/// Enemy TurnSpeed saved on every chase frame, so it can be put back after a missile run forces
	/// it to 0.
	/// </summary>
	float turnSpeedMark=30f;
	/// <summary>
	/// Distance behind the enemy, along its local back direction, that the chase camera aims for.
	/// </summary>
	public float followDist = 17f;
	public float followAngleSpeed = 3.1f;
	Vector3 DestructedObjectVelocity = Vector3.zero;
	
	/// <summary>
	/// GameObject.Find only returns active objects, so each overlay is found first and kept in a
	/// field, then hidden with SetActive(false). After that it can be shown again through the
	/// field.
	/// </summary>
	void Awake(){
		Resources.UnloadUnusedAssets();
		myTransform = transform;
		enemyHpBar = GameObject.Find("enemyHpBar");
		mineHpBar = GameObject.Find("mineHpBar");
		CDObj = GameObject.Find("CD");
		aimObj = GameObject.Find("aimPoint");
		shellAimObj = GameObject.Find("shellAim");
		winBalance = GameObject.Find("WinPanel");
		loseBalance = GameObject.Find("LosePanel");
		mainPanel = GameObject.Find("Panel");
		shellAimObj.SetActive(false);
		winBalance.SetActive(false);
		loseBalance.SetActive(false);
		balancePanel = GameObject.Find("balancePanel");
		balancePanel.SetActive(false);
		mineHpCursor.SetActive(false);
		enemyHpCursor.SetActive(false);
		shellSprite.SetActive(false);
		// Sizes the full-screen overlay to width 1280 with the screen's aspect, using integer
		// math. A 1920×1080 screen gives 1280×1080/1920 = 720, so the overlay is 1280×720.
		lifeSprite.GetComponent<UISprite>().SetDimensions(1280, 1280*Screen.height/Screen.width);
		lifeSprite.SetActive(false);
		enemyShowBar.SetActive(false);
		mineShowBar.SetActive(false);
		taskDes.SetActive(false);
		taskResult.SetActive(false);
        gameStart.SetActive(false);
		missileWarn.SetActive(false);
		shellPowerLabel.SetActive(false);
		
		balance = GetComponent<balanceBtn>();
		
		m_itemBtn = new itemBtn[5];
		// Slots below 3 look up Item*_1 to Item*_3 (i+1). Slots 3 and 4 look up Shell*_1 and
		// Shell*_2 (i-2).
		for(int i=0;i<5;i++){
			m_itemBtn[i] = new itemBtn();
			if(i<3){
				m_itemBtn[i].btn = GameObject.Find("ItemBtn_"+(i+1));
				m_itemBtn[i].back = GameObject.Find("ItemBack_"+(i+1));
				m_itemBtn[i].sprite = GameObject.Find("ItemSprite_"+(i+1));
				m_itemBtn[i].label = GameObject.Find("ItemLabel_"+(i+1));
				m_itemBtn[i].mask = GameObject.Find("ItemMask_"+(i+1));
				m_itemBtn[i].light = GameObject.Find("ItemLight_"+(i+1));
			}else{
				m_itemBtn[i].btn = GameObject.Find("ShellBtn_"+(i-2));
				m_itemBtn[i].back = GameObject.Find("ShellBack_"+(i-2));
				m_itemBtn[i].sprite = GameObject.Find("ShellSprite_"+(i-2));
				m_itemBtn[i].label = GameObject.Find("ShellLabel_"+(i-2));
				m_itemBtn[i].mask = GameObject.Find("ShellMask_"+(i-2));
				m_itemBtn[i].light = GameObject.Find("ShellLight_"+(i-2));
			}
		}
		// One handler per button, so each handler hard-codes its own slot index.
		UIEventListener.Get(m_itemBtn[0].btn).onClick = buttonClick_0;
		UIEventListener.Get(m_itemBtn[1].btn).onClick = buttonClick_1;
		UIEventListener.Get(m_itemBtn[2].btn).onClick = buttonClick_2;
		UIEventListener.Get(m_itemBtn[3].btn).onClick = buttonClick_3;
		UIEventListener.Get(m_itemBtn[4].btn).onClick = buttonClick_4;
		
		gunHitAudio = GameObject.Find("gunHitAudio");
		mainCamera = GameObject.Find("Main Camera");
	}
	
	/// <summary>
	/// Runs after every Awake, so the cached UI objects already exist. The enemy must be spawned
	/// before the DodgerControl setup and the fire scaling below.
	/// </summary>
	void Start(){
		// On phones, tells the Android activity through JNI that the fight has started. The using
		// blocks dispose the Java references.
		if(Globle.isPhone){
			using (AndroidJavaClass unityPlayer = 
				new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = 
					unityPlayer.GetStatic<AndroidJavaObject>(
						"currentActivity")) {
					Debug.Log("-------begin");
				    activity.Call("gameStart","true");
				}
			}
		}
		
		if(Globle.set_a){
			// Plays every AudioSource on the audio camera only when Globle.set_a is on. The same
			// flag guards each AudioSource.Play call in this class.
			AudioSource[] audios = GameObject.FindWithTag("audioCamera").GetComponents<AudioSource>();
			for(int i=0;i<audios.Length;i++){
				audios[i].Play();
			}
		}
		
		m_fightManager = GetComponent<fightManager>();
		// Chase tuning comes from the player's plane data and replaces the inspector values.
		followSpeed = m_fightManager.minePlane.followSpeed;
		followAngleSpeed = m_fightManager.minePlane.followAngleSpeed;
		//敌机
		Debug.Log("Models/plane/planeeffects/"+m_fightManager.enemyPlane.modelId);
		// Loads the enemy model by modelId, places it 15 units ahead and scales it by 4. The
		// super-view reset in Update returns to the same scale.
		enemy = Instantiate(Resources.Load("Models/plane/planeeffects/"+m_fightManager.enemyPlane.modelId,typeof(GameObject))) as GameObject;
        enemy.transform.position= new Vector3(0,0,15f);
		enemy.transform.localScale = new Vector3(4,4,4);
		
		planefireM = GameObject.Find("planefire-M");
		planefireM.SetActive(false);
		planefireL = GameObject.Find("planefire-L");
		planefireL.SetActive(false);
		planefireS = GameObject.Find("planefire-S");
		planefireS.SetActive(false);
		// Must run after the three planefire references are cached just above, because
		// ParticleScale reads them. The enemy is also scaled to 4 earlier in Start, so the
		// particles are scaled to match.
		ParticleScale(4);
		// Retextures the object tagged "model" with the enemy's chartletId map. FindWithTag
		// returns a single object.
		GameObject.FindWithTag("model").renderer.material.mainTexture=(Texture)Resources.Load("Models/plane/planemap/"+m_fightManager.enemyPlane.chartletId);
		// Enemy evasion settings: TurnSpeed is Globle.enemyTurnSpeed divided by 10, so 300 gives
		// 30.
		enemy.AddComponent<DodgerControl>();
		DodgerControl dodgerControl = enemy.GetComponent<DodgerControl>();
		dodgerControl.RollTurnPower = 200;
		dodgerControl.TurnSpeed = Globle.enemyTurnSpeed/10f;
        dodgerControl.TurnCycleTime = Globle.enemyTurnCycleTime;
		
		// Muzzle fire parented to the enemy at local z -18. It stays hidden until enemyAttack
		// shows it.
		enemyFire = Instantiate(Resources.Load("Models/plane/firestars/enemyFire",typeof(GameObject))) as GameObject;
		enemyFire.transform.parent = enemy.transform;
		enemyFire.transform.localPosition = new Vector3(0, 0, -18);
		enemyFire.SetActive(false);
		
		// gunNumber is gunId minus 10000, so gunId 10002 loads "gun02_animation".
		int gunNumber = m_fightManager.mineGun.gunId - 10000;
		mineGun = Instantiate(Resources.Load("Models/gun/guneffects/gun0"+gunNumber+"_animation",typeof(GameObject))) as GameObject;
		mineGun.transform.localPosition = new GunTransform().getGunPosition(gunNumber)+new Vector3(0,0,-10);
		mineGun.transform.parent = mainCamera.transform;
		// WrapMode.Once plays the firing animation for a single pass. FixedUpdate restarts it
		// while firing and uses isPlaying to drive the gunFire effect.
		mineGun.animation.wrapMode = WrapMode.Once;
		mineGun.animation.Stop();
		// Gun effects are found while active and then hidden, so the cached references can show
		// them later.
		gunRepair = GameObject.Find("repair");
		gunRepair.SetActive(false);
		gunOverload = GameObject.Find("gun_overload");
		gunOverload.SetActive(false);
		gunLevelup = GameObject.Find("gun_levelup");
		gunLevelup.SetActive(false);
		gunFire = GameObject.Find("gunfire");
		gunFire.SetActive(false);
		gunCool = GameObject.Find("cooling");
		gunCool.SetActive(false);
		
		GetComponentInChildren<Skybox>().material = (Material)Resources.Load("skybox/skybox"+1);
		// Stores the projection for Shake and starts the five-second countdown clock.
		originalProjection = mainCamera.camera.projectionMatrix;
		fightTime = Time.time;
		
		mineName.GetComponent<UILabel>().text = Globle.name;
		enemyName.GetComponent<UILabel>().text = Globle.enemyName;
		
		// For each slot: clear the cooldown mask, hide the glow and bind a FadeAct to its sprite,
		// then choose the frame and icon from itemState (slots 0 to 2) or shellState (slots 3 and
		// 4).
		for(int i=0;i<5;i++){
			m_itemBtn[i].mask.GetComponent<UISprite>().fillAmount = 0;
            m_itemBtn[i].light.SetActive(false);
			m_itemBtn[i].light.AddComponent<FadeAct>();
			FadeAct fadeAct = m_itemBtn[i].light.GetComponent<FadeAct>();
			fadeAct.sprite = m_itemBtn[i].light.GetComponent<UISprite>();
			if(i<3){
				if(m_fightManager.itemState[i].bNull){
					m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty03";
					m_itemBtn[i].sprite.SetActive(false);
					m_itemBtn[i].label.SetActive(false);
				}else{
					m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty";
					Debug.Log(m_fightManager.itemState[i].ID);
					// Item IDs above 11020 share the Skill110210 icon. Any other ID builds its
					// name from "Item" plus the ID, so 11005 becomes Item11005.
					if(m_fightManager.itemState[i].ID>11020){
						m_itemBtn[i].sprite.GetComponent<UISprite>().spriteName = "Skill110210";
					}else{
						m_itemBtn[i].sprite.GetComponent<UISprite>().spriteName = "Item"+m_fightManager.itemState[i].ID;
					}
					// A null show text hides the item label. For missile slots, a null show leaves
					// the label's existing text.
					if(m_fightManager.itemState[i].show!=null){
						m_itemBtn[i].label.GetComponent<UILabel>().text = m_fightManager.itemState[i].show;
					}else{
						m_itemBtn[i].label.SetActive(false);
					}
				}
			}else{
				if(m_fightManager.shellState[i-3].bNull){
					m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty01";
					m_itemBtn[i].sprite.SetActive(false);
					m_itemBtn[i].label.SetActive(false);
				}else{
					m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty";
					// Missile IDs below 11007 use the shared Missile00 icon, the same rule
					// showShellItem applies.
					if(m_fightManager.shellState[i-3].ID<11007){
						m_itemBtn[i].sprite.GetComponent<UISprite>().spriteName = "Missile00";
					}else{
						m_itemBtn[i].sprite.GetComponent<UISprite>().spriteName = "Missile"+m_fightManager.shellState[i-3].ID;
					}
					if(m_fightManager.shellState[i-3].show!=null){
						m_itemBtn[i].label.GetComponent<UILabel>().text = m_fightManager.shellState[i-3].show;
					}
				}
			}
		}
		initG = new Vector3(Input.acceleration.x,Input.acceleration.y,Input.acceleration.z);
		// Hides the buff icon for each of the first three buffs whose count is zero.
		for(int i=0;i<3;i++){
			if(Globle.allBuff[i]._num==0){
				GameObject.Find("mineBuffSp_"+(i+1)).SetActive(false);
			}
		}
		
		
		Resources.Load("Models/Missile/missile_effects/missile01",typeof(GameObject));
	}
	
	/// <summary>
	/// Coroutine that reads PlaneAssets.assetbundle from the data folder, instantiates its main
	/// asset, then unloads the bundle with false so the instantiated objects keep their assets.
	/// </summary>
	IEnumerator LoadGameObject() {
 		//Load the AssetBundle file from Application.dataPath
    	string path = string.Format("file://{0}/PlaneAssets.assetbundle", Application.dataPath);
    	WWW bundle = new WWW(path);
    	yield return bundle;
 
 
		//Load the object from the AssetBundle
    	yield return Instantiate(bundle.assetBundle.mainAsset);
		bundle.assetBundle.Unload(false);
	}
	
	/// <summary>
	/// Item handlers forward to BtnClick only when fightManager reports the slot usable. The index
	/// passed matches the slot.
	/// </summary>
	void buttonClick_0(GameObject button){
		if(m_fightManager.itemState[0].bUse){
			m_fightManager.BtnClick(0);
		}
	}
	void buttonClick_1(GameObject button){
		if(m_fightManager.itemState[1].bUse){
			m_fightManager.BtnClick(1);
		}
	}
	
	/// <summary>
	/// Slot 2 also hides its glow, which itemLightAct may have turned on.
	/// </summary>
	void buttonClick_2(GameObject button){
		if(m_fightManager.itemState[2].bUse){
			m_fightManager.BtnClick(2);
			if(m_itemBtn[2].light.activeSelf){
				m_itemBtn[2].light.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Fires the first missile. It hands slot 3 to fightManager, hides the charge label, resets the
	/// mask tint, plays the launch sound and spawns a missile model as a child of this camera
	/// object.
	/// </summary>
	void buttonClick_3(GameObject button){
		
		if(m_fightManager.shellState[0].bUse){
			m_fightManager.BtnClick(3);
			if(shellPowerLabel.activeSelf){
				shellPowerLabel.SetActive(false);
				m_itemBtn[3].mask.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
				m_itemBtn[3].mask.GetComponent<UISprite>().alpha = 100/255.0f;
			}
			if(Globle.set_a){
				GameObject.Find("missileAudio").GetComponent<AudioSource>().Play();
			}
			int missileNumber = 1;
			// IDs 11007 to 11009 map to missile02 to missile04, and any other ID uses missile01.
			// For example, 11008 - 11005 = 3 loads missile03.
			if(m_fightManager.shellState[0].ID<11010&&m_fightManager.shellState[0].ID>11006){
				missileNumber = m_fightManager.shellState[0].ID - 11005;
			}
			shell = Instantiate(Resources.Load("Models/Missile/missile_effects/missile0"+missileNumber,typeof(GameObject))) as GameObject;
			// Update destroys shell on any frame where shellHit is false, so the model survives
			// only once shellHitAct has started a run.
			shell.transform.parent = transform;
			shell.transform.localPosition = new Vector3(0,-0.55f,1.94f);
			shell.transform.localRotation = Quaternion.Euler(-90,0,0);
		}
	}
	
	/// <summary>
	/// The second missile slot always spawns missile01, whatever shellState[1].ID holds.
	/// </summary>
	void buttonClick_4(GameObject button){
		
		if(m_fightManager.shellState[1].bUse){
			m_fightManager.BtnClick(4);
			if(shellPowerLabel.activeSelf){
				shellPowerLabel.SetActive(false);
				m_itemBtn[3].mask.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
				m_itemBtn[3].mask.GetComponent<UISprite>().alpha = 100/255.0f;
			}
			if(Globle.set_a){
				GameObject.Find("missileAudio").GetComponent<AudioSource>().Play();
			}
			shell = Instantiate(Resources.Load("Models/Missile/missile_effects/missile01",typeof(GameObject))) as GameObject;
			shell.transform.parent = transform;
			shell.transform.localPosition = new Vector3(0,-0.55f,1.94f);
			shell.transform.localRotation = Quaternion.Euler(-90,0,0);
		}
	}
	
	/// <summary>
	/// Enters missile-camera mode. It sets shellHit, hides the CD, aim, gun, all five buttons, ammo
	/// and heat bar, swaps the reticle sprite, shows the missile aim over the enemy and stores the
	/// look-at transform. The tag parameter is not read.
	/// </summary>
	public void shellHitAct(int tag, Transform position){
		shellHit = true;
		CDObj.SetActive(false);
		aimObj.SetActive(false);
		mineGun.SetActive(false);
		for(int i=0;i<5;i++){
			m_itemBtn[i].btn.SetActive(false);
		}
		bullet.SetActive(false);
		heatBar.SetActive(false);
		
		GameObject.Find("aimPoint1").GetComponent<UISprite>().spriteName = "point_002";
		shellAimObj.SetActive(true);
		shellAimObj.transform.position = enemy.transform.position;
		hitPoint = position;
	}
	
	void Update(){
		//是否退回到菜单
		if(Application.platform == RuntimePlatform.Android)
		{
			// alertObj prevents stacking: a new SelectAlert is created only while the field holds
			// no live alert.
			if(Input.GetKeyDown(KeyCode.Escape) && alertObj == null)
			{
				Debug.Log("back");
				GameObject obj=alertObj=Instantiate(Resources.Load("Prefab/SelectAlert") as GameObject) as GameObject;
            	obj.transform.parent = GameObject.Find("Anchor").transform;
            	obj.transform.localPosition = new Vector3(0,0,0);
            	obj.transform.localScale = new Vector3(1, 1, 1);
				obj.GetComponent<SelectAlert>().initAlert(3);
			}
		}
		
		
		// Fetched each frame. The run branch forces TurnSpeed to 0, and the restore block writes
		// back turnSpeedMark.
		DodgerControl enemyDodgerControl = enemy.GetComponent<DodgerControl>();
		// missileRunState 2 means a missile run has finished, by a hit, a timeout or Balance. Once
		// shellHit is cleared, the aim sprite and the enemy turn speed are restored and the camera
		// speed is reset to 150 before normal following resumes.
		if(!shellHit&&missileRunState==2){
			GameObject shellaim1 = GameObject.Find("aimPoint1");
			if(shellaim1)shellaim1.GetComponent<UISprite>().spriteName = "point_003";
			shellAimObj.SetActive(false);
			Debug.Log(turnSpeedMark);
			enemyDodgerControl.TurnSpeed = turnSpeedMark;
			missileRunState = 1;
			speed = 150;
		}
		// Chase: the camera slerps its position toward a point followDist behind the enemy and
		// rotates toward a point 2 units above it. Both rates are multiplied by deltaTime, so
		// followSpeed 1.57 at 60 fps covers about 2.6% of the remaining gap each frame.
		if(!shellHit){
			if(shell)Destroy(shell);
			Vector3 newChaseTarget = enemy.transform.TransformPoint(-Vector3.forward * followDist);
			transform.position = Vector3.Slerp(transform.position, newChaseTarget, followSpeed * Time.deltaTime);
			// Saved on every chase frame so the value is current when a run zeroes it.
			turnSpeedMark = enemyDodgerControl.TurnSpeed;
			
			Vector3 relativePos = myTransform.forward;
			relativePos = enemy.transform.TransformPoint(Vector3.up*2) - transform.position;
			relativePos.Normalize();
			Quaternion rotation = Quaternion.LookRotation(relativePos);
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, rotation, followAngleSpeed * Time.deltaTime);
		}
		// After Balance hides the main panel, the run and slot code below stops, but the chase
		// above keeps going.
		if(!mainPanel.activeSelf)return;
		if(shellHit){
			// With no missile damage pending (fightManager.shellHit of 0 or less), hitPoint is
			// kept one unit to the enemy's local left so the camera keeps tracking it.
			if(m_fightManager.shellHit<=0){
				//跟随镜头移动
				hitPoint.position = enemy.transform.TransformPoint(-Vector3.right);
				print("hitPoint");
			Debug.Log(hitPoint.position.x);
			}
			
			// TurnSpeed is forced to 0 just below, so the first condition holds only on the first
			// run frame. With shellHitMark 4 the camera therefore keeps its first direction while
			// the enemy may dodge; otherwise it re-aims every frame.
			if(enemyDodgerControl.TurnSpeed!=0){
				transform.LookAt(hitPoint);
			}
			if(shellHitMark!=4){
				transform.LookAt(hitPoint);
			}
			enemyDodgerControl.TurnSpeed = 0;
			float dist = Vector3.Distance(transform.position,enemy.transform.position);
			
			print("dist");
			Debug.Log(dist);
			
			print("speed");
			Debug.Log(speed);
			// Run in progress: speed rises by 150 per second from 150, reaching 240 after 0.6 s,
			// 255 after 0.7 s and 270 after 0.8 s, and the camera moves forward at that speed.
			if(missileRunState==1){
				// Resolves at speed 255 or within 20 units. A positive fightManager.shellHit
				// applies that damage and shows the number. Otherwise the miss sound plays unless
				// it is already playing, and the missile is nudged along the view.
				if(speed>=255||dist<20){
					print("speed");
					Debug.Log(speed);
					
					if(m_fightManager.shellHit>0){
						if(Globle.set_a){
							GameObject.Find("missileHit").GetComponent<AudioSource>().Play();
						}
						m_fightManager.hpCut(m_fightManager.shellHit);
						mineAttack(""+Mathf.FloorToInt(m_fightManager.shellHit));
						Destroy(shell);
						// Damage is applied once only, because missileRunState 2 stops this branch
						// from running again.
						missileRunState = 2;
					}else{
						if(Globle.set_a && !GameObject.Find("missileMissing").GetComponent<AudioSource>().isPlaying){
							GameObject.Find("missileMissing").GetComponent<AudioSource>().Play();
						}
						shell.transform.position+=transform.forward*Time.deltaTime;
					}
				}
				// From speed 240 or within 30 units, the missile aim is blanked and hidden just
				// before the run resolves.
				if(speed>240||dist<30){
					
					if(shellAimObj.activeSelf){
						GameObject.Find("aimPoint1").GetComponent<UISprite>().spriteName = "";
						shellAimObj.SetActive(false);
					}
				}
				// A hit resolves at 255 first, so reaching 270 with shellHitMark 4 ends a missed
				// run. Without mark 4, a missed run keeps state 1 until shellHit is cleared.
				if(speed>=270&&shellHitMark==4){
					shellAimObj.SetActive(false);
					missileRunState = 2;
				}
				
				speed+=Time.deltaTime * 150;
				transform.position += transform.forward * Time.deltaTime * speed;
			}
			// Re-applied every run frame with the enemy's current scale. Because of scaleMark, the
			// sizes do not change while the scale stays the same.
			ParticleScale(enemy.transform.localScale.x);
			//敌机躲闪
			if(shellHitMark==4){
				if(m_fightManager.bDodge&&!enemyDodgerControl.IsUsingRollTurnDodge){
					enemyDodgerControl.IsUsingRollTurnDodge = true;
					enemyDodgerControl.RollTurnPower = 500;
				}
			}
		}
		
		
				
		if(Time.time - fightTime>5){
			if(m_fightManager.isSuperView){
				// Whole seconds remaining, floored, so 10.7 s left shows 10. A result of 0 means
				// under one second is left: super view ends, its slot icon hides and the enemy
				// returns to scale 4 with matching fires.
				int superViewTimeTemp = Mathf.FloorToInt(m_fightManager.superViewTime - Time.time);
				if(superViewTimeTemp==0){
					if(m_fightManager.isSuperView){
						m_fightManager.isSuperView = false;
						m_itemBtn[m_fightManager.superViewMark].sprite.SetActive(false);
						m_itemBtn[m_fightManager.superViewMark].label.SetActive(false);
						enemy.transform.localScale = new Vector3(4,4,4);
						ParticleScale(4);
					}
				}else{
					// While super view lasts, its slot shows the remaining seconds as a large,
					// half-transparent number.
					m_itemBtn[m_fightManager.superViewMark].sprite.SetActive(true);
					m_itemBtn[m_fightManager.superViewMark].label.SetActive(true);
					UILabel itemLabel = m_itemBtn[m_fightManager.superViewMark].label.GetComponent<UILabel>();
					itemLabel.text = ""+superViewTimeTemp;
					itemLabel.alpha = 0.5f;
					itemLabel.fontSize = 80;
					itemLabel.transform.localPosition = new Vector3(-22,-5,0);
				}
			}
			// Refreshes slot frames every frame. Unusable items and missiles are greyed to 0.6 and
			// usable items are set back to white; missile slots are only greyed here, and itemCD
			// restores them. A hidden icon gets the empty frame (Empty03 for items, Empty01 for
			// missiles).
			for(int i=0;i<5;i++){
				if(i<3){
					if(!m_fightManager.itemState[i].bNull){
						if(!m_fightManager.itemState[i].bUse){
							m_itemBtn[i].sprite.GetComponent<UISprite>().color = new Color(0.6f,0.6f,0.6f);
						}else{
							m_itemBtn[i].sprite.GetComponent<UISprite>().color = new Color(255/255f,255/255f,255/255f);
						}
						if(!m_itemBtn[i].sprite.activeSelf){
							m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty03";
						}else{
							m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty";
						}
					}else{
						m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty03";
					}
				}else{
					if(!m_fightManager.shellState[i-3].bNull){
						if(!m_fightManager.shellState[i-3].bUse){
							m_itemBtn[i].sprite.GetComponent<UISprite>().color = new Color(0.6f,0.6f,0.6f);
						}
					}
					if(!m_itemBtn[i].sprite.activeSelf){
						m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty01";
					}else{
						m_itemBtn[i].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty";
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs at the physics rate. Everything here stops once Balance hides mainPanel.
	/// </summary>
	void FixedUpdate(){
		
		if(!mainPanel.activeSelf)return;
		
		// Maps the enemy position to screen pixels with worldcamera, then to GUI world space with
		// guiCamera, and flattens z. The small HP bar is offset up and to the left of that point.
		Vector3 screenPos = worldcamera.WorldToScreenPoint(enemy.transform.position);
		screenPos = guiCamera.ScreenToWorldPoint(screenPos);
        screenPos.z = 0;
		enemyHpBar_s.transform.position = new Vector3(screenPos.x-0.34f,screenPos.y+0.4f,screenPos.z);

		// Countdown: progress = 50 + floor(t×55/4), capped at 100. At t = 2 s this gives 77, and
		// at t = 3.7 s it gives 100 after the cap. The counter shows 4 - floor(t).
		if(Time.time - fightTime<5){
			int progress = 50+Mathf.FloorToInt((Time.time - fightTime)*55/4);
			if(progress>100)progress = 100;
			// For t from 4 to 5 s, mineHpUp still being active marks the first such step, so task
			// info, the start banner and the task text appear only once. waitHide then hides both
			// after 2 s at their home positions.
			if(4-Mathf.FloorToInt(Time.time - fightTime)==0){
				if(mineHpUp.activeSelf){
					GetComponent<TaskEvent>().getTaskInfo();
					mineHpUp.SetActive(false);
					enemyHpUp.SetActive(false);
					gameStartTime.SetActive(false);
                    gameStart.SetActive(true);
					taskDes.SetActive(true);
					if(Globle.set_a){
						GameObject.Find("countEndAudio").GetComponent<AudioSource>().Play();
					}
					desLabel.GetComponent<UILabel>().text = GetComponent<TaskEvent>().taskDescription;
					StartCoroutine(waitHide(gameStart,2,new Vector3(0,120,0)));
					StartCoroutine(waitHide(taskDes,2,new Vector3(-400,325,0)));
				}
			}else{
				// The tick sound plays only when the shown number changes, found by comparing with
				// the label's current text.
				if(gameStartTime.GetComponent<UILabel>().text!=""+(4-Mathf.FloorToInt(Time.time - fightTime))){
					if(Globle.set_a){
						GameObject.Find("countAudio").GetComponent<AudioSource>().Play();
					}
				}
				gameStartTime.GetComponent<UILabel>().text = ""+(4-Mathf.FloorToInt(Time.time - fightTime));
				mineHpRate.GetComponent<UILabel>().text = ""+progress+"%";
				enemyHpRate.GetComponent<UILabel>().text = ""+progress+"%";
				mineFore.GetComponent<UISprite>().fillAmount = progress/100.0f;
				enemyFore.GetComponent<UISprite>().fillAmount = progress/100.0f;
			}
			// Nothing below runs during the countdown.
			return;
		}
		// During a run, the missile aim follows the enemy on screen, sized to 0.3 of the enemy's
		// scale.
		if(shellHit){
			shellAimObj.transform.position = screenPos;
			shellAimObj.transform.localScale = enemy.transform.localScale * 0.3f;
		}
		// Ray along the camera's forward direction. Hitting a part tagged head, wing, body or
		// empennage counts as on target.
		Ray ray = new Ray(myTransform.position, transform.TransformDirection(Vector3.forward));
        RaycastHit hit;
		Physics.Raycast(ray, out hit);
		
		if (Physics.Raycast(ray, out hit)) {
			if(hit.transform.tag.CompareTo("head") == 0||
			hit.transform.tag.CompareTo("wing") == 0||
			hit.transform.tag.CompareTo("body") == 0||
			hit.transform.tag.CompareTo("empennage") == 0){
				// On target, aimAt is called and the reticle shrinks by 0.2 per step until its
				// scale is 1, then turns red. Off target, it turns white and grows back toward
				// scale 2.
				if(!shellHit){
					m_fightManager.aimAt();
					if(GameObject.Find("aimPoint").transform.localScale==new Vector3(1, 1, 1)){
						GameObject.Find("aimPoint").GetComponent<UISprite>().color = new Color(255, 0, 0);
						GameObject.Find("aimPoint1").GetComponent<UISprite>().color = new Color(255, 0, 0);
					}else{
						GameObject.Find("aimPoint").transform.localScale -= new Vector3(0.2f,0.2f,0.2f);
					}
				}
			}else if(!shellHit){
				GameObject.Find("aimPoint").GetComponent<UISprite>().color = new Color(255, 255, 255);
				GameObject.Find("aimPoint1").GetComponent<UISprite>().color = new Color(255, 255, 255);
				if(GameObject.Find("aimPoint").transform.localScale==new Vector3(2, 2, 2)){
				}else{
					GameObject.Find("aimPoint").transform.localScale+=new Vector3(0.2f,0.2f,0.2f);
				}
			}
		}else{
			aimObj.GetComponent<UISprite>().color = new Color(255, 255, 255);
			GameObject.Find("aimPoint1").GetComponent<UISprite>().color = new Color(255, 255, 255);
			if(aimObj.transform.localScale==new Vector3(2, 2, 2)){
			}else{
				aimObj.transform.localScale+=new Vector3(0.2f,0.2f,0.2f);
			}
		}
		// Firing needs a touch, no missile run, and fightManager.isAttack() returning true. It
		// starts the gun animation and sound if they are not already playing. A hit part is
		// reported as 0 head, 1 wing, 2 body or 3 empennage.
		if (Input.touchCount>0 && !shellHit){
			if(m_fightManager.isAttack()){
				if (!mineGun.animation.isPlaying) {
					mineGun.animation.Play();
				}
				
				if(!gunHitAudio.GetComponent<AudioSource>().isPlaying&&Globle.set_a ){
					gunHitAudio.GetComponent<AudioSource>().Play();
				}
				
				if (Physics.Raycast(ray, out hit)){
					Debug.DrawLine(ray.origin, hit.point, Color.red, 1.0f);
					if (hit.transform.tag.CompareTo("head") == 0){
						Debug.Log("head ");
						m_fightManager.HitEnemy(0);
					}else if (hit.transform.tag.CompareTo("wing") == 0){
						Debug.Log("wing ");
						m_fightManager.HitEnemy(1);
					}else if (hit.transform.tag.CompareTo("body") == 0){
						Debug.Log("body ");
						m_fightManager.HitEnemy(2);
					}else if(hit.transform.tag.CompareTo("empennage") == 0){
								Debug.Log("empennage ");
								m_fightManager.HitEnemy(3);
					}
				}
			}
		}
		
		// gunFire follows the animation, so the flash lasts until the current pass ends even after
		// the touch stops.
		if(mineGun.animation.isPlaying){
			gunFire.SetActive(true);
		}else{
			gunFire.SetActive(false);
		}
		// With no touch, fightManager cools the gun on each physics step.
		if(Input.touchCount==0){
			m_fightManager.gunCoolDown();
		}
		// HP as a fraction of max, clamped at 0 from below. 300 of 1000 gives 0.3.
		float mineHp = m_fightManager.minePlane.nowHp/m_fightManager.minePlane.maxHp;
		float enemyHp = m_fightManager.enemyPlane.nowHp/m_fightManager.enemyPlane.maxHp;
		if(mineHp<0)mineHp=0;
		if(enemyHp<0)enemyHp=0;
		// Cursors show only while HP is strictly between 0 and max. The player's cursor moves
		// right to left with x = 440×(1-hp)+10, so hp 0.25 gives 340. The enemy's uses x =
		// 432×hp+10, so 0.25 gives 118.
		if(m_fightManager.minePlane.nowHp<m_fightManager.minePlane.maxHp&&m_fightManager.minePlane.nowHp>0){
			mineHpCursor.SetActive(true);
			mineHpCursor.transform.localPosition = new Vector3(440*(1-mineHp)+10,0,0);
		}else{
			mineHpCursor.SetActive(false);
		}
		if(m_fightManager.enemyPlane.nowHp<m_fightManager.enemyPlane.maxHp&&m_fightManager.enemyPlane.nowHp>0){
			enemyHpCursor.SetActive(true);
			enemyHpCursor.transform.localPosition = new Vector3(432*enemyHp+10,0,0);
		}else{
			enemyHpCursor.SetActive(false);
		}
		// Trailing damage bar. HpBarAct receives the new fraction. When its foreValue is above the
		// real fill, the bar is shown with speed = gap × maxHp, so a drop from 0.8 to 0.6 with max
		// 1000 gives 200. Once the fill catches up, the bar and its cursor are hidden.
		enemyFore.GetComponent<UISprite>().fillAmount = enemyHp;
		enemyShowBar.GetComponent<HpBarAct>().now = enemyHp;
		if(enemyShowBar.GetComponent<HpBarAct>().foreValue>enemyFore.GetComponent<UISprite>().fillAmount&&!enemyShowBar.activeSelf){
			enemyShowBar.SetActive(true);
			enemyShowBar.GetComponent<HpBarAct>().speed = (enemyShowBar.GetComponent<HpBarAct>().foreValue-enemyFore.GetComponent<UISprite>().fillAmount)*m_fightManager.enemyPlane.maxHp;
		}
		if(enemyShowBar.GetComponent<HpBarAct>().foreValue<=enemyFore.GetComponent<UISprite>().fillAmount&&enemyShowBar.activeSelf){
			enemyShowBar.GetComponent<HpBarAct>().hpCursor.SetActive(false);
			enemyShowBar.SetActive(false);
		}
		
		
		enemyHpBar_s.GetComponent<UISlider>().value = enemyHp;
		mineFore.GetComponent<UISprite>().fillAmount = mineHp;
		mineShowBar.GetComponent<HpBarAct>().now = mineHp;
		if(mineShowBar.GetComponent<HpBarAct>().foreValue>mineFore.GetComponent<UISprite>().fillAmount&&!mineShowBar.activeSelf){
			mineShowBar.SetActive(true);
			mineShowBar.GetComponent<HpBarAct>().speed = (mineShowBar.GetComponent<HpBarAct>().foreValue-mineFore.GetComponent<UISprite>().fillAmount)*m_fightManager.minePlane.maxHp;
		}
		if(mineShowBar.GetComponent<HpBarAct>().foreValue<=mineFore.GetComponent<UISprite>().fillAmount&&mineShowBar.activeSelf){
			mineShowBar.GetComponent<HpBarAct>().hpCursor.SetActive(false);
			mineShowBar.SetActive(false);
		}
		
		mineHpRate.GetComponent<UILabel>().text = ""+Mathf.FloorToInt(mineHp*100)+"%";
		
		enemyHpRate.GetComponent<UILabel>().text = ""+Mathf.FloorToInt(enemyHp*100)+"%";
		// The low-health overlay appears at 30% or below and is not hidden anywhere in this class.
		if(mineHp<=0.3&&!lifeSprite.activeSelf){
			lifeSprite.SetActive(true);
			lifeSprite.GetComponent<FadeAct>().sprite = lifeSprite.GetComponent<UISprite>();
		}
		// Fire effects escalate below 70%, 40% and 10% enemy HP. Each stage switches off the
		// smaller fires once.
		if(enemyHp<0.1f){
			if(!planefireL.activeSelf){
				planefireL.SetActive(true);
				planefireM.SetActive(false);
				planefireS.SetActive(false);
			}
		}else if(enemyHp<0.4f){
			if(!planefireM.activeSelf){
				planefireM.SetActive(true);
				planefireS.SetActive(false);
			}
		}else if(enemyHp<0.7f){
			if(!planefireS.activeSelf){
				planefireS.SetActive(true);
				
				// The two smoke systems start whenever the small fire is switched on.
				GameObject.Find("yanwu1").particleSystem.Play();
				GameObject.Find("yanwu2").particleSystem.Play();
			}
		}
		// gunOverload appears once the player drops below 70% and is not hidden again in this
		// class.
		if(mineHp<0.7f&&!gunOverload.activeSelf){
			gunOverload.SetActive(true);
		}
	}
	
	/// <summary>
	/// Ends the fight. It hides the main panel, which stops the HUD and run code, then pays gold,
	/// shows the result, notifies Android on phones, clears any missile run and saves.
	/// </summary>
	public void Balance(bool isWin, int taskGold, int taskXp){
		mainPanel.SetActive(false);
		// Gold = floor((gunAllHit + shellAllHit) × 0.05) × (doubleGold+1). A total of 130 gives 6,
		// or 12 when doubleGold is 1. Task gold is doubled the same way.
		int gold = Mathf.FloorToInt((m_fightManager.m_balanceData.gunAllHit + m_fightManager.m_balanceData.shellAllHit) * 0.05f) * (Globle.doubleGold+1);
		int taskGoldTemp = taskGold * (Globle.doubleGold+1);
		
		balance.goldLabel.GetComponent<UILabel>().text = ""+gold;
		balance.taskGoldLabel.GetComponent<UILabel>().text = ""+taskGoldTemp;
		// taskXp is added to Globle.star for both outcomes, and a win adds 1 more below.
		Globle.star += taskXp;
		balancePanel.SetActive(true);
		Globle.gold = Globle.gold+gold+taskGoldTemp;
		
		if(isWin){
			// On a win, every direct child of the enemy is switched off.
			foreach(Transform child in enemy.transform) 
			{
    			child.gameObject.SetActive(false);
			}
			
			if(Globle.isPhone){
				using (AndroidJavaClass unityPlayer = 
					new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = 
						unityPlayer.GetStatic<AndroidJavaObject>(
							"currentActivity")) {
						Debug.Log("-------win");
					    activity.Call("mission","true");
					}
				}
			}
			balance.textLabel.GetComponent<UILabel>().text = "成 功";
			winBalance.SetActive(true);
			balance.isWin = true;
			Globle.star += 1;
		}
		if(!isWin){
			if(Globle.isPhone){
				using (AndroidJavaClass unityPlayer = 
					new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = 
						unityPlayer.GetStatic<AndroidJavaObject>(
							"currentActivity")) {
						Debug.Log("-------lose");
					    activity.Call("mission","false");
					}
				}
			}
			balance.textLabel.GetComponent<UILabel>().text = "失 败";
			loseBalance.SetActive(true);
			balance.isWin = false;
		}
		// warnAudio is stopped whatever the sound setting is.
		GameObject.Find("warnAudio").GetComponent<AudioSource>().Stop();
		if(shell)Destroy(shell);
		// Clearing shellHit while setting state 2 makes the next Update run the restore block,
		// which comes before the mainPanel check, so the aim and enemy turn speed come back.
		shellHit = false;
		missileRunState = 2;
		// Saves after the gold and star changes.
		Globle.saveData();
	}
	/// <summary>
	/// Hides the result panels. mainPanel stays hidden.
	/// </summary>
	public void BalanceHide(){
		balancePanel.SetActive(false);
		winBalance.SetActive(false);
		loseBalance.SetActive(false);
	}
	
	/// <summary>
	/// Shows the enemy muzzle fire, then adds a Bullet_Hit sprite at a random point within ±640 by
	/// ±360 of the panel centre. The sprite is scaled by scale and destroyed after 0.5 s.
	/// </summary>
	public void enemyAttack(float scale){
		enemyFire.SetActive(true);
		foreach(Transform child in enemyFire.transform) 
		{
    		child.gameObject.SetActive(true);
		}
		
		UIAtlas atlas1 = Resources.Load("Atlas/UI_C", typeof(UIAtlas)) as UIAtlas;
        UISprite sprite1 = NGUITools.AddSprite(mainPanel,atlas1, "Bullet_Hit");
        sprite1.MakePixelPerfect();
        sprite1.transform.localScale = new Vector3(scale,scale,scale);
        sprite1.transform.localPosition = new Vector3(Random.Range(-640,640),Random.Range(-360,360),0);
		sprite1.depth = 1;
		StartCoroutine(waitDestroy(sprite1.gameObject,0.5f));
	}
	
	/// <summary>
	/// Floating damage number using the player-name label's font. Normally it is placed over the
	/// enemy with up to 0.2 of jitter, animated by fontAct and removed after 0.5 s. During a
	/// missile run it is a large gold number at the GUI origin with fontAct disabled, removed after
	/// 1 s.
	/// </summary>
	public void mineAttack(string hurtStr){
		Font tempFont = mineName.GetComponent<UILabel>().trueTypeFont;
		GameObject hurtLabelObj = NGUITools.AddChild(mainPanel);
		hurtLabelObj.AddComponent<fontAct>();
		fontAct fontAct = hurtLabelObj.GetComponent<fontAct>();
		UILabel label = hurtLabelObj.AddComponent<UILabel>();
		label.keepCrispWhenShrunk = UILabel.Crispness.Never;
		fontAct.label = label;
		label.GetComponent<UILabel>().depth = 1;
		label.GetComponent<UILabel>().trueTypeFont = tempFont;
		label.GetComponent<UILabel>().text = hurtStr;
		Vector3 screenPos = worldcamera.WorldToScreenPoint(enemy.transform.position);
		screenPos = guiCamera.ScreenToWorldPoint(screenPos);
        screenPos.z = 0;
		label.transform.position = new Vector3(screenPos.x+Random.Range(-0.2f,0.2f),screenPos.y+Random.Range(-0.2f, 0.2f)+0.1f,screenPos.z);
		if(shellHit){
			label.GetComponent<UILabel>().fontSize = 80;
			label.GetComponent<UILabel>().SetDimensions(200,80);
			label.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
			label.GetComponent<UILabel>().color = new Color(232f/255,180f/255,77f/255);
			label.transform.position = Vector3.zero;
			label.GetComponent<fontAct>().enabled = false;
			StartCoroutine(waitDestroy(hurtLabelObj,1));
		}else{
			StartCoroutine(waitDestroy(hurtLabelObj,0.5f));
		}
		
	}
	
	/// <summary>
	/// The coroutine runs on this component, so deactivating this GameObject stops it before the
	/// Destroy.
	/// </summary>
	public IEnumerator waitDestroy(Object obj,float time){
		yield return new WaitForSeconds(time);
		Destroy(obj);
	}
	
	/// <summary>
	/// After the delay, moves obj back to a fixed home position and then hides it, so a widget
	/// moved while visible starts from the same place next time.
	/// </summary>
	public IEnumerator waitHide(GameObject obj,float time,Vector3 position){
		yield return new WaitForSeconds(time);
		obj.transform.localPosition = position;
		obj.SetActive(false);
	}
	
	/// <summary>
	/// Cooldown display. Only slots 3 and 4 react, and neither does during a missile run or after
	/// Balance. For slot 4, value is a 0 to 1 fill: at 1 the mask hides and a blue glow shows;
	/// below 1 the icon is greyed and the glow hidden.
	/// </summary>
	public void itemCD(int mark,float value){
		
		if(!mainPanel.activeSelf)return;
		if(!shellHit&&mark==4){
			m_itemBtn[mark].mask.GetComponent<UISprite>().fillAmount = value;
			GameObject.Find("CDSprite").GetComponent<UISprite>().fillAmount = value;
			if(value>=1){
				m_itemBtn[mark].sprite.GetComponent<UISprite>().color = new Color(255/255.0f,255/255.0f,255/255.0f);
				m_itemBtn[mark].mask.SetActive(false);
				
				m_itemBtn[mark].light.SetActive(true);
				m_itemBtn[mark].light.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
				m_itemBtn[mark].mask.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
				m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
				
			}else{
				if(!m_itemBtn[mark].mask.activeSelf){
				m_itemBtn[mark].mask.SetActive(true);
				m_itemBtn[mark].sprite.GetComponent<UISprite>().color = new Color(135/255.0f,135/255.0f,135/255.0f);
				m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
				}
				m_itemBtn[mark].light.SetActive(false);
			}
		}
		
		// Slot 3 charges in stages. Below 1 the mask fills with value. From 1 to 2 it shows 100%
		// with an orange mask filled by value-1. From 2 to 3 it shows 150% with a red mask filled
		// by value-2. At 3 or more it shows 200% with a red glow. So 2.4 gives mask fill 0.4 and
		// the label 150%.
		if(!shellHit&&mark==3){
			
			if(value>=1){
				m_itemBtn[mark].light.SetActive(true);
				if(!shellPowerLabel.activeSelf){
					shellPowerLabel.SetActive(true);
					shellPowerLabel.transform.localPosition = new Vector3(0,0,0);
				}
				
				if(value>=3){
					m_itemBtn[mark].light.GetComponent<UISprite>().color = new Color(174.0f/255,26.0f/255,9.0f/255);
					m_itemBtn[mark].mask.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
					m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
					m_itemBtn[mark].mask.SetActive(false);
					// Through shellAudioMark, the icon sound plays on entering stage 3 only if
					// stage 2's sound set the mark to 1.
					if(shellAudioMark==1){
						if(Globle.set_a){
							GameObject.Find("iconAudio").GetComponent<AudioSource>().Play();
						}
						shellAudioMark = 0;
						shellPowerLabel.transform.localPosition = new Vector3(0,0,0);
					}
					shellPowerLabel.GetComponent<UILabel>().text = "200%";
				}else if(value>=2){
					m_itemBtn[mark].mask.GetComponent<UISprite>().fillAmount = value-2;
					m_itemBtn[mark].light.GetComponent<UISprite>().color = new Color(255.0f/255,127.0f/255,0);
					m_itemBtn[mark].mask.GetComponent<UISprite>().color = new Color(174.0f/255,26.0f/255,9.0f/255);
					m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
					if(shellAudioMark==0){
						if(Globle.set_a){
							GameObject.Find("iconAudio").GetComponent<AudioSource>().Play();
						}
						shellAudioMark = 1;
						shellPowerLabel.transform.localPosition = new Vector3(0,0,0);
					}
					shellPowerLabel.GetComponent<UILabel>().text = "150%";
				}else{
					m_itemBtn[mark].mask.GetComponent<UISprite>().fillAmount = value-1;
					m_itemBtn[mark].sprite.GetComponent<UISprite>().color = new Color(255/255.0f,255/255.0f,255/255.0f);
					
					m_itemBtn[mark].light.GetComponent<UISprite>().color = new Color(0, 191/255.0f, 1);
					m_itemBtn[mark].mask.GetComponent<UISprite>().color = new Color(255.0f/255,127.0f/255,0);
					m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
					shellPowerLabel.GetComponent<UILabel>().text = "100%";
				}
			}else{
				
				m_itemBtn[mark].mask.GetComponent<UISprite>().fillAmount = value;
				if(!m_itemBtn[mark].mask.activeSelf){
				m_itemBtn[mark].mask.SetActive(true);
				m_itemBtn[mark].sprite.GetComponent<UISprite>().color = new Color(135/255.0f,135/255.0f,135/255.0f);
				m_itemBtn[mark].mask.GetComponent<UISprite>().alpha = 100/255.0f;
				
				}
				m_itemBtn[mark].light.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Builds four digits: thousands, hundreds, tens and units. 75 shows as 0075. Since value/1000
	/// is not limited, 12345 shows as 12345.
	/// </summary>
	public void bulletChange(int value){
		string str = "";
		str = str + value/1000+""+value%1000/100+""+value%100/10+""+value%10;
		bulletLabel.GetComponent<UILabel>().text = str;
	}
	
	/// <summary>
	/// Clamps only from above. Marker x = 60 + value×460, so 0.5 gives 290.
	/// </summary>
	public void heatChange(float value){
		if(value>1)value=1;
		heatBar.GetComponent<UISlider>().value = value;
		heatBarMark.transform.localPosition = new Vector3(60+value*460,0,0);
	}
	
	/// <summary>
	/// Hides only the flash. FixedUpdate sets gunFire from the gun animation again on its next
	/// step.
	/// </summary>
	public void overHeat(){
		gunFire.SetActive(false);
	}
	
	void OnGUI(){
	}
	/// <summary>
	/// Leaves missile mode. It restores what shellHitAct hid, turns the dodge off if it was on,
	/// then clears shellHit. missileRunState is not changed here, so Update restores aim and turn
	/// speed only once the run has reached state 2.
	/// </summary>
	public void shellHitOver(){
		Debug.Log("shellHitOver");
		
		CDObj.SetActive(true);
		aimObj.SetActive(true);
		mineGun.SetActive(true);
		for(int i=0;i<5;i++){
			m_itemBtn[i].btn.SetActive(true);
		}
		bullet.SetActive(true);
		heatBar.SetActive(true);
		if(m_fightManager.bDodge){
			enemy.GetComponent<DodgerControl>().IsUsingRollTurnDodge = false;
			m_fightManager.bDodge = false;
		}
		shellHit = false;
		
	}
	
	/// <summary>
	/// Gives a used-up slot the matching empty frame and hides its icon and label. A false useUp
	/// does nothing.
	/// </summary>
	public void itemShowChange(int mark,bool useUp){
		if(useUp){
			if(mark <3){
			m_itemBtn[mark].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty03";
			}else{
				m_itemBtn[mark].back.GetComponent<UISprite>().spriteName = "Frame_Item_Empty01";
			}
			m_itemBtn[mark].sprite.SetActive(false);
			m_itemBtn[mark].label.SetActive(false);
		}
	}
	/// <summary>
	/// Warns of an incoming missile. The warning banner and the missile icon (chosen by the same
	/// below-11007 rule as Start) show for 2 s, with the warning sound.
	/// </summary>
	public void showShellItem(int shellId){
		Debug.Log("showShellItem");
		shellSprite.SetActive(true);
		missileWarn.SetActive(true);
		missileWarn.GetComponent<FadeAct>().sprite = missileWarn.GetComponent<UISprite>();
		StartCoroutine(waitHide(missileWarn,2.0f,new Vector3(0,227,0)));
		if(Globle.set_a){
			GameObject.Find("warnAudio").GetComponent<AudioSource>().Play();
		}
		UISprite sp = shellSprite.GetComponent<UISprite>();
		if(shellId<11007){
			sp.spriteName = "Missile00";
		}else{
			sp.spriteName = "Missile"+shellId;
		}
		shellSprite.GetComponent<FadeAct>().sprite = sp;
		StartCoroutine(waitHide(shellSprite,2.0f,new Vector3(0,145,0)));
	}
	
	/// <summary>
	/// Shows slot i's glow for 2 s, sets its icon colour, and binds its FadeAct.
	/// </summary>
	public void itemLightAct(int i){
		m_itemBtn[i].light.SetActive(true);
		m_itemBtn[i].sprite.GetComponent<UISprite>().color = new Color(255,255,255);
		m_itemBtn[i].light.GetComponent<FadeAct>().sprite = m_itemBtn[i].light.GetComponent<UISprite>();
		StartCoroutine(waitHide(m_itemBtn[i].light,2.0f,new Vector3(0,0,0)));
	}
	/// <summary>
	/// Shows success or fail for 2 s, then moves the panel to its home position and hides it.
	/// </summary>
	public void taskDone(bool isDone){
		Debug.Log("taskDone");
		taskResult.SetActive(true);
		if(isDone){
			resultSprite.GetComponent<UISprite>().spriteName = "success";
		}else{
			resultSprite.GetComponent<UISprite>().spriteName = "fail";
		}
		StartCoroutine(waitHide(taskResult,2.0f,new Vector3(438,165,0)));
	}
	
	/// <summary>
	/// Shakes the view by adding sine offsets to the off-diagonal projection terms for duration seconds,
	/// then restores the default projection.
	/// </summary>
	public IEnumerator Shake(float duration){
        // timer is a field, so starting a second Shake resets the clock that an earlier,
        // still-running Shake also reads, which extends it.
        timer = Time.time;
        while(Time.time - timer <= duration)
        {
            // Offsets of up to 0.1 at 120 and 150 rad/s are added to a fresh copy each frame, so
            // they never accumulate.
            Matrix4x4 temp = originalProjection;
            temp.m01 += Mathf.Sin(Time.time * 120) * 0.1f;
            temp.m10 += Mathf.Sin(Time.time * 150) * 0.1f;
            mainCamera.camera.projectionMatrix = temp;
            yield return 0;
        }
        mainCamera.camera.ResetProjectionMatrix();
    }
	
	/// <summary>
	/// Rescales the fire emitters and explosion systems to match a given enemy scale, using
	/// scaleMark to undo the previous scale.
	/// </summary>
	public void ParticleScale(float scale){
		print("ParticleScale");
		// The planefire objects are inactive, so GameObject.Find cannot return them. That is why
		// the references cached in Start are used here, and their inactive emitters included.
		GameObject[] planeFires = new GameObject[3];
		planeFires[0] = planefireL;
		planeFires[1] = planefireM;
		planeFires[2] = planefireS;
		for(int i=0;i<planeFires.Length;i++){
			ParticleEmitter[] particles = planeFires[i].GetComponentsInChildren<ParticleEmitter>(true);
			for(int j=0;j<particles.Length;j++){
				particles[j].minSize = (particles[j].minSize/scaleMark)*scale;
				particles[j].maxSize = (particles[j].maxSize/scaleMark)*scale;
			}
		}
		// Explosions are found by name, so they must be active when this runs. Without the true
		// argument, inactive child ParticleSystems are skipped.
		GameObject[] explos = new GameObject[3];
		explos[0] = GameObject.Find("Explosion_l");
		explos[1] = GameObject.Find("Explosion_m");
		explos[2] = GameObject.Find("Explosion_r");
		for(int i=0;i<3;i++){
			ParticleSystem[] particles = explos[i].GetComponentsInChildren<ParticleSystem>();
			for(int j=0;j<particles.Length;j++){
				particles[j].startSize = (particles[j].startSize/scaleMark)*scale;
			}
		}
		// Stores the scale so the next call can divide it back out.
		scaleMark = scale;
	}
}
