using System.Collections.Generic;

/// <summary>
/// The reward of one attendance day; byRq_vip_lvl above 0 is the VIP level a premium reward needs.
/// </summary>
public class AttendInfo
{
	public byte		byType;
	public byte		byDay;
	public byte		byReward_type;
	public int		nReward_base_amount;
	public byte		byRq_vip_lvl;
	public string	szReward_type_img;
}

/// <summary>
/// Rows: attendance type, day, reward type, amount, VIP level, reward image.
/// </summary>
public class tb_attend : TableBase
{
	private static Dictionary<int, AttendInfo> _dic = new Dictionary<int, AttendInfo>();

	public static AttendInfo GetAttendInfo(byte type, byte day)
	{
		return Find(_dic, type * 1000 + day);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			AttendInfo info = new AttendInfo();
			info.byType = r.Byte();
			info.byDay = r.Byte();
			info.byReward_type = r.Byte();
			info.nReward_base_amount = r.Int();
			info.byRq_vip_lvl = r.Byte();
			info.szReward_type_img = r.Str();
			AddFirst(_dic, info.byType * 1000 + info.byDay, info);
		});
	}
}
