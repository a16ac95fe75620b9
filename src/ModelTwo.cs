/*
 * Forwards Event to modelTwoEvent on mainObject's ReadyRoom component.
 */
using UnityEngine;

public class ModelTwo : MonoBehaviour {
	public GameObject mainObject;

	// Use this for initialization
	void Start () {
	
	}
	
	void Event(){
		mainObject.GetComponent<ReadyRoom>().modelTwoEvent();
	}
}
