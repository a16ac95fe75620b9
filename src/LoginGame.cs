/*
 * Runs the entry screen. After a tap it either asks a new player for a name or restores saved
 * progress. restoring fills Globle from the items, machineGun, plane and plane2 tables and from
 * PlayerPrefs. Control runs Update tap → loadGame → (confirmClicked for a new name) → loadData →
 * goIn → Update, which loads IndexScene once canGoIn is set. On a phone, Start and confirmClicked
 * call into the current Android activity. The Android back key opens a SelectAlert prefab.
 */
using UnityEngine;
using System.Collections;

public class LoginGame : MonoBehaviour {
	public GameObject progressBoard;
	public UISprite progress;
	public UILabel progressLbl;
	
	public GameObject inPutName;
	public UIInput inputLbl;
	
	public GameObject btn;
	
	/// <summary>
	/// Starts true so the first tap in Update triggers loadGame. Update and loadGame both clear it,
	/// so later taps do nothing.
	/// </summary>
	private bool clicked = true;
	
	/// <summary>
	/// Start resets it to false each time this screen starts.
	/// </summary>
	public static bool change;
	
	public GameObject sp;
	
	private string PathURL;
	/// <summary>
	/// Incremented only by LoadALLGameObject after one bundle finishes.
	/// </summary>
	private int loaded;
	private GameObject alertObj;
	
