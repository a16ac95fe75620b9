// Stand-in for NGUI's UIButtonMessage: on a click, sends its function name to its target with the button as argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;
	public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
	public bool includeChildren;

	void OnClick() {
		if (enabled && trigger == AnimationOrTween.Trigger.OnClick) Send();
	}

	void Send() {
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren) {
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			for (int i = 0; i < transforms.Length; i++) {
				transforms[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		} else {
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
