/// <summary>
/// Tutorial arrow directions: None is 0, then Right, Left, Down and Up as 1 to 4.
/// </summary>
public enum TutorialArrowType
{
	None,
	Right,
	Left,
	Down,
	Up
}
