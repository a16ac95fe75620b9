// Stand-in for NGUI's UIToggle: an on/off value that takes startsActive at Start and flips on each click.
using UnityEngine;

public class UIToggle : MonoBehaviour {
	public bool startsActive;
	bool mIsActive;
	bool mStarted;

	// Before Start, as in NGUI, the value is the starting state.
	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set {
			if (mStarted) mIsActive = value;
			else startsActive = value;
		}
	}

	void Start() {
		if (mStarted) return;
		mStarted = true;
		mIsActive = startsActive;
	}

	void OnClick() {
		if (enabled) value = !value;
	}
}
