using UnityEngine;

// A Facebook friend who can be asked to be a game friend.
public class UIWindow_RecSnS : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelName;

	UILobby_Friend_SocialWait _scParent;

	public string ID { get; private set; }

	public void SetFriend(FBFriendInfo info, UILobby_Friend_SocialWait parent)
	{
		ID = info.id;
		_scParent = parent;
		_uiLabelName.text = info.name;
	}

	// The reply reaches UILobby_Friend_SocialWait.ReceiveAddFriend, which removes scSelect.
	public void BtnTouch_Add()
	{
		_scParent.scSelect = this;
		NetBase_Request.Send(R_ID.RequestFriendAdd, (byte)LoginType.eFacebook, 0, ID);
	}
}
