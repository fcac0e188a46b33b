/*
 * AddFriend rebuilds the name list on every call from all of the user's friends. It keeps those of
 * friend type 1 or 2 whose cleared tower stage reaches the chosen floor, and shows the empty
 * marker when none match.
 */
using System.Text;
using MysticTower;
using UnityEngine;

// Friends who have cleared the chosen tower floor.
public class UIWindow_TowerFriend : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelNames;
	[SerializeField] GameObject _goNone;

	public void AddFriend()
	{
		int floor = MonoSingleton<TempStorage>.Instance.TowerStageNum;
		StringBuilder sb = new StringBuilder();
		foreach (SFRIEND friend in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
		{
			// The comparison is inclusive: for floor 12, a friend who cleared 12 is listed and one
			// who cleared 11 is not.
			if ((friend.iFriendType == 1 || friend.iFriendType == 2) && friend.iTowerClearStage >= floor)
				sb.AppendLine(friend.sName);
		}
		_uiLabelNames.text = sb.ToString();
		// The marker is shown when the built text is empty.
		_goNone.SetActive(sb.Length == 0);
	}
}
