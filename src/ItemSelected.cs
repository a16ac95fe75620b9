using UnityEngine;

public class ItemSelected : MonoBehaviour {
	public int selectedData;

	// Use this for initialization
	void Awake () {
		// Set on Awake, so any inspector value is replaced by -1.
		selectedData = -1;
	}
	
	void Start () {
	
	}
}