	void Start () {
		progress.fillAmount = 0f;
		change = false;
		if(Globle.set_a){
			GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
		}
		// Base URL for bundles under StreamingAssets, used by loadAtlas.
		PathURL = "file://" + Application.dataPath + "/StreamingAssets/";
		// Removes sp half a second after the screen starts.
		StartCoroutine (waitDestroy(sp,0.5f));
		
		if (Globle.isPhone) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("getProvidersName",string.Empty);
				}
			}
		}
	}
	
	/// <summary>
	/// Maps the info string to Globle.phoneType ("false" → 1, "MM" → 3, "SP" → 4). Any other string
	/// leaves phoneType unchanged.
	/// </summary>
	public void getProvidersName(string info){
		if (info == "false") {
			Globle.phoneType = 1;
		}
		if (info == "MM") {
			Globle.phoneType = 3;
		}
		if (info == "SP") {
			Globle.phoneType = 4;
		}
	}
	
	/// <summary>
	/// Waits i seconds, then runs the same check as a tap: ask for a name or load data.
	/// </summary>
	public IEnumerator EnterMain(float i){
		yield return new WaitForSeconds(i);
		loadGame ();
	}
	
	/// <summary>
	/// Rebuilds all of Globle's item collections from the tables and PlayerPrefs, then schedules
	/// the scene switch. Guns and planes are appended with Add, so a second call would duplicate
	/// them. The other arrays are overwritten by index.
	/// </summary>
	private void loadData(){
		string[] tempDes = {"恢复体力","降低冷却","增加闪避","造成伤害","增加体力上限","增加伤害上限","恢复满武器载弹量","增加获得金币","拉近视野"};

		// Only the first four machineGun rows become guns.
		for (int i=0;i<4;i++){
			GunData tempGunData;
			tempGunData = new GunData ();	
			
			tempGunData._lv = machineGun.Instance ().get (i, "machineGunLv");
			tempGunData._type = machineGun.Instance ().getInt (i, "machineGunValue");
			tempGunData._name = machineGun.Instance ().get (i, "machineGunName");
			tempGunData._id = machineGun.Instance ().getInt (i, "machineGunId").ToString ();
			tempGunData._damage = machineGun.Instance ().getFloat (i, "damage");
			tempGunData._hit = machineGun.Instance ().getFloat (i, "critDamager");
			tempGunData._hot = machineGun.Instance ().getFloat (i, "superheat");
			tempGunData._speed = machineGun.Instance ().getFloat (i, "firingRate");
			tempGunData._lv_a_up = machineGun.Instance ().getFloat (i, "heatUpgrade");
			tempGunData._lv_b_up = machineGun.Instance ().getFloat (i, "damageUpgrade");
			tempGunData._modelId = machineGun.Instance ().get (i, "modelId");
			// A positive needGold means the price is in gold (_costType 1). Otherwise needMoney is
			// used (_costType 0).
			if (machineGun.Instance ().getInt (i, "needGold") > 0) {
				tempGunData._cost = machineGun.Instance ().getInt (i, "needGold");
				tempGunData._costType = 1;
			} else {
				tempGunData._cost = machineGun.Instance ().getInt (i, "needMoney");
				tempGunData._costType = 0;
			}	
			tempGunData._new = false;
			// An empty Gun_Name save key marks an unowned gun at level 1/1. Otherwise the saved
			// levels are restored.
			if (PlayerPrefs.GetString ("Gun_Name" + tempGunData._id) == string.Empty) {
				tempGunData._lv_a = 1;
				tempGunData._lv_b = 1;
				tempGunData._hasGet = false;
				tempGunData._isEquiped = false;
			} else {
				tempGunData._lv_a = PlayerPrefs.GetInt ("Gun_Lv_A" + tempGunData._id);
				tempGunData._lv_b = PlayerPrefs.GetInt ("Gun_Lv_B" + tempGunData._id);
				tempGunData._hasGet = true;
			}
			
			// The equipped gun also publishes its levels to Globle.
			if (PlayerPrefs.GetString ("usedGun") == tempGunData._id) {
				Globle.usedGunSuperHeatLv = tempGunData._lv_a;
				Globle.usedGunDamagerLv = tempGunData._lv_b;
				tempGunData._isEquiped = true;
			} else {
				tempGunData._isEquiped = false;
			}
			// The gun with id "10001" always counts as owned, whatever the saves say.
			tempGunData._hasGet = tempGunData._id == "10001" ? true : tempGunData._hasGet;
			
			Globle.allGuns.Add (tempGunData);
		}

		for (int i=0;i<plane.Instance().num();i++){
			PlaneData tempPlaneData;
			tempPlaneData = new PlaneData();
			
			tempPlaneData._id = plane.Instance().getInt(i,"planeId").ToString();
			tempPlaneData._name = plane.Instance().get(i,"planeName");
			tempPlaneData._lv = plane.Instance().get(i,"planeVlue");
			tempPlaneData._type = plane.Instance().getInt(i,"planeType");
			tempPlaneData._bulletNum = plane.Instance().getInt(i,"bombLoad");
			if (plane.Instance().getInt(i,"needGold") > 0){
				tempPlaneData._costType = 1;
				tempPlaneData._cost = plane.Instance().getInt(i,"needGold");
			}else{
				tempPlaneData._costType = 0;
				tempPlaneData._cost = plane.Instance().getInt(i,"needMoney");
			}
			tempPlaneData._lv_a_up = plane.Instance().getFloat(i,"speedUpgrade");
			tempPlaneData._lv_b_up = plane.Instance().getFloat(i,"hpUpgrade");
			tempPlaneData._new = false;
			tempPlaneData._lock = false;
			tempPlaneData._modelId = plane.Instance().get(i,"modelId");
			tempPlaneData._material = plane.Instance().get(i,"chartletId");
			tempPlaneData._hp = plane.Instance().getInt(i,"planeHp");
			tempPlaneData._speed = plane.Instance().getInt(i,"speed");
			
			tempPlaneData._missilrId = plane.Instance().get(i,"weaponsId");
			// confirmClicked never writes Plane_Name12001, so a new player's starter plane takes
			// this default branch. Its ownership then comes from the "12001" check further down.
			if(PlayerPrefs.GetString("Plane_Name" + tempPlaneData._id) == string.Empty){
				tempPlaneData._lv_a = 1;
				tempPlaneData._lv_b = 1;
				tempPlaneData._hasGet = false;
				tempPlaneData._choosed =false;
				tempPlaneData._evolutionLv = 0;
				tempPlaneData._durability = plane.Instance().getInt(i,"planeWear");
				tempPlaneData._durability_full = plane.Instance().getInt(i,"planeWear");
			}else{
				tempPlaneData._lv_a = PlayerPrefs.GetInt("Plane_Lv_A" + tempPlaneData._id);
				tempPlaneData._lv_b = PlayerPrefs.GetInt("Plane_Lv_B" + tempPlaneData._id);
				tempPlaneData._hasGet = PlayerPrefs.GetInt("Plane_Get" + tempPlaneData._id) == 1 ? true : false;
				tempPlaneData._evolutionLv = PlayerPrefs.GetInt("Evolution" + tempPlaneData._id);
				tempPlaneData._durability = PlayerPrefs.GetInt("Durability" + tempPlaneData._id);
				tempPlaneData._durability_full = PlayerPrefs.GetInt("Durability_full" + tempPlaneData._id);
			}
			
			// The selected plane publishes its speed and HP levels to Globle and is marked
			// _choosed.
			if (PlayerPrefs.GetString("usedPlane")==tempPlaneData._id){
				Globle.usedPlaneSpeedLv = tempPlaneData._lv_a;
				Globle.usedPlaneHpLv = tempPlaneData._lv_b;
				tempPlaneData._choosed = true;
			}else{
				tempPlaneData._choosed = false;
			}
			
			tempPlaneData._des = string.Empty;
			// Both durability fields end at 100 whichever branch ran above.
			tempPlaneData._durability = 100;
			tempPlaneData._durability_full = 100;
			
			tempPlaneData._hasGet = tempPlaneData._id == "12001" ? true : tempPlaneData._hasGet;
			Globle.allPlanes.Add(tempPlaneData);
		}
		
		// Reads exactly 80 plane2 rows into Globle.evolvePlane by index. Only id, name, HP, speed,
		// cost, material and description are set.
		for (int i=0;i<80;i++){
			PlaneData tempEvolvePlaneData;
			tempEvolvePlaneData = new PlaneData ();

			tempEvolvePlaneData._id = plane2.Instance().getInt(i,"planeId").ToString();
			tempEvolvePlaneData._name = plane2.Instance().get(i,"planeName");
			tempEvolvePlaneData._hp = plane2.Instance().getInt(i,"planeHp");
			tempEvolvePlaneData._speed = plane2.Instance().getInt(i,"speed");
			if (plane2.Instance().getInt(i,"needGold") > 0){
				tempEvolvePlaneData._costType = 1;
				tempEvolvePlaneData._cost = plane2.Instance().getInt(i,"needGold");
			}else{
				tempEvolvePlaneData._costType = 0;
				tempEvolvePlaneData._cost = plane2.Instance().getInt(i,"needMoney");
			}

			tempEvolvePlaneData._material = plane2.Instance().get(i,"chartletId");
			tempEvolvePlaneData._des = plane2.Instance().get(i,"describe");

		
			Globle.evolvePlane[i] = tempEvolvePlaneData;
		}
		
		// Items come from rows 11–15. Each one's effectType is 1-based into tempDes, so effectType
		// 1 gives tempDes[0]. A value outside 1–9 would index past the array and throw.
		for (int i=0;i<5;i++){
			ItemData tempItemData;
			tempItemData = new ItemData ();
			
			tempItemData._name = items.Instance().get(i+11,"itemName");
			tempItemData._num = 0;
			tempItemData._des = tempDes[items.Instance().getInt(i+11,"effectType")-1];
			tempItemData._isEquiped = false;
			tempItemData._cost = items.Instance().getInt(i+11,"needGold");
			tempItemData._id = items.Instance().get(i+11,"itemId");
			// An item is equipped if it matches either of the two saved slots.
			if (PlayerPrefs.GetString("item_a") == tempItemData._id || PlayerPrefs.GetString("item_b") == tempItemData._id){
				tempItemData._isEquiped = true;
			}
			tempItemData._num = PlayerPrefs.GetInt("item" + tempItemData._id);
			
			Globle.allItems[i] = tempItemData;
		}
		
		// Rows 16–18 become Globle.allBuff. Only their counts are restored, with no equip flag.
		for (int i=0;i<3;i++){
			BuffData tempBuffData;
			tempBuffData = new BuffData();
			tempBuffData._num = 0;
			tempBuffData._cost = items.Instance().getInt(i+16,"needGold");
			tempBuffData._des = tempDes[items.Instance().getInt(i+16,"effectType")-1] ;
			tempBuffData._name = items.Instance().get(i+16,"itemName");
			tempBuffData._id = items.Instance().get(i+16,"itemId");
			tempBuffData._num = PlayerPrefs.GetInt("item" + tempBuffData._id);
			Globle.allBuff[i] = tempBuffData;
		}
		
		// Rows 6–10 become missiles. The single saved "missile" id marks which one is equipped.
		for (int i=0;i<5;i++){
			MissileData tempMissileData;
			tempMissileData = new MissileData();
			tempMissileData._name = items.Instance().get(i+6,"itemName");
			tempMissileData._des = tempDes[items.Instance().getInt(i+6,"effectType")-1] ;
			tempMissileData._num = 0;
			tempMissileData._isEquiped = false;
			tempMissileData._cost = items.Instance().getInt(i+6,"needGold");
			tempMissileData._id = items.Instance().get(i+6,"itemId");
			if (PlayerPrefs.GetString("missile") == tempMissileData._id){
				tempMissileData._isEquiped = true;
			}
			
			tempMissileData._num = PlayerPrefs.GetInt("item" + tempMissileData._id);

			Globle.allMissiles[i] = tempMissileData;
		}
		
		// A saved sidestep level of zero or below becomes 0.
		Globle.sidestepLv = PlayerPrefs.GetInt("sidestepLv") > 0 ? PlayerPrefs.GetInt("sidestepLv") : 0;
		Globle.doubleGold = 0;
		
		Globle.name = PlayerPrefs.GetString("playerName");
		Globle.lv = PlayerPrefs.GetInt("playerLv");
		Globle.star = PlayerPrefs.GetInt("playerStar");
		Globle.money = PlayerPrefs.GetInt("money");
		Globle.gold = PlayerPrefs.GetInt("gold");
		Globle.usedPlane = PlayerPrefs.GetString("usedPlane");
		Globle.usedGun = PlayerPrefs.GetString("usedGun");
		Globle.missile = PlayerPrefs.GetString("missile");
		Globle.item_a = PlayerPrefs.GetString("item_a");
		Globle.item_b = PlayerPrefs.GetString("item_b");
		
		Globle.ranking = PlayerPrefs.GetInt("Ranking");
		Globle.streak = PlayerPrefs.GetInt("Streak");
		Globle.score = PlayerPrefs.GetInt("score");
		Globle.win = PlayerPrefs.GetInt("Win");
		Globle.lose = PlayerPrefs.GetInt("Lose");
		Globle.win_weak = PlayerPrefs.GetInt("Win_weak");
		Globle.lose_wrak = PlayerPrefs.GetInt("Lose_weak");
		Globle.fly_time = PlayerPrefs.GetInt("Fly_time");
		
		Globle.isFirstPay = PlayerPrefs.GetInt("isFirstPay");
		Globle.isFirstWin = PlayerPrefs.GetInt("isFirstWin");
		
		Globle.isPayA = PlayerPrefs.GetInt("isPayA");
		Globle.isPayB = PlayerPrefs.GetInt("isPayB");
		// Runs only after all the globals above are filled, so IndexScene sees loaded data.
		StartCoroutine (goIn ());
	}
	
	/// <summary>
	/// Ignores an empty name. Otherwise it hides the input and writes a fresh save: zero currency
	/// and stats, plane "12001" and gun "10001" selected, and the starter plane's levels, ownership
	/// and durability 15. It then loads that save through loadData.
	/// </summary>
	private void confirmClicked(){
		if (inputLbl.value == string.Empty){
			return;
		}
		inPutName.SetActive(false);
		
		PlayerPrefs.SetString("playerName",inputLbl.value);
		PlayerPrefs.SetInt("playerLv",0);
		PlayerPrefs.SetInt("playerStar",0);
		PlayerPrefs.SetInt("money",0);
		PlayerPrefs.SetInt("gold",0);
		PlayerPrefs.SetString("usedPlane","12001");
		PlayerPrefs.SetString("usedGun","10001");
		PlayerPrefs.SetString("missile",string.Empty);
		PlayerPrefs.SetString("item_a",string.Empty);
		PlayerPrefs.SetString("item_b",string.Empty);
		
		PlayerPrefs.SetInt("Ranking",0);
		PlayerPrefs.SetInt("Streak",0);
		PlayerPrefs.SetInt("score",0);
		PlayerPrefs.SetInt("Win",0);
		PlayerPrefs.SetInt("Lose",0);
		PlayerPrefs.SetInt("Win_weak",0);
		PlayerPrefs.SetInt("Lose_weak",0);
		PlayerPrefs.SetInt("Fly_time",0);
		
		PlayerPrefs.SetInt("Plane_Lv_A12001",1);
		PlayerPrefs.SetInt("Plane_Lv_B12001",1);
		PlayerPrefs.SetInt("Plane_Get12001",1);
		PlayerPrefs.SetInt("Evolution12001",0);
		
		PlayerPrefs.SetInt("Durability12001",15);
		PlayerPrefs.SetInt("Durability_full12001",15);
		
		PlayerPrefs.SetInt("isPayA",0);
		PlayerPrefs.SetInt("isPayB",0);
		
		// On a phone the chosen name is passed to the activity's accountCreate.
		if (Globle.isPhone) {
			using (AndroidJavaClass jc 	= new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo 	= jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					Debug.Log("-------begin");
					jo.Call ("accountCreate",inputLbl.value);
				}
			}
		}
		
		loadData ();
	}
	
	/// <summary>
	/// An empty saved playerName means no account yet. The input is shown and clicked cleared, so
	/// further taps are ignored until confirmClicked runs.
	/// </summary>
	private void loadGame(){
		if (PlayerPrefs.GetString("playerName") == string.Empty){
			inPutName.SetActive(true);
			clicked = false;
		}else{
			loadData();
		}
	}
	
	
	/// <summary>
	/// Set by goIn and cleared by Update before the scene load, so the load is requested once.
	/// </summary>
	bool canGoIn = false;
	
	IEnumerator goIn(){
		// A zero wait still resumes on a later frame, so the flag flips after loadData returns.
		yield return new WaitForSeconds (0);
		canGoIn = true;
	}
	
	private void loadAtlas(){
		StartCoroutine (LoadALLGameObject (PathURL + "UI.assetbundle"));
	}
	
	/// <summary>
	/// Downloads the bundle, then assigns each child atlas to ResourceLoad by its exact child name.
	/// Children with other names are skipped. It also builds a material from the named shader with
	/// the "icon" texture in three slots and puts it on a new "cube" instance. Unload(false) frees
	/// the bundle but keeps the assets already taken from it.
	/// </summary>
	IEnumerator LoadALLGameObject(string path){
		WWW bundle = new WWW (path);
		yield return bundle ;
		GameObject obj = bundle.assetBundle.mainAsset as GameObject;
		foreach (Transform child in obj.transform ){
			if(child.name == "UI_A"){
				ResourceLoad.UI_A = child.GetComponent<UIAtlas>();
			}
			if(child.name == "UI_B"){
				ResourceLoad.UI_B = child.GetComponent<UIAtlas>();
			}
			if(child.name == "UI_C"){
				ResourceLoad.UI_C = child.GetComponent<UIAtlas>();
			}
			if(child.name == "Rank_Atlas"){
				ResourceLoad.ranks = child.GetComponent<UIAtlas>();
			}
			if(child.name == "PlaneAndGun_Atlas"){
				ResourceLoad.planeAndGun = child.GetComponent<UIAtlas>();
			}
		}
		
		Material tempM = new Material(Shader.Find ("Chickenlord/Mobile/Mod/Skin"));
		tempM.SetTexture(0,Resources.Load("icon") as Texture);
		tempM.SetTexture("_BumpMap",Resources.Load("icon") as Texture);
		tempM.SetTexture("_CurveM",Resources.Load("icon") as Texture);
		
		GameObject tempGo =  Instantiate (Resources.Load ("cube") as GameObject) as GameObject;
		tempGo.renderer.material = tempM;
		
		loaded++;
		bundle.assetBundle.Unload(false);
	}
	
	/// <summary>
	/// Caches or loads IndexScene.unity3d at version 1 before switching to the scene by name.
	/// </summary>
	IEnumerator LoadScene(){
		WWW download = WWW.LoadFromCacheOrDownload ("file://" + Application.dataPath + "/IndexScene.unity3d", 1);
		
		yield return download;
		AssetBundle bundle = download.assetBundle;
		Application.LoadLevel ("IndexScene");
	}
	
	void Update () {
		// && binds tighter than ||, so this is a touch ending or a left mouse release.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)){
			// Taps are ignored while the name input is visible.
			if (!inPutName.activeInHierarchy && clicked){
				clicked = false;
				loadGame();
			}
		}
		
		if (canGoIn){
			canGoIn = false;
			Application.LoadLevel("IndexScene");
		}
		
		if (Application.platform == RuntimePlatform.Android ){
		// alertObj stays set until that alert is destroyed, so repeated back presses open only one
		// SelectAlert. The alert shares this object's parent with zero local position and unit
		// scale.
		if (Input.GetKeyDown (KeyCode.Escape) && alertObj == null) {
				Debug.Log ("back");
				GameObject tempGo = alertObj = Instantiate (Resources.Load ("Prefab/SelectAlert") as GameObject) as GameObject;
				tempGo.transform.parent = transform.parent;
				tempGo.transform.localPosition = new Vector3 (0, 0, 0);
				tempGo.transform.localScale = new Vector3 (1, 1, 1);
				tempGo.GetComponent<SelectAlert> ().initAlert (3);
			}
		}
	}
	
	/// <summary>
	/// Destroys obj after time seconds. Start uses it for sp.
	/// </summary>
	public IEnumerator waitDestroy(Object obj,float time){
		yield return new WaitForSeconds (time);
		Destroy (obj);
	}
}
