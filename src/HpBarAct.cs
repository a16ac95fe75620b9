/*
 * Blinks the back sprite's alpha between 0 and 1 while draining the fore sprite's fill down to now
 * and exposing it as foreValue.
 */
using UnityEngine;

public class HpBarAct : MonoBehaviour {
	public	float		now;
	public	GameObject	back;
	public	GameObject	fore;
	public	float		speed;
	public	float		foreValue;
	public	GameObject	hpCursor;
	private bool		isAdd;
	public	bool		isMine;
	private float		value;
	// Use this for initialization
	void Start () {
		value	=	1.0f;
		isAdd	=	false;
	}
	
	// Update is called once per frame
	void Update () {
		back.GetComponent<UISprite>().alpha	=	value;
		if(isAdd)
		{
			value	+=	Time.deltaTime*3.0f;
		}
		else
		{
			value	-=	Time.deltaTime*3.0f;
		}
		if(value	<=	0.0f)
		{
			value	=	0.0f;
			isAdd	=	true;
		}
		if(value	>=	1.0f)
		{
			value	=	1.0f;
			isAdd	=	false;
		}
		
		// Drains 1/25 of the bar per second, so going from 1.0 to a now of 0.5 takes 12.5 seconds.
		// The fill never rises.
		fore.GetComponent<UISprite>().fillAmount	-=	Time.deltaTime/25;
		if(fore.GetComponent<UISprite>().fillAmount <=	now)
		{
			fore.GetComponent<UISprite>().fillAmount	=	now;
		}
		foreValue		=	fore.GetComponent<UISprite>().fillAmount;
	}
}
