using System.Collections.Generic;

/// <summary>
/// A PvP reward for ranks (RewardType 1) or rank percentages from MinValue to MaxValue.
/// </summary>
public class DuelRewardInfo
{
	public int		index;
	public int		RewardType;
	public int		MinValue;
	public int		MaxValue;
	public int		Reward;
}

public class DuelRewardTable : TableBase
{
	private Dictionary<int, DuelRewardInfo> _dic = new Dictionary<int, DuelRewardInfo>();

	public Dictionary<int, DuelRewardInfo> GetDictionary { get { return _dic; } }

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			DuelRewardInfo info = new DuelRewardInfo();
			info.index = r.Int();
			info.RewardType = r.Int();
			info.MinValue = r.Int();
			info.MaxValue = r.Int();
			info.Reward = r.Int();
			AddFirst(_dic, info.index, info);
		});
	}
}
