/*
 * Runs the pre-battle screen. Start shows the player's stats and builds the player's plane model,
 * then after five seconds getEnemy picks an opponent from the win streak, writes its setup into
 * Globle and builds its model. goCutDown swaps the VS sprite for the countdown a second later.
 * goFight hides the buttons, waits a second, then cutDownEvent plays the enemy model's animation;
 * modelTwoEvent plays the player model's animation and modelOneEvent loads FightScene. The vst
 * counter lets resetItems show the VS sprite only when getEnemy has not already shown it.
 */
using UnityEngine;
using System.Collections;

public class ReadyRoom : MonoBehaviour {

    public GameObject itemsBoard;
    public UIButton[] items;
    public UIButton missile;
    public UISprite rank;
    public UISprite gun;
    public UISprite planeSp;
    public UILabel name;
    public UILabel streak;
    public UILabel enemyStreak;
    public GameObject searchLbl;

    /// <summary>
    /// Parents of the player and enemy models; their animations are played by cutDownEvent and
    /// modelTwoEvent.
    /// </summary>
    public GameObject _modelOne;
    public GameObject _modelTwo;

    public GameObject _botBtns;

    public UISprite _VS;
    public UISprite _cutDownNum;

    private GameObject _plane;
    private GameObject _enemyPlane;

    public GameObject _enemy;

    public GameObject _backBtn;
    public GameObject _fightBtn;

    /// <summary>
    /// Filled by FindObjectsOfType in Start and getEnemy, so these hold every active GameObject in
    /// the scene at that moment, not only the model's children; the loops pick out the ones named
    /// ImpactObj.
    /// </summary>
    private GameObject[] modelOneChild;
    private GameObject[] modelTwoChild;

    /// <summary>
    /// Counts how often the VS sprite has been shown; resetItems treats 0 as not yet shown.
    /// </summary>
    private int vst;
	void Awake () 
    {
	}
	
