/*
 * Runs a shop panel where the player picks one of ten consumables, sees its name, description and
 * price, and buys it with the shared Globle balances. Choosing a slot button moves a highlight
 * frame, sets _selection from the button's tag and refreshes the detail labels. The toggle
 * switches between single and ten-pack pricing. A purchase checks the balance, raises the matching
 * count label and saves. _selection, _cost and isSelectedTen are shared by all three paths, so the
 * price shown and the price charged follow the same selection.
 */
using UnityEngine;

public class ChooseConsumables : MonoBehaviour
{
	private UISprite _hightLightFrame;
	private UISprite _consumablesOnshow;

	public UIToggle _toggle;
	public UILabel[] _itemsNum;

	public UILabel[] _buffNum;
	public UILabel _sidestepLv;
	public UILabel _doubleGold;

	public UISprite _consumablesCostType;
	public UIButton _buyBtn;

	public GameObject _selectAlert;

	private UIAtlas atlas;
	private UIAtlas itemsAtlas;
	/// <summary>
	/// Every UILabel under this object, collected once in Awake; the detail labels are later found
	/// by their GameObject names, so renaming them in the scene stops them updating.
	/// </summary>
	private UILabel[] _lbls;
	/// <summary>
	/// Holds 0 or 1 and is set only from the toggle; prices and granted counts use 1 + 9 *
	/// isSelectedTen, which gives 1 or 10.
	/// </summary>
	private int isSelectedTen;

	/// <summary>
	/// Zero-based slot: 0–4 index Globle.allItems, 5–7 index Globle.allBuff after subtracting 5, 8
	/// is the double-gold purchase, and any higher value is the sidestep level upgrade.
	/// </summary>
	private int _selection;
	/// <summary>
	/// Unit price of the current slot as set by changeSelection; -1 marks a sidestep level that can
	/// no longer be raised.
	/// </summary>
	private int _cost;

	void Awake ()
	{

		atlas = Resources.Load ("Atlas/UI_A", typeof(UIAtlas)) as UIAtlas;
		itemsAtlas = Resources.Load ("Atlas/UI_C", typeof(UIAtlas)) as UIAtlas;
		_lbls = GetComponentsInChildren<UILabel> ();
		_toggle.gameObject.AddComponent<UIEventListener> ();
		// The toggle's click reruns the cost label refresh, so the shown price follows the
		// ten-pack state at once.
		UIEventListener.Get (_toggle.gameObject).onClick = this.ButtonClick;

		_selection = 0;
	}

	// Use this for initialization
	void Start ()
	{
		// Start runs after Awake, so the atlases and _lbls are ready; the board and its first slot
		// are looked up by scene name and must both exist.
		GameObject _board = GameObject.Find ("BoardConsumables");
		_hightLightFrame = NGUITools.AddSprite (_board, atlas, "Plane_Selected");
		_hightLightFrame.name = "hightlightFrame";
		_hightLightFrame.MakePixelPerfect ();
		// The highlight starts on the first slot, matching the _selection of 0 set in Awake.
		_hightLightFrame.transform.localPosition = GameObject.Find ("BoardConsumables/ConsumablesUp_A").transform.localPosition;

		_consumablesOnshow = NGUITools.AddSprite (_board, itemsAtlas, "Item11012");
		_consumablesOnshow.name = "MissileOnshow";
		_consumablesOnshow.MakePixelPerfect ();
		_consumablesOnshow.transform.localPosition = new Vector3 (360, 75, 0);
		_consumablesOnshow.transform.localScale = new Vector3 (1.2f, 1.2f, 1);

		// Counts are written before the first selection so the panel opens fully filled in.
		initNUm ();

		changeSelection ("Item11012");
	}

	/// <summary>
	/// Copies the global counts into the labels: the first five items, the first three buffs,
	/// double gold and sidestep level, so _itemsNum needs at least five entries and _buffNum at
	/// least three. Being public, it can be called again after counts change.
	/// </summary>
	public void initNUm ()
	{
		for (int i = 0; i < 5; i++) {
			_itemsNum [i].text = Globle.allItems [i]._num.ToString ();
		}
		for (int i = 0; i < 3; i++) {
			_buffNum [i].text = Globle.allBuff [i]._num.ToString ();
		}
		_doubleGold.text = Globle.doubleGold.ToString ();
		_sidestepLv.text = Globle.sidestepLv.ToString ();
	}

