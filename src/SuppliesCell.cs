/*
 * Fills one shop cell's labels from a SuppliesData and stores the given number, as text, in the
 * button's tag; type 1 entries switch to the Icon_GMoney and ButtonA_001 sprites.
 */
using UnityEngine;

public class SuppliesCell : MonoBehaviour {
	public UILabel _title;
	public UILabel _contain;
	public UILabel _cost;
	public UISprite _type;
	public UIButton _btn;
	public UISprite _btnBcak;
	public void initCell(SuppliesData _box, int _tag)
	{
		_btn.tag = _tag.ToString ();
		_title.text = _box._title;
		_contain.text = _box._contain;
		_cost.text = _box._cost.ToString ();
		if (_box._type == 0) {
		} 
		else {
			_type.spriteName = "Icon_GMoney";
			_btnBcak.spriteName = "ButtonA_001";
		}
	}

	void purchase(GameObject obj) {
	}
}
