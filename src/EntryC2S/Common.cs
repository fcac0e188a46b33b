/*
 * Holds a static RmiID array made by Span from the first and last request ids.
 */
using Nettention.Proud;

namespace EntryC2S
{
	internal class Common
	{
		public static readonly RmiID[] RmiIDList = MysticTower.RmiID.Span(MysticTower.RmiID.RequestFirstLogon_R2A_S, MysticTower.RmiID.RequestFriendBattleEnd_R2A_S);
	}
}