	private void changeConsumablesOnShow (GameObject obj)
	{
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		// Button tags are one-based numbers, so tag "1" selects slot 0; a non-numeric tag makes
		// int.Parse throw.
		_selection = (int.Parse (obj.tag)) - 1;
		// The button's normal sprite also serves as the large preview image.
		changeSelection (obj.GetComponent<UIButton> ().normalSprite);
	}
    /// <summary>
    /// Fills in name, description, unit cost, currency icon and buy button skin for _selection,
    /// then pushes them into the named labels. Slots 8 and above hide the ten-pack toggle; the
    /// double-gold slot is priced 8 with the Icon_Merit currency and ButtonB skins.
    /// </summary>
    private void changeSelection(string  spriteName) {
		_consumablesOnshow.spriteName = spriteName;
		string _name = string.Empty;
		string _des = string.Empty;
		if (_selection < 5) {
			_name = Globle.allItems [_selection]._name;
			_des = Globle.allItems [_selection]._des;
			_cost = Globle.allItems [_selection]._cost;
			_toggle.gameObject.SetActive(true);
			_consumablesCostType.spriteName="Icon_GMoney";
			_buyBtn.pressedSprite = "ButtonA_001";
			_buyBtn.disabledSprite="ButtonA_001";
			_buyBtn.hoverSprite = "ButtonA_001";
			_buyBtn.normalSprite = "ButtonA_001";
		} else if (_selection < 8) {
			_name = Globle.allBuff [_selection - 5]._name;
			_des = Globle.allBuff [_selection - 5]._des;
			_cost = Globle.allBuff [_selection - 5]._cost;
			_toggle.gameObject.SetActive(true);
			_consumablesCostType.spriteName="Icon_GMoney";
			_buyBtn.pressedSprite = "ButtonA_001";
			_buyBtn.disabledSprite="ButtonA_001";
			_buyBtn.hoverSprite = "ButtonA_001";
			_buyBtn.normalSprite = "ButtonA_001";
		} else if (_selection < 9) {
			_name = "金币翻倍";
			_des = "获得金币翻倍";
			_cost = 8;
			_toggle.gameObject.SetActive(false);
			_consumablesCostType.spriteName="Icon_Merit";
			_buyBtn.pressedSprite = "ButtonB_001";
			_buyBtn.disabledSprite="ButtonB_001";
			_buyBtn.hoverSprite = "ButtonB_001";
			_buyBtn.normalSprite = "ButtonB_001";

		} else {
			_toggle.gameObject.SetActive(false);
			_name = "闪避";
			_des = "增加闪避";
			// The sidestep price is read from the items table at row 21 + current level, so level
			// 3 reads row 24; from level 90 up, _cost becomes -1.
			if(Globle.sidestepLv<90){
				_cost = items.Instance ().getInt ((21 + Globle.sidestepLv),"needGold");
			}else{
				_cost = -1;
			}
			_consumablesCostType.spriteName="Icon_GMoney";
			_buyBtn.pressedSprite = "ButtonA_001";
			_buyBtn.disabledSprite="ButtonA_001";
			_buyBtn.hoverSprite = "ButtonA_001";
			_buyBtn.normalSprite = "ButtonA_001";
		}
		for (int i = 0; i < _lbls.Length; i++) {
			if (_lbls [i].name == "ConsumablesName") {
				_lbls [i].text = _name;
			}
			if (_lbls [i].name == "ConsumablesDes") {
				_lbls [i].text = _des;
			}
			if (_lbls [i].name == "ConsumablesCost") {
				// The ten-pack applies only to slots 0–7: a unit cost of 50 shows 50, or 500 with
				// the toggle on.
				if (_selection < 8) {
					_lbls [i].text = (_cost * (1 + isSelectedTen * 9)).ToString ();
				} else if(_cost>=0){
					_lbls[i].text=_cost.ToString();
				}else{
					_lbls[i].text="-";
				}
			}
		}
    }
	/// <summary>
	/// Charges the current slot from the shared balances and raises its count and label, or
	/// instantiates the alert prefab when funds are short. Saving runs on every path, including
	/// refused purchases.
	/// </summary>
	private void purchaseClicked ()
	{
		if (_selection < 5) {
			// The cost is reread from Globle.allItems rather than _cost, and the grant uses the
			// same multiplier: a ten-pack of a 50-cost item takes 500 gold and adds 10.
			if (Globle.gold >= Globle.allItems [_selection]._cost * (1 + 9 * isSelectedTen)) {
				Globle.gold -= Globle.allItems [_selection]._cost * (1 + 9 * isSelectedTen);
				Globle.allItems [_selection]._num = Globle.allItems [_selection]._num + 1 + 9 * isSelectedTen;
				
				_itemsNum [_selection].text = Globle.allItems [_selection]._num.ToString ();
			} else {
				GameObject alert = Instantiate (_selectAlert) as GameObject;
				// The alert is parented two levels up so it overlays the whole shop rather than
				// just this panel.
				alert.transform.parent = transform.parent.transform.parent;		 	//设定物体参
				alert.transform.localScale = new Vector3 (1, 1, 1);  	//设定本地比例
				alert.transform.localPosition = new Vector3 (0, 0, 0);//设定物体位置
				SelectAlert _flash = alert.GetComponent<SelectAlert> ();
				// Code 1 is used for gold shortfalls; the double-gold branch below passes 2.
				_flash.initAlert (1);
			}
		} else if (_selection < 8) {
			if (Globle.gold >= Globle.allBuff [_selection - 5]._cost * (1 + 9 * isSelectedTen)) {
				Globle.gold -= Globle.allBuff [_selection - 5]._cost * (1 + 9 * isSelectedTen);
				Globle.allBuff [_selection - 5]._num = Globle.allBuff [_selection - 5]._num + 1 + 9 * isSelectedTen;
				
				_buffNum [_selection - 5].text = Globle.allBuff [_selection - 5]._num.ToString ();
			} else {
				GameObject alert = Instantiate (_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;		 	//设定物体参
				alert.transform.localScale = new Vector3 (1, 1, 1);  	//设定本地比例
				alert.transform.localPosition = new Vector3 (0, 0, 0);//设定物体位置
				SelectAlert _flash = alert.GetComponent<SelectAlert> ();
				_flash.initAlert (1);
			}
		} else if (_selection < 9) {
			// Double gold always costs 8 from Globle.money, matching the fixed price shown in
			// changeSelection, and ignores the ten-pack toggle.
			if (Globle.money >= 8) {
				Globle.money -= 8;
				Globle.doubleGold++;
				_doubleGold.text = Globle.doubleGold.ToString ();
			} else {
				GameObject alert = Instantiate (_selectAlert) as GameObject;
				alert.transform.parent = transform.parent.transform.parent;		 	//设定物体参
				alert.transform.localScale = new Vector3 (1, 1, 1);  	//设定本地比例
				alert.transform.localPosition = new Vector3 (0, 0, 0);//设定物体位置
				SelectAlert _flash = alert.GetComponent<SelectAlert> ();
				_flash.initAlert (2);
			}
		} else {
			if (Globle.sidestepLv < 90) {
				// The price is for the next level; after buying, the cost label is rewritten for
				// the new level, or set to "-" once level 90 is reached.
				int _temp = items.Instance ().getInt ((21 + Globle.sidestepLv),"needGold");
				if (Globle.gold >= items.Instance ().getInt ((21 + Globle.sidestepLv),"needGold")) {
					Globle.gold -= _temp;
					Globle.sidestepLv++;
					_sidestepLv.text = Globle.sidestepLv.ToString ();
					for (int i = 0; i < _lbls.Length; i++) {
						if (_lbls [i].name == "ConsumablesCost") {
							if (Globle.sidestepLv < 90) {
								_lbls [i].text = items.Instance ().getInt ((21 + Globle.sidestepLv),"needGold").ToString ();
							} else {
								_lbls [i].text = "-";
							}
						}
					}
				} else {
					GameObject alert = Instantiate (_selectAlert) as GameObject;
					alert.transform.parent = transform.parent.transform.parent;		 	//设定物体参
					alert.transform.localScale = new Vector3 (1, 1, 1);  	//设定本地比例
					alert.transform.localPosition = new Vector3 (0, 0, 0);//设定物体位置
					SelectAlert _flash = alert.GetComponent<SelectAlert> ();
					_flash.initAlert (1);
				}
			}
		}
		Globle.saveData ();
	}
	/// <summary>
	/// Reads the toggle state into isSelectedTen and redraws only the cost label from the stored
	/// _cost.
	/// </summary>
	private void ButtonClick (GameObject obj)
	{
		if (_toggle.value) {
			isSelectedTen = 1;
		} else {
			isSelectedTen = 0;
		}
		for (int i = 0; i < _lbls.Length; i++) {
			if (_lbls [i].name == "ConsumablesCost") {
				if (_selection < 8) {
					_lbls [i].text = (_cost * (1 + isSelectedTen * 9)).ToString ();
				} else {
					_lbls [i].text = _cost.ToString ();
				}
			}
		}
	}
}
