/*
 * Shows countdown frames named Countdown plus a two-digit number (5 gives Countdown05), and tells
 * ReadyRoom when the count reaches 0.
 */
using UnityEngine;

public class CutDown : MonoBehaviour {

	public GameObject mainObject;
	
	void Event(int _num)
	{
		GetComponent<UISprite>().spriteName = string.Format("Countdown{0:00}",_num);
		
		if(_num == 0)
		{
			mainObject.GetComponent<ReadyRoom>().cutDownEvent();
		}
	}
}
