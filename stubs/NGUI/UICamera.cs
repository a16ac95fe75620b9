// Stand-in for NGUI's UICamera: the route a touch takes to a widget; a disabled UIButton refuses clicks.
using UnityEngine;

public static class UICamera {
	public static void Notify(GameObject go, string funcName, object obj) {
		if (go == null || !go.activeInHierarchy) return;
		if (funcName == "OnClick") {
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) {
				Engine.Log("click refused: " + go.name + " is disabled");
				return;
			}
		}
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
