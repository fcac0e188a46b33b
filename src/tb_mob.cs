/*
 * Loads the monster table the same way as the mercenary table. Load clears the static dictionary
 * and reads each row into a MonsterInfo in column order, ending with a full SCharStatus.
 * GetMonsterInfo looks a row up by index.
 */
using System.Collections.Generic;

/// <summary>
/// One monster; scale is a percentage and moveType a WeaponType value for its move range.
/// </summary>
public class MonsterInfo
{
	public int			index;
	public string		model;
	public byte			texture;
	public int			grade;
	public short		level;
	public byte			moveType;
	public short		scale;
	public TileSizeType	tileSizeType;
	public SCharStatus	status;
}

public class tb_mob : TableBase
{
	/// <summary>
	/// One shared dictionary keyed by monster index; reloading replaces every row.
	/// </summary>
	private static Dictionary<int, MonsterInfo> _dic = new Dictionary<int, MonsterInfo>();

	public static MonsterInfo GetMonsterInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		// Clearing first keeps rows from an earlier load out of the new table.
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			MonsterInfo info = new MonsterInfo();
			// The read order must follow the file's column order.
			info.index = r.Int();
			info.model = r.Str();
			info.texture = r.Byte();
			info.grade = r.Int();
			info.level = r.Short();
			info.moveType = r.Byte();
			info.scale = r.Short();
			info.tileSizeType = r.Enum<TileSizeType>();
			// The stats are read as one SCharStatus through r.Status.
			info.status = r.Status();
			AddFirst(_dic, info.index, info);
		});
	}
}
