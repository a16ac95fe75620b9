/*
 * Starts play from a button click: when Globle.lastFight is 0 and Globle.currentStreak is above 0,
 * a ContinueStreak prompt is spawned under the grandparent, otherwise ReadyRoomScene is loaded.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	void OnClick() {
		if (Globle.lastFight == 0 && Globle.currentStreak > 0) {
			GameObject obj = Resources.Load ("Prefab/ContinueStreak", typeof(GameObject)) as GameObject;
			GameObject _alertObj =(GameObject) Instantiate(obj);
			_alertObj.transform.parent = transform.parent.transform.parent;
			_alertObj.transform.localScale = new Vector3(1, 1, 1);
			_alertObj.transform.localPosition = new Vector3(0, 0, 0);
			ContinueStreak alert = _alertObj.GetComponent<ContinueStreak>();
		} 
		else {
			Application.LoadLevel("ReadyRoomScene");
		}
	}
}
