// Stand-in for NGUI's UILabel (and NGUIText's Alignment): keeps its text and style; draws nothing.
using UnityEngine;

public class UILabel : UIWidget {
	public enum Crispness {
		Never,
		OnDesktop,
		Always,
	}

	string mText = "";
	public int fontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public Font trueTypeFont;
	public bool applyGradient;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public static class NGUIText {
	public enum Alignment {
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}
}
