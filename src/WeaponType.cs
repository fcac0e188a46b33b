/// <summary>
/// Weapon kinds in one byte, from none at 0 to shield at 8.
/// </summary>
public enum WeaponType : byte
{
	none,
	ohs,
	ths,
	spear,
	bow,
	crossbow,
	ballista,
	staff,
	shield
}
