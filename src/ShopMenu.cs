/*
 * Switches a shop between three tab boards: the current tab's button is disabled, its board sits
 * at x 0 and the others wait off to the side at x 1280. Awake makes consumables the current tab,
 * and each click handler re-enables the last pressed button, disables its own and swaps boards
 * through _lastBoard.
 */
using UnityEngine;

public class ShopMenu : MonoBehaviour {
	public UISprite _missileBoard;
	public UISprite _consumablesBoard;
	public UISprite _giftsBoard;


	UIButton[] 	_menuBtns;
	UIButton _btnPressed;
	UISprite[] _boards;
	UISprite _lastBoard;

	void Awake () {
		_menuBtns = this.GetComponentsInChildren<UIButton> ();
		// This picks up every UISprite under this object, not only the three boards, so the loop
		// below marks all of them hideIfOffScreen.
		_boards = this.GetComponentsInChildren<UISprite> ();
		for (int i = 0; i < _menuBtns.Length; i++) {
			if (_menuBtns[i].name == "Consumables")
			{
				_menuBtns[i].isEnabled = false;
				_btnPressed = _menuBtns[i];
			}
		}
		_giftsBoard.transform.localPosition = new Vector3 (1280, -18, 0);
		_missileBoard.transform.localPosition = new Vector3 (1280, -18, 0);
		_lastBoard = _consumablesBoard;
		for (int i = 0; i < _boards.Length; i++) {
			_boards[i].hideIfOffScreen = true;
		}
	}

	
	void consumablesClicked() {
		// Re-enabling first means a click on the tab already shown ends with it disabled again by
		// the loop below.
		_btnPressed.isEnabled = true;

		for (int i = 0; i < _menuBtns.Length; i++) {
			if (_menuBtns[i].name == "Consumables")
			{
				_menuBtns[i].isEnabled = false;
				_btnPressed = _menuBtns[i];
			}
		}
		// The shown board is moved out before _lastBoard is replaced, or it would stay on screen
		// next to the new one.
		_lastBoard.transform.localPosition = new Vector3 (1280, -18, 0);
		_lastBoard = _consumablesBoard;
		_lastBoard.transform.localPosition = new Vector3 (0, -18, 0);
		_consumablesBoard.GetComponent<ChooseConsumables> ().initNUm ();
	}

	void missileClicked() {
		_btnPressed.isEnabled = true;
		
		for (int i = 0; i < _menuBtns.Length; i++) {
			if (_menuBtns[i].name == "Missile")
			{
				_menuBtns[i].isEnabled = false;
				_btnPressed = _menuBtns[i];
			}
		}
		_lastBoard.transform.localPosition = new Vector3 (1280, -18, 0);
		_lastBoard = _missileBoard;
		_lastBoard.transform.localPosition = new Vector3 (0, -18, 0);
		_missileBoard.GetComponent<ChooseMissile> ().initNum ();
	}

	void giftsClicked() {
		_btnPressed.isEnabled = true;
		
		for (int i = 0; i < _menuBtns.Length; i++) {
			if (_menuBtns[i].name == "Gifts")
			{
				_menuBtns[i].isEnabled = false;
				_btnPressed = _menuBtns[i];
			}
		}
		_lastBoard.transform.localPosition = new Vector3 (1280, -18, 0);
		_lastBoard = _giftsBoard;
		_lastBoard.transform.localPosition = new Vector3 (0, -18, 0);
	}
}
