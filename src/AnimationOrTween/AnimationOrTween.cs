/*
 * Enums shared by animation and tween playback: a play direction, whether to enable before playing
 * or disable after finishing, and which input events start playback.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Direction the OnClick event should take.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Enable condition.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Disable condition.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These signed values match Direction, with -1 for reverse and 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Event notification triggers
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
