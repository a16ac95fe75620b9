/*
 * Runs the plane shop screen: it filters the global plane list by grade, fills a scrollable
 * two-column grid of plane cells, and shows the selected plane's model, stats and buy or select
 * panel. Button objects send messages named after the handler methods (for example cellClicked or
 * lvClicked), and those handlers change shared state: _level, _cellOnShow, _planeChoosed and the
 * filtered planesCurrent list. Purchases, speed and hp upgrades, plane selection and evolution
 * change Globle's gold or money. They write the changed plane back into Globle.allPlanes by
 * matching _id and then call Globle.saveData. Start must run first, because it loads the atlas,
 * effect and cost tables that every handler reads.
 */
using UnityEngine;
using System.Collections;

public class PlaneShop : MonoBehaviour
{
	public GameObject modeLayerObj;
	public UIScrollBar scrollbar;
	public UIPanel planeHavGet;
	public UIPanel planeNotGet;
	public UIPanel c;
	public UIPanel upgradeboard;
	public UILabel planeName;
	public UILabel planeLv_a;
	public UILabel planeLv_b;
	
	public UILabel nowLv_a;
	public UILabel upLv_a;
	public UILabel nowLv_b;
	public UILabel upLv_b;
	public UILabel cost_a;
	public UILabel cost_b;
	public UISprite speedLine;
	public UISprite hpLine;
	public UISprite bulletNumLine;
	public UIPanel fix;
	
	public GameObject shadow;
	
	public GameObject ALL;
	public GameObject LVA;
	public GameObject LVB;
	public GameObject LVC;
	public GameObject LVS;
	public GameObject LVSS;
	public GameObject LVU;
	
	private UISprite _highLightFrame;								//highlight 
	private UIAtlas atlas;											//atlas
	private int _cellOnShow;												//which cell effect now
	private string[] _lvs;												//lv
	private UISprite _cellHighLight;										//selected
	private int _level;													//lv btn clicked
	/// <summary>
	/// When true, Update slides the upgrade board up; when false, Update pushes it back down.
	/// lvUpClicked sets it; cell, level and close clicks clear it.
	/// </summary>
	private bool _showUpGrade;
	
	/// <summary>
	/// Subset of Globle.allPlanes shown in the grid, built by getCurrentPlane. Grid cell tags are
	/// 1-based indexes into it.
	/// </summary>
	private ArrayList planesCurrent;
	private PlaneData _planeChoosed;									//show currently
	/// <summary>
	/// Upgrade prices, indexed by current level minus one plus the grade offset (the plane's
	/// position in _lvs).
	/// </summary>
	private int[] _lvUpCost;
	private GameObject _lvUpEffect;									//lv up effect
	
	//evolution relative
	private GameObject evolution;
	private GameObject info;
	private GameObject botBtn;
	/// <summary>
	/// Evolution stage currently previewed by the arrows, found in Globle.evolvePlane by
	/// arrowClicked and bought by evolevClicked.
	/// </summary>
	private PlaneData evolevPlane;
	
	public GameObject _selectAlert;
	private int arrowIndex;												//arrow clicked index
	
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		arrowIndex = 0;
		// Finds the evolution board while it is still active, keeps a reference, then hides it
		// until an arrow is clicked.
		evolution = GameObject.Find("Evolution");
		evolution.SetActive(false);
		info = GameObject.Find("InfuBoard");
		
		evolevPlane = default(PlaneData);
		_showUpGrade = false;
		atlas = Resources.Load("Atlas/UI_A",typeof(UIAtlas)) as UIAtlas;
		_lvUpEffect = Resources.Load("Models/levelupeffects/planelevelup",typeof(GameObject)) as GameObject;
		GameObject container = GameObject.Find("Menu");
		
		//1:highlight
		_highLightFrame = NGUITools.AddSprite(container,atlas,"Plane_LevelSelected");
		_highLightFrame.name = "hightlightFrame";
		_highLightFrame.MakePixelPerfect();
		// The level highlight starts over the "All" button, matching _level = 1 below.
		_highLightFrame.transform.localPosition = GameObject.Find("All").transform.localPosition;
		
