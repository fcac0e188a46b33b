/*
 * Confirms an item upgrade and shows its outcome. SetItem copies the main and material items into
 * icons of its own and shows the gold cost, and Click_EnchantBtn checks gold and sends the upgrade
 * request. RecvItemEnchant applies the response to the local inventory, refreshes the upgrade
 * panel and starts ResultAnimation, which plays the effect, opens the result panel and then closes
 * this one. _bNowEnchant blocks the exit and confirm buttons while that animation runs.
 */
using System.Collections;
using UnityEngine;

public class UILobby_Character_Build_MsgBox : MonoBehaviour
{
	[SerializeField]
	private GameObject _goItemIconsPrefab;

	[SerializeField]
	private GameObject _goMain;

	[SerializeField]
	private GameObject _goSub;

	[SerializeField]
	private UILabel _uiLabelMainName;

	[SerializeField]
	private UILabel _uiLabelSubName;

	[SerializeField]
	private UILabel _uiLabelMoney;

	[SerializeField]
	private Animation _animEnchant;

	[SerializeField]
	private GameObject _goBlackBG;

	[SerializeField]
	private UIButton _uiBtnCancle;

	[SerializeField]
	private UITexture[] _uiTextures = new UITexture[5];

	public Transform tfWin;

	/// <summary>
	/// Upgraded item from the last response, shown on the result panel.
	/// </summary>
	private MysticTower.SITEM _Successitem;

	private UIItemIcon _scMainIcon;

	private UIItemIcon _scSubIcon;

	/// <summary>
	/// True while ResultAnimation runs and reset on every enable.
	/// </summary>
	private bool _bNowEnchant;

	private int _nPrice;

	private void Awake()
	{
		for (int i = 0; i < 5; i++)
		{
			this._uiTextures[i].mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "bg_grade");
		}
	}

	private void OnEnable()
	{
		this._bNowEnchant = false;
	}

	public void SetItem(UIItemIcon mainIcon, UIItemIcon subIcon, int price)
	{
		// Does nothing if either icon is missing; each call adds new icon objects under _goMain
		// and _goSub.
		if (mainIcon == null || subIcon == null)
		{
			return;
		}
		GameObject subIconObject = NGUITools.AddChild(this._goSub, this._goItemIconsPrefab);
		this._scSubIcon = subIconObject.GetComponent<UIItemIcon>();
		this._scSubIcon.SetItem(subIcon.Item, null);
		if (subIcon.Item.iUpCount > 0)
		{
			this._uiLabelSubName.text = string.Format("{0}{1} +{2}", UtilityColor.GetGradeColorString(subIcon.Info.strengthenId), subIcon.ItemName, subIcon.Item.iUpCount);
		}
		else
		{
			this._uiLabelSubName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(subIcon.Info.strengthenId), subIcon.ItemName);
		}
		GameObject mainIconObject = NGUITools.AddChild(this._goMain, this._goItemIconsPrefab);
		this._scMainIcon = mainIconObject.GetComponent<UIItemIcon>();
		this._scMainIcon.SetItem(mainIcon.Item, null);
		if (mainIcon.Item.iUpCount > 0)
		{
			this._uiLabelMainName.text = string.Format("{0}{1} +{2}", UtilityColor.GetGradeColorString(mainIcon.Info.strengthenId), mainIcon.ItemName, mainIcon.Item.iUpCount);
		}
		else
		{
			this._uiLabelMainName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(mainIcon.Info.strengthenId), mainIcon.ItemName);
		}
		this._nPrice = price;
		this._uiLabelMoney.text = Utility.InsertComma(price);
		// In the tutorial, cancel stays disabled until the upgrade is confirmed.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
		{
			this._uiBtnCancle.isEnabled = false;
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_8_ItemUp", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BtnTouchExit()
	{
		if (this._bNowEnchant)
		{
			return;
		}
		base.SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD_MSGBOX, true);
	}

	public void Click_EnchantBtn()
	{
		if (this._bNowEnchant)
		{
			return;
		}
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
		{
			this._uiBtnCancle.isEnabled = true;
		}
		// Gold is checked locally before sending; with too little, the tutorial is ended and a
		// message is shown.
		if (this._nPrice > MonoSingleton<UserInfo>.Instance.CashInfo.iGold)
		{
			if (MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.ITEM_UP)
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("End_ItemUp", SendMessageOptions.DontRequireReceiver);
			}
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD), null);
			return;
		}
		// Sends item index and inventory position of the main item, then the same for the
		// material.
		NetBase_Request.Send(R_ID.RequestItemEnchant, new object[]
		{
			this._scMainIcon.Item.iItemIndex,
			this._scMainIcon.Item.iPosx,
			this._scSubIcon.Item.iItemIndex,
			this._scSubIcon.Item.iPosx
		});
	}

	/// <summary>
	/// The consumed material at DeleteItemPosx is removed, and the upgraded item replaces its
	/// inventory entry and, when equipped, its CharUseItem slot at equip position minus one. The
	/// upgrade panel is refreshed only while the item is below MAX_ENCHANT_LEVEL.
	/// </summary>
	public void RecvItemEnchant(bool bSuccess, MysticTower.SITEM Item, byte DeleteItemPosx)
	{
		if (MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.ITEM_UP)
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_9_ItemUp", SendMessageOptions.DontRequireReceiver);
		}
		this._Successitem = Item;
		if (MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(DeleteItemPosx))
		{
			MonoSingleton<UserInfo>.Instance.InventoryItems.Remove(DeleteItemPosx);
		}
		if (MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(Item.iPosx))
		{
			MonoSingleton<UserInfo>.Instance.InventoryItems[Item.iPosx] = Item;
			if (Item.iEquipPosx > 0)
			{
				MonoSingleton<UserInfo>.Instance.CharUseItem[(int)(Item.iEquipPosx - 1)] = Item;
			}
		}
		if (Item.iUpCount < GameSetting.MAX_ENCHANT_LEVEL)
		{
			UILobby_Character_Build component = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_BUILD).GetComponent<UILobby_Character_Build>();
			if (component)
			{
				component.SetItem(this._Successitem, null);
			}
		}
		base.StartCoroutine(this.ResultAnimation(bSuccess));
	}

	/// <summary>
	/// Polls each frame until the effect ends, then opens the result panel. It waits 0.4 seconds
	/// before filling that panel with the new item and the icon set up in SetItem, then closes this
	/// panel.
	/// </summary>
	private IEnumerator ResultAnimation(bool bSuccess)
	{
		this._bNowEnchant = true;
		this._animEnchant.Play("ItemEnchant");
		this._goBlackBG.SetActive(true);
		while (this._animEnchant.IsPlaying("ItemEnchant"))
		{
			yield return null;
		}
		UILobby_Character_Build_Result result = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_BUILD_RESULT, null).GetComponent<UILobby_Character_Build_Result>();
		if (result != null)
		{
			result.ShowBlackBG();
			yield return new WaitForSeconds(0.4f);
			result.SetItem(this._Successitem, this._scMainIcon);
			if (bSuccess)
			{
				result.ShowSuccess();
			}
			else
			{
				result.ShowFailed();
			}
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD_MSGBOX, true);
		this._bNowEnchant = false;
		yield break;
	}
}
