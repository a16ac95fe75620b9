// Stand-in for NGUI's UIScrollView: keeps its movement and scroll bars, and brings the UIPanel that clips it; nothing is dragged.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour {
	public enum Movement {
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum ShowCondition {
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
}
