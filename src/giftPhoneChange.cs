/*
 * At startup, chooses between two label sets from Globle.phoneType. For types 1 and 4, the normal
 * label is hidden and the special one is kept; for any other type, the special one is hidden. For
 * type 4, the special label text and all four button captions are rewritten as well.
 */
using UnityEngine;

public class giftPhoneChange : MonoBehaviour {

	public GameObject spLabel;
	public GameObject normalLabel;
	public UILabel btnLable_1;
	public UILabel btnLable_2;
	public UILabel btnLable_3;
	public UILabel btnLable_4;

	void Start () {
		
		if (Globle.phoneType != 1 && Globle.phoneType != 4) {

			spLabel.SetActive(false);
		}
		else 
		{
			
			normalLabel.SetActive(false);

			if(Globle.phoneType == 4)
			{
				// GameObject.Find searches by hierarchy path and does not find inactive objects,
				// so this lookup depends on spLabel/Label_2 being active at this point.
				GameObject.Find("spLabel/Label_2").GetComponent<UILabel>().text = "您将通过运营商短信支付30元";
				btnLable_1.text = "购 买";
				btnLable_2.text = "购 买";
				btnLable_3.text = "购 买";
				btnLable_4.text = "购 买";
			}
			
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