    void Start()
    {
        // With the item board already open, the VS sprite starts hidden, and resetItems can then
        // show it once because vst is still 0.
        if (itemsBoard.activeInHierarchy)
        {
            _VS.animation.Stop();
            _VS.gameObject.SetActive(false);
        }

        _enemy.SetActive(false);

        _fightBtn.SetActive(false);

        _cutDownNum.gameObject.SetActive(false);
        _cutDownNum.animation.Stop();

        // The level is zero-padded to three digits, e.g. lv 7 gives "Rank_007".
        rank.spriteName = string.Format("Rank_{0:000}", Globle.lv);
        gun.spriteName = string.Format("Weapon{0}", Globle.usedGun);
        planeSp.spriteName = string.Format("Plane{0}", Globle.usedPlane);
        name.text = Globle.name;
        streak.text = Globle.currentStreak.ToString();
        // Only shown on the label and not used for the opponent choice in getEnemy; the int
        // overload of Random.Range excludes its maximum, so this is 0 to 29.
        enemyStreak.text = Random.Range(0, 30).ToString();

        //自己机型的显示
        string pId = string.Empty;
        string pMaterial = string.Empty;
        // Looks up the equipped plane's model id and texture name; if several entries share the
        // id, the last one wins.
        for (int i = 0; i < Globle.allPlanes.Count; i++ )
        {
            if(Globle.usedPlane == ((PlaneData)Globle.allPlanes[i])._id)
            {
                 pId = ((PlaneData)Globle.allPlanes[i])._modelId;
                 pMaterial = ((PlaneData)Globle.allPlanes[i])._material;
            }
        }

        // The texture is set on the loaded material before it is given to the model child, so that
        // child renders with the chosen plane's map.
        Material material = Resources.Load("Models/plane/Materials/02 - Default", typeof(Material)) as Material;
        Texture texture = Resources.Load("Models/plane/planemap/" + pMaterial, typeof(Texture)) as Texture;
        material.mainTexture = texture;

        GameObject pre = Resources.Load(string.Format("Models/plane/planeeffects/{0}",pId),
                                            typeof(GameObject)) as GameObject;
        _plane = Instantiate(pre) as GameObject;
        _plane.transform.parent = _modelOne.transform;
        _plane.name = pId;
        
        GameObject line001 = GameObject.Find("Line001");
        GameObject line002 = GameObject.Find("Line002");
        // The prefab has several children; only the child named after the model id is kept and
        // given the material, and every other direct child is deactivated.
        foreach (Transform child in _plane.transform)
        {
            if (child.name == pId)
            {
                child.gameObject.renderer.material = material;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        if(line001)
        {
            line001.SetActive(true);
        }
        if (line002)
        {
            line002.SetActive(true);
        }
        _plane.transform.localPosition = new Vector3(0, 1.5f, -0.6f);
        _plane.transform.localRotation = new Quaternion(90, 0, 0, 90);
        _plane.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // FindObjectsOfType returns only active objects, and no enemy model exists yet, so this
        // snapshot holds the player's impact objects; they are hidden now and turned back on in
        // modelTwoEvent.
        modelOneChild = FindObjectsOfType<GameObject>();
        for (int i = 0; i < modelOneChild.Length; i++)
        {
            if(modelOneChild[i].name == "ImpactObj")
            {
                modelOneChild[i].SetActive(false);
            }
        }



        // The opponent appears after five seconds; until then searchLbl stays visible.
        StartCoroutine(getEnemy(5f));
    }

    /// <summary>
    /// Reveals the opponent after t seconds and swaps the back button for the fight button. It then
    /// chooses the enemy plane, gun and upgrade level from Globle.currentStreak, stores them in
    /// Globle and builds the enemy model under _modelTwo.
    /// </summary>
    public IEnumerator getEnemy(float t)
    {
        yield return new WaitForSeconds(t);
        _enemy.SetActive(true);
        searchLbl.SetActive(false);

        // Shows VS only if nothing has yet, and counts it in vst so resetItems will not replay it.
        if(!_VS.gameObject.activeInHierarchy)
        {
            _VS.gameObject.SetActive(true);
            vst++;
            _VS.animation.Play();
        }
        // goCutDown hides the VS sprite one second later and starts the countdown animation.
        StartCoroutine(goCutDown(1.0f));
        _backBtn.SetActive(false);
        _fightBtn.SetActive(true);

        // The int overload gives an integer from 0 to 99, so the three-way splits below are 60%,
        // 30% and 10%. For a streak of 5, rand 45 gives plane 0, rand 75 gives plane 1 and rand 95
        // gives plane 2.
        float rand = Random.Range(0, 100);
        int planeIndex;
        int gunIndex;
        int lv;

        // Streaks fall into bands of ten. Exactly 10, 20, 30 and 40, and every streak of 50 or
        // more, get planeIndex 5 with a fixed lv. The other bands pick among three planes, and
        // higher bands raise the gun index up to 3, raise lv and turn speed, and shorten the turn
        // cycle time.
        if (Globle.currentStreak < 10)
        {
            if (rand < 60)
            {
                planeIndex = 0;
            }
            else if (rand < 90)
            {
                planeIndex = 1;
            }
            else
            {
                planeIndex = 2;
            }
            gunIndex = 0;
            lv = 0;
            Globle.enemyTurnSpeed = Random.Range(100f, 120f);
            Globle.enemyTurnCycleTime = Random.Range(8f, 10f);
        }
        else if (Globle.currentStreak < 11)
        {
            planeIndex = 5;
            gunIndex = 0;
            lv = 10;
            Globle.enemyTurnSpeed = Random.Range(100f, 120f);
            Globle.enemyTurnCycleTime = Random.Range(8f, 10f);
        }
        else if (Globle.currentStreak < 20)
        {
            if (rand < 60)
            {
                planeIndex = 1;
            }
            else if (rand < 90)
            {
                planeIndex = 2;
            }
            else
            {
                planeIndex = 0;
            }
            gunIndex = 1;
            lv = 2;
            Globle.enemyTurnSpeed = Random.Range(120f, 140f);
            Globle.enemyTurnCycleTime = Random.Range(6f, 8f);
        }
        else if (Globle.currentStreak < 21)
        {
            planeIndex = 5;
            gunIndex = 1;
            lv = 12;
            Globle.enemyTurnSpeed = Random.Range(120f, 140f);
            Globle.enemyTurnCycleTime = Random.Range(6f, 8f);
        }
        else if (Globle.currentStreak < 30)
        {
            if (rand < 60)
            {
                planeIndex = 2;
            }
            else if (rand < 90)
            {
                planeIndex = 3;
            }
            else
            {
                planeIndex = 1;
            }
            gunIndex = 2;
            lv = 4;
            Globle.enemyTurnSpeed = Random.Range(140f, 160f);
            Globle.enemyTurnCycleTime = Random.Range(4f, 6f);
        }
        else if (Globle.currentStreak < 31)
        {
            planeIndex = 5;
            gunIndex = 2;
            lv = 10;
            Globle.enemyTurnSpeed = Random.Range(140f, 160f);
            Globle.enemyTurnCycleTime = Random.Range(4f, 6f);
        }
        else if (Globle.currentStreak < 40)
        {
            if (rand < 60)
            {
                planeIndex = 3;
            }
            else if (rand < 90)
            {
                planeIndex = 4;
            }
            else
            {
                planeIndex = 2;
            }
            gunIndex = 3;
            lv = 6;
            Globle.enemyTurnSpeed = Random.Range(160f, 180f);
            Globle.enemyTurnCycleTime = Random.Range(2f, 4f);
        }
        else if (Globle.currentStreak < 41)
        {
            planeIndex = 5;
            gunIndex = 3;
            lv = 10;
            Globle.enemyTurnSpeed = Random.Range(160f, 180f);
            Globle.enemyTurnCycleTime = Random.Range(2f, 4f);
        }
        else if (Globle.currentStreak < 50)
        {
            if (rand < 60)
            {
                planeIndex = 4;
            }
            else if (rand < 90)
            {
                planeIndex = 5;
            }
            else
            {
                planeIndex = 3;
            }
            gunIndex = 3;
            lv = 8;
            Globle.enemyTurnSpeed = Random.Range(180f, 200f);
            Globle.enemyTurnCycleTime = Random.Range(1f, 2f);
        }
        else
        {
            planeIndex = 5;
            gunIndex = 3;
            lv = 10;
            Globle.enemyTurnSpeed = Random.Range(180f, 200f);
            Globle.enemyTurnCycleTime = Random.Range(1f, 2f);
        }
        
        // Reads the chosen rows from the plane and machineGun tables; only the model id is used
        // locally, and the plane and gun ids are stored in Globle.
        string modelStr = plane.Instance().get(planeIndex, "modelId");
        Globle.enemyPlane = plane.Instance().get(planeIndex, "planeId");
        Globle.enemyGun = machineGun.Instance().get(gunIndex , "machineGunId");
        // The enemy's overall level copies the player's. lv only drives the four upgrade levels,
        // each lv / 2 with integer division, so lv 12 gives 6 and lv 2 gives 1.
        Globle.enemyLv = Globle.lv;
        Globle.enemyHpLv = lv / 2;
        Globle.enemySpeedLv = lv / 2;
        Globle.enemySuperHeatLv = lv / 2;
        Globle.enemyDamagerLv = lv / 2;
        // Joins a random surname index 0 to 257 with a name index 0 to 1898, since the int
        // Random.Range excludes its maximum.
        Globle.enemyName = nameList.Instance().get(Random.Range(0,258), "surname") + nameList.Instance().get(Random.Range(0,1899), "name");

        // Uses the same material and texture steps as the player's model, but on a separate
        // material asset, so the two planes can show different maps.
        Material materialPlane = Resources.Load("Models/plane/Materials/04 - Default", typeof(Material)) as Material;
        Texture texture = Resources.Load("Models/plane/planemap/" + plane.Instance().get(planeIndex,"chartletId"), typeof(Texture)) as Texture;
        materialPlane.mainTexture = texture;

        GameObject pre = Resources.Load(string.Format("Models/plane/planeeffects/{0}", modelStr),
                                            typeof(GameObject)) as GameObject;
        GameObject preEnemy = Instantiate(pre) as GameObject;
        preEnemy.transform.parent = _modelTwo.transform;
        preEnemy.name = modelStr;
        GameObject line001 = GameObject.Find("Line001");
        GameObject line002 = GameObject.Find("Line002");
        // Uses the same child filtering as Start: only the child named modelStr stays active.
        foreach (Transform child in preEnemy.transform)
        {
            if (child.name == modelStr)
            {
                child.gameObject.renderer.material = materialPlane;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        if (line001)
        {
            line001.SetActive(true);
        }
        if (line002)
        {
            line002.SetActive(true);
        }
        preEnemy.transform.localPosition = new Vector3(-0.6f, 1.5f, -0.9f);
        preEnemy.transform.localRotation = new Quaternion(90, 0, 0, 90);
        preEnemy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        // Taken after Start deactivated the player's impact objects, and FindObjectsOfType skips
        // inactive objects, so this snapshot holds the enemy model's ImpactObj objects but not the
        // player's; cutDownEvent turns these on.
        modelTwoChild = FindObjectsOfType<GameObject>();

        for (int i = 0; i < modelTwoChild.Length; i++)
        {
            if (modelTwoChild[i].name == "ImpactObj")
            {
                modelTwoChild[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// After i seconds, replaces the VS sprite with the countdown and starts its animation.
    /// </summary>
    public IEnumerator goCutDown(float i)
    {
        yield return new WaitForSeconds(i);
        _VS.gameObject.SetActive(false);
        _cutDownNum.gameObject.SetActive(true);
        _cutDownNum.animation.Play();
    }

    /// <summary>
    /// Returns to IndexScene; the GameObject argument is not used.
    /// </summary>
    private void back(GameObject obj)
    {
        Application.LoadLevel("IndexScene");
    }

    private void itemClicked(GameObject obj)
    {
        itemsBoard.SetActive(true);
    }
        
    /// <summary>
    /// Rebuilds the two item slots and the missile slot from the equipped flags in Globle, writes
    /// item_a, item_b and missile, then saves. All three slots are reset to empty frames and
    /// cleared ids first, so a slot with nothing equipped ends empty.
    /// </summary>
    public void resetItems()
    {
        // Shows VS only the first time, when getEnemy has not already done so.
        if (!_VS.gameObject.activeInHierarchy && vst == 0) 
        {
            _VS.gameObject.SetActive(true);
            vst++;
            _VS.animation.Play();
        }

        int index = 0;
        Globle.item_a = Globle.item_b = Globle.missile = string.Empty;
        items[0].normalSprite = "Frame_Item_Empty02";
        items[0].hoverSprite = "Frame_Item_Empty02";
        items[0].pressedSprite = "Frame_Item_Empty02";
        items[0].disabledSprite = "Frame_Item_Empty02";
        items[1].normalSprite = "Frame_Item_Empty02";
        items[1].hoverSprite = "Frame_Item_Empty02";
        items[1].pressedSprite = "Frame_Item_Empty02";
        items[1].disabledSprite = "Frame_Item_Empty02";
        missile.normalSprite = "Frame_Item_Empty01";
        missile.hoverSprite = "Frame_Item_Empty01";
        missile.pressedSprite = "Frame_Item_Empty01";
        missile.disabledSprite = "Frame_Item_Empty01";
        // Scans only the first five entries of allItems, which must hold at least five. Equipped
        // items fill slot 0 and then slot 1, and index < 2 ignores any further ones: with items 1,
        // 3 and 4 equipped, the slots get items 1 and 3.
        for(int i = 0;i<5;i++)
        {
            if(Globle.allItems[i]._isEquiped && index < 2)
            {
                items[index].normalSprite = "Item" + Globle.allItems[i]._id;
                items[index].hoverSprite = "Item" + Globle.allItems[i]._id;
                items[index].pressedSprite = "Item" + Globle.allItems[i]._id;
                items[index].disabledSprite = "Item" + Globle.allItems[i]._id;
                
                switch (index)
                {
                    case 0:
                        Globle.item_a = Globle.allItems[i]._id;
                        break;
                    case 1:
                        Globle.item_b =  Globle.allItems[i]._id;
                        break;
                }
                        
                index++;
                
            }
        }
        // Unlike items, each equipped missile among the first five overwrites the slot, so the
        // last equipped one is kept.
        for(int i = 0;i<5;i++)
        {
            if(Globle.allMissiles[i]._isEquiped)
            {
                missile.normalSprite = "Missile" + Globle.allMissiles[i]._id;
                missile.hoverSprite = "Missile" + Globle.allMissiles[i]._id;
                missile.pressedSprite = "Missile" + Globle.allMissiles[i]._id;
                missile.disabledSprite = "Missile" + Globle.allMissiles[i]._id;
                Globle.missile = Globle.allMissiles[i]._id;
            }
        }
        // Persists the slot choices only after both scans have finished.
        Globle.saveData();
    }

    /// <summary>
    /// Hides VS and the bottom buttons and starts the countdown if goCutDown has not; one second
    /// later fight hides the countdown and calls cutDownEvent.
    /// </summary>
    private void goFight(GameObject obj)
    {
        _VS.gameObject.SetActive(false);
        _botBtns.SetActive(false);

        if(!_cutDownNum.gameObject.activeInHierarchy)
        {
            _cutDownNum.gameObject.SetActive(true);
            _cutDownNum.animation.Play();
        }
        StartCoroutine(fight(1f));
    }

    public IEnumerator fight(float i)
    {
        
        yield return new WaitForSeconds(i);
        _cutDownNum.gameObject.SetActive(false);
        cutDownEvent();
        
    }

    /// <summary>
    /// Plays the enemy model's animation and turns on the ImpactObj objects captured in getEnemy;
    /// modelTwoChild is only filled there, so getEnemy must have run first.
    /// </summary>
    public void cutDownEvent()
    {
        _botBtns.SetActive(false);

        _modelTwo.animation.Play();

        for (int i = 0; i < modelTwoChild.Length; i++)
        {
            if (modelTwoChild[i].name == "ImpactObj")
            {
                modelTwoChild[i].SetActive(true);
            }
        }
    }

    public void modelOneEvent()
    {
        Application.LoadLevel("FightScene");
    }


    /// <summary>
    /// Plays the player model's animation and turns back on the ImpactObj objects hidden in Start.
    /// </summary>
    public void modelTwoEvent()
    {
        _modelOne.animation.Play();

        for (int i = 0; i < modelOneChild.Length; i++)
        {
            if (modelOneChild[i].name == "ImpactObj")
            {
                modelOneChild[i].SetActive(true);
            }
        }
    }
	
}
