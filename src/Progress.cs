using UnityEngine;

public class Progress : MonoBehaviour
{
	private UISprite _progressFront;
	// Use this for initialization
	void Awake()
	{
		_progressFront = GetComponent<UISprite>();
		// The bar starts half full until something else sets it.
		_progressFront.fillAmount = 0.5f;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
