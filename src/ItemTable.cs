using System.Collections.Generic;

/// <summary>
/// One equipment item. property1 is its kind, property2 the weapon or armor type and property3 a
/// linked item (a weapon's shield, a cap's HairType).
/// </summary>
public class ItemInfo
{
	public int			index;
	public PropertyType	property1;
	public int			property2;
	public int			property3;
	public int			job;
	public int			minLev;
	public RarityType	rarity;
	public byte			strengthenId;
	public int			value1;
	public int			value2;
	public int			value3;
	public int			util1;
	public int			util2;
	public byte			texture;
	public int			sellPrice;
}

public class ItemTable : TableBase
{
	private static Dictionary<int, ItemInfo> _dic = new Dictionary<int, ItemInfo>();

	public static ItemInfo GetItemInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			ItemInfo info = new ItemInfo();
			info.index = r.Int();
			info.property1 = r.Enum<PropertyType>();
			info.property2 = r.Int();
			info.property3 = r.Int();
			info.job = r.Int();
			info.minLev = r.Int();
			info.rarity = r.Enum<RarityType>();
			info.strengthenId = r.Byte();
			info.value1 = r.Int();
			info.value2 = r.Int();
			info.value3 = r.Int();
			info.util1 = r.Int();
			info.util2 = r.Int();
			info.texture = r.Byte();
			info.sellPrice = r.Int();
			AddFirst(_dic, info.index, info);
		});
	}
}
