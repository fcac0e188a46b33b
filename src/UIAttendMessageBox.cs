/*
 * Fills an attendance reward popup from an AttendInfo row. It picks the icon sprite and shows
 * either a count or a level range, and it works out the player's VIP level from total payments. It
 * then chooses between a close button and a shop button. The shop button opens the lobby shop and
 * then closes this popup the same way Back does.
 */
using UnityEngine;

public class UIAttendMessageBox : MonoBehaviour
{
    [SerializeField]
    private UILabel     _uiLabelTitle;
    [SerializeField]
    private UISprite    _uiSpriteIcon;
    [SerializeField]
    private GameObject  _goA;
    [SerializeField]
    private UILabel     _uiLabelA;
    [SerializeField]
    private GameObject  _goB;
    [SerializeField]
    private UILabel     _uiLabelBMin;
    [SerializeField]
    private UILabel     _uiLabelBMax;
    [SerializeField]
    private GameObject  _goC;
    [SerializeField]
    private UILabel     _uiLabelC;

    [SerializeField]
    private GameObject _goE;
    [SerializeField]
    private UILabel _uiLableVIP;

    [SerializeField]
    private GameObject  _goNoteA;
    [SerializeField]
    private GameObject  _goNoteB;
    [SerializeField]
    private UILabel     _uiLabelNote;

    [SerializeField]
    private GameObject _goClose;
    [SerializeField]
    private GameObject _goShop;

    /// <summary>
    /// PremiumFlag 0 with Check true takes the normal-reward branch; any other combination takes
    /// the VIP-bonus branch, which can hide the whole reward behind a VIP notice.
    /// </summary>
    public void SetInfo(AttendInfo info, byte RewardType, byte RewardValue, byte PremiumFlag, bool Check = true)
    {
        // Known image keys map to shop sprites with fixed sizes.
        if(info.szReward_type_img == "img_achieve_box")         // B급 장비 상자
        {
            _uiSpriteIcon.spriteName    = "img_shop_box";
            _uiSpriteIcon.width         = 90;
            _uiSpriteIcon.height        = 74;
        }
        else if(info.szReward_type_img == "img_achieve_box_p")  // A급 장비 상자
        {
            _uiSpriteIcon.spriteName    = "img_shop_box_01";
            _uiSpriteIcon.width         = 90;
            _uiSpriteIcon.height        = 74;
        }
        else if(info.szReward_type_img == "img_achieve_card")   // B급 병사 상자
        {
            _uiSpriteIcon.spriteName    = "img_shop_soldier_01";
            _uiSpriteIcon.width         = 78;
            _uiSpriteIcon.height        = 77;
        }
        else if(info.szReward_type_img == "img_achieve_card_p") // A급 병사 상자
        {
            _uiSpriteIcon.spriteName    = "img_shop_soldier_02";
            _uiSpriteIcon.width         = 78;
            _uiSpriteIcon.height        = 77;
        }
        else if(info.szReward_type_img == "img_achieve_gold")   // 골드 주화
        {
            _uiSpriteIcon.spriteName    = "img_shop_gold";
            _uiSpriteIcon.width         = 76;
            _uiSpriteIcon.height        = 75;
        }
        else if(info.szReward_type_img == "img_achieve_sapphire")   // 토파즈 주화
        {
            _uiSpriteIcon.spriteName    = "img_shop_topaz";
            _uiSpriteIcon.width         = 73;
            _uiSpriteIcon.height        = 80;
        }
        else if(info.szReward_type_img == "img_achieve_potion")     // 포션 병
        {
            _uiSpriteIcon.spriteName    = "img_shop_potion";
            _uiSpriteIcon.width         = 62;
            _uiSpriteIcon.height        = 81;
        }
        else
        {
            _uiSpriteIcon.spriteName    = info.szReward_type_img;   // 프리미엄 보상
            // Unmapped keys are used as the sprite name directly, and the sprite is sized to its
            // source pixels because no fixed size is known for it.
            _uiSpriteIcon.MakePixelPerfect();
        }

        // Every detail group starts hidden and the icon visible, so each branch below only
        // switches on what it needs; this also clears what an earlier SetInfo on the same box
        // showed.
        _goA.SetActive(false);
        _goB.SetActive(false);
        _goC.SetActive(false);
        _goE.SetActive(false);
        NGUITools.SetActive(_uiSpriteIcon.gameObject, true);

        // Types 4 and 5 look up a ticket row by nReward_base_amount and show a level range (B) or
        // a single level (C); a null lookup leaves only the icon showing.
        if (info.byReward_type == 4)
        {
            var info2 = tb_ticket_merc.GetMercTicketInfo(info.nReward_base_amount);
            if (info2 != null)
            {
                // Example: minLev 3 and maxLev 5 show B with 3 and 5, while minLev 4 and maxLev 4
                // show only C with 4.
                _goB.SetActive(info2.minLev != info2.maxLev);
                _goC.SetActive(info2.minLev == info2.maxLev);
                _uiLabelBMin.text   = info2.minLev.ToString();
                _uiLabelBMax.text   = info2.maxLev.ToString();
                _uiLabelC.text      = info2.minLev.ToString();
            }
        }
        else if (info.byReward_type == 5)
        {
            var info2 = tb_ticket_item.GetItemTicketInfo(info.nReward_base_amount);
            if (info2 != null)
            {
                _goB.SetActive(info2.minLev != info2.maxLev);
                _goC.SetActive(info2.minLev == info2.maxLev);
                _uiLabelBMin.text   = info2.minLev.ToString();
                _uiLabelBMax.text   = info2.maxLev.ToString();
                _uiLabelC.text      = info2.minLev.ToString();
            }
        }
        else
        {
            _goA.SetActive(true);
            // The amount is shown as a multiplier, for example 10 becomes x10.
            _uiLabelA.text      = string.Format("x{0}", info.nReward_base_amount);
        }

        // ViP 체크
        byte ViPLev = 0;
        // The level becomes the byLevel of the last row, in enumeration order, whose required
        // payment is at most the player's payments. It stays 0 when no row qualifies. For rows
        // requiring 0, 100 and 500 enumerated in that order, payments of 300 give the second row's
        // level.
        foreach (var _info in tb_vip_level.GetTable.Values)
        {
            if(_info.nRq_payment <= MonoSingleton<UserInfo>.Instance.CashInfo.iPayments)
            {
                ViPLev = _info.byLevel;
            }
        }

        bool ViPCheck = false;
        if (PremiumFlag == 0 && Check == true)
        {
            _uiLabelTitle.text = TextTranslation.GetText(T_ID.WORD_ATTEND_COMPENSATION);

            // A required level of 0 means no VIP gate, so ViPCheck stays false and note A shows.
            if (info.byRq_vip_lvl > 0)
            {
                if (info.byRq_vip_lvl <= ViPLev)
                {
                    ViPCheck = false;
                }
                else
                {
                    ViPCheck = true;
                    _uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.WORD_ATTEND_NOTE1), info.byRq_vip_lvl);
                }
            }

