/*
 * Runs a gift shop panel of ten fixed bundles: choosing a bundle previews its contents, and buying
 * one spends medals (Globle.money) and grants gold, consumables, planes or guns into the shared
 * Globle data. initAllGifts must fill allGifts before the first changeSelection in Start, since
 * every later path reads choosedGift. Purchases go through one alert box, and its confirm button
 * tag records what the next confirm click does: 1 repeats the purchase after a warning, 2 opens
 * the quick purchase view, 3 only closes. Bundle 15004 can be bought only once, tracked by a
 * PlayerPrefs flag.
 */
using UnityEngine;

public class ChooseGifts : MonoBehaviour {
	public UISprite _consumablesCostType;
	public UIButton _buyBtn;

	public GameObject _selectAlert;
	public GameObject _alert;
	public GameObject mm;
	public UILabel alertLbl;
	public UIButton confirmBtn;

	private UISprite _hightLightFrame;
	private UISprite _giftOnshow;

	private UIAtlas atlas;
	private UIAtlas itemsAtlas;
	private UIAtlas ui_bAtlas;
	private UIAtlas planeAtlas;

	/// <summary>
	/// Every UILabel under this object, collected once in Awake; the cost and name labels are found
	/// later by GameObject name.
	/// </summary>
	private UILabel[] _lbls;

	private int _selection;
	private int _cost;

	/// <summary>
	/// Filled in initAllGifts; an index here equals a slot button's tag minus 1.
	/// </summary>
	private GiftData[] allGifts;
	/// <summary>
	/// The bundle the purchase and confirm handlers act on, set by every changeSelection.
	/// </summary>
	private GiftData choosedGift;
	

	void Awake(){
		atlas = Resources.Load ("Atlas/UI_A", typeof(UIAtlas)) as UIAtlas;
		itemsAtlas = Resources.Load ("Atlas/UI_C", typeof(UIAtlas)) as UIAtlas;
		ui_bAtlas = Resources.Load ("Atlas/UI_B", typeof(UIAtlas)) as UIAtlas;
		planeAtlas = Resources.Load ("Atlas/PlaneAndGun_Atlas", typeof(UIAtlas)) as UIAtlas;
		_lbls = GetComponentsInChildren<UILabel>();

		_selection=0;
	}
	// Use this for initialization
	void Start () {
		// The catalogue must exist before changeSelection reads allGifts[0] below.
		initAllGifts ();
		GameObject _board = GameObject.Find ("BoardGifts");
		_hightLightFrame = NGUITools.AddSprite (_board, atlas, "Plane_Selected");
		_hightLightFrame.name = "hightlightFrame";
		_hightLightFrame.MakePixelPerfect ();
		// The highlight starts on the first slot, matching bundle index 0 chosen at the end of
		// Start.
		_hightLightFrame.transform.localPosition = GameObject.Find ("BoardGifts/ConsumablesUp_A").transform.localPosition;
		
		_giftOnshow = NGUITools.AddSprite (_board, itemsAtlas, "Item11012");
		_giftOnshow.name = "MissileOnshow";
		_giftOnshow.MakePixelPerfect ();
		_giftOnshow.transform.localPosition = new Vector3(360,75,0);
		_giftOnshow.transform.localScale = new Vector3(1.2f,1.2f,1);
		
		changeSelection ("Item11012",0);
	}

