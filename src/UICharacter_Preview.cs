/*
 * Shows a 3D preview of either a mercenary or another player. Enabling it opens a view panel that
 * holds the model and a system panel that shows stats, equipment and skills; disabling it closes
 * both. SetMercenary or SetPlayer fills the name label, passes the data to the system panel and
 * calls CreateObject. CreateObject swaps the model and starts a coroutine that loads its parts
 * behind a wait panel. Both setters rely on OnEnable having cached the two panel components first.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using MysticTower;

public class UICharacter_Preview : MonoBehaviour
{
    #region Inspector 연결
    [SerializeField] private GameObject _goViewTopLeft;
    [SerializeField] private GameObject _goViewBottomRight;
    [SerializeField] private SpinWithMouse _scSpinWithMouse;    

    [SerializeField] private UILabel _uiLabelName;
    [SerializeField] private UISprite _uiSpriteRarityBG;
    #endregion

    private UICamera_ViewSetting _scCameraView;
    private UICharacter_Preview_System _scSystem;
    private EquipSetting _scEquipSetting;

    void OnEnable()
    {
        // The second view camera's viewport is bounded by the two anchor objects, so the model
        // renders inside the area they mark on this panel.
        UIViewport viewport = MonoSingleton<UIManager>.Instance.goViewCamera2.GetComponent<UIViewport>();
        viewport.topLeft = _goViewTopLeft.transform;
        viewport.bottomRight = _goViewBottomRight.transform;

        // OpenPanel runs on every enable, but each component is looked up only while its cached
        // field is null, so later enables keep the first references found.
        UIPanel viewEntity = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.CHARACTER_PREVIEW_VIEW);
        if (_scCameraView == null)
        {
            _scCameraView = viewEntity.GetComponent<UICamera_ViewSetting>();
        }

        UIPanel systemEntity = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.CHARACTER_PREVIEW_SYSTEM);
        if (_scSystem == null)
        {
            _scSystem = systemEntity.GetComponent<UICharacter_Preview_System>();
        }

        // Dragging rotates the character parent, not the model itself, which is why CreateObject
        // resets that parent's rotation.
        _scSpinWithMouse.target = _scCameraView.tfCharParent;

        // Lights are switched off only when more than four exist under the UI manager, and then
        // only those that are direct children of the view panel; with four or fewer, none are
        // touched.
        Light[] lightObjs = MonoSingleton<UIManager>.Instance.GetComponentsInChildren<Light> ();
        if( lightObjs.Length > 4 )
        {
            for( int i = 0; i < lightObjs.Length; ++i )
            {
                if( lightObjs[i].transform.parent == _scCameraView.transform )
                {
                    lightObjs[i].gameObject.SetActive( false );
                }
            }
        }
    }

    void OnDisable()
    {
        // Parts of the current model are cleared before the panels close; the model object itself
        // is not destroyed here.
        if (_scEquipSetting != null)
        {
            _scEquipSetting.PartsClear();
        }

        UITooltip.ShowText(null);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.CHARACTER_PREVIEW_SYSTEM);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.CHARACTER_PREVIEW_VIEW); 
    }

    public void SetMercenary(int index)
    {
        MercenaryInfo sMercenary = tb_merc.GetMercenaryInfo(index);        
        MercNameInfo sMercNameInfo = tb_text_merc.GetMercName(index);
        // Nothing changes unless both table rows exist. If look or face data is missing, the
        // rarity background is still recolored, but the name, system panel and model keep what
        // they showed before.
        if (sMercenary != null && sMercNameInfo != null)
        {
            LookInfo sLookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(sMercenary.lookIndex);
            FaceInfo sFaceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(sMercenary.faceIndex);
            if (sLookInfo != null && sFaceInfo != null)
            {
                _uiLabelName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(sMercenary.grade_current), sMercNameInfo.name);

                _scSystem.SetMercenary(sMercenary);

                CreateObject(sLookInfo.parts, sFaceInfo.hairModel, sFaceInfo.hairTexture, sFaceInfo.faceTexture, sMercenary.sex);
            }
            _uiSpriteRarityBG.color = UtilityColor.GetRarityBorderColor(sMercenary.rarity);
        }        
    }

    public void SetPlayer()
    {
		// Reads the other user's data from GameManager, so that data must be set before this is
		// called.
		SOTHERUSERINFO sInfo = MonoSingleton<GameManager>.Instance.OtherUserInfo;

		// The label becomes beige level text, a space, then the name in orange; the level format
		// string comes from the translation table with the level as its argument.
		StringBuilder sbName = new StringBuilder();
		sbName.Append(UtilityColor.DefaultBeige);
		sbName.AppendFormat(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), sInfo.iLevel);
		sbName.Append(" ");
		sbName.Append(UtilityColor.DefaultOrange);
		sbName.Append(sInfo.szName);
		
		_uiLabelName.text = sbName.ToString();

        _scSystem.SetCharacter();

		// Empty equipment slots leave 0 in their entry; slot 5 is the one CreateObject reads as
		// the weapon.
		int[] parts = new int[6];
		for (int i = 0; i < 6; ++i)
		{
			if (sInfo.sEquip[i] != null)
				parts[i] = sInfo.sEquip[i].iItemIndex;
		}

		CreateObject(parts, (byte)sInfo.iHairType, (byte)sInfo.iHairColor, (byte)sInfo.iFaceType, (byte)sInfo.iGender);		
    }

    void CreateObject(int[] parts, byte hair, byte hairTex, byte face, byte sex)
    {
        GameObject sObj = null;

        // The previous preview model is destroyed, so repeated calls replace the model instead of
        // stacking a new one beside it.
        if (_scEquipSetting != null)
        {
            Destroy(_scEquipSetting.gameObject);
        }

        // A value of 1 picks the male prefab and any other value picks the female one; the offset
        // below compares against E_SEX.MALE instead.
        if (sex == 1)
        {
            sObj = Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject;
        }
        else
        {
            sObj = Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject;
        }

        sObj.transform.parent = _scCameraView.tfCharParent;

        sObj.transform.localPosition = sex == (byte)E_SEX.MALE ? (Vector3.left * 0.04f) : (Vector3.left * 0.01f);
        
        sObj.transform.localScale = Vector3.one;
        sObj.transform.localRotation = Quaternion.identity;
        sObj.SetActive(true);

        Animator animator = sObj.GetComponent<Animator>();

        // Spear is the default when slot 5 has no matching item; otherwise the item's property2 is
        // taken as the weapon type and passed to the resource manager with the animator.
        WeaponType type = WeaponType.spear;

		ItemInfo sItemWeapon = ItemTable.GetItemInfo(parts[5]);
		if (sItemWeapon != null)
		{
			type = (WeaponType)sItemWeapon.property2;
		}		

        MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(animator, type, sex);
        _scEquipSetting = sObj.GetComponent<EquipSetting>();		

        // Parts load asynchronously, so the model is already active and positioned while the
        // coroutine runs.
        StartCoroutine(LoadCharacter(parts, hair, hairTex, face, sex));

        // Resets any rotation left by mouse dragging by setting the parent to 180 degrees around
        // the vertical axis.
        _scCameraView.tfCharParent.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    IEnumerator LoadCharacter(int[] parts, byte hair, byte hairTex, byte face, byte sex)
    {        
        // The wait panel stays open until the equip manager's coroutine finishes applying the
        // parts.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);

        yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_scEquipSetting, parts, hair, hairTex, face, sex));
        
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
    }

    /// <summary>
    /// 닫기
    /// </summary>
    public void BtnTouchClose()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.CHARACTER_PREVIEW);
    }    
}
