/*
 * Loads the mercenary table. Load clears the static dictionary and reads each row into a
 * MercenaryInfo in column order. GetMercenaryInfo looks a row up by index through TableBase.Find.
 * The dictionary is static and shared, so a second Load replaces every row.
 */
using System.Collections.Generic;

/// <summary>
/// One mercenary; job (1 to 3) picks its stats in the player level table.
/// </summary>
public class MercenaryInfo
{
	public int			index;
	public byte			type;
	public byte			job;
	public byte			sex;
	public RarityType	rarity;
	public byte			grade_current;
	public byte			grade_max;
	public WeaponType	weaponType;
	public byte			roleType;
	public int			faceIndex;
	public int			lookIndex;
	public short		groupLimitOff;
	public short		groupDuplicate;
	public int			sellPrice;
}

public class tb_merc : TableBase
{
	/// <summary>
	/// One shared dictionary keyed by mercenary index.
	/// </summary>
	private static Dictionary<int, MercenaryInfo> _dic = new Dictionary<int, MercenaryInfo>();

	/// <summary>
	/// This returns the live dictionary itself, so changes made through it change the table.
	/// </summary>
	public static Dictionary<int, MercenaryInfo> GetDictionary { get { return _dic; } }

	public static MercenaryInfo GetMercenaryInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		// Clearing first keeps rows from an earlier load out of the new table.
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			MercenaryInfo info = new MercenaryInfo();
			// Each read takes the next column, so the read order must follow the file's column
			// order.
			info.index = r.Int();
			info.type = r.Byte();
			info.job = r.Byte();
			info.sex = r.Byte();
			info.rarity = r.Enum<RarityType>();
			info.grade_current = r.Byte();
			info.grade_max = r.Byte();
			info.weaponType = r.Enum<WeaponType>();
			info.roleType = r.Byte();
			info.faceIndex = r.Int();
			info.lookIndex = r.Int();
			info.groupLimitOff = r.Short();
			info.groupDuplicate = r.Short();
			info.sellPrice = r.Int();
			// Each row is stored under its own index through TableBase.AddFirst.
			AddFirst(_dic, info.index, info);
		});
	}
}
