/*
 * Fills the lobby friend screen's two lists: request entries from the user's friend data whose
 * type is 4, and Facebook friends offered for adding. Each row is kept in a dictionary keyed by
 * user index or Facebook id, so repeated refreshes update existing rows instead of adding
 * duplicates. A login type of eNone shows _goNotUse and builds neither list. ReceiveAddFriend and
 * ReceiveAddResult handle later outcomes: they remove rows, update the friend data, refit the
 * scroll view and keep its position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MysticTower;

public class UILobby_Friend_SocialWait : MonoBehaviour
{
	[SerializeField]
	UILabel _uiLabelWaitCount;

	[SerializeField]
	UIGrid _uiGridWait;

	[SerializeField]
	UIGrid _uiGridRec;

	[SerializeField]
	UIScrollView _uiWaitScrollView;

	[SerializeField]
	UIScrollView _uiRecommendScrollView;

	[SerializeField]
	GameObject _goWaitPrefab;

	[SerializeField]
	GameObject _goRecPrefab;

	[SerializeField]
	GameObject _goUse;

	[SerializeField]
	GameObject _goNotUse;

	Dictionary<int, UIWindow_WaitRecommend> _uiWindowWaitRecommend = new Dictionary<int, UIWindow_WaitRecommend>();
	Dictionary<string, UIWindow_RecSnS> _uiWindowRecSNS = new Dictionary<string, UIWindow_RecSnS>();

	public UIWindow_RecSnS scSelect;

	void OnEnable()
	{
		// Cleared on each enable, so ReceiveAddFriend acts only on a row selected after this
		// point.
		scSelect = null;
		PlayerPrefs.SetInt("LOBBY_FRIEND", 1);

		if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eNone)
		{
			_goNotUse.SetActive(true);
			_goUse.SetActive(false);
		}
		else
		{
			_goNotUse.SetActive(false);
			_goUse.SetActive(true);

			// The recommend list may fill frames later, while the wait list fills at once.
			StartCoroutine(UpdateRecommendUI());

			UpdateWaitUI();
		}
	}

	// 내게 요청한 사람 업데이트.
	void UpdateWaitUI()
	{
		foreach (var item in MonoSingleton<UserInfo>.Instance.FriendAll)
		{
			SFRIEND fInfo = item.Value;

			// Rows are only added or refreshed here; removing them is left to ReceiveAddResult.
			if (fInfo.iFriendType == 4)
			{
				if (!_uiWindowWaitRecommend.ContainsKey(fInfo.iUserIndex))
				{
					GameObject goInst = NGUITools.AddChild(_uiGridWait.gameObject, _goWaitPrefab);

					UIWindow_WaitRecommend scWaitRec = goInst.GetComponent<UIWindow_WaitRecommend>();
					scWaitRec.SetFriend(fInfo, (byte)MonoSingleton<UserInfo>.Instance.UserType);
					_uiWindowWaitRecommend.Add(fInfo.iUserIndex, scWaitRec);
				}
				else
				{
					UIWindow_WaitRecommend scWaitRec = _uiWindowWaitRecommend[fInfo.iUserIndex];
					scWaitRec.UpdateUserTime();
				}
			}
		}

		// Shows, for example, ( 3 / max person ), counting rows rather than FriendAll entries.
		_uiLabelWaitCount.text = string.Format("( {0} / {1} {2} )", _uiWindowWaitRecommend.Count, GameSetting.MAX_FRIEND_REQ_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));

		_uiGridWait.Reposition();
		// The scroll reset waits one frame so it measures the grid after Reposition and the new
		// children.
		StartCoroutine(WaitScrollReset());
	}

	// SNS 친구리스트 업데이트.
	IEnumerator UpdateRecommendUI()
	{
		if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook)
		{
			// Waits one frame at a time until the Facebook friends have loaded; until then the
			// list stays empty.
			while(!MonoSingleton<FacebookManager>.Instance.IsLoadedFriend)
			{
				yield return null;
			}

			var iter = MonoSingleton<FacebookManager>.Instance.FBFriendList.Values.GetEnumerator();

			while (iter.MoveNext())
			{
				FBFriendInfo fbInfo = iter.Current;

				UIWindow_RecSnS info;
				if (!_uiWindowRecSNS.TryGetValue(fbInfo.id, out info))
				{//존재하지 않으면
					GameObject go = NGUITools.AddChild(_uiGridRec.gameObject, _goRecPrefab);
					info = go.GetComponent<UIWindow_RecSnS>();
					info.SetFriend(fbInfo, this);

					_uiWindowRecSNS.Add(fbInfo.id, info);
				}

				// Rows for friends with isAlready set stay hidden but remain in the dictionary.
				info.gameObject.SetActive(!fbInfo.isAlready);
			}
		}
		else if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eGoogle)
		{
		}

		_uiGridRec.Reposition();
		_uiRecommendScrollView.ResetPosition();
	}

	IEnumerator WaitScrollReset()
	{
		yield return null;

		_uiWaitScrollView.ResetPosition();
	}

	public void ReceiveAddFriend()
	{
		// Needs scSelect to be set and still present in the dictionary; in either case the
		// selection is cleared at the end.
		if (scSelect == null)
			return;

		UIWindow_RecSnS rsns;
		if (_uiWindowRecSNS.TryGetValue(scSelect.ID, out rsns))
		{
			// Queues the id in AddFriendList and drops it from the Facebook list, so a later
			// refresh does not rebuild the row.
			MonoSingleton<UserInfo>.Instance.AddFriendList.Add(scSelect.ID);
			MonoSingleton<FacebookManager>.Instance.FBFriendList.Remove(scSelect.ID);
			_uiWindowRecSNS.Remove(scSelect.ID);

			// Destroyed immediately so that Reposition, which runs next, no longer sees the row;
			// Destroy would wait until the end of the frame.
			DestroyImmediate(rsns.gameObject);

			_uiGridRec.Reposition();

			// Resetting with the bar at 1.0 and then restoring the saved value refits the scroll
			// bounds after the row count changes, while keeping the user's position.
			float fCurValue = _uiRecommendScrollView.verticalScrollBar.value;
			_uiRecommendScrollView.verticalScrollBar.value = 1.0f;
			_uiRecommendScrollView.ResetPosition();
			_uiRecommendScrollView.verticalScrollBar.value = fCurValue;
		}

		scSelect = null;
	}

	public void ReceiveAddResult(byte result, bool Accept, int friendUserIndex)
	{
		UIWindow_WaitRecommend waitRec;
		if (_uiWindowWaitRecommend.TryGetValue(friendUserIndex, out waitRec))
		{
			// A declined request is removed from FriendAll along with its row. For an accepted
			// one, result 1 sets friend type 2, and the row is removed for any result except 5,
			// which leaves it in place.
			if (Accept == false)
			{
				MonoSingleton<UserInfo>.Instance.FriendAll.Remove(friendUserIndex);
				DestroyImmediate(waitRec.gameObject);
				_uiWindowWaitRecommend.Remove(friendUserIndex);
			}
			else
			{
				if (result == 1) MonoSingleton<UserInfo>.Instance.FriendAll[friendUserIndex].iFriendType = 2;
				if (result != 5)
				{
					DestroyImmediate(waitRec.gameObject);
					_uiWindowWaitRecommend.Remove(friendUserIndex);
				}
			}
		}

		_uiGridWait.Reposition();

		float fCurValue = _uiWaitScrollView.verticalScrollBar.value;
		_uiWaitScrollView.verticalScrollBar.value = 1.0f;
		_uiWaitScrollView.ResetPosition();
		_uiWaitScrollView.verticalScrollBar.value = fCurValue;

		_uiLabelWaitCount.text = string.Format("( {0} / {1} {2} )", _uiWindowWaitRecommend.Count, GameSetting.MAX_FRIEND_REQ_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));

		// With no rows left, the new-friend flag and the icon at index 1 on the friend panel are
		// cleared.
		if(_uiWindowWaitRecommend.Count == 0)
		{
			MonoSingleton<UserInfo>.Instance.IsNewSNSFriend = false;

			UILobby_Friend screen = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();
			if (screen != null)
				screen.SetNewIcon(1, false);
		}
	}
}