		//2:highlight init
		_lvs = new string[6]{"C","B","A","S","SS","U"};
		// Ten prices cover the largest index used: level 5 at grade "U" (offset 5) gives 5 - 1 + 5
		// = 9.
		_lvUpCost = new int[10]{1000,2500,5000,8000,11000,14000,17000,20000,23000,26000};
		planesCurrent = new ArrayList();
		getCurrentPlane();
		
		//3:cellOnShow
		_level = 1;
		_cellOnShow = 1;
		// _planeChoosed must be set before initPlaneCells, which builds the model from it. Index 0
		// needs at least one plane in the filtered list.
		_planeChoosed = (PlaneData)planesCurrent[0];
		initPlaneCells(planesCurrent.Count,1);	
	}
	
	void getCurrentPlane()
	{
		planesCurrent.Clear();
		// Level 1 shows every plane. Higher levels map to _lvs[_level - 2], so level 2 shows "C"
		// and level 4 shows "A".
		if(_level <= 1) {
			for(int i = 0;i < Globle.allPlanes.Count;i++){
				planesCurrent.Add((PlaneData)Globle.allPlanes[i]);			
			}
		}
		else{
			for(int i = 0;i < Globle.allPlanes.Count;i++){
				if(((PlaneData)Globle.allPlanes[i])._lv == _lvs[_level - 2]) 
					planesCurrent.Add((PlaneData)Globle.allPlanes[i]);
			}	
		}
		
	}
	
	void initPlaneCells(int count,int lv)
	{
		//init plane pool
		Destroy(GameObject.Find("PlanePoolAll"));
		
		scrollbar.value = 0;
		// Clears change listeners left from the earlier pool before the new scroll view is bound
		// to the same scrollbar.
		scrollbar.onChange.Clear();
		
		UIScrollView pool = NGUITools.AddChild<UIScrollView>(this.gameObject);
		pool.name = "PlanePoolAll";
		pool.movement = UIScrollView.Movement.Vertical;
		pool.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		// The clip window is 500 by 420 units: two 140-unit columns wide and about three rows
		// tall.
		pool.GetComponent<UIPanel>().baseClipRegion = new Vector4(0,0,500f,420f);
		pool.disableDragIfFits = true;
		
		pool.verticalScrollBar = scrollbar;
		pool.showScrollBars =  UIScrollView.ShowCondition.Always;
		pool.transform.localPosition = new Vector3(-545f,103f,0f);
		pool.GetComponent<UIPanel>().clipOffset = new Vector2(0,-144f);
		
		//init selected frame,show in each lv
		_cellHighLight = NGUITools.AddSprite(pool.gameObject,atlas,"Plane_Selected");
		_cellHighLight.name = "cellHighLight";
		_cellHighLight.MakePixelPerfect();
		
		// init grid,show in each lv
		UIGrid grid = NGUITools.AddChild<UIGrid>(pool.gameObject);
		grid.cellWidth = 140f;
		grid.cellHeight = 140f;
		grid.maxPerLine = 2;
		
		//init planes
		GameObject planeCell = Resources.Load("Prefab/PlaneCell",typeof(GameObject)) as GameObject;
		Debug.Log(count);
		// Always builds at least six cells. With 3 planes, cells 4 to 6 are filled as blank
		// placeholders through initCell("0",0,false).
		for(int i = 0;i < Mathf.Max(count,6);i++)
		{
			GameObject cell = NGUITools.AddChild(grid.gameObject,planeCell);
			cell.name = string.Format("cell{0}",i+1);
			cell.transform.localScale = new Vector3(1f,1f,1f);
			// The tag is the 1-based cell index that cellClicked parses to pick from
			// planesCurrent.
			cell.tag = (i+1).ToString();
			// Clicks on the cell are routed to this component's message handlers.
			cell.GetComponent<UIButtonMessage>().target = this.gameObject;
			
			if(count > i) {
				Debug.Log(i);
				cell.GetComponent<PlaneCell>().initCell(((PlaneData)planesCurrent[i])._id,((PlaneData)planesCurrent[i])._type,((PlaneData)planesCurrent[i])._new);
			}
			else {
				cell.GetComponent<PlaneCell>().initCell("0",0,false);
			}
		}
		
		//move to origin;
		grid.repositionNow = true;
		grid.transform.localPosition = Vector3.zero;
		
		//init selected frame
		_cellHighLight.transform.localPosition = GameObject.Find(string.Format("PlanePoolAll/Grid/cell{0}",1)).transform.localPosition + GameObject.Find("PlanePoolAll/Grid").transform.localPosition;
		
		//init plane model
		Debug.Log(_planeChoosed._id);
		creatPlaneModel(_planeChoosed._modelId,_planeChoosed._material);
	}
	
	void creatPlaneModel(string _id,string material)
	{
		// Removes the previous plane model, which creatModel tags "model". The level-up effect is
		// not tagged; hideEffect destroys it.
		foreach(Transform tf in modeLayerObj.transform){
			if(tf.gameObject.tag == "model")
			Destroy(tf.gameObject);
		}
		Debug.Log(_id + "    "+material);
		
		//recreate
		creatModel(_id,material);
		
		//data update
		planeName.text = _planeChoosed._name;
		planeLv_a.text = _planeChoosed._lv_a.ToString();
		planeLv_b.text = _planeChoosed._lv_b.ToString();
		// The bar fill is base stat times (1 + per-level gain × level) over 8060. For example,
		// speed 4000 with gain 0.1 at level 2 gives 4000 × 1.2 / 8060 ≈ 0.60.
		speedLine.fillAmount = (_planeChoosed._speed*(1f + _planeChoosed._lv_a_up*(_planeChoosed._lv_a))) / 8060f;
		hpLine.fillAmount = (_planeChoosed._hp*(1f + _planeChoosed._lv_b_up*(_planeChoosed._lv_b))) / 8060f;
		// Each bullet fills a fifth of the bar, so 5 bullets fill it.
		bulletNumLine.fillAmount = _planeChoosed._bulletNum * 0.2f;
		
		//planehasget/havenotget-------------------------------
		
		if(_planeChoosed._hasGet) {
			planeHavGet.gameObject.SetActive(true);
			planeNotGet.gameObject.SetActive(false);
			
			if(_planeChoosed._choosed){
				GameObject.Find("PlaneHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = "Plane_InUse";
				GameObject.Find("PlaneHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "使用中";
			}
			else{
				GameObject.Find("PlaneHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("PlaneHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
			}
			
			float value = (_planeChoosed._durability / _planeChoosed._durability_full);
		}
		else{
			planeHavGet.gameObject.SetActive(false);
			planeNotGet.gameObject.SetActive(true);
			// A _costType of 1 or more shows the gold icon; lower values show the merit icon.
			GameObject.Find("PlaneNotGet/Buy/Icon").GetComponent<UISprite>().spriteName = _planeChoosed._costType >= 1 ? "Icon_GMoney" : "Icon_Merit";
			GameObject.Find("PlaneNotGet/Buy/Cost").GetComponent<UILabel>().text = _planeChoosed._cost.ToString();
		}
	}

	void creatModel(string _id,string material)
	{
		Material mat = Resources.Load("Models/plane/Materials/02 - Default",typeof(Material)) as Material;
		Texture image = Resources.Load("Models/plane/planemap/" + material,typeof(Texture)) as Texture;
		// Puts the plane's texture on the loaded material, which is then given to the matching
		// model child and the Line001 to Line003 objects.
		mat.mainTexture = image;
		
		GameObject effectsPrefab = Resources.Load(string.Format("Models/plane/planeeffects/{0}",_id),typeof(GameObject)) as GameObject;
		GameObject effects = Instantiate(effectsPrefab) as GameObject;
		effects.transform.parent = modeLayerObj.transform;
		effects.transform.localPosition = Vector3.zero;
		// The effects prefab holds one child per model. The loop below keeps only the child named
		// _id and hides the rest.
		effects.transform.localRotation = new Quaternion(-180f,0,0,0);
		effects.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
		effects.tag = "model";
		
		GameObject[] sceneObjects = FindObjectsOfType<GameObject>();
		
		foreach(Transform tf in effects.transform) {
			if(tf.name == _id) {
				tf.gameObject.renderer.material = mat;
			}
			else{
				tf.gameObject.SetActive(false);
			}
		}
		// Scans every object in the scene, re-enables and reskins the Line001 to Line003 objects,
		// and hides any ImpactObj.
		for(int i = 0; i < sceneObjects.Length; i++) {
			if(sceneObjects[i].name == "Line001" || sceneObjects[i].name == "Line002" || sceneObjects[i].name == "Line003")
			{
				sceneObjects[i].SetActive(true);
				foreach(Transform tf in sceneObjects[i].transform) {
					tf.gameObject.renderer.material = mat;
				}
			}
			else if(sceneObjects[i].name == "ImpactObj"){
				sceneObjects[i].SetActive(false);
			}
		}
		
		//shadow
		shadow.renderer.material.mainTexture = Resources.Load("Models/ShadowMap/"+_id,typeof(Texture)) as Texture;
	}	

	void lvClicked(GameObject obj)
	{
		// The button tag gives the level number: 1 for All, higher values for a grade as mapped in
		// getCurrentPlane.
		_level = int.Parse(obj.tag);
		// Resets all seven level buttons before highlighting only the clicked one.
		ALL.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVA.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVB.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVC.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVS.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVSS.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		LVU.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
		if(_level == 1) {
			obj.GetComponent<UIButton>().normalSprite = "Button_PlaneB";
			
		}
		else {
			obj.GetComponent<UIButton>().normalSprite = "Button_PlaneA";
		}
		//pool modify
		getCurrentPlane();
		_showUpGrade = false;
		_cellOnShow = 1;
		// Selection returns to the first plane of the new list, which must not be empty.
		_planeChoosed = (PlaneData)planesCurrent[0];
		// Moves the level highlight onto the clicked button.
		_highLightFrame.transform.localPosition = obj.transform.localPosition;
		initPlaneCells(planesCurrent.Count,_level);
	}
	
	void guideClicked(GameObject obj)
	{
		Destroy(obj);
	}
	
	void cellClicked(GameObject obj)
	{
		_showUpGrade = false;
		int tag = int.Parse(obj.tag);
		// A click on the cell already shown does nothing; so does a click on a blank cell past the
		// end of the list.
		if(_cellOnShow == tag) return;
		if(tag > planesCurrent.Count) return;
		
		//tips cancel
		arrowIndex = 0;
		evolution.SetActive(false);
		info.SetActive(true);
		_cellHighLight.transform.localPosition = obj.transform.localPosition + GameObject.Find("PlanePoolAll/Grid").transform.localPosition;
		_cellOnShow = tag;
		_planeChoosed = (PlaneData)planesCurrent[tag - 1];
		
		creatPlaneModel(_planeChoosed._modelId ,_planeChoosed._material);
	}
	
	
	void lvUpClicked(GameObject obj)
	{
		planeHavGet.gameObject.SetActive(false);
		planeNotGet.gameObject.SetActive(false);
		int rate = 0;
		// rate is the position of the plane's grade in _lvs, for example 2 for "A". If no grade
		// matches, it stays 0.
		for(int i = 0;i < 6;i++)
		{
			if(_lvs[i] == _planeChoosed._lv) {
				rate = i;
			}
		}
		
		// Level 6 is the cap. For a grade "A" plane at speed level 3, the next price is
		// _lvUpCost[3 - 1 + 2] = 11000.
		if(_planeChoosed._lv_a < 6) {
			cost_a.text = _lvUpCost[_planeChoosed._lv_a - 1 + rate].ToString();
			upLv_a.text = (_planeChoosed._lv_a + 1).ToString();
		}
		else {
			cost_a.text = "-";
			upLv_a.text = "-";
		}
		
		if(_planeChoosed._lv_b < 6) {
			cost_b.text = _lvUpCost[_planeChoosed._lv_b - 1 + rate].ToString();
			upLv_b.text = (_planeChoosed._lv_b + 1).ToString();
		}
		else {
			cost_b.text = "-";
			upLv_b.text = "-";
		}
		nowLv_a.text = _planeChoosed._lv_a.ToString();
		nowLv_b.text = _planeChoosed._lv_b.ToString();
		
		_showUpGrade = true;
	}
	
	void upLvA(GameObject obj)
	{
		int rate = 0;
		for(int i = 0;i < 6;i++)
		{
			if(_lvs[i] == _planeChoosed._lv) {
				rate = i;
			}
		}
		// Takes the shown cell's entry from planesCurrent. The changed plane is then stored in
		// planesCurrent, _planeChoosed and Globle.allPlanes, so all three hold the new level.
		PlaneData _plane = (PlaneData)planesCurrent[_cellOnShow - 1];
		
		if(_plane._lv_a < 6) {
			// The upgrade only goes ahead when gold is strictly greater than the price shown on
			// the label. An equal amount brings up the alert instead.
			if(int.Parse(cost_a.text) < Globle.gold)
			{
				_plane._lv_a += 1;
				planesCurrent[_cellOnShow - 1] = _plane;
				_planeChoosed = _plane;
				for(int i = 0;i < Globle.allPlanes.Count;i++){
					if(((PlaneData)Globle.allPlanes[i])._id ==  _plane._id)
					{
						Globle.allPlanes[i]  = _plane;
					}
				}
				Globle.gold -= int.Parse(cost_a.text);
				
				nowLv_a.text = _plane._lv_a.ToString();
				planeLv_a.text = _plane._lv_a.ToString();
				// After a raise to 6, the price and next-level labels switch to "-".
				if(_planeChoosed._lv_a < 6) {
					cost_a.text = _lvUpCost[_planeChoosed._lv_a  - 1 +rate].ToString();
					upLv_a.text = (_plane._lv_a + 1).ToString();
				}
				else {
					cost_a.text = "-";
					upLv_a.text = "-";
				}
	
				// The level-up effect plays over the model and is destroyed two seconds later by
				// hideEffect.
				GameObject _effect = Instantiate(_lvUpEffect) as GameObject;
				_effect.transform.parent = modeLayerObj.transform;
				_effect.transform.localPosition = new Vector3(0f,20f,0f);
				_effect.transform.localScale = new Vector3(1f,1f,1f);
				_effect.transform.localRotation = new Quaternion(180,0f,0f,0f);
				StartCoroutine(hideEffect(_effect));
				
				Globle.saveData();
			}
			else
			{
				// The alert is parented two levels above this object; type 1 is the gold shortage
				// alert.
				GameObject alert = Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = this.transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1f,1f,1f);
				alert.transform.localPosition = new Vector3(0f,0f,0f);
				SelectAlert alertScript = alert.GetComponent<SelectAlert>();
				alertScript.initAlert(1);
			}
			// If this plane is the one in use, Globle's copies of its speed and hp levels are kept
			// in step.
			if(_planeChoosed._id == Globle.usedPlane) {
				Globle.usedPlaneSpeedLv = _planeChoosed._lv_a;
				Globle.usedPlaneHpLv = _planeChoosed._lv_b;
			}
			// The stat bars are redrawn with the same formula used in creatPlaneModel.
			speedLine.fillAmount = (_planeChoosed._speed*(1f + _planeChoosed._lv_a_up*(_planeChoosed._lv_a))) / 8060f;
			hpLine.fillAmount = (_planeChoosed._hp*(1f + _planeChoosed._lv_b_up*(_planeChoosed._lv_b))) / 8060f;
			bulletNumLine.fillAmount = _planeChoosed._bulletNum * 0.2f;
		}
	}

	/// <summary>
	/// Same flow as upLvA, but for the hp level (_lv_b), cost_b and the B labels.
	/// </summary>
	void upLvB(GameObject obj)
	{
		int rate = 0;
		for(int i = 0;i < 6;i++)
		{
			if(_lvs[i] == _planeChoosed._lv) {
				rate = i;
			}
		}
		PlaneData _plane = (PlaneData)planesCurrent[_cellOnShow - 1];
		
		if(_plane._lv_b < 6) {
			if(int.Parse(cost_b.text) < Globle.gold)
			{
				_plane._lv_b += 1;
				planesCurrent[_cellOnShow - 1] = _plane;
				_planeChoosed = _plane;
				for(int i = 0;i < Globle.allPlanes.Count;i++){
					if(((PlaneData)Globle.allPlanes[i])._id ==  _plane._id)
					{
						Globle.allPlanes[i]  = _plane;
					}
				}
				Globle.gold -= int.Parse(cost_b.text);
				
				nowLv_b.text = _plane._lv_b.ToString();
				planeLv_b.text = _plane._lv_b.ToString();
				if(_planeChoosed._lv_b < 6) {
					cost_b.text = _lvUpCost[_planeChoosed._lv_b  - 1 +rate].ToString();
					upLv_b.text = (_plane._lv_b + 1).ToString();
				}
				else {
					cost_b.text = "-";
					upLv_b.text = "-";
				}
				
				GameObject _effect = Instantiate(_lvUpEffect) as GameObject;
				_effect.transform.parent = modeLayerObj.transform;
				_effect.transform.localPosition = new Vector3(0f,20f,0f);
				_effect.transform.localScale = new Vector3(1f,1f,1f);
				_effect.transform.localRotation = new Quaternion(180,0f,0f,0f);
				
				StartCoroutine(hideEffect(_effect));
				Globle.saveData();
			}
			else
			{
				GameObject alert = Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = this.transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1f,1f,1f);
				alert.transform.localPosition = new Vector3(0f,0f,0f);
				SelectAlert alertScript = alert.GetComponent<SelectAlert>();
				alertScript.initAlert(1);
			}
			if(_planeChoosed._id == Globle.usedPlane) {
				Globle.usedPlaneSpeedLv = _planeChoosed._lv_a;
				Globle.usedPlaneHpLv = _planeChoosed._lv_b;
			}
			speedLine.fillAmount = (_planeChoosed._speed*(1f + _planeChoosed._lv_a_up*(_planeChoosed._lv_a))) / 8060f;
			hpLine.fillAmount = (_planeChoosed._hp*(1f + _planeChoosed._lv_b_up*(_planeChoosed._lv_b))) / 8060f;
			bulletNumLine.fillAmount = _planeChoosed._bulletNum * 0.2f;
		}
	}
	
	IEnumerator hideEffect(GameObject _effect)
	{
		yield return new WaitForSeconds(2f);
		Destroy(_effect);
	}
	
	void closeUpgrade(GameObject obj)
	{
		planeHavGet.gameObject.SetActive(true);
		_showUpGrade = false;
	}
	
	void choosePlaneClicked()
	{
		// Selecting the plane already in use does nothing.
		if(_planeChoosed._choosed) return;
		_planeChoosed._choosed = true;
		// One pass clears _choosed on the previously used plane's entry and stores the newly
		// chosen plane's entry. getCurrentPlane rebuilds the filtered list from the updated
		// entries, but the grid cells are not rebuilt.
		for(int i = 0;i < Globle.allPlanes.Count;i++){
			if(((PlaneData)Globle.allPlanes[i])._id ==  Globle.usedPlane)
			{
				PlaneData bPlane = (PlaneData)Globle.allPlanes[i];
				bPlane._choosed = false;
				Globle.allPlanes[i] = bPlane;
				getCurrentPlane();
			}
			if(((PlaneData)Globle.allPlanes[i])._id ==  _planeChoosed._id)
			{
				Globle.allPlanes[i] = this._planeChoosed;
				getCurrentPlane();
			}
		}
		// The chosen plane's id and levels become the ones Globle records as in use.
		Globle.usedPlane = _planeChoosed._id;
		Globle.usedPlaneSpeedLv = _planeChoosed._lv_a;
		Globle.usedPlaneHpLv = _planeChoosed._lv_b;
		GameObject.Find("PlaneHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = "Plane_InUse";
		GameObject.Find("PlaneHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "使用中";
		
		Globle.saveData();
	}
	
	void buyClicked()
	{
		// _costType exactly 1 pays in gold with alert 1; any other value pays in money with alert
		// 2. The gold branch goes ahead when the cost is not above gold, so an equal amount is
		// enough.
		if(_planeChoosed._costType == 1) {
			if(_planeChoosed._cost > Globle.gold) {
				GameObject alert = Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = this.transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1f,1f,1f);
				alert.transform.localPosition = new Vector3(0f,0f,0f);
				SelectAlert alertScript = alert.GetComponent<SelectAlert>();
				alertScript.initAlert(1);
			}
			else {
				_planeChoosed._hasGet = true;
				for(int i = 0;i < Globle.allPlanes.Count;i++){
					if(((PlaneData)Globle.allPlanes[i])._id ==  _planeChoosed._id)
					{
						Globle.allPlanes[i] = _planeChoosed;
						// The owned flag is written back by id and the filtered list is rebuilt so
						// that later reads from planesCurrent see it.
						getCurrentPlane();
					}
				}
				Globle.gold -= _planeChoosed._cost;
				planeHavGet.gameObject.SetActive(true);
				planeNotGet.gameObject.SetActive(false);
				
				GameObject.Find("PlaneHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("PlaneHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
				Globle.saveData();
			}
		
		}
		else {
			if(_planeChoosed._cost > Globle.money) {
				GameObject alert = Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = this.transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1f,1f,1f);
				alert.transform.localPosition = new Vector3(0f,0f,0f);
				SelectAlert alertScript = alert.GetComponent<SelectAlert>();
				alertScript.initAlert(2);
			}
			else {
				_planeChoosed._hasGet = true;
				for(int i = 0;i < Globle.allPlanes.Count;i++){
					if(((PlaneData)Globle.allPlanes[i])._id ==  _planeChoosed._id)
					{
						Globle.allPlanes[i] = _planeChoosed;
						getCurrentPlane();
					}
				}
				Globle.money -= _planeChoosed._cost;
				planeHavGet.gameObject.SetActive(true);
				planeNotGet.gameObject.SetActive(false);
				
				GameObject.Find("PlaneHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("PlaneHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
				Globle.saveData();
			}
		}
	}
	
	void arrowClicked(GameObject obj)
	{
		// The arrow tag minus one is the step, so tag "0" moves back and tag "2" moves forward.
		// The index wraps within 0 to 4, and 0 means the base plane.
		arrowIndex = int.Parse(obj.tag) + arrowIndex - 1;
		if(arrowIndex < 0) {
			arrowIndex = 4;
		}
		else if(arrowIndex > 4) {
			arrowIndex = 0;
		}
		
		if(arrowIndex != 0) {
			planeHavGet.gameObject.SetActive(false);
			planeNotGet.gameObject.SetActive(false);
			
			evolution.SetActive(true);
			info.SetActive(false);
			// The stage id is the plane id with the stage digit appended. The loop checks the
			// first 88 entries, and the last match is kept.
			string evolveId = _planeChoosed._id + arrowIndex.ToString();
			Debug.Log(evolveId);
			for(int i = 0;i < 88;i++)
			{
				Debug.Log(Globle.evolvePlane[i]._id);
				if(Globle.evolvePlane[i]._id == evolveId){
					Debug.Log("in if");
					evolevPlane = Globle.evolvePlane[i];
					
				}
			}
			Debug.Log(evolevPlane._id);
			
			// Stages already owned hide the purchase button; it comes back for the others. Only the
			// next stage can be bought; later stages show a price but the button is disabled.
			evolution.transform.FindChild("purchase").gameObject.SetActive(true);
			// Stage numbers are compared with the plane's current _evolutionLv.
			if(arrowIndex <= _planeChoosed._evolutionLv)
			{
				GameObject.Find("Evolution/purchase").SetActive(false);
			}
			else if(arrowIndex == _planeChoosed._evolutionLv + 1)
			{
				GameObject.Find("Evolution/purchase").GetComponent<UIButton>().isEnabled = true;
				GameObject.Find("Evolution/purchase/cost").GetComponent<UILabel>().text = evolevPlane._cost.ToString();
				GameObject.Find("Evolution/purchase/Icon").GetComponent<UISprite>().spriteName = evolevPlane._costType >= 1 ? "Icon_GMoney" : "Icon_Merit";
			}
			else{
				GameObject.Find("Evolution/purchase").GetComponent<UIButton>().isEnabled = false;
				GameObject.Find("Evolution/purchase/cost").GetComponent<UILabel>().text = evolevPlane._cost.ToString();
				GameObject.Find("Evolution/purchase/Icon").GetComponent<UISprite>().spriteName = evolevPlane._costType >= 1 ? "Icon_GMoney" : "Icon_Merit";
			}
			GameObject.Find("Evolution/EvolveInfo/des").GetComponent<UILabel>().text = evolevPlane._des;
			// The shared plane material is re-textured with the evolved stage's skin so the model
			// previews it.
			Material mat = Resources.Load("Models/plane/Materials/02 - Default",typeof(Material)) as Material;
			Texture image = Resources.Load("Models/plane/planemap/" + evolevPlane._material,typeof(Texture)) as Texture;
			mat.mainTexture = image;
		}
		else {
			// At stage 0 the info board returns, with the owned or not-owned panel matching the
			// plane.
			evolution.SetActive(false);
			info.SetActive(true);
			//change
			if(_planeChoosed._hasGet) {
				planeHavGet.gameObject.SetActive(false);
				planeNotGet.gameObject.SetActive(false);
				planeHavGet.gameObject.SetActive(true);
				planeNotGet.gameObject.SetActive(false);
			}
			else{
				planeHavGet.gameObject.SetActive(false);
				planeNotGet.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Raises _evolutionLv to the arrow stage when gold or medals, as evolevPlane asks, exceed its
	/// price: the price is taken, the stage's purchase button hidden, and the plane written back to
	/// Globle.allPlanes and saved.
	/// </summary>
	void evolevClicked()
	{
        //buy
		if(evolevPlane._costType >= 1) {
			if(Globle.gold > evolevPlane._cost) {
				_planeChoosed._evolutionLv = arrowIndex;
				Globle.gold -= evolevPlane._cost;
			}
		}
		else {
			if(Globle.money > evolevPlane._cost)	{
				_planeChoosed._evolutionLv = arrowIndex;
				Globle.money -= evolevPlane._cost;
			}
		}
		// If neither branch could pay, _evolutionLv still differs from arrowIndex and nothing is
		// written or saved.
		if(_planeChoosed._evolutionLv != arrowIndex) return;
		for(int i = 0;i < Globle.allPlanes.Count;i++){
			if(((PlaneData)Globle.allPlanes[i])._id ==  _planeChoosed._id)
			{
				Globle.allPlanes[i] = _planeChoosed;
				getCurrentPlane();
			}
		}
		GameObject.Find("Evolution/purchase").SetActive(false);
		Globle.saveData();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_showUpGrade) {
			// Rising at 500 units per second and capped at -185, the board covers the 133 units
			// from -318 in about a quarter of a second. Falling at 10000 units per second, it
			// reaches -318 almost at once.
			float move = upgradeboard.transform.localPosition.y + 500f * Time.deltaTime;
			if(move > -185f) move = -185f;
			upgradeboard.transform.localPosition = new Vector3(upgradeboard.transform.localPosition.x,move,0f);
		}
		else {
			float move = upgradeboard.transform.localPosition.y - 10000f * Time.deltaTime;
			if(move < -318f) move = -318f;
			upgradeboard.transform.localPosition = new Vector3(upgradeboard.transform.localPosition.x,move,0f);
			
		}
	}
}
