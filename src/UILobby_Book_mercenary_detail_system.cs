/*
 * Fills the information block of the mercenary book detail screen: the star grade, the job icon, a
 * completion medal, and trophy marks read from the user's book bit sets. The detail screen calls
 * SetMercenary and SetRarityGroup each time it shows a mercenary, and the rarity buttons here call
 * back into its SetMerc.
 */
using UnityEngine;

public class UILobby_Book_mercenary_detail_system : MonoBehaviour
{
	[SerializeField]
	private UISprite	_uiSpriteStar;
    [SerializeField]
    private UISprite    _uiSpriteJob;
	[SerializeField]
	private UISprite	_uiSpriteMedal;

	[SerializeField]
	private GameObject	_goRarity;
	[SerializeField]
	private GameObject[]	_goGetTrophy;
	[SerializeField]
	private UIToggle[] _uiToggleTrophy;

	private UILobby_Book_mercenary_detail _scBookDetai;

	void Awake()
	{
		// Looks up the detail screen once, so that panel must already exist when this one wakes.
		_scBookDetai	= MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL).GetComponent< UILobby_Book_mercenary_detail >();
	}

	public void SetMercenary( MercenaryInfo mercenaryInfo )
	{
        _uiSpriteStar.spriteName = string.Format("img_star_{0:00}", mercenaryInfo.grade_current);
        _uiSpriteStar.MakePixelPerfect();

        _uiSpriteJob.spriteName = global::Utility.GetJobIconName(mercenaryInfo.weaponType, true, 0xff);
        _uiSpriteJob.MakePixelPerfect();
        
		int index = 0;
		int position = 0;

		// Each Book_Complete element holds 64 flags; index 130 gives element 2, bit 2.
		index = mercenaryInfo.index / 64;
		position = mercenaryInfo.index % 64;

		// 이미 도감에 등록된 용병 정보인지?

		if( _uiSpriteMedal != null )
		{
			NGUITools.SetActive( _uiSpriteMedal.gameObject, global::Utility.CheckBit( position, ref MonoSingleton<UserInfo>.Instance.Book_Complete[ index ] ) == true );
		}

		// 트로피 마크 보여줄꺼임
		if( mercenaryInfo.type == 2 )
		{
			_goRarity.SetActive( false );
		}
		else
		{
			_uiToggleTrophy[ (int)mercenaryInfo.rarity-1 ].value	= true;
		}
	}

	public void SetRarityGroup( int[] value )
	{
		if( value	== null )
		{
			return;
		}

		for( int i = 0; i < 3; ++i )
		{
			int index	= value[ i ];
			int b		= 0;
			int bit		= 0;

			b			= index / 64;
			bit			= index % 64;

			// Each of the three rarity variants shows its trophy when its bit in Book_MercGain is
			// set.
			this._goGetTrophy[ i ].SetActive( Utility.CheckBit( bit, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[ b ] ) );
		}
	}

	public void BtnClick_ChangeRarity( GameObject go )
	{
		// Button names carry the rarity number, which SetMerc turns into a 0-based group slot.
		int index	= int.Parse( go.name );

		if( _scBookDetai != null )
		{
			this._scBookDetai.SetMerc( index );
		}
	}
}