	private void changeConsumablesOnShow(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		_selection = (int.Parse(obj.tag))-1;
		// One-based tag to zero-based index, so tag "4" selects bundle 15004.
		changeSelection (obj.GetComponent<UIButton> ().normalSprite,int.Parse(obj.tag)-1);
	}
	/// <summary>
	/// Rebuilds the contents preview under BoardGifts/GiftsPool on each call: currency cells for
	/// the first four bundles, then one icon, frame and count cell per giftId entry, then the name
	/// and cost labels. Every bundle is priced in medals with ButtonB skins.
	/// </summary>
	private void changeSelection(string  spriteName ,int giftIndex){
		choosedGift = allGifts [giftIndex];
		_giftOnshow.spriteName = spriteName;
		string _name=string.Empty;
		_name = choosedGift.name;
		_cost = choosedGift.costMoney;
		_consumablesCostType.spriteName="Icon_Merit";
		_buyBtn.pressedSprite = "ButtonB_001";
		_buyBtn.disabledSprite="ButtonB_001";
		_buyBtn.hoverSprite = "ButtonB_001";
		_buyBtn.normalSprite = "ButtonB_001";
		GameObject showGifts = GameObject.Find ("BoardGifts/GiftsPool");
		foreach(Transform child in showGifts.transform){
			// Destroy is deferred to the end of the frame, so the old children still exist while
			// the new ones are added; nothing here looks them up by name.
			Destroy(child.gameObject);
		}
		if (giftIndex < 4) {
			// The gold icon variant counts down with the index: bundle 0 uses suffix 4 and bundle
			// 3 uses suffix 1.
			UISprite gem=NGUITools.AddSprite(showGifts,ui_bAtlas,"medalshop_icon_gold_"+(4-giftIndex));
			gem.name="gold";
			gem.MakePixelPerfect();
			gem.transform.localPosition=new Vector3(360,-45,0);
			// Icons at depth 32 draw above their frames at depth 31.
			gem.depth = 32;
			gem.SetDimensions(68,68);
			UISprite frame=NGUITools.AddSprite(showGifts,itemsAtlas,"Frame_Empty");
			frame.MakePixelPerfect();
			frame.transform.localPosition=new Vector3(360,-45,0);
			frame.depth = 31;
			frame.SetDimensions(68,68);
			
			UILabel num=NGUITools.AddChild<UILabel>(showGifts);
			num.text="X"+choosedGift.addGold.ToString();
			num.fontSize=22;
			num.applyGradient = false;
			num.SetDimensions(70,22);
			num.depth = 32;
			num.fontStyle = FontStyle.Normal;
			num.trueTypeFont = Resources.Load ("Atlas/fly", typeof(Font)) as Font;
			num.transform.localPosition=new Vector3(360,-95,0);
			// Bundle index 3 grants both gold and medals, so the gold cell moves left to x 325 and
			// a medal cell is added at x 395.
			if(giftIndex==3){
					gem.transform.localPosition=new Vector3(325,-45,0);
					frame.transform.localPosition=new Vector3(325,-45,0);
					num.transform.localPosition=new Vector3(325,-95,0);

					UISprite gem1=NGUITools.AddSprite(showGifts,ui_bAtlas,"medalshop_icon_medal_1");
					gem1.name="gold";
					gem1.MakePixelPerfect();
					gem1.transform.localPosition=new Vector3(395,-45,0);
					gem1.depth = 32;
					gem1.SetDimensions(68,68);
					UISprite frame1=NGUITools.AddSprite(showGifts,itemsAtlas,"Frame_Empty");
					frame1.MakePixelPerfect();
					frame1.transform.localPosition=new Vector3(395,-45,0);
					frame1.depth = 31;
					frame1.SetDimensions(68,68);
					
					UILabel num1=NGUITools.AddChild<UILabel>(showGifts);
					num1.text="X"+choosedGift.addMoney.ToString();
					num1.fontSize=22;
					num1.applyGradient = false;
					num1.SetDimensions(70,22);
					num1.depth = 32;
					num1.fontStyle = FontStyle.Normal;
					num1.trueTypeFont = Resources.Load ("Atlas/fly", typeof(Font)) as Font;
					num1.transform.localPosition=new Vector3(395,-95,0);
			}
		}

		// Cells are centred on x 360: for n entries the first sits at 395 - 35n and each next one
		// is 70 further, so two entries land at 325 and 395 and five at 220 through 500.
		for (int i = 0; i < choosedGift.giftId.Length; i++) {
			UISprite _gifts=new UISprite();
			// The id range picks atlas and sprite prefix: 12001–12020 planes, 11012–11016 items,
			// 11017–11020 buffs, 11007–11011 missiles, 10001–10012 weapons; purchaseSucced grants
			// by the same bounds.
			if(choosedGift.giftId[i]>12000 && choosedGift.giftId[i]<12021){
				_gifts = NGUITools.AddSprite (showGifts, planeAtlas, "Plane"+choosedGift.giftId[i]);
			}else if(choosedGift.giftId[i]>11011 && choosedGift.giftId[i]<11017){
				_gifts = NGUITools.AddSprite (showGifts, itemsAtlas, "Item"+choosedGift.giftId[i]);
			}else if(choosedGift.giftId[i]>11016 && choosedGift.giftId[i]<11021){
				_gifts = NGUITools.AddSprite (showGifts, itemsAtlas, "Buff"+choosedGift.giftId[i]);
			}else if(choosedGift.giftId[i]>11006 && choosedGift.giftId[i]<11012){
				_gifts = NGUITools.AddSprite (showGifts, itemsAtlas, "Missile"+choosedGift.giftId[i]);
			}else if(choosedGift.giftId[i]>10000 && choosedGift.giftId[i]<10013){
				_gifts = NGUITools.AddSprite (showGifts, planeAtlas, "Weapon"+choosedGift.giftId[i]);
			}
			_gifts.name = "gifts"+i;
			_gifts.MakePixelPerfect ();
			_gifts.transform.localPosition = new Vector3 (395-35*(choosedGift.giftId.Length)+i*70, -45, 0);
			_gifts.depth = 32;
			_gifts.SetDimensions(68,68);

			UISprite _frame=NGUITools.AddSprite(showGifts,itemsAtlas,"Frame_Empty");
			_frame.MakePixelPerfect();
			_frame.transform.localPosition=new Vector3(395-35*(choosedGift.giftId.Length)+i*70,-45,0);
			_frame.depth = 31;
			_frame.SetDimensions(68,68);

			UILabel _num=NGUITools.AddChild<UILabel>(showGifts);
			// giftNum is read at the same index, so it must be at least as long as giftId.
			_num.text="X"+choosedGift.giftNum[i].ToString();
			_num.fontSize=22;
			_num.applyGradient = false;
			_num.SetDimensions(100,22);
			_num.depth = 32;
			_num.fontStyle = FontStyle.Normal;
			_num.trueTypeFont = Resources.Load ("Atlas/fly", typeof(Font)) as Font;
			_num.transform.localPosition=new Vector3(395-35*(choosedGift.giftId.Length)+i*70,-95,0);

		}
		for (int i = 0; i < _lbls.Length; i++) {
			if (_lbls [i].name == "ConsumablesName") {
				_lbls [i].text = _name;
			}
			if (_lbls [i].name == "ConsumablesCost") {
					_lbls [i].text = _cost.ToString();
				// Only bundle index 3 gets the note after its cost, matching the once-only rule
				// for 15004 in purchaseClicked.
				if(giftIndex==3){
					_lbls [i].text = _cost.ToString()+"  (限一次)";
				}
			}
		}
    }
	/// <summary>
	/// Branches on bundle id: 15004 is free and granted directly once; ids below 15008 are paid in
	/// medals at once; 15008 and above (the gun and plane bundles) first show a warning and leave
	/// the purchase to confirmClicked with tag 1.
	/// </summary>
	private void purchaseClicked(){
		if(choosedGift.id=="15004"){
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first purchase goes through;
			// once the flag is 1, later clicks do nothing.
			int first=PlayerPrefs.GetInt("Gift15004");
			if(first==1){

			}else{
				_alert.SetActive(true);
				alertLbl.text="购买成功！";
				confirmBtn.tag="3";	
				// Gold and medals are added here rather than through purchaseSucced, which for ids
				// from 15004 up grants only giftId entries, and those are empty for this bundle.
				Globle.gold+=choosedGift.addGold;
				Globle.money+=choosedGift.addMoney;
				PlayerPrefs.SetInt("Gift15004",1);
				Globle.saveData();
			}
		}else if(int.Parse(choosedGift.id)<15008){
			// The balance must be strictly larger than the price: with 10 medals a 10-medal bundle
			// is refused.
			if(choosedGift.costMoney<Globle.money){
				_alert.SetActive(true);
				alertLbl.text="购买成功！";
				confirmBtn.tag="3";
				Globle.money-=choosedGift.costMoney;
				purchaseSucced();
			}else{
				_alert.SetActive(true);
				alertLbl.text="您的勋章不够，是否购买勋章？";
				// Tag 2 makes the next confirm click open the quick purchase view.
				confirmBtn.tag="2";
			}
		}else{
			_alert.SetActive(true);
			alertLbl.text="一个型号的飞机和枪分别只能拥有一件，重复购买不会多次获得，请小心购买！";
			confirmBtn.tag="1";
		}
	}
	/// <summary>
	/// The alert is hidden first and shown again only when the clicked tag leads to a new message;
	/// tag 3 and any other tag just close it.
	/// </summary>
	private void confirmClicked(GameObject obj){
		_alert.SetActive (false);
		if (obj.tag == "1") {
			if(choosedGift.costMoney<Globle.money){
				_alert.SetActive(true);
				alertLbl.text="购买成功！";
				confirmBtn.tag="3";
				Globle.money-=choosedGift.costMoney;
				purchaseSucced();
			}else{
				_alert.SetActive(true);
				alertLbl.text="您的勋章不够，是否购买勋章？";
				confirmBtn.tag="2";
			}
		}else if(obj.tag == "2"){
			// The quick purchase view is loaded from Resources by path and parented beside this
			// panel.
			GameObject _buy = Instantiate(Resources.Load("prefab/QuickPurchaseView",typeof(GameObject))) as GameObject;
			_buy.transform.parent = transform.parent;
			_buy.transform.localScale = new Vector3(1,1,1);
			_buy.transform.localPosition = new Vector3(0,0,0);
			QuickPurchase _quick=_buy.GetComponent<QuickPurchase>();
			_quick.reset(3);
		}
	}
	/// <summary>
	/// Bundles 15001–15003 add gold only; later ids walk giftId and apply each entry to the global
	/// record whose _id string equals it. Medals are already taken by the caller, so this only
	/// grants and saves.
	/// </summary>
	public void purchaseSucced(){
		if(int.Parse(choosedGift.id)<15004){
			Globle.gold+=choosedGift.addGold;
		}else{
			for (int i = 0; i < choosedGift.giftId.Length; i++) {
				Debug.Log(choosedGift.giftId[i]);
				if(choosedGift.giftId[i]>12000 && choosedGift.giftId[i]<12021){
					// Planes and guns are flags, so giftNum is ignored for them; the entry is cast
					// out of the list, changed and stored back at index j.
					for(int j=0;j<Globle.allPlanes.Count;j++){
						if(((PlaneData)Globle.allPlanes[j])._id==choosedGift.giftId[i].ToString()){
							PlaneData _plane=(PlaneData)Globle.allPlanes[j];
							_plane._hasGet=true;
							Globle.allPlanes[j]=_plane;
						}
					}
				}else if(choosedGift.giftId[i]>11011 && choosedGift.giftId[i]<11017){
					for(int j=0;j<Globle.allItems.Length;j++){
						if(Globle.allItems[j]._id==choosedGift.giftId[i].ToString()){
							// Consumables stack: giftNum[i] is added to the count, e.g. 35 each
							// for 11012 and 11013 in bundle 15005.
							Globle.allItems[j]._num = Globle.allItems[j]._num + choosedGift.giftNum[i];
						}
					}
				}else if(choosedGift.giftId[i]>11016 && choosedGift.giftId[i]<11021){
					for(int j=0;j<Globle.allBuff.Length;j++){
						if(Globle.allBuff[j]._id==choosedGift.giftId[i].ToString()){
							Globle.allBuff[j]._num = Globle.allBuff[j]._num + choosedGift.giftNum[i];
						}
					}
				}else if(choosedGift.giftId[i]>11006 && choosedGift.giftId[i]<11012){
					for(int j=0;j<Globle.allMissiles.Length;j++){
						if(Globle.allMissiles[j]._id==choosedGift.giftId[i].ToString()){
							Debug.Log(choosedGift.giftNum[i]);
							Globle.allMissiles[j]._num = Globle.allMissiles[j]._num + choosedGift.giftNum[i];
						}
					}
				}else if(choosedGift.giftId[i]>10000 && choosedGift.giftId[i]<10013){
					for(int j=0;j<Globle.allGuns.Count;j++){
						if(((GunData)Globle.allGuns[j])._id==choosedGift.giftId[i].ToString()){
							GunData _gun=(GunData)Globle.allGuns[j];
							_gun._hasGet=true;
							Globle.allGuns[j]=_gun;
						}
					}
				}
			}
		}
		Globle.saveData();
	}
	/// <summary>
	/// Hides the alert without resetting the confirm tag; the next purchase sets it again.
	/// </summary>
	private void closeClicked(){
		_alert.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fixed catalogue of ten bundles in display order. costMoney is the medal price the purchase
	/// checks, addGold and addMoney are currency grants, and giftId with giftNum are parallel
	/// arrays of granted ids and counts. Currency-only bundles use empty arrays, so the preview and
	/// grant loops skip them.
	/// </summary>
	private void initAllGifts(){
		allGifts = new GiftData[10];
		allGifts [0].id = "15001";
		allGifts [0].count = -1;
		allGifts [0].addGold = 340000;
		allGifts [0].addMoney = 0;
		allGifts [0].costMoney = 29;
		allGifts [0].costRMB = 29f;
		allGifts [0].name = "大袋银币";
		allGifts [0].giftId =new int[0];
		allGifts [0].giftNum =new int[0];
		allGifts [0].mmId = "MM_PAYCODE_01";
		
		allGifts [1].id = "15002";
		allGifts [1].count = -1;
		allGifts [1].addGold = 210000;
		allGifts [1].addMoney = 0;
		allGifts [1].costMoney = 19;
		allGifts [1].costRMB = 19f;
		allGifts [1].name = "中袋银币";
		allGifts [1].giftId =new int[0];
		allGifts [1].giftNum =new int[0];
		allGifts [1].mmId = "MM_PAYCODE_02";
		
		allGifts [2].id = "15003";
		allGifts [2].count = -1;
		allGifts [2].addGold = 900000;
		allGifts [2].addMoney = 0;
		allGifts [2].costMoney = 9;
		allGifts [2].costRMB = 9f;
		allGifts [2].name = "小袋银币";
		allGifts [2].giftId =new int[0];
		allGifts [2].giftNum =new int[0];
		allGifts [2].mmId = "MM_PAYCODE_03";
		
		allGifts [3].id = "15004";
		// count 1 marks the only once-only bundle; every other entry uses -1.
		allGifts [3].count = 1;
		allGifts [3].addGold = 500;
		allGifts [3].addMoney = 5;
		allGifts [3].costMoney = 0;
		allGifts [3].costRMB = 0.01f;
		allGifts [3].name = "优惠大礼包";
		allGifts [3].giftId =new int[0];
		allGifts [3].giftNum =new int[0];
		allGifts [3].mmId = "MM_PAYCODE_04";
		
		allGifts [4].id = "15005";
		allGifts [4].count = -1;
		allGifts [4].addGold = 0;
		allGifts [4].addMoney = 0;
		allGifts [4].costMoney = 10;
		allGifts [4].costRMB = 10f;
		allGifts [4].name = "生命礼包";
		allGifts [4].giftId =new int[]{11012,11013};
		allGifts [4].giftNum =new int[]{35,35};
		allGifts [4].mmId = "MM_PAYCODE_05";
		
		allGifts [5].id = "15006";
		allGifts [5].count = -1;
		allGifts [5].addGold = 0;
		allGifts [5].addMoney = 0;
		allGifts [5].costMoney = 8;
		allGifts [5].costRMB = 8f;
		allGifts [5].name = "闪避礼包";
		allGifts [5].giftId =new int[]{11016};
		allGifts [5].giftNum =new int[]{60};
		allGifts [5].mmId = "MM_PAYCODE_06";
		
		allGifts [6].id = "15007";
		allGifts [6].count = -1;
		allGifts [6].addGold = 0;
		allGifts [6].addMoney = 0;
		allGifts [6].costMoney = 6;
		allGifts [6].costRMB = 6f;
		allGifts [6].name = "导弹礼包";
		allGifts [6].giftId =new int[]{11007,11008,11009,11010,11011};
		allGifts [6].giftNum =new int[]{10,10,10,10,10};
		allGifts [6].mmId = "MM_PAYCODE_07";
		
		allGifts [7].id = "15008";
		allGifts [7].count = -1;
		allGifts [7].addGold = 0;
		allGifts [7].addMoney = 0;
		allGifts [7].costMoney = 15;
		allGifts [7].costRMB = 15f;
		allGifts [7].name = "武器礼包1";
		allGifts [7].giftId =new int[]{10004,11018};
		allGifts [7].giftNum =new int[]{1,10};
		allGifts [7].mmId = "MM_PAYCODE_08";
		
		allGifts [8].id = "15009";
		allGifts [8].count = -1;
		allGifts [8].addGold = 0;
		allGifts [8].addMoney = 0;
		allGifts [8].costMoney = 11;
		allGifts [8].costRMB = 11f;
		allGifts [8].name = "飞机礼包";
		allGifts [8].giftId =new int[]{12010,11017};
		allGifts [8].giftNum =new int[]{1,10};
		allGifts [8].mmId = "MM_PAYCODE_09";
		
		allGifts [9].id = "15010";
		allGifts [9].count = -1;
		allGifts [9].addGold = 0;
		allGifts [9].addMoney = 0;
		allGifts [9].costMoney = 29;
		allGifts [9].costRMB = 29f;
		allGifts [9].name = "武器礼包2";
		allGifts [9].giftId =new int[]{10012,11018};
		allGifts [9].giftNum =new int[]{1,10};
		allGifts [9].mmId = "MM_PAYCODE_10";
	}
}
