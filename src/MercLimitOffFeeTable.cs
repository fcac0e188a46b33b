using System.Collections.Generic;

/// <summary>
/// Rows: mercenary grade, then the limit-off fee for levels 30 to 39.
/// </summary>
public class MercLimitOffFeeTable : TableBase
{
	private Dictionary<byte, int[]> _dic = new Dictionary<byte, int[]>();

	// TableManager passes only grades above 0 and levels 30 to 39; an unknown grade costs 0.
	public int GetMercLimitOffFee(byte grade, short level)
	{
		int[] fee = Find(_dic, grade);
		return fee != null ? fee[level - 30] : 0;
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			byte grade = r.Byte();
			int[] fee = new int[10];
			for (int i = 0; i < fee.Length; ++i)
			{
				fee[i] = r.Int();
			}
			AddFirst(_dic, grade, fee);
		});
	}
}
