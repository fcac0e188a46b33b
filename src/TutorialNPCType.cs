/// <summary>
/// Tutorial NPC side: None is 0, Left is 1 and Right is 2.
/// </summary>
public enum TutorialNPCType
{
	None,
	Left,
	Right,
}
