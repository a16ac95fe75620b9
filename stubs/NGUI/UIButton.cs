// Stand-in for NGUI's UIButton: shows its normal or disabled sprite on its object's UISprite; a disabled button refuses clicks (see UICamera).
using UnityEngine;

public class UIButton : MonoBehaviour {
	string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	bool mIsEnabled = true;
	bool mInitDone;

	public string normalSprite {
		get {
			Init();
			return mNormalSprite;
		}
		set {
			Init();
			mNormalSprite = value;
			if (mIsEnabled) Show(mNormalSprite);
		}
	}

	public bool isEnabled {
		get { return mIsEnabled; }
		set {
			Init();
			mIsEnabled = value;
			Show(value ? mNormalSprite : disabledSprite);
		}
	}

	void Start() {
		Init();
	}

	// As NGUI does on first use: the sprite's current name is the normal sprite unless one was given.
	void Init() {
		if (mInitDone) return;
		mInitDone = true;
		UISprite sprite = GetComponent<UISprite>();
		if (string.IsNullOrEmpty(mNormalSprite) && sprite != null) mNormalSprite = sprite.spriteName;
	}

	void Show(string sp) {
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}
}
