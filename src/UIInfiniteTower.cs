using MysticTower;
using UnityEngine;

// One floor of the tower list; a tap picks the floor.
public class UIInfiniteTower : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelFloor;
	[SerializeField] GameObject _goFriend;
	[SerializeField] UITexture _uiTexFriendIcon;

	StageTowerInfo _info;

	void Awake()
	{
		_goFriend.SetActive(false);
	}

	public void SetInfo(StageTowerInfo info)
	{
		_info = info;
		_uiLabelFloor.text = string.Format(TextTranslation.GetText(299), info.id);
	}

	// A friend whose highest cleared floor is this one.
	public void SetFriend(SFRIEND friend)
	{
		_goFriend.SetActive(true);
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexFriendIcon);
	}

	public void BtnTouch_Floor()
	{
		transform.parent.GetComponent<UICenterOnChild>().CenterOn(transform);
		MonoSingleton<TempStorage>.Instance.TowerStageNum = _info.id;
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER).GetComponent<UILobby_Infinite_Tower>().SetTower();
	}
}
