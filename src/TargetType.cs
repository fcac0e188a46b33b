/// <summary>
/// Four targets in one byte: None is 0, then Self, Party and Enemy.
/// </summary>
public enum TargetType : byte
{
	None,
	Self,
	Party,
	Enemy
}
