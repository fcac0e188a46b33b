using System.Collections.Generic;

/// <summary>
/// One monthly package; the image types are PackageImageType values and the tids text ids.
/// </summary>
public class Package_Monthly_Info
{
	public int		index;
	public string	productID;
	public int		name_tid;
	public double	money_amount;
	public int		main_amount;
	public byte		bonus_image_type;
	public int		bonus_amount;
	public int		bonus_tid;
}

/// <summary>
/// The first row after the description lines is the sale header; the package rows follow it.
/// </summary>
public class tb_package_monthly : TableBase
{
	private static Package_Monthly_Header _header;
	private static Dictionary<int, Package_Monthly_Info> _dic = new Dictionary<int, Package_Monthly_Info>();

	public static Package_Monthly_Header GetHeader { get { return _header; } }
	public static Dictionary<int, Package_Monthly_Info> GetDictionary { get { return _dic; } }

	public static Package_Monthly_Info GetPackageMonthlyInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();
		bool isHeader = true;

		ReadRows(fileName, r =>
		{
			if (isHeader)
			{
				isHeader = false;
				_header.max_buy = r.Byte();
				_header.start_month = r.Byte();
				_header.start_day = r.Byte();
				_header.end_month = r.Byte();
				_header.end_day = r.Byte();
				_header.special_image_type = r.Byte();
				_header.special_tid_01 = r.Int();
				_header.special_tid_02 = r.Int();
				return;
			}

			Package_Monthly_Info info = new Package_Monthly_Info();
			info.index = r.Int();
			info.productID = r.Str();
			info.name_tid = r.Int();
			info.money_amount = r.Double();
			info.main_amount = r.Int();
			info.bonus_image_type = r.Byte();
			info.bonus_amount = r.Int();
			info.bonus_tid = r.Int();
			AddFirst(_dic, info.index, info);
		});
	}
}
