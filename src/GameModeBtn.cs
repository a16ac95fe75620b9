/*
 * Game mode menu. Only Btn01 acts; the other buttons just log.
 */
using UnityEngine;

public class GameModeBtn : MonoBehaviour {

	void CloseClicked()
	{
		Destroy(transform.gameObject);
	}
	
	void Btn01Clicked()
	{
		Debug.Log("btn01");
		// With lastFight at 0 and a current streak above 0, opens the ContinueStreak dialog on the
		// grandparent; otherwise goes straight to ReadyRoomScene.
		if(Globle.lastFight == 0 && Globle.currentStreak > 0)
		{
			GameObject loadObj = Resources.Load("Prefab/ContinueStreak",typeof(GameObject)) as GameObject;
			GameObject obj = Instantiate(loadObj)as GameObject;
			obj.transform.parent = transform.parent.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			
			ContinueStreak continueStreak = obj.GetComponent<ContinueStreak>();
			
		}else
		{
			Application.LoadLevel("ReadyRoomScene");
		}
	}
	
	void Btn02Clicked()
	{
		Debug.Log("btn02");
	}
	
	void Btn03Clicked()
	{
		Debug.Log("btn03");
	}
	
	void Btn04Clicked()
	{
		Debug.Log("btn04");
	}
	
	void Btn05Clicked()
	{
		Debug.Log("btn05");
	}
}
