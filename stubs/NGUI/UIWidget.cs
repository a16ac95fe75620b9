// Stand-in for NGUI's UIWidget: keeps colour (alpha is its a), depth and size; draws nothing.
using UnityEngine;

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public bool hideIfOffScreen;

	public override float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}

	// NGUI sizes the widget to its sprite or text in pixels; with nothing drawn, the state stays as it is.
	public virtual void MakePixelPerfect() {
	}
}
