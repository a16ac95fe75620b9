// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row, at Start and when repositionNow is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool sorted;
	public bool repositionNow;

	void Start() {
		Reposition();
	}

	void Update() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition() {
		List<Transform> children = new List<Transform>();
		foreach (Transform t in transform) {
			if (t.gameObject.activeSelf) children.Add(t);
		}
		if (sorted) children.Sort((a, b) => string.Compare(a.name, b.name, StringComparison.Ordinal));
		int x = 0;
		int y = 0;
		for (int i = 0; i < children.Count; i++) {
			Transform t = children[i];
			t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
	}
}
