// Stand-in for NGUI's UISlider and UIScrollBar (and EventDelegate): a value from 0 to 1 that fills its foreground sprite and tells its listeners when it changes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour {
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			ForceUpdate();
			List<EventDelegate> listeners = new List<EventDelegate>(onChange);
			for (int i = 0; i < listeners.Count; i++) {
				if (listeners[i] != null) listeners[i].Execute();
			}
		}
	}

	void Start() {
		ForceUpdate();
	}

	void ForceUpdate() {
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null) sprite.fillAmount = mValue;
	}
}

public class UIScrollBar : UISlider {
}

public class EventDelegate {
	Action mCallback;

	public EventDelegate(Action callback) {
		mCallback = callback;
	}

	public void Execute() {
		if (mCallback != null) mCallback();
	}
}
