// The player's scene-building shorthand: objects, labels, sprites and buttons the way the scenes' editor would lay them out.
using UnityEngine;

public static class Make {
	/// <summary>A new object under parent (a root when parent is null).</summary>
	public static GameObject Go(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>A new object under parent with a tag.</summary>
	public static GameObject Go(string name, GameObject parent, string tag) {
		GameObject go = Go(name, parent);
		go.tag = tag;
		return go;
	}

	public static UILabel Label(GameObject parent, string name, string text) {
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName) {
		UISprite sprite = Go(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A button whose click sends function to target (with the button), as a UIButtonMessage does.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string function) {
		GameObject go = Go(name, parent);
		go.AddComponent<UISprite>().spriteName = name;
		go.AddComponent<UIButton>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	/// <summary>A tagged button whose click sends function to target.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string function, string tag) {
		GameObject go = Button(parent, name, target, function);
		go.tag = tag;
		return go;
	}

	/// <summary>Makes go inactive, as a scene saves a hidden panel, and returns it.</summary>
	public static GameObject Hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}
}
