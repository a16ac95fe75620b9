/*
 * Turns a set of root objects, along with all their children, on or off together. It does this
 * once at startup when autorun is set, or whenever another script calls TurnOn or TurnOff.
 */
using UnityEngine;

public class Activator : MonoBehaviour {

	public GameObject[] super_parents;

	public bool turn_on = false;
	private bool on = false;

	public bool autorun = true;


	// Use this for initialization
	void Start () {
		
		// With autorun false, Start changes nothing, and the objects keep their scene state until
		// TurnOn or TurnOff is called.
		if (autorun) {
		
			if (turn_on) {
			
				TurnOn();
			
			} else {
			
				TurnOff();

			}
			
		}

	}

	
	
	public void TurnOn(){
		
		for (int i = 0; i < super_parents.Length; i++){
		
			super_parents[i].SetActiveRecursively(true);
			
		}
	
	}
	
	public void TurnOff(){
		
		for (int i = 0; i < super_parents.Length; i++){
		

			super_parents[i].SetActiveRecursively(false);
			
		}
	
	}
	
}
