/// <summary>
/// The starter package: four main slots (image type 0 is an empty slot) and one bonus.
/// </summary>
public class Package_Starter_Info
{
	public string	productID;
	public double	money_amount;
	public double	sale_amount;
	public byte[]	main_image_type = new byte[4];
	public int[]	main_amount = new int[4];
	public int[]	main_tid = new int[4];
	public byte		bonus_image_type;
	public int		bonus_amount;
	public int		bonus_tid;
}

/// <summary>
/// Holds one row; the first row wins.
/// </summary>
public class tb_package_starter : TableBase
{
	private static Package_Starter_Info _info;

	public static Package_Starter_Info GetInfo { get { return _info; } }

	public override void Load(string fileName)
	{
		_info = null;

		ReadRows(fileName, r =>
		{
			Package_Starter_Info info = new Package_Starter_Info();
			info.productID = r.Str();
			info.money_amount = r.Double();
			info.sale_amount = r.Double();
			for (int i = 0; i < 4; ++i)
			{
				info.main_image_type[i] = r.Byte();
				info.main_amount[i] = r.Int();
				info.main_tid[i] = r.Int();
			}
			info.bonus_image_type = r.Byte();
			info.bonus_amount = r.Int();
			info.bonus_tid = r.Int();
			if (_info == null)
			{
				_info = info;
			}
		});
	}
}
