/*
 * Confirmation box for a shop purchase. Set fills the title, icon and price, colors them by
 * product and money type, and stores a callback. BtnTouchOK invokes that callback with this box's
 * GameObject and then closes the panel. Product types 4 and 5 take a timed path through UpdateBG
 * instead of closing at once.
 */
using UnityEngine;
using System.Collections;

public class UIShopMessageBox : MonoBehaviour {

	[SerializeField]		UILabel		_uiLabelTitle;
	[SerializeField]		UITexture	_uiTextureIcon;
	
	[SerializeField]		UILabel		_uiLabelGold;
	[SerializeField]		UISprite	_uiSpriteGoldIcon;

    [SerializeField]		GameObject		_goWindow;
    [SerializeField]		GameObject		_goUpdateBG;

    [SerializeField]     UIButton _uiBtnCancle;

	private System.Action<GameObject>			action;

	private ShopInfo				_shopInfo;

    public Transform tfWin;

	public void Set(ShopInfo info, double price, System.Action<GameObject> _action)
	{
		_shopInfo = info;

		_uiLabelTitle.text = TextTranslation.GetText(info.nProduct_name_id);
		_uiLabelTitle.color = info.byProduct_type==2 ? UtilityColor.GemColor : info.byProduct_type==3 ? UtilityColor.YellowColor : UtilityColor.DefaultOrangeColor;
		MonoSingleton<ResourceManager>.Instance.Load_Texture("texture/", info.szProduct_img_id, _uiTextureIcon);
		_uiTextureIcon.MakePixelPerfect();

		_uiLabelGold.text = Utility.InsertComma(price);
		_uiLabelGold.color = info.byMoney_type==2 ? UtilityColor.GemColor : info.byMoney_type==3 ? UtilityColor.YellowColor : UtilityColor.DefaultOrangeColor;
		_uiSpriteGoldIcon.spriteName = info.szMoney_img_id;

		action = _action;

		//튜토리얼
		if(TutorialManager.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
		{
			// During the shop tutorial the cancel button is disabled, which leaves only the
			// confirm path.
			_uiBtnCancle.isEnabled = false;
			TutorialManager.Instance.SendMessage("Step_4_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BtnTouchOK()
	{
        if(_shopInfo.byProduct_type==4||_shopInfo.byProduct_type==5)
        {
            _goUpdateBG.SetActive(true);
            StartCoroutine(UpdateBG());
        }
        else
        {
            if(null!=action)
                action(this.gameObject);

            BackSpaceEvent();
        }
	}

    /// <summary>
    /// Shows the update background, then waits 0.35 s before hiding the window and running the
    /// callback. It then waits another 1.2 s before closing the panel.
    /// </summary>
    IEnumerator UpdateBG()
    {
        yield return new WaitForSeconds(0.35f);
        _goWindow.SetActive(false);

        if(null!=action)
            action(this.gameObject);

        yield return new WaitForSeconds(1.2f);
        BackSpaceEvent();
    }

	public void BackSpaceEvent()
	{
		UIManager.Instance.ClosePanel(G_ID.SHOPMESSAGEBOX, true);
	}
}
