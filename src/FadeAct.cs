using UnityEngine;

/// <summary>
/// Pulses the sprite's alpha between 0 and 1. At 4 per second, each sweep takes 0.25 s.
/// </summary>
public class FadeAct : MonoBehaviour {
	public	UISprite	sprite;
	private float		value;
	private	bool		isAdd	=	false;
	// Use this for initialization
	void Start () {
		value	=	1.0f;
		isAdd	=	false;
	}
	
	// Update is called once per frame
	void Update () {
		sprite.alpha	=	value;
		if(isAdd)
		{
			value	+=	Time.deltaTime*4.0f;
		}
		else
		{
			value	-=	Time.deltaTime*4.0f;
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
	}
}
