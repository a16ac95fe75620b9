// Stand-in for NGUI's UISprite: keeps its atlas, sprite name and fill; draws nothing.
using UnityEngine;

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
	float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
