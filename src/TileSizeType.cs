/// <summary>
/// Tile sizes in one byte start at 1, so _5x5 is 5 and 0 has no name.
/// </summary>
public enum TileSizeType : byte
{
	_1x1 = 1,
	_2x2,
	_3x3,
	_4x4,
	_5x5,
}