            _goNoteA.SetActive(!ViPCheck);
            _goNoteB.SetActive(ViPCheck );
        }
        else
        {
            _uiLabelTitle.text = TextTranslation.GetText(T_ID.WORD_ATTEND_VIP_MORE_COMPENSATION);

            if (info.byRq_vip_lvl > 0)
            { 
                if (info.byRq_vip_lvl <= ViPLev)
                {
                    _goNoteA.SetActive(true);
                    _goNoteB.SetActive(false);
                }
                else
                {
                    // 숨겨줄 오브젝트
                    NGUITools.SetActive(_uiSpriteIcon.gameObject, false);
                    _goA.SetActive(false);
                    _goB.SetActive(false);
                    _goC.SetActive(false);
                    _goNoteA.SetActive(false);
                    _goNoteB.SetActive(false);
                    // 보여줄 오브젝트
                    _goE.SetActive(true);
                    _uiLableVIP.text = string.Format(TextTranslation.GetText(T_ID.WORD_ATTEND_NOTE1), info.byRq_vip_lvl);

                    ViPCheck = true;
                }
            }
        }

        // ViPCheck is true only when the player lacks the required VIP level, and then the shop
        // button replaces the close button.
        _goClose.SetActive(!ViPCheck);
        _goShop.SetActive(ViPCheck);
    }

    public void BackSpaceEvent()
    {
        // Closes this popup through UIManager by its panel id; the shop button reuses this path.
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.ATTENDMESSAGEBOX, true);
    }

    public void BtnTouch_Shop()
    {
        // The shop is opened and sent Set with 1 before this popup closes; a shop panel with no
        // Set receiver raises no error.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_SHOP, gameObject)
                                         .SendMessage("Set", 1, SendMessageOptions.DontRequireReceiver);

        BackSpaceEvent();
    }
}
