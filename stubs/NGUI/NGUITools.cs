// Stand-in for NGUI's NGUITools: adds children, prefab copies and sprites under a parent object.
using UnityEngine;

public static class NGUITools {
	public static GameObject AddChild(GameObject parent) {
		GameObject go = new GameObject("GameObject");
		Attach(go, parent);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		Attach(go, parent);
		return go;
	}

	// The new object is named after T less a leading "UI" (UIGrid -> "Grid").
	public static T AddChild<T>(GameObject parent) where T : Component {
		GameObject go = AddChild(parent);
		string name = typeof(T).Name;
		if (name.StartsWith("UI")) name = name.Substring(2);
		go.name = name;
		return go.AddComponent<T>();
	}

	// A child "Sprite" drawn above the widgets already under go.
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName) {
		int depth = CalculateNextDepth(go);
		UISprite sprite = AddChild<UISprite>(go);
		sprite.name = "Sprite";
		sprite.depth = depth;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	static int CalculateNextDepth(GameObject go) {
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++) {
			if (widgets[i].depth > depth) depth = widgets[i].depth;
		}
		return depth + 1;
	}

	static void Attach(GameObject go, GameObject parent) {
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}
}
