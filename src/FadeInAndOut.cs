/*
 * Fades its own UISprite, plus an optional sprite and label, from transparent to opaque over 0.6
 * seconds while sliding by position_2 minus position_1. It then holds for 0.8 seconds and fades
 * out while sliding back by the same offset.
 */
using UnityEngine;

public class FadeInAndOut : MonoBehaviour {
	public	GameObject	sprite;
	public	GameObject	label;
	public	Vector3	position_1;
	public	Vector3	position_2;
	private	float	value;
	private bool	isAdd;
	private	bool	isOver;
	private	float	waitTime;
	// Use this for initialization
	void Start () {
		value	=	0.0f;
		isAdd	=	true;
		waitTime	=	0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<UISprite>().alpha	=	value;
		if(sprite)
		{
			sprite.GetComponent<UISprite>().alpha	=	value;
		}
		if(label)
		{
			label.GetComponent<UILabel>().alpha		=	value;
		}
		if(isAdd)
		{
			value	+=	Time.deltaTime/0.6f;
			transform.localPosition		=	new Vector3(transform.localPosition.x + (position_2.x - position_1.x)*Time.deltaTime/0.6f,
															transform.localPosition.y + (position_2.y - position_1.y)*Time.deltaTime/0.6f,
															0.0f);
		}
		else
		{
			if(Time.time	>=	waitTime)
			{
				value	-=	Time.deltaTime/0.6f;
				transform.localPosition		=	new Vector3(transform.localPosition.x + (position_1.x - position_2.x)*Time.deltaTime/0.6f,
														transform.localPosition.y + (position_1.y - position_2.y)*Time.deltaTime/0.6f,
														0.0f);
			}
		}
		if(value	<=	0.0f)
		{
			value	=	0.0f;
			isOver	=	true;
		}
		if(value	>=	1.0f)
		{
			value	=	1.0f;
			isAdd	=	false;
			// Zero means the hold has not started yet, so the 0.8-second deadline is set only once
			// instead of moving forward on every frame at full opacity.
			if(waitTime	==	0.0f)
			{
				waitTime	=	Time.time	+	0.8f;	
			}
		}
	}
}
