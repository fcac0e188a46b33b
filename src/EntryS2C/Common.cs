/*
 * Builds the message id list spanning NotifyUnauthedAccess to NotifyFriendBattleEnd.
 */
using Nettention.Proud;

namespace EntryS2C
{
	internal class Common
	{
		public static readonly RmiID[] RmiIDList = MysticTower.RmiID.Span(MysticTower.RmiID.NotifyUnauthedAccess, MysticTower.RmiID.NotifyFriendBattleEnd);
	}
}
