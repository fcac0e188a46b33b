namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Conditions that must be met in order for the panel to be enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Conditions that must be met in order for the panel to be disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values share Direction's signs: -1 reverse, 1 forward, and 0 for neither.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
