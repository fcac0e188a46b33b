/*
 * Confirmation box for composing two mercenaries. SetMercenary shows both and records their
 * positions and table indices, BtnTouch_Start sends the combine request with them, and
 * RecvMercenaryCombine handles the reply. IsNow blocks closing from the moment the request is
 * sent. On the reply the box opens the result panel, has the info panel drop both consumed
 * mercenaries, and registers the new one in the owned list, the new markers and the collection
 * bits.
 */
using UnityEngine;
using MysticTower;

public class UILobby_Mercenary_Compose_Msgbox : MonoBehaviour {

	[SerializeField]		GameObject		_goPortraitMercenary_big;
	[SerializeField]		GameObject		_goMain;
	[SerializeField]		GameObject		_goSub;
	[SerializeField]		UILabel			_uiLabelGold;

	/// <summary>
	/// Table indices sent with the request; they stay 0 when the position is not owned.
	/// </summary>
	int						_MainMercenaryIndex		= 0;
	int						_SubMercenaryIndex		= 0;

	/// <summary>
	/// Positions of the two mercenaries, 255 until set.
	/// </summary>
	public byte				_MainMercenaryByte		= 255;
	public byte				_SubMercenaryByte		= 255;

	[HideInInspector]		public	bool	IsNow	= false;

	public void SetMercenary( byte _mainPosx, byte _subPosx, string gold )
	{
		_uiLabelGold.text = gold;

        SMERCENARY mercenary;
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_mainPosx, out mercenary))
        {
			GameObject	l_goObj	= NGUITools.AddChild( _goMain, _goPortraitMercenary_big );
			UIPortrait_MercenaryInfo	l_scMercenaryInfo = l_goObj.GetComponent<UIPortrait_MercenaryInfo>();
			if( l_scMercenaryInfo != null )
			{
				l_scMercenaryInfo.SetMercenary( _mainPosx, false );

				_MainMercenaryByte = _mainPosx;

				_MainMercenaryIndex = mercenary.iMercIndex;
			}

			// Display copies: their tap components are removed.
			Destroy(l_goObj.GetComponent<UIButton>());
			Destroy(l_goObj.GetComponent<BoxCollider>());
			Destroy(l_goObj.GetComponent<UIButtonMessage>());
		}

        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_subPosx, out mercenary))
        {
			GameObject	l_goObj	= NGUITools.AddChild( _goSub, _goPortraitMercenary_big );
			UIPortrait_MercenaryInfo	l_scMercenaryInfo = l_goObj.GetComponent<UIPortrait_MercenaryInfo>();
			if( l_scMercenaryInfo != null )
			{
				l_scMercenaryInfo.SetMercenary( _subPosx, false );

				_SubMercenaryByte = _subPosx;

				_SubMercenaryIndex = mercenary.iMercIndex;
			}

			Destroy(l_goObj.GetComponent<UIButton>());
			Destroy(l_goObj.GetComponent<BoxCollider>());
			Destroy(l_goObj.GetComponent<UIButtonMessage>());
		}
	}

	public void BtnTouchClose()
	{
		if( IsNow == true )
			return;

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MERCENARY_COMPOSE_MSGBOX, true );
	}

	public void BtnTouch_Start()
	{
		IsNow = true;

        // Sent as main index, main position, sub index, sub position.
        NetBase_Request.Send(R_ID.RequestMercenaryCombine,
                             new object[] { _MainMercenaryIndex, _MainMercenaryByte, _SubMercenaryIndex, _SubMercenaryByte });
    }

	public void RecvMercenaryCombine( SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx )
	{
		UILobby_Mercenary_Compose_Result	l_scResult = MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_MERCENARY_COMPOSE_RESULT, null ).GetComponent<UILobby_Mercenary_Compose_Result>();
		if( l_scResult != null )
		{
			l_scResult.SetMercenary( _MainMercenaryByte, _SubMercenaryByte );
			l_scResult.SetValue( NewMercenary );
		}

		UILobby_Mercenary_Info	l_scInfo = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_MERCENARY_INFO ).GetComponent<UILobby_Mercenary_Info>();
		if( l_scInfo != null )
		{
			// Both consumed mercenaries go through the info panel's sell handler with the current
			// gold.
			l_scInfo.ReceiveSellMercenary( DeleteMainPosx, MonoSingleton<UserInfo>.Instance.CashInfo.iGold, true );
			l_scInfo.ReceiveSellMercenary( DeleteSubPosx, MonoSingleton<UserInfo>.Instance.CashInfo.iGold, true );
		}

		// Added only when the position is free, so a repeated reply does not add the mercenary
		// twice.
		if( MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey( NewMercenary.iPosx ) == false )
		{
			MonoSingleton<UserInfo>.Instance.HaveMercenary.Add( NewMercenary.iPosx, NewMercenary );

			// Update New icon
			MonoSingleton<UserInfo>.Instance.MercenaryNew.Add( NewMercenary.iPosx );

			int		l_iShift	= 0;
			int		l_iBit		= 0;

			// Collection bits are packed 64 per element, e.g. index 130 is element 2, bit 2.
			l_iShift	= NewMercenary.iMercIndex / 64;
			l_iBit		= NewMercenary.iMercIndex % 64;

			// The book's new marker is added only on first gain; the bit is then set so later
			// gains skip it.
			if( Utility.CheckBit( l_iBit, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[l_iShift] ) == false )
			{
				MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add( NewMercenary.iMercIndex );

				Utility.SetBit( l_iBit, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[l_iShift], true );
			}
		}

		// NetBase cleared IsNow before this call, so BtnTouchClose closes the box.
		BtnTouchClose();
	}
}
