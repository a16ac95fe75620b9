/*
 * Each F2 press swaps which of two controller objects is active, including each one's children.
 */
using UnityEngine;

public class ControllerSwitcher : MonoBehaviour {

	
	public GameObject controller1;
	public GameObject controller2;
	
	void Update () {

		if (Input.GetKeyDown (KeyCode.F2)) {
			
			// Only controller1 is checked, so after the first press the two are always in opposite
			// states.
			if(controller1.active)
			{
			
				controller1.SetActiveRecursively (false);
				controller2.SetActiveRecursively (true);
			}
			else
			{
				controller1.SetActiveRecursively (true);
				controller2.SetActiveRecursively (false);
			}
			
			
		}
		
	}

}
