/*
 * Shows one mercenary entry in the collection book, and can stand for up to three variants of it,
 * one per rarity. SetMerc fills the shared visuals from the first variant: portrait, job icon,
 * stars, and name with its grade color. AddMerc only records further variants. Both calls store
 * the variant's index in the per-rarity slot, then check the user's gained bitmask to raise the
 * trophy count and the user's new list to show the new mark. OpenMercDetailInfo opens the detail
 * panel and hands it these slots, passing 2 if any SetMerc call saw an info with type 2, otherwise
 * 1.
 */
using UnityEngine;

public class UIBook_Merc : MonoBehaviour
{
	[SerializeField]
	private UITexture _uiTextureIcon;
	[SerializeField]
	private UISprite _uiSpriteIconJob;
	[SerializeField]
	private UISprite _uiSpriteIconStar;
	[SerializeField]
	private UILabel _uiLabelName;
	[SerializeField]
	private UILabel _uiLabelTrophyCount;
	[SerializeField]
	private GameObject _goTrophy;
	[SerializeField]
	private GameObject _goDisable;
    [SerializeField]
    private GameObject _goNew;

    /// <summary>
    /// Slot per rarity: rarity 1 goes to element 0 and rarity 3 to element 2. A rarity outside 1 to
    /// 3 falls outside the array and throws.
    /// </summary>
    private int[] _mercGroupIndex = new int[3];

	/// <summary>
	/// Counts the gained variants over every SetMerc and AddMerc call on this entry, and is never
	/// reset here.
	/// </summary>
	private int _nGainCount = 0;
	private bool _isPromote = false;

	public void SetMerc (MercenaryInfo info)
	{
		if ( info.type == 2 )
		{
			_isPromote = true;
		}
		_mercGroupIndex[(int)info.rarity-1] = info.index;

		// The portrait is requested only while the texture is still empty, so the first variant's
		// image is the one that stays.
		if ( _uiTextureIcon.mainTexture == null )
		{
			MonoSingleton<ResourceManager>.Instance.Load_Texture( "portraiticons/merc/", "merc_"+info.groupLimitOff , _uiTextureIcon );
		}
		MercNameInfo mercNameInfo = tb_text_merc.GetMercName(info.index);

		_uiSpriteIconJob.spriteName = Utility.GetJobIconName(info.weaponType, false, info.roleType);
		_uiSpriteIconStar.spriteName = string.Format("img_star_s_{0:00}", info.grade_current);
		_uiSpriteIconStar.MakePixelPerfect();

		_uiLabelName.text = mercNameInfo.name;
		_uiLabelName.color = UtilityColor.GetGradeColor(info.grade_current);

        int groupIndex = 0;
        int maskIndex = 0;
        // The gain flags are packed 64 to an element of Book_MercGain. For example, index 130
        // reads element 2, bit 2.
        groupIndex = info.index / 64;
        maskIndex = info.index % 64;
        if (Utility.CheckBit(maskIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[groupIndex]))
        {
            ++_nGainCount;
            _goDisable.SetActive(false);
            _goTrophy.SetActive(true);
            _uiLabelTrophyCount.text = _nGainCount.ToString();
        }


        // The new mark is only ever switched on here, never off.
        if (MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Contains( info.index ))
            _goNew.SetActive(true);
	}

	public void AddMerc (MercenaryInfo info)
	{
		_mercGroupIndex[(int)info.rarity-1] = info.index;

        int groupIndex = 0;
        int maskIndex = 0;
        groupIndex = info.index / 64;
        maskIndex = info.index % 64;
        if (Utility.CheckBit(maskIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[groupIndex]))
        {
            ++_nGainCount;
            _goDisable.SetActive(false);
            _goTrophy.SetActive(true);
            _uiLabelTrophyCount.text = _nGainCount.ToString();
        }

        if (MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Contains(info.index))
            _goNew.SetActive(true);
	}

	public void OpenMercDetailInfo ()
	{
        UILobby_Book_mercenary_detail mercDetailinfo = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL).GetComponent<UILobby_Book_mercenary_detail>();
        if ( mercDetailinfo != null )
        {
            // Arrays are reference types, so the panel receives this same array rather than a
            // copy.
            mercDetailinfo.MercGroupIndex = _mercGroupIndex;

            if ( _isPromote )
            {
                mercDetailinfo.SetMerc(2);
            }
            else
            {
                mercDetailinfo.SetMerc(1);
            }
        }
	}
}
