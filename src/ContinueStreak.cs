/*
 * A revive dialog that scales its board up on open and offers to keep a broken win streak. The
 * player can pay gold (500 + 50 per streak, so streak 4 costs 700) or place an order through mm,
 * whose answer arrives in billingFished. The type field switches the same labels and buttons
 * between the revive offer and a cancel confirmation. cancelClicked and moneyClicked move between
 * these two states. Success on either payment path restores Globle.streak from streakBeforeLose
 * and loads ReadyRoomScene.
 */
using UnityEngine;

public class ContinueStreak : MonoBehaviour {
	public GameObject _board;
	public UILabel moneyLbl;
	public UILabel goldLbl;
	
	public UILabel containLbl;
	public UILabel cancelLbl;

	public GameObject small;

	public mmCallback mm = null;
	
	private GameObject _selectAlert;

	public GameObject spLabel;
	public GameObject normalLabel;
	
	private int _m = 0;
	private int _g = 0;

	private float s = 0;

	/// <summary>
	/// 1 = revive offer, 2 = cancel confirmation. initAlert reads this value, so it must be set
	/// before each initAlert call.
	/// </summary>
	private int type = 1;
	// Use this for initialization
	void  Start (){
		_selectAlert = Resources.Load("Prefab/SelectAlert",typeof(GameObject)) as GameObject;
		initAlert(1,500+Globle.streak*50);

		type = 1;
		if(Globle.phoneType != 1&&Globle.phoneType != 4)
		{
			spLabel.SetActive(false);
		}else
		{
			normalLabel.SetActive(false);
		}
	}
	
	public void initAlert(int _money,int _gold)
	{
		_m = _money;
		_g = _gold;
		moneyLbl.text = _money.ToString();
		goldLbl.text = _gold.ToString();

		moneyLbl.text = "确 定";
		if(type == 1)
		{
			containLbl.text =string.Format("很遗憾，您{0}连胜失败，请问是否立即复活保持{1}连胜继续挑战{0}连胜？",Globle.streak,Globle.streak-1);
		}else
		{
			small.SetActive(false);
			moneyLbl.text = "取 消";
			cancelLbl.text = "确 定";
			containLbl.text =string.Format("您是否真的取消？");
		}
	}

	/// <summary>
	/// In state 2 the cancel button carries the confirm text, so pressing it gives up the streak:
	/// streakBeforeLose is zeroed before the scene changes.
	/// </summary>
	void cancelClicked()
	{
		if(type == 1)
		{
			type = 2;
			initAlert(_m,_g);
		}else
		{
			Globle.streakBeforeLose = 0;
			Application.LoadLevel("ReadyRoomScene");
		}
	}

	void moneyClicked()
	{
		if(type == 1)
		{
			mm.order("022");
		}else
		{
			type = 1;
			initAlert(_m,_g);
		}
	}

	/// <summary>
	/// Only the exact string "true" counts as success. Any other answer shows a SelectAlert and
	/// destroys this dialog.
	/// </summary>
	public void billingFished(string info){
		Debug.Log("true");
		
		if(info == "true")
		{
			Globle.streak = Globle.streakBeforeLose;
			Application.LoadLevel("ReadyRoomScene");
		}else
		{
			GameObject obj = Instantiate(_selectAlert) as GameObject;
			obj.transform.parent = transform.parent.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			
			SelectAlert selectAlert =  obj.GetComponent<SelectAlert>();
			selectAlert.initAlert(1);
			
			Destroy(transform.gameObject);
		}
	}
	
	void goldClicked()
	{
		// Gold must strictly exceed the price, so holding exactly 700 against a 700 price fails.
		if(_g < Globle.gold)
		{
			Globle.gold -= _g;
			Globle.streak = Globle.streakBeforeLose;
			Application.LoadLevel("ReadyRoomScene");
		}else
		{
			GameObject obj = Instantiate(_selectAlert) as GameObject;
			obj.transform.parent = transform.parent.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			
			SelectAlert selectAlert =  obj.GetComponent<SelectAlert>();
			selectAlert.initAlert(1);
			
			Destroy(transform.gameObject);
		}
	}

	void closeClicked()
	{
		Destroy(transform.gameObject);
	}
	
	void Update ()
	{
		// Grows the board by 0.1 per frame, so it reaches full size in about ten frames.
		if(s < 1)
		{
			s+=0.1f;
			_board.transform.localScale = new Vector3(s,s,1);
		}
	}
}
