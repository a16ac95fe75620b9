/*
 * Forwards Event to modelOneEvent on mianObject's ReadyRoom component.
 */
using UnityEngine;

public class ModelOne : MonoBehaviour {
	public GameObject mianObject;

	// Use this for initialization
	void Start () {
	
	}
	
	void Event(){

		mianObject.GetComponent<ReadyRoom>().modelOneEvent();
	
	}
}
