// Stand-in for NGUI's UIInput: holds what the player typed and shows it on its label.
using UnityEngine;

public class UIInput : MonoBehaviour {
	public UILabel label;
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}
