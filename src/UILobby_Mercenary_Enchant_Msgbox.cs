/*
 * Runs the enchant confirmation popup. SetMercenary shows display-only clones of the main and
 * material mercenaries, shows the cost, and records their positions and table indexes.
 * BtnTouchEnchant checks the player's gold, blocks closing with IsNow and sends the enchant
 * request. RecvMercenaryEnchant handles the reply: it opens the result popup, has the enchant
 * panel drop the consumed material, passes the new gold total to the mercenary info panel and then
 * closes this popup. In the MERC_UP tutorial the cancel button stays disabled from SetMercenary
 * until enchant is pressed.
 */
using UnityEngine;

public class UILobby_Mercenary_Enchant_Msgbox : MonoBehaviour
{
    [SerializeField]
    private GameObject _goPortraitMercenary_big = null;

    [SerializeField]
    private GameObject _goMain = null;

    [SerializeField]
    private GameObject _goSub = null;

    [SerializeField]
    private UILabel _uiLabelGold = null;

    [SerializeField]
    private UIButton _uiBtnCancle = null;

    public Transform tfWin;

    /// <summary>
    /// Table indexes sent with the request alongside the positions.
    /// </summary>
    private int _MainMercenaryIndex;
    private int _SubMercenaryIndex;
    private int _rqGold;

    [HideInInspector]
    public bool IsNow = false;

    /// <summary>
    /// 0xFF until SetMercenary finds the mercenary; the result popup receives these values.
    /// </summary>
    public byte _MainMercenaryByte = 0xFF;
    public byte _SubMercenaryByte = 0xFF;

    /// <summary>
    /// 강화할 용병과 재료 용병 표시
    /// </summary>
    /// <param name="_mainPosx"></param>
    /// <param name="_subPosx"></param>
    /// <param name="gold"></param>
    public void SetMercenary(byte _mainPosx, byte _subPosx, int gold)
    {
        _rqGold = gold;
        _uiLabelGold.text = Utility.InsertComma(gold);

        // One variable serves both lookups; each TryGetValue overwrites it.
        MysticTower.SMERCENARY sMerc = new MysticTower.SMERCENARY();
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_mainPosx, out sMerc))
        {
            GameObject goPortrait = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
            UIPortrait_MercenaryInfo compInfo = goPortrait.GetComponent<UIPortrait_MercenaryInfo>();
            if (compInfo != null)
            {
                compInfo.SetMercenary(_mainPosx);
                _MainMercenaryByte = _mainPosx;
                _MainMercenaryIndex = sMerc.iMercIndex;
            }
            // The clones are display-only, so their touch components are removed.
            Destroy(goPortrait.GetComponent<UIButton>());
            Destroy(goPortrait.GetComponent<BoxCollider>());
            Destroy(goPortrait.GetComponent<UIButtonMessage>());
        }
        // When this lookup fails, _SubMercenaryByte and _SubMercenaryIndex keep their earlier
        // values.
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_subPosx, out sMerc))
        {
            GameObject goPortrait = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
            UIPortrait_MercenaryInfo compInfo = goPortrait.GetComponent<UIPortrait_MercenaryInfo>();
            if (compInfo != null)
            {
                compInfo.SetMercenary(_subPosx);
                _SubMercenaryByte = _subPosx;
                _SubMercenaryIndex = sMerc.iMercIndex;

            }
            Destroy(goPortrait.GetComponent<UIButton>());
            Destroy(goPortrait.GetComponent<BoxCollider>());
            Destroy(goPortrait.GetComponent<UIButtonMessage>());
        }

        // 용병강화 튜토리얼
        if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            _uiBtnCancle.isEnabled = false;
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_8_MercUp", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BtnTouchClose()
    {
        if (IsNow)
            return;

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_ENCHANT_MSGBOX, true);
    }

    public void BtnTouchEnchant()
    {
        if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            _uiBtnCancle.isEnabled = true;
        }

        // Equal gold is enough. For example, a cost of 5000 with 5000 gold passes, and 4999 gold
        // fails.
        if (_rqGold > MonoSingleton<UserInfo>.Instance.CashInfo.iGold)
        {
            // 골드 부족으로 끝
            if(MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.MERC_UP)
            {
                MonoSingleton<TutorialManager>.Instance.SendMessage("End_MercUp", SendMessageOptions.DontRequireReceiver);
            }
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD), null);                
            return;
        }
     
        // Blocks BtnTouchClose while the request is pending. NetBase clears it when the reply
        // arrives, before RecvMercenaryEnchant closes the popup.
        IsNow = true;

        // The index and position of the main mercenary are sent first, then those of the material.
        NetBase_Request.Send(R_ID.RequestMercenaryEnchant, _MainMercenaryIndex, _MainMercenaryByte, _SubMercenaryIndex, _SubMercenaryByte);
    }

    /// <summary>
    /// The result popup is filled before the enchant panel clears its material, and the popup
    /// closes itself only after both panels are updated.
    /// </summary>
    public void RecvMercenaryEnchant(bool bSuccess, MysticTower.SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
    {
        // 강화성공 여부 창 팝업
        UILobby_Mercenary_Enchant_Result compResult = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_ENCHANT_RESULT).GetComponent<UILobby_Mercenary_Enchant_Result>();
        if (compResult != null)
        {
            compResult.SetMercenary(_MainMercenaryByte, _SubMercenaryByte);
            compResult.SetValue(bSuccess, Mercenary);
        }



        //// 용병강화 패널 컴포넌트 얻기
        UILobby_Mercenary_Enchant compEnchant = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_ENCHANT).GetComponent<UILobby_Mercenary_Enchant>();
        if (compEnchant != null)
        {
            // 삭제용병 UI 갱신
            compEnchant.ReceiveDeleteMercenary(DeleteMercPosx);
        }

        /// 용병리스트 패널 컴포넌트 얻기
        UILobby_Mercenary_Info compInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
        if (compInfo != null)
        {
            // 갱신
            compInfo.ReceiveSellMercenary(DeleteMercPosx, TotalGold, true);
        }

        // 팝업 닫기
        BtnTouchClose();


        if(MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.MERC_UP)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_9_MercUp", SendMessageOptions.DontRequireReceiver);
        }
    }
}
