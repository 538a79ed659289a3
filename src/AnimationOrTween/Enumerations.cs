namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// Reverse is -1 and Forward 1, so a value can serve as a sign; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the object becomes enabled
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Only do something when the object is enabled (animation will continue from where it left off)
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// The object's animation will rewind to the beginning prior to playing the animation
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Consider the object to be enabled when playing this animation (Animations also ignore time scale then)
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do when the object becomes disabled
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Objects will be disabled when the animation finishes playing (animation played in reverse will "undo" the enabled state)
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Don't do anything, only play the animation
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Objects will be disabled when the animation finishes playing (animation played backwards won't disable them until it finishes rewinding)
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the tween trigger condition is met.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnClick is 0, so an unset trigger means click.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		/// <summary>
		/// Unity stores enum fields by number, so append new triggers instead of renumbering
		/// existing ones.
		/// </summary>
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}


}
