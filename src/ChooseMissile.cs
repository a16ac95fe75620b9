/*
 * Drives a missile shop panel. Start places a highlight frame and a preview sprite on
 * "BoardMissile". Each ChooseA–ChooseE handler moves the frame to the tapped button and calls
 * changemissileOnShow, which records the chosen index and refreshes the name, description and cost
 * labels. ToggleClicked switches between single and ten-pack pricing. purchaseClicked charges
 * Globle.gold, adds missiles to Globle.allMissiles, updates the count label and saves. The
 * selected index and the pack flag are shared by these handlers, so prices always use the latest
 * of each.
 */
using UnityEngine;

public class ChooseMissile : MonoBehaviour {
	public UILabel[] _missileNum;
	private UISprite _hightLightFrame;
	private UISprite _missileOnshow;
	
	private UIAtlas atlas;
	private UIAtlas itemsAtlas;
	
	/// <summary>
	/// Every UILabel under this object, collected once in Awake. changemissileOnShow and
	/// ToggleClicked pick the ones to update by GameObject name.
	/// </summary>
	private UILabel[] _lbls;
	
	/// <summary>
	/// 0 for a single purchase, 1 for a ten-pack. It is used as the factor (1 + 9 * isSelectedTen),
	/// so a cost of 200 becomes 200 or 2000 and the count added becomes 1 or 10.
	/// </summary>
	private int isSelectedTen = 0;
	private int _missile_select = 0;

	public GameObject _selectAlert;

	void Awake()
	{
		// Loaded in Awake so both atlases exist before Start adds sprites from them.
		atlas = Resources.Load("Atlas/UI_A",typeof(UIAtlas)) as UIAtlas;
		itemsAtlas = Resources.Load("Atlas/UI_C",typeof(UIAtlas)) as UIAtlas;
		
		_lbls = GetComponentsInChildren<UILabel>();
	}

	void Start () {
		initNum();
		_missile_select = 0;
		isSelectedTen = 0;
		
		GameObject board = GameObject.Find("BoardMissile");
		
		_hightLightFrame = NGUITools.AddSprite(board, atlas, "Plane_Selected");
		_hightLightFrame.name = "hightlightFrame";
		_hightLightFrame.MakePixelPerfect();
		_hightLightFrame.transform.localPosition = GameObject.Find("BoardMissile/Missile_A").transform.localPosition;
		
		_missileOnshow = NGUITools.AddSprite ( board, itemsAtlas, "Missile11007" );
		_missileOnshow.name = "MissileOnshow";
		_missileOnshow.MakePixelPerfect();
		_missileOnshow.transform.localPosition = new Vector3(360,75,0);
		_missileOnshow.SetDimensions(150,150);
		
		// Shows missile index 0 at start, so the labels match the frame placed on Missile_A.
		changemissileOnShow("Missile11007",0);
	}
	
	/// <summary>
	/// Assumes _missileNum and Globle.allMissiles both hold at least five entries; label i shows
	/// the count of missile i.
	/// </summary>
	public void initNum()
	{
		for(int i = 0 ; i < 5 ; i++)
		{
			_missileNum[i].text = Globle.allMissiles[i]._num.ToString();
		}
	}

	private void ChooseA(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		// The preview takes the button's normal sprite name as its own, so that name must also
		// exist in the UI_C atlas the preview draws from.
		changemissileOnShow(obj.GetComponent<UIButton>().normalSprite,0);
	}
	private void ChooseB(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		changemissileOnShow(obj.GetComponent<UIButton>().normalSprite,1);
	}
	private void ChooseC(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		changemissileOnShow(obj.GetComponent<UIButton>().normalSprite,2);
	}
	private void ChooseD(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		changemissileOnShow(obj.GetComponent<UIButton>().normalSprite,3);
	}
	private void ChooseE(GameObject obj){
		_hightLightFrame.transform.localPosition = obj.transform.localPosition;
		changemissileOnShow(obj.GetComponent<UIButton>().normalSprite,4);
	}
	
	private void changemissileOnShow(string name,int num)
	{
		_missileOnshow.spriteName = name;
		_missile_select = num;

		for(int i = 0 ; i < _lbls.Length ; i++)
		{
			if(_lbls[i].name == "MissileName")
			{
				_lbls[i].text = Globle.allMissiles[_missile_select]._name;
			}
			if(_lbls[i].name == "MissileDes")
			{
				_lbls[i].text = Globle.allMissiles[_missile_select]._des;
			}
			if(_lbls[i].name == "MissileCost")
			{
				_lbls[i].text = (Globle.allMissiles[_missile_select]._cost*(1+isSelectedTen*9)).ToString();
			}
		}
	}
	
	/// <summary>
	/// Gold must strictly exceed the price, so 2000 gold cannot buy a 2000 ten-pack. On success
	/// with cost 200 and the ten-pack on, gold drops by 2000, the count rises by 10, and the data
	/// is saved. Otherwise a SelectAlert opens two levels up with initAlert(1).
	/// </summary>
	private void purchaseClicked()
	{
		if(Globle.gold >Globle.allMissiles[_missile_select]._cost*(1+9*isSelectedTen))
		{
			Globle.gold -= Globle.allMissiles[_missile_select]._cost*(1+9*isSelectedTen);
			Globle.allMissiles[_missile_select]._num = Globle.allMissiles[_missile_select]._num + 1+isSelectedTen*9;
			_missileNum[_missile_select].text = Globle.allMissiles[_missile_select]._num.ToString();
			Globle.saveData();
		}else
		{
			GameObject obj = Instantiate(_selectAlert) as GameObject;
			obj.transform.parent = transform.parent.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			
			SelectAlert selectAlert =  obj.GetComponent<SelectAlert>();
			selectAlert.initAlert(1);
		}
	}
	
	/// <summary>
	/// Reads the toggle's value instead of flipping the flag, so the flag matches the checkbox.
	/// Only the cost label changes, since name and description do not depend on pack size.
	/// </summary>
	private void ToggleClicked(GameObject obj)
	{
		if(obj.GetComponent<UIToggle>().value)
		{
			isSelectedTen = 1;
		}else
		{
			isSelectedTen = 0;
		}
		for(int i = 0 ; i < _lbls.Length ; i++)
		{
			if(_lbls[i].name == "MissileCost")
			{
				_lbls[i].text = (Globle.allMissiles[_missile_select]._cost*(1+isSelectedTen*9)).ToString();
			}
		}
	}
}
