using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Click handler; it only logs for now.
	/// </summary>
	void OnClick()
	{
		Debug.Log("PlayerInfo");
	}
}
