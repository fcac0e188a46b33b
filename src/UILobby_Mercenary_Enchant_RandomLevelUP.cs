/*
 * Runs the random level-up popup. It shows the fixed gem cost, records the mercenary given to Set
 * and sends the level-up request. The reply replaces that mercenary's entry in HaveMercenary,
 * updates the cash shown on the info panel, opens a result popup with the levels gained and closes
 * this popup.
 */
using UnityEngine;
using MysticTower;

public class UILobby_Mercenary_Enchant_RandomLevelUP : MonoBehaviour
{
    [SerializeField]
    private UILabel _uiLabelGem = null;

    int i32MercIndex;
    /// <summary>
    /// 0xFF until Set is called.
    /// </summary>
    byte byMercPosX = 0xFF;

    void Awake()
    {
        _uiLabelGem.text = Utility.InsertComma(GameSetting.RANDOM_LEVELUP_COST);
    }

    public void Set(SMERCENARY sMerc)
    {
        i32MercIndex = sMerc.iMercIndex;
        byMercPosX = sMerc.iPosx;
    }

    public void BtnTouchRandomLevelUp()
    {
        NetBase_Request.Send(R_ID.RequestMercenaryLevelUP, i32MercIndex, byMercPosX);
    }

    public void RecvRandomLevelUP(SMERCENARY Mercenary, int TotalCash)
    {
        // The old level is read before the entry is overwritten. For example, level 10 becoming 13
        // passes 3 to SetLevel.
        short iBaseLevel = MonoSingleton<UserInfo>.Instance.HaveMercenary[Mercenary.iPosx].iLevel;
        // 데이터 갱신
        MonoSingleton<UserInfo>.Instance.HaveMercenary[Mercenary.iPosx] = Mercenary;

        //// Cash 정보 패널 컴포넌트 얻기
        UICashItemInfo compCashInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UICashItemInfo>();
        // Cash 갱신
        compCashInfo.UpdateUserCash(TotalCash);

        //// 랜덤레벨업 결과창 팝업
        UILobby_Mercenary_RandomLevelUp_Result compResult = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT).GetComponent<UILobby_Mercenary_RandomLevelUp_Result>();
        if (compResult != null)
        {
            compResult.SetMercenary(Mercenary.iPosx);
            compResult.SetLevel(Mercenary.iLevel - iBaseLevel);
        }


        // 팝업 닫기
        BtnTouchExit();
    }

    public void BtnTouchExit()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP, true);
    }
}
