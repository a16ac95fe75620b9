/*
 * Slides the label from its start toward position, covering that gap once per 0.6 seconds, and
 * stops once y is no longer below position.y.
 */
using UnityEngine;

public class LabelAct : MonoBehaviour {
	public 	Vector3	position;
	private Vector3	position_1;
	// Use this for initialization
	void Start () {
		position_1	=	transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.localPosition.y	<	position.y)
		{
			transform.localPosition		=	new Vector3(transform.localPosition.x + (position.x - position_1.x)*Time.deltaTime/0.6f,
															transform.localPosition.y + (position.y - position_1.y)*Time.deltaTime/0.6f,
															0.0f);	
		}
	}
}
