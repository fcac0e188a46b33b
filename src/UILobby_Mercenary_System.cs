/*
 * Lobby mercenary system panel: shows rank and job icons, handles tactics position toggles and
 * closes the sell message box. A position change sends a request and is committed only when
 * RecvChangePosition receives the server's mercenary record.
 */
using UnityEngine;

public class UILobby_Mercenary_System : MonoBehaviour
{
	[SerializeField] private UISprite _uiSpriteRank;
	[SerializeField] private UISprite _uiSpriteJob;
	[SerializeField] private UIToggle[] _uiTogglePosition;

    public GameObject goSellMsgBox;
    public UILabel uiLabelSellPrice;

    /// <summary>
    /// Tactics value awaiting the server's reply; 0 means none pending.
    /// </summary>
    byte _nSelectTactics;
    /// <summary>
    /// Tactics value currently confirmed for the mercenary.
    /// </summary>
    byte _nOldTactics;

    public void SetUnitInfo(string name, byte grade, byte job, byte tactics, int mercIndex)
	{
        _uiSpriteRank.spriteName = string.Format("img_star_{0:00}", grade);
        _uiSpriteRank.MakePixelPerfect();

        MercenaryInfo info = tb_merc.GetMercenaryInfo(mercIndex);
        if (info != null)
        {
            _uiSpriteJob.spriteName = Utility.GetJobIconName(info.weaponType, true, 255);
            _uiSpriteJob.MakePixelPerfect();
        }

		// Toggles are indexed from 0 and tactics from 1, so tactics 2 selects toggle 1; tactics 0
		// selects none.
		if (tactics > 0)
			_uiTogglePosition [tactics - 1].value = true;

        _nSelectTactics = 0;
        _nOldTactics = tactics;
    }

    public void ChangePositionValue(GameObject obj)
    {
        // The toggle object's name holds its tactics number, e.g. an object named "3" gives 3.
        byte nTacticsValue = byte.Parse(obj.name);
        // Choosing the already confirmed position sends nothing.
        if (_nOldTactics == nTacticsValue)
        {
            return;
        }

        _nSelectTactics = nTacticsValue;

        UILobby_Mercenary_Detail_Info info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();

        if (info != null)
        {
            NetBase_Request.Send(R_ID.RequestMercenaryPosition, info.haveMercenary.iMercIndex, info.haveMercenary.iPosx, _nSelectTactics);
        }
    }

    public void RecvChangePosition(MysticTower.SMERCENARY Mercenary)
    {
        // Stores the server's record at its position in the user's owned list, then commits the
        // pending tactics.
        MonoSingleton<UserInfo>.Instance.HaveMercenary[Mercenary.iPosx] = Mercenary;

        _nOldTactics = _nSelectTactics;
        _nSelectTactics = 0;
    }

    public void SellMercCallBack()
    {
        UILobby_Mercenary_Detail_Info info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();
        if (info != null)
        {
            // Selling itself is handed to the detail-info panel; the message box closes whether or
            // not that panel exists.
            info.SellMercCallBack();
        }
        goSellMsgBox.SetActive(false);
    }

    public void SellMercCancle()
    {
        goSellMsgBox.SetActive(false);
    }
}
