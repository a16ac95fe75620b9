// Stand-in for NGUI's UIRect: the base of widgets and panels; keeps the alpha they report.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
}
