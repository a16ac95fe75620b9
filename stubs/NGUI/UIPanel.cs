// Stand-in for NGUI's UIPanel (and UIDrawCall's Clipping): keeps depth, alpha and clipping; draws nothing.
using UnityEngine;

public class UIPanel : UIRect {
	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset = Vector2.zero;
	float mAlpha = 1f;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UIDrawCall {
	public enum Clipping {
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4,
	}
}
