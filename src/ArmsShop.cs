/*
 * Drives a weapon shop screen. A filter row narrows Globle.allGuns into _armsCurrent, initArmCells
 * rebuilds a scrollable two-column grid of cells for that list, and picking a cell swaps the shown
 * 3D model, stat bars and buy or equip panel. Button handlers receive the clicked GameObject and
 * read its tag as a 1-based number, used both for the filter level and for the cell index.
 * Upgrades, purchases and equipping edit the selected GunData, copy it back into Globle.allGuns by
 * _id, charge Globle.gold or Globle.money and call Globle.saveData. Update slides the upgrade
 * board toward an open or closed height each frame, and it replays the model animation when a
 * touch lands inside a fixed screen rectangle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ArmsShop : MonoBehaviour 
{
    public GameObject modeLayerObj;
    public UIScrollBar scrollbar;

    public UIPanel armHavGet;
    public UIPanel armNotGet;

    //升级相关
    public UIPanel  upgradeboard;
    
    public UILabel  armName;
    public UILabel  armLv_a;
    public UILabel  armLv_b;

    public UILabel  nowLv_a;
    public UILabel  upLv_a;
    
    public UILabel  nowLv_b;
    public UILabel  upLv_b;
    
    public UILabel  cost_a;
    public UILabel  cost_b;

    
    public UISprite speedLine;
    public UISprite damageLine;
    public UISprite hitLine;
    public UISprite hotLine;

    //待机动画点击区间
    float x_min = 400f;
    /// <summary>
    /// With x_min above, these are screen-pixel bounds checked against Input.GetTouch(0).position
    /// in Update; a touch inside them replays the gun model animation.
    /// </summary>
    float x_max = 1280f;
    float y_min = 160f;
    float y_max = 400f;

    //动画坐标飘移值
    private Vector3[] _modelPosition;



    //Click View
    public GameObject ALL;
    public GameObject LVA;
    public GameObject LVB;
    public GameObject LVC;
    public GameObject LVS;
    private UISprite _highLightFrame;
    private UIAtlas atlas;
    /// <summary>
    /// 1-based index of the highlighted cell, matching the cell tags; cellClicked compares against
    /// it to ignore repeat clicks.
    /// </summary>
    private int _cellOnShow;
    /// <summary>
    /// Rank names in order. Filter level n (n of 2 or more) selects _lvs[n-2], and a rank's
    /// position also offsets the upgrade cost index.
    /// </summary>
    private string[] _lvs;

    private UISprite _cellHighLight;
    /// <summary>
    /// Filter level taken from the clicked button's tag. A value of 1, or the default 0 before
    /// Start assigns it, means no filter.
    /// </summary>
    private int _level;
    /// <summary>
    /// Read by Update each frame to slide the upgrade board open (true) or closed (false).
    /// </summary>
    private bool _showUpGrade;

    /// <summary>
    /// The gun shown on the right. Handlers modify it, then copy it back into _armsCurrent and
    /// Globle.allGuns.
    /// </summary>
    private GunData _armChoosed;
    private ArrayList _armsCurrent;
    private int[] _lvUpCost;//升级花费
	private GameObject _gunModel;//实例化的枪模

	//升级特效
	private GameObject gunOverload;
	private GameObject gunLevelup;
	private GameObject gunFire;
	private GameObject gunCool;
	private GameObject gunRepair;

	public GameObject _selectAlert;

    void Awake()
    {
        _lvs = new string[] {"C", "B", "A", "S", "SS","U"};
        // Indexed by current upgrade level minus one plus the rank index. For example, rank "B"
        // (index 1) at _lv_a 2 costs _lvUpCost[2] = 5000. Levels stay below 6 when priced and
        // there are six ranks, so the largest index is 4 + 5 = 9, the last entry.
        _lvUpCost = new int[] {1000,2500,5000,8000,
                               11000,14000,17000,20000,
                               23000,26000};
        // Model layer placements, picked in creatArmModel by the gun id modulo 10001, then modulo
        // 9.
        _modelPosition = new Vector3[9];
        _modelPosition[0] = new Vector3(2125,-110,-45);
        _modelPosition[1] = new Vector3(2045,-150,90);
        _modelPosition[2] = new Vector3(2110,-155,-240);
        _modelPosition[3] = new Vector3(2125,-210,-205);
        _modelPosition[4] = new Vector3(1535,-200,-140);
        _modelPosition[5] = new Vector3(2090,-255,-30);
        _modelPosition[6] = new Vector3(2130,-233,-145);
        _modelPosition[7] = new Vector3(2055,-235,330);
        _modelPosition[8] = new Vector3(2193,-393,155);
    }
	void Start () 
    {
        //动效初始化为不显示
        _showUpGrade = false;

        //highlight按钮初始化
        this.atlas = Resources.Load("Atlas/UI_A", typeof(UIAtlas)) as UIAtlas;
        // The selection frame is added under the object named Menu and starts on the object named
        // All, matching the initial unfiltered level.
        GameObject btnlvRoot = GameObject.Find("Menu");
        _highLightFrame = NGUITools.AddSprite(btnlvRoot, atlas, "Plane_LevelSelected");
        _highLightFrame.name = "hightlightFrame";
        _highLightFrame.MakePixelPerfect();
        _highLightFrame.transform.localPosition = GameObject.Find("All").transform.localPosition;

        _armsCurrent = new ArrayList();
        // _level still holds its default 0 here, which passes the _level <= 1 test, so every gun
        // is listed.
        getCurrentArms();
        // Requires Globle.allGuns to hold at least one gun, since element 0 is read.
        _armChoosed = (GunData)_armsCurrent[0];
        _level = 1;
        _cellOnShow = 1;
        initArmCells(_armsCurrent.Count,1);

	}
    //筛选器剔除当前不显示的枪
    private void getCurrentArms()
    {
        _armsCurrent.Clear();
        // Level 1 or lower keeps everything. Level n keeps guns whose _lv equals _lvs[n-2], so tag
        // 3 keeps rank "B".
        if (_level <= 1)
        {
            for (int i = 0; i < Globle.allGuns.Count; i++)
            {
                _armsCurrent.Add((GunData)Globle.allGuns[i]);
            }
        }
        else
        {
            for (int i = 0; i < Globle.allGuns.Count; i++)
            {
                if (((GunData)Globle.allGuns[i])._lv == _lvs[_level - 2])
                {
                    _armsCurrent.Add((GunData)Globle.allGuns[i]);
                }
            }
        }
    }
    //重新绘制枪列表
    private void initArmCells(int count, int lv)
    {
        // Removes the previous list by name, so repeated calls from lvClicked do not stack scroll
        // views.
        Destroy(GameObject.Find("ArmsPoolAll"));
        scrollbar.value = 0;
        // Clears listeners left on the shared scrollbar before the new scroll view binds to it.
        scrollbar.onChange.Clear();
        //创建plane滑动列表view
        UIScrollView scrollview = NGUITools.AddChild<UIScrollView>(this.gameObject);
        scrollview.GetComponent<UIPanel>().depth = 1;
        scrollview.name = "ArmsPoolAll";
        scrollview.movement = UIScrollView.Movement.Vertical;
        scrollview.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
        scrollview.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 500, 420);
        scrollview.disableDragIfFits = true;
        scrollview.verticalScrollBar = scrollbar;
        scrollview.showScrollBars = UIScrollView.ShowCondition.Always;
        scrollview.transform.localPosition = new Vector3(-545, 103, 0);
        scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, -144f);


        // The highlight sprite is a sibling of the grid, so its position is a cell's local
        // position plus the grid's.
        _cellHighLight = NGUITools.AddSprite(scrollview.gameObject, atlas, "Plane_Selected");
        _cellHighLight.name = "cellHighLight";
        _cellHighLight.MakePixelPerfect();
        UIGrid grid = NGUITools.AddChild<UIGrid>(scrollview.gameObject); 
        grid.cellWidth = 140; 
        grid.cellHeight = 140;
        grid.maxPerLine = 2;


        GameObject itemTemplate = Resources.Load("Prefab/ArmCell", typeof(GameObject)) as GameObject;
        Debug.Log(count);

        // At least six cells are made, so the two-column grid always fills three rows. Cells past
        // count become blank placeholders initialized with id "0".
        for (int i = 0; i < System.Math.Max(count, 6); i++)
        {
			GameObject item = NGUITools.AddChild(grid.gameObject, itemTemplate);
			item.name = string.Format("cell{0}", i + 1);
			item.transform.localScale = new Vector3(1, 1, 1); 
			// The tag carries the 1-based cell index that cellClicked parses.
			item.tag = (i + 1).ToString(); 
			// UIButtonMessage forwards the cell's click to this object, where it reaches
			// cellClicked.
			item.GetComponent<UIButtonMessage>().target = this.gameObject;
			if (count > i) {
                item.GetComponent<ArmCell>().initCell(((GunData)_armsCurrent[i])._id, ((GunData)_armsCurrent[i])._type, ((GunData)_armsCurrent[i])._new);
			}
			else{
				item.GetComponent<ArmCell>().initCell("0",0,false);
			}
		}
        grid.repositionNow = true;
        grid.transform.localPosition = Vector3.zero;
        //列表的第一个高亮
		_cellHighLight.transform.localPosition = GameObject.Find(string.Format("ArmsPoolAll/Grid/cell{0}",1)).transform.localPosition+ GameObject.Find("ArmsPoolAll/Grid").transform.localPosition;
        // Callers must set _armChoosed before calling, because the model and the panels follow it.
        creatArmModel(_armChoosed._modelId);
    }
    
	void creatArmModel(string _id) {
        Debug.Log(_id);
	    //移除上一个枪模
	    foreach (Transform child in modeLayerObj.transform) {
	        Destroy(child.gameObject);
	    }
	    //实例化当前枪模
        var itemTemplate = Resources.Load("Models/gun/guneffects/" + _id, typeof(GameObject)) as GameObject;
	    // Children left under modeLayerObj were destroyed above. The prefab loaded by model id is
	    // parented to the layer and reset to its origin with unit scale and no rotation.
	    _gunModel = Instantiate(itemTemplate) as GameObject;
	    _gunModel.transform.parent = modeLayerObj.transform;
	    _gunModel.transform.localPosition = Vector3.zero;
	    _gunModel.transform.localScale = new Vector3(1, 1, 1);

	    _gunModel.transform.localEulerAngles = new Vector3(0, 0, 0);

	    // Stopped and set to play once, so the touch handling in Update replays it one pass at a
	    // time.
	    _gunModel.animation.Stop();
	    _gunModel.animation.wrapMode = WrapMode.Once;
        // Uses the gun _id rather than the model id. For example, "10003" gives 10003 % 10001 = 2,
        // then 2 % 9 = 2, selecting _modelPosition[2].
        modeLayerObj.transform.localPosition = _modelPosition[int.Parse(_armChoosed._id)%10001%9];

		// Effect objects are looked up again after each model swap and hidden. GameObject.Find
		// returns only active objects, so each one must be active under its name when this runs.
		gunOverload = GameObject.Find("gun_overload");
		gunOverload.SetActive(false);
		gunLevelup = GameObject.Find("gun_levelup");
		gunLevelup.SetActive(false);
		gunFire = GameObject.Find("gunfire");
		gunFire.SetActive(false);
		gunCool = GameObject.Find("cooling");
		gunCool.SetActive(false);
		gunRepair = GameObject.Find("repair");
		gunRepair.SetActive(false);

	    //右侧参数初始化
        armName.text = _armChoosed._name;
        armLv_a.text = _armChoosed._lv_a.ToString();
        armLv_b.text = _armChoosed._lv_b.ToString();
	    //影响属性结算
        speedLine.fillAmount = _armChoosed._speed/56.57f;
		damageLine.fillAmount  = _armChoosed._damage/109.71f;
		hitLine.fillAmount  = _armChoosed._hit/98.0f;	 
		hotLine.fillAmount  = _armChoosed._hot/34.56f;
	    
        // Owned guns show the equip panel, marked in use when equipped. Other guns show the buy
        // panel with their price, where a _costType of 1 or higher shows the Icon_GMoney sprite.
        if (_armChoosed._hasGet)
        {
			armHavGet.gameObject.SetActive(true);
			armNotGet.gameObject.SetActive(false);
			if(_armChoosed._isEquiped){
				GameObject.Find("ArmHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = "Plane_InUse";
				GameObject.Find("ArmHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "使用中";
			}
			else{
				GameObject.Find("ArmHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("ArmHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
			}
		}
        else
        {
            armHavGet.gameObject.SetActive(false);
            armNotGet.gameObject.SetActive(true);
			GameObject.Find("ArmNotGet/Buy/Icon").GetComponent<UISprite> ().spriteName = _armChoosed._costType >= 1 ? "Icon_GMoney" : "Icon_Merit";
            GameObject.Find("ArmNotGet/Buy/Cost").GetComponent<UILabel>().text = _armChoosed._cost.ToString();
        }
    }

	//视图BTN行为
	void lvClicked(GameObject obj)
	{
        _showUpGrade = false;

		gunOverload.SetActive(false);
		gunLevelup.SetActive(false);
		gunFire.SetActive(false);
        _highLightFrame.transform.localPosition = obj.transform.localPosition;
        _level = int.Parse(obj.tag);

        // All five filter buttons are reset before the clicked one is marked. Level 1 gets a
        // different sprite from the ranked filters.
        ALL.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
        LVA.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
        LVB.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
        LVC.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
        LVS.GetComponent<UIButton>().normalSprite = "Button_PlaneC";
        if (_level == 1) { obj.GetComponent<UIButton>().normalSprite = "Button_PlaneB"; } else { obj.GetComponent<UIButton>().normalSprite = "Button_PlaneA"; }     
 
        //切换当前筛选条件
		getCurrentArms();
	    // Selection returns to the first cell. The new filter must match at least one gun, since
	    // element 0 is read.
	    _cellOnShow = 1;
		_armChoosed = (GunData)_armsCurrent[0];

        //重绘UiCell
        initArmCells(_armsCurrent.Count,_level);

	}
	void guideClicked(GameObject obj)
	{
		Destroy (obj);
	}
    void cellClicked(GameObject obj)
    {
        _showUpGrade = false;
		gunOverload.SetActive(false);
		gunLevelup.SetActive(false);
		gunFire.SetActive(false);
        int cellIndex = int.Parse(obj.tag); 
        // Ignores repeat clicks on the shown cell and clicks on blank padding cells beyond the
        // filtered list.
        if (_cellOnShow == cellIndex) { return; }
        if (cellIndex > _armsCurrent.Count) { return; }
		_cellHighLight.transform.localPosition = obj.transform.localPosition+ GameObject.Find("ArmsPoolAll/Grid").transform.localPosition;
        _cellOnShow = cellIndex;
		_armChoosed = (GunData)_armsCurrent[cellIndex - 1];
        creatArmModel(_armChoosed._modelId);
    }

    void arrowClicked(GameObject obj)
    {

    }
    void lvUpClicked(GameObject obj)
    {
        // Hides the owned-gun panel while the upgrade board is open; closeUpgrade shows it again.
        armHavGet.gameObject.SetActive(false);
        //计算对应开销
        int index = 0;
        // Finds the rank's position in _lvs to offset the cost table. The last match wins, and the
        // index stays 0 if nothing matches.
        for (int i = 0; i < 6; i++)
        {
            if (_lvs[i] == _armChoosed._lv)
            {
                index = i;
            }
        }
        // Levels stop at 6. Below that, the next cost and level are shown: rank "B" with _lv_a 2
        // shows 5000 and 3. At 6, both labels show a dash.
        if (_armChoosed._lv_a < 6)
        {
            cost_a.text = _lvUpCost[_armChoosed._lv_a - 1 + index].ToString();
            upLv_a.text = (_armChoosed._lv_a + 1).ToString();
        }
        else
        {
            cost_a.text = "-";
            upLv_a.text = "-";
        }

        if (_armChoosed._lv_b < 6)
        {
            cost_b.text = _lvUpCost[_armChoosed._lv_b - 1 + index].ToString();
            upLv_b.text = (_armChoosed._lv_b + 1).ToString();
        }
        else
        {
            cost_b.text = "-";
            upLv_b.text = "-";
        }

        nowLv_a.text = _armChoosed._lv_a.ToString();
        nowLv_b.text = _armChoosed._lv_b.ToString();
        
        // Update now slides the board up toward -185.
        _showUpGrade = true;
    }
    void upLvA(GameObject obj)
    {
        int index = 0;
        for (int i = 0; i < 6; i++)
        {
            if (_lvs[i] == _armChoosed._lv)
            {
                index = i;
            }
        }
        if (_armChoosed._lv_a < 6)
        {
            // The cost is read back from the label that lvUpClicked filled. The upgrade needs gold
            // strictly above it, so equal gold shows the alert instead.
            if (int.Parse(cost_a.text) < Globle.gold)
            {
                Debug.Log("up");
				// If the effect is still showing, toggling it off and on restarts it.
				// StopAllCoroutines cancels the earlier hideEffect so that it cannot hide the new
				// effect early.
				if(gunLevelup.activeInHierarchy){
					gunLevelup.SetActive(false);
					gunLevelup.SetActive(true);
					StopAllCoroutines();
					StartCoroutine(hideEffect());
				}
				else{
					gunLevelup.SetActive(true);
					StartCoroutine(hideEffect());
				}

                //本地数据升级
                _armChoosed._lv_a += 1;
				// The edited record is written back into the filtered list slot of the shown cell
				// and into every Globle.allGuns entry with the same _id.
				_armsCurrent[_cellOnShow-1] = _armChoosed;

				for (int i = 0; i < Globle.allGuns.Count; i++)
				{
					if(((GunData)Globle.allGuns[i])._id == _armChoosed._id){
						Globle.allGuns[i] = _armChoosed;
					}
				}
		
				//扣开销
				Globle.gold -= int.Parse(cost_a.text);

                //界面变更
                nowLv_a.text = _armChoosed._lv_a.ToString();
                armLv_a.text = _armChoosed._lv_a.ToString();

                // Gold was already charged from cost_a.text above, so the label can now take the
                // next level's price, using the same index rule as lvUpClicked.
                if (_armChoosed._lv_a < 6)
                {
                    cost_a.text = _lvUpCost[_armChoosed._lv_a - 1 + index].ToString();
                    upLv_a.text = (_armChoosed._lv_a + 1).ToString();
                }
                else
                {
                    cost_a.text = "-";
                    upLv_a.text = "-";
                }
				Globle.saveData();
            }
            else
            {
				// Not enough gold: an alert prefab is placed at the origin under this object's
				// grandparent and initialized with code 1.
				GameObject alert= Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1,1,1);
				alert.transform.localPosition = new Vector3(0,0,0);
				SelectAlert alertscript = alert.GetComponent<SelectAlert>();
				alertscript.initAlert(1);
            }
			// These globals follow the upgraded weapon only when it is the one equipped.
			if(_armChoosed._id == Globle.usedGun){
				Globle.usedGunSuperHeatLv = _armChoosed._lv_a;
				Globle.usedGunDamagerLv = _armChoosed._lv_b;
			}
			// The bars are redrawn from the selected gun's stats after every attempt, whether or
			// not the upgrade went through.
			speedLine.fillAmount = _armChoosed._speed/56.57f;
			damageLine.fillAmount  = _armChoosed._damage/109.71f;
			hitLine.fillAmount  = _armChoosed._hit/98.0f;	 
			hotLine.fillAmount  = _armChoosed._hot/34.56f;
        }
    }
    /// <summary>
    /// Same flow as upLvA, applied to the second level through cost_b and _lv_b. Both methods keep
    /// Globle's equipped-gun levels in step when the upgraded gun is the one in use.
    /// </summary>
    void upLvB(GameObject obj)
    {
        
        int index = 0;
        for (int i = 0; i < 6; i++)
        {
            if (_lvs[i] == _armChoosed._lv)
            {
                index = i;
            }
        }
        if (_armChoosed._lv_b < 6)
        {
            if (int.Parse(cost_b.text) < Globle.gold)
            {
				if(gunLevelup.activeInHierarchy){
					gunLevelup.SetActive(false);
					gunLevelup.SetActive(true);
					StopAllCoroutines();
					StartCoroutine(hideEffect());
				}
				else{
					gunLevelup.SetActive(true);
					StartCoroutine(hideEffect());
				}
                //本地数据升级
                _armChoosed._lv_b += 1;
				_armsCurrent[_cellOnShow-1] = _armChoosed;

				for (int i = 0; i < Globle.allGuns.Count; i++)
				{
					if(((GunData)Globle.allGuns[i])._id == _armChoosed._id){
						Globle.allGuns[i] = _armChoosed;
					}
				}

                //扣开销    
				Globle.gold -= int.Parse(cost_b.text);

                //界面变更
                nowLv_b.text = _armChoosed._lv_b.ToString();
                armLv_b.text = _armChoosed._lv_b.ToString();

                if (_armChoosed._lv_b < 6)
                {
                    cost_b.text = _lvUpCost[_armChoosed._lv_b - 1 + index].ToString();
                    upLv_b.text = (_armChoosed._lv_b + 1).ToString();
                }
                else
                {
                    cost_b.text = "-";
                    upLv_b.text = "-";
                }
				Globle.saveData();
            }
            else
            {
				GameObject alert= Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1,1,1);
				alert.transform.localPosition = new Vector3(0,0,0);
				SelectAlert alertscript = alert.GetComponent<SelectAlert>();
				alertscript.initAlert(1);

            }
			if(_armChoosed._id == Globle.usedGun){
				Globle.usedGunSuperHeatLv = _armChoosed._lv_a;
				Globle.usedGunDamagerLv = _armChoosed._lv_b;
			}
			speedLine.fillAmount = _armChoosed._speed/56.57f;
			damageLine.fillAmount  = _armChoosed._damage/109.71f;
			hitLine.fillAmount  = _armChoosed._hit/98.0f;	 
			hotLine.fillAmount  = _armChoosed._hot/34.56f;
        }
    }
	/// <summary>
	/// Hides the level-up effect after one second; a restart while it is showing stops the earlier
	/// timer first.
	/// </summary>
	IEnumerator hideEffect(){
		yield return new WaitForSeconds(1);
		gunLevelup.SetActive(false);
	}
    void closeUpgrade(GameObject obj)
    {
        // Undoes lvUpClicked: the owned-gun panel returns, and Update slides the board back down
        // to -318.
        armHavGet.gameObject.SetActive(true);
        _showUpGrade = false;
    }
	
	void chooseArmClicked()
	{
		// Equipping a gun that is already equipped does nothing.
		if(_armChoosed._isEquiped){
			return;
		}
		else{
			_armChoosed._isEquiped = true;
			// Clears the equipped flag on the entry matching the previous Globle.usedGun and
			// writes the newly equipped record back by _id. Each write also refreshes _armsCurrent
			// from the updated list.
			for (int i = 0; i < Globle.allGuns.Count; i++)
			{
				if(((GunData)Globle.allGuns[i])._id == Globle.usedGun){
					GunData temp = (GunData)Globle.allGuns[i];
					temp._isEquiped = false;
					Globle.allGuns[i] = temp;
					getCurrentArms();

				}
				if(((GunData)Globle.allGuns[i])._id == _armChoosed._id){
					Globle.allGuns[i] = _armChoosed;
					getCurrentArms();
				}
			}
			// The global equipped id and its two upgrade levels now follow the chosen gun before
			// saving.
			Globle.usedGun = _armChoosed._id;
			Globle.usedGunSuperHeatLv = _armChoosed._lv_a;
			Globle.usedGunDamagerLv = _armChoosed._lv_b;
			GameObject.Find("ArmHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = "Plane_InUse";
			GameObject.Find("ArmHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "使用中";
			Globle.saveData();
		}
    }

	void buyClicked()
	{
		// Only a _costType of 1 charges Globle.gold, with alert code 1; any other value charges
		// Globle.money, with alert code 2. The price must not exceed the balance, so an exact
		// balance is enough to buy.
		if (_armChoosed._costType == 1) {
			if(_armChoosed._cost > Globle.gold){
				GameObject alert= Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1,1,1);
				alert.transform.localPosition = new Vector3(0,0,0);
				SelectAlert alertscript = alert.GetComponent<SelectAlert>();
				alertscript.initAlert(1);
			}
			else{
				// Marks the gun owned, copies it back into Globle.allGuns by _id, charges the
				// price and switches to the equip panel in its unequipped state.
				_armChoosed._hasGet = true;
				
				for (int i = 0; i < Globle.allGuns.Count; i++)
				{
					if(((GunData)Globle.allGuns[i])._id == _armChoosed._id){
						Globle.allGuns[i] = _armChoosed;
						getCurrentArms();
					}
				}
				Globle.gold -= _armChoosed._cost;
				armHavGet.gameObject.SetActive(true);
				armNotGet.gameObject.SetActive(false);	
				GameObject.Find("ArmHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("ArmHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
				Globle.saveData();
			}
		} else{
			if(_armChoosed._cost > Globle.money){
				GameObject alert= Instantiate(_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;
				alert.transform.localScale = new Vector3(1,1,1);
				alert.transform.localPosition = new Vector3(0,0,0);
				SelectAlert alertscript = alert.GetComponent<SelectAlert>();
				alertscript.initAlert(2);
			}
			else{
				_armChoosed._hasGet = true;
				
				for (int i = 0; i < Globle.allGuns.Count; i++)
				{
					if(((GunData)Globle.allGuns[i])._id == _armChoosed._id){
						Globle.allGuns[i] = _armChoosed;
						getCurrentArms();
					}
				}
				Globle.money -= _armChoosed._cost;
				armHavGet.gameObject.SetActive(true);
				armNotGet.gameObject.SetActive(false);
				GameObject.Find("ArmHavGet/ChoosePlane/Sprite").GetComponent<UISprite>().spriteName = " ";
				GameObject.Find("ArmHavGet/ChoosePlane/Label").GetComponent<UILabel>().text = "选 择";
				Globle.saveData();
			}
		}
	}


	// Update is called once per frame
    void Update()
    {
        //动画 展开or关闭
        if (this._showUpGrade)
        {
            // Opening moves the board up 500 units per second, capped at -185. At 60 frames per
            // second that is about 8.3 units per frame.
            upgradeboard.transform.localPosition = new Vector3
                (upgradeboard.transform.localPosition.x,
                (upgradeboard.transform.localPosition.y + 500 * Time.deltaTime) < -185 ? (upgradeboard.transform.localPosition.y + 500 * Time.deltaTime) : -185,
                0);
        }
        else
        {
            // Closing drops the board 10000 units per second and stops at -318, so it closes
            // almost at once.
            upgradeboard.transform.localPosition = new Vector3
                (upgradeboard.transform.localPosition.x,
                (upgradeboard.transform.localPosition.y - 10000 * Time.deltaTime) > -318 ? (upgradeboard.transform.localPosition.y - 10000 * Time.deltaTime) : -318,
                0);
        }


		// Only the first touch counts. While it has not ended and lies inside the rectangle, the
		// model animation starts again if it has finished.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase != TouchPhase.Ended)
			{
				Debug.Log("touch");
				Debug.Log( Input.GetTouch(0).position.x);
				Debug.Log(Input.GetTouch(0).position.y);
				if(Input.GetTouch(0).position.x < x_min || Input.GetTouch(0).position.x > x_max || Input.GetTouch(0).position.y <y_min||Input.GetTouch(0).position.y > y_max){
					return;
				}
				if(!_gunModel.animation.isPlaying){
					Debug.Log("play");
					_gunModel.animation.Play();
				}
			}
		}
    }

}
