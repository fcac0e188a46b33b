/// <summary>
/// Character shares value 0 with Player, so the two names compare equal.
/// </summary>
public enum UnitType : byte
{
	Player,
	Mercenary,
	Friend,
	Monster,
	OtherPlayer,
	OtherMercenary,
	Character = Player
}
