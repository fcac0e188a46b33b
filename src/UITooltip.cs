/*
 * Shows one shared tooltip panel that fades, and optionally scales, in and out. Awake and
 * OnDestroy keep the live instance in mInstance, and every static Show helper routes through it.
 * The helpers build colored title and body strings and call Init to reset the panel. They then
 * hand off to SetText, or to SetStatusTip for the fixed-size status panel, which sizes the
 * background and places the panel under the mouse or beside a given widget. Those calls only set
 * mTarget, mPos and mSize; Update then eases mCurrent toward mTarget each frame, driving alpha
 * through SetAlpha and the position and scale animation.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to add tooltips to your interface. Attach this to a camera, then attach "UITooltipTrigger" to other objects.
/// </summary>

[AddComponentMenu("NGUI/UI/Tooltip")]
public class UITooltip : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; ShowSkill, ShowSimpleTip, ShowItemTip and
	/// ShowStatusTip use it directly and so need a live tooltip, while ShowText does nothing when
	/// it is null.
	/// </summary>
	protected static UITooltip mInstance;

	/// <summary>
	/// When left empty, Start looks up the camera that draws this object's layer; with no camera,
	/// SetText falls back to screen-pixel placement and SetStatusTip hides the tip.
	/// </summary>
	public Camera uiCamera;

	/// <summary>
	/// Label used to display the tooltip text.
	/// </summary>
	public UILabel _uiLabelTitle;

	public UILabel _uiLabelNote;

	/// <summary>
	/// Resized by SetText and SetStatusTip; its border values feed the height padding in SetText.
	/// </summary>
	public UISprite _uiSpriteBG;
	/// <summary>
	/// Separator shown only when a title is set; its state also moves the background height by 20
	/// in SetText.
	/// </summary>
	public GameObject _goLine;
	/// <summary>
	/// Extra content shown only by SetStatusTip; Init hides it again before every other helper's
	/// tip.
	/// </summary>
	public GameObject _goStatusTip;

	/// <summary>
	/// How quickly the tooltip will appear when it gets shown.
	/// </summary>

	public float appearSpeed = 10f;

	/// <summary>
	/// Whether the tooltip will show using a scale animation, or alpha animation.
	/// </summary>

	public bool scalingTransitions = true;

	protected Transform mTrans;
	/// <summary>
	/// Either 0 (hidden) or 1 (shown); SetText and SetStatusTip set it, and Update eases mCurrent
	/// toward it.
	/// </summary>
	protected float mTarget = 0f;
	protected float mCurrent = 0f;
	/// <summary>
	/// Rest local position the show animation ends at; SetText briefly holds mouse pixels or
	/// viewport fractions here before converting them.
	/// </summary>
	protected Vector3 mPos;
	/// <summary>
	/// Tooltip size in local units, used both for edge clamping and for the starting offset of the
	/// scale animation.
	/// </summary>
	protected Vector3 mSize = Vector3.zero;
	protected UIWidget[] mWidgets;
    /// <summary>
    /// Note position used when a title sits above it; with no title, the note moves to the origin
    /// instead.
    /// </summary>
    private Vector3 v3NoteDefaultPos;

    /// <summary>
    /// Whether the tooltip is currently visible.
    /// </summary>

    static public bool isVisible { get { return mInstance != null && mInstance.mTarget == 1f; } }

	void Awake()
	{
        mInstance = this;
        v3NoteDefaultPos = new Vector3( 4, -40, 0 );
    }

    void OnDestroy() { mInstance = null; }

    /// <summary>
    /// Clears both labels and hides the separator and status content so that a new tip starts
    /// clean; ShowText alone skips this reset.
    /// </summary>
    void Init()
    {
        _uiLabelTitle.text = string.Empty;
        _uiLabelNote.text = string.Empty;
        _goLine.SetActive( false );
        _goStatusTip.SetActive( false );
    }

    protected virtual void Start ()
	{
		mTrans = transform;
		// Collected only once, so widgets added under the tooltip after Start are not faded by
		// SetAlpha.
		mWidgets = GetComponentsInChildren<UIWidget>();
		mPos = mTrans.localPosition;

		// Find the synchronized UI camera
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		// Starts fully transparent; mTarget and mCurrent are already 0, so Update does nothing
		// until a tip is shown.
		SetAlpha(0f);
	}

    protected virtual void Update ()
	{
		if (mCurrent != mTarget)
		{
			// Closes a fraction of the remaining gap each frame; e.g. going from 0 toward 1 with
			// deltaTime 0.016 and appearSpeed 10, mCurrent becomes 0.16.
			mCurrent = Mathf.Lerp(mCurrent, mTarget, RealTime.deltaTime * appearSpeed);
			// Snaps the last step, since the lerp alone only approaches the target and would keep
			// this block running every frame.
			if (Mathf.Abs(mCurrent - mTarget) < 0.001f) mCurrent = mTarget;
			// Squaring makes the fade start slowly: mCurrent 0.16 gives an alpha of about 0.026,
			// and 0.5 gives 0.25.
			SetAlpha(mCurrent * mCurrent);

			if (scalingTransitions)
			{
				// Starts a quarter of the size to the left and above mPos at scale 1.5, then
				// shrinks to scale 1 at mPos; at mCurrent 0.16 the scale is 1.42.
				Vector3 offset = mSize * 0.25f;
				offset.y = -offset.y;
				Vector3 scale = Vector3.one * (1.5f - mCurrent * 0.5f);
				Vector3 pos = Vector3.Lerp(mPos - offset, mPos, mCurrent);
				mTrans.localPosition = pos;
				mTrans.localScale = scale;
			}
		}
	}

	protected virtual void SetAlpha (float val)
	{
		// Overwrites only the alpha, so each widget keeps its own RGB color.
		for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
		{
			UIWidget w = mWidgets[i];
			Color c = w.color;
			c.a = val;
			w.color = c;
		}
	}

	/// <summary>
	/// Set the tooltip's text.
	/// </summary>

	protected virtual void SetText (string title, string tooltipText = null, GameObject go = null)
	{
        // With a title, the note drops to its default offset below it and the separator shows;
        // without one, the note takes the title's place at the origin.
        if (string.IsNullOrEmpty( title ) == false)
        {
            _uiLabelTitle.text = title;
            _uiLabelNote.transform.localPosition = v3NoteDefaultPos;
            _goLine.SetActive( true );
        } else
        {
            _uiLabelTitle.text = string.Empty;
            _uiLabelNote.transform.localPosition = Vector3.zero;
            _goLine.SetActive( false );
        }

		// A missing or empty body hides the tooltip by setting mTarget to 0, whatever the title
		// is.
		if ( _uiLabelNote != null && string.IsNullOrEmpty(tooltipText) == false)
		{
			mTarget = 1f;
			_uiLabelNote.text = tooltipText;
			mPos = Input.mousePosition;

			// Grab the transform and its scale
			Transform t = _uiLabelNote.transform;
			Vector3 pos = t.localPosition;
			Vector3 scale = t.localScale;

			// Figure out the non-scaled size of the tooltip plus padding
            mSize = _uiLabelNote.printedSize;

            // The label's printed size is multiplied by its local scale before padding is added.
            mSize.x *= scale.x;
			mSize.y *= scale.y;

            if (_uiSpriteBG != null)
			{
                Vector4 borderSize = _uiSpriteBG.border;

                mSize.x += borderSize.x + borderSize.z + (pos.x - borderSize.x) * 2f;
                // Height is the printed height plus the top and bottom borders plus twice the gap
                // between note and border. E.g. printed 100, borders 10, note at y -40: 100 + 20 +
                // (40 - 10) * 2 = 180, then 160 with the separator showing. With no title the note
                // is at y 0: 100 + 20 - 20 = 100, then 120.
                mSize.y += borderSize.y + borderSize.w + (-pos.y - borderSize.y) * 2f;
                        
                if (_goLine.activeSelf)
                {
                    mSize.y -= 20;
                } else
                {
                    mSize.y += 20;
                }
                                        
                // Width is fixed at 459 whatever the text, so only the height follows the content.
                mSize.x = 459;
                _uiSpriteBG.width = Mathf.RoundToInt(mSize.x);
                _uiSpriteBG.height = Mathf.RoundToInt(mSize.y);
			}

            if (uiCamera != null)
            {
                // Without an anchor object the tip follows the mouse and is clamped to the screen;
                // with one it is placed beside that widget.
                if (go == null)
                {
                    // Mouse pixels become viewport fractions from 0 to 1, so they can be compared
                    // with the size fractions below.
                    mPos.x = Mathf.Clamp01( mPos.x / Screen.width );
                    mPos.y = Mathf.Clamp01( mPos.y / Screen.height );

                    // Convert size into NGUI screen coordinate space
                    float rootScaleY = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
                    float sizePd = Screen.height * 0.5f / rootScaleY;
                    Vector2 boundsMin = new Vector2( sizePd * mSize.x / Screen.width, sizePd * mSize.y / Screen.height );

                    // Limit the tooltip to always be visible
                    mPos.x = Mathf.Min( mPos.x, 1f - boundsMin.x );
                    mPos.y = Mathf.Max( mPos.y, boundsMin.y );

                    mTrans.position = uiCamera.ViewportToWorldPoint( mPos );
                    // The world position is read back as local coordinates, rounded to whole
                    // units, and kept as the rest position that Update animates toward.
                    mPos = mTrans.localPosition;
                    mPos.x = Mathf.Round( mPos.x );
                    mPos.y = Mathf.Round( mPos.y );
                    mTrans.localPosition = mPos;
                } else
                {

                    // The widget's local position is summed with those of its ancestors up to, but
                    // not including, the first ancestor with a Rigidbody; such an ancestor must
                    // exist.
                    float posX = go.transform.localPosition.x;
                    float posY = go.transform.localPosition.y;

                    Transform parentTrans = go.transform;
                    while (true)
                    {
                        parentTrans = parentTrans.parent;

                        if (parentTrans.GetComponent<Rigidbody>() != null)
                            break;

                        posX += parentTrans.localPosition.x;
                        posY += parentTrans.localPosition.y;
                    } // end while

                    // go must carry a UIWidget, whose pivot and size locate its center.
                    UIWidget widgetTr = go.GetComponent<UIWidget>();

                    Vector2 vec2 = widgetTr.localSize;
                    Vector2 offset = Vector2.zero;
                    // Right pivots shift back by half the width and left pivots forward, so
                    // offset.x reaches the widget's horizontal center; other pivots already sit
                    // there.
                    if (widgetTr.pivot == UIWidget.Pivot.TopRight || widgetTr.pivot == UIWidget.Pivot.Right || widgetTr.pivot == UIWidget.Pivot.BottomRight)
                        offset = -vec2 / 2;
                    else if (widgetTr.pivot == UIWidget.Pivot.TopLeft || widgetTr.pivot == UIWidget.Pivot.Left || widgetTr.pivot == UIWidget.Pivot.BottomLeft)
                        offset = vec2 / 2;

                    // Puts the tip one width left of that center, or at the center if that goes
                    // below -640; e.g. a center of -300 with width 459 gives -759, so x becomes
                    // -300.
                    mPos.x = posX + offset.x - mSize.x;
                    if (mPos.x < -640f)
                    {
                        mPos.x = posX + offset.x;
                    }

                    offset = Vector2.zero;
                    // Top pivots shift down by half the height and bottom pivots up, reaching the
                    // vertical center.
                    if (widgetTr.pivot == UIWidget.Pivot.Top || widgetTr.pivot == UIWidget.Pivot.TopLeft || widgetTr.pivot == UIWidget.Pivot.TopRight)
                    {
                        offset = -vec2 / 2;
                    } else if (widgetTr.pivot == UIWidget.Pivot.Bottom || widgetTr.pivot == UIWidget.Pivot.BottomLeft || widgetTr.pivot == UIWidget.Pivot.BottomRight)
                    {
                        offset = vec2 / 2;
                    }

                    // Places the tip one height above the center, falling back to the center
                    // itself when that exceeds 360.
                    mPos.y = posY + offset.y + mSize.y;
                    if (mPos.y > 360f)
                    {
                        mPos.y = posY + offset.y;
                    }

                    mTrans.localPosition = mPos;
                }

                // Activates the UI camera's object along with the shown tip.
                NGUITools.SetActive(uiCamera.gameObject, true);
			}
			else
			{
				// Without a camera, the tip is clamped in screen pixels, then the origin is
				// shifted from the bottom-left corner to the screen center.
				if (mPos.x + mSize.x > Screen.width) mPos.x = Screen.width - mSize.x;
				if (mPos.y - mSize.y < 0f) mPos.y = mSize.y;

				mPos.x -= Screen.width * 0.5f;
				mPos.y -= Screen.height * 0.5f;
			}
		}
		else mTarget = 0f;
	}

	/// <summary>
	/// Show a tooltip using the specified text.
	/// </summary>

	static public void ShowText(string tooltipText) { if (mInstance != null) mInstance.SetText(null, tooltipText); }
	/// <summary>
	/// Title-and-note form; a non-null go switches from mouse placement to widget anchoring.
	/// </summary>
	static public void ShowText( string Title, string Note, GameObject go = null )
    {
        if (mInstance != null) mInstance.SetText( Title, Note, go );
    }

    /// <summary>
    /// The title is the out value of Utility.GetSkillToolTp and the body is its return value with
    /// line breaks flattened to spaces; an unknown skill index hides the tip.
    /// </summary>
    static public void ShowSkill( short skillIndex, byte level, bool isSelf, GameObject go )
    {
        mInstance.Init();
        
        string upLevelInfo;
        string str = Utility.GetSkillToolTp( skillIndex, level, out upLevelInfo );

        SkillInfo skill = tb_skill.GetSkillInfo(skillIndex);
        if (skill == null)
        {
            ShowText( null );
        } else
        {
            // Passive skills get an orange type tag; other skills with a positive nCoolTime get a
            // cooldown line instead.
            if (skill.tSkillType == SkillType.Passive)
            {
                upLevelInfo += " " + UtilityColor.DefaultOrange + "(" + TextTranslation.GetText( T_ID.WORD_SKILL_TYPE_02 ) + ")";
            } else if (skill.nCoolTime > 0)
            {
                double reducePercent = 0;

                if (isSelf)
                {
                    // For the player's own skills, uses the first team skill with a nonzero level
                    // whose table entry has effectID 2822; level n reads effectValue[n - 1].
                    var enume = MonoSingleton<UserInfo>.Instance.TeamSkills.Values.GetEnumerator();
                    while (enume.MoveNext())
                    {
                        MysticTower.STEAMSKILL teamSkill = enume.Current;
                        if (teamSkill.iSkillLevel == 0)
                            continue;

                        TeamSkillInfo skillInfo = tb_skill_team.GetTeamSkillInfo(teamSkill.iSkillIndex);
                        if (skillInfo == null || skillInfo.effectID != 2822)
                            continue;

                        // The result is in nCoolTime's units and is subtracted from it below; e.g.
                        // nCoolTime 10000 and effectValue 1000 give 10000 * 1000 * 0.0001 = 1000.
                        reducePercent = skill.nCoolTime * skillInfo.effectValue[teamSkill.iSkillLevel - 1] * 0.0001;
                        break;
                    } // end while
                }

                if (reducePercent > 0)
                {
                    // Continuing the example, (10000 - 1000) * 0.001 = 9, shown in blue;
                    // Convert.ToInt32 rounds to nearest with ties to even.
                    int sec = System.Convert.ToInt32( (skill.nCoolTime - reducePercent) * 0.001 );

                    upLevelInfo = upLevelInfo + " " + string.Format( TextTranslation.GetText( T_ID.MSG_SKILL_COOLTIME ), UtilityColor.Blue, sec );
                } else
                {
                    // An unreduced cooldown is shown in beige as a double, e.g. 10000 becomes 10.
                    upLevelInfo = upLevelInfo + " " + string.Format( TextTranslation.GetText( T_ID.MSG_SKILL_COOLTIME ), UtilityColor.DefaultBeige, skill.nCoolTime * 0.001 );
                }
            }

            str = str.Replace( "\n", " " );

            ShowText( upLevelInfo, str, go );
        }
    }

    static public void ShowSimpleTip( string titile, string str, GameObject go )
    {
        mInstance.Init();

        ShowText( titile, str, go );
    }

    static public void ShowItemTip( ItemInfo itemInfo, byte upCount, GameObject go )
    {
        mInstance.Init();

        string title = tb_text_item.GetItemName( itemInfo.index );
        if (upCount > 0)
        {
            // The grade color comes from strengthenId, and a positive upgrade count is appended in
            // green, e.g. "+3".
            title = string.Format( "{0}{1} {2}+{3}", UtilityColor.GetGradeColorString( itemInfo.strengthenId ), title, UtilityColor.Green, upCount );
        } else
        {
            title = string.Format( "{0}{1}", UtilityColor.GetGradeColorString( itemInfo.strengthenId ), title );
        }
            
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // The upgrade bonus for this count is added to value1 and also shown separately in green
        // when positive.
        int value = tb_strengthen_item.GetUpgradeValue( itemInfo, upCount );
        if (itemInfo.property1 == PropertyType.Weapon)
        {
            int attack = itemInfo.value1 + value;
            sb.AppendFormat( "{0}{1}   {2}{3}", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_ATTACK ), UtilityColor.DefaultBeige, attack );
            if (value > 0)
            {
                sb.AppendFormat( "{0}(+{1})", UtilityColor.Green, value );
            }
            sb.AppendLine();

            // When property2 is 1, property3 is looked up as another item whose upgraded value1 is
            // shown under the defence label.
            if (itemInfo.property2 == 1)
            {
                ItemInfo subItem = ItemTable.GetItemInfo( itemInfo.property3 );

                int upValue = tb_strengthen_item.GetUpgradeValue( subItem, upCount );
                attack = upValue + subItem.value1;
                sb.AppendFormat( "{0}{1}   {2}{3}", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_DEFENCE ), UtilityColor.DefaultBeige, attack );
                if (upValue > 0)
                {
                    sb.AppendFormat( "{0}(+{1})", UtilityColor.Green, upValue );
                }
                sb.AppendLine();
            }

            sb.AppendLine();
            sb.AppendFormat( "{0}[{1}]", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_BASE_OPTION ) );
            sb.AppendLine();
            {
                // util1 and util2 are scaled by 0.01 and printed with no decimals, e.g. a util1 of
                // 1500 shows as 15%.
                double rate = itemInfo.util1 * 0.01;
                sb.AppendFormat( "{0}{1}   {2}{3:0}%", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_CRITICAL_RATE ), UtilityColor.DefaultBeige, rate );
                sb.AppendLine();
            }

            {
                double rate = itemInfo.util2 * 0.01;
                sb.AppendFormat( "{0}{1}   {2}{3:0}%", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_CRITICAL_DAMAGE ), UtilityColor.DefaultBeige, rate );
            }
        } else if (itemInfo.property1 == PropertyType.Armor)
        {
            int attack = itemInfo.value1 + value;
            sb.AppendFormat( "{0}{1}   {2}{3}", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_DEFENCE ), UtilityColor.DefaultBeige, attack );
            if (value > 0)
            {
                sb.AppendFormat( "{0}(+{1})", UtilityColor.Green, value );
            }
            sb.AppendLine();

            sb.AppendLine();
            sb.AppendFormat( "{0}[{1}]", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_BASE_OPTION ) );
            sb.AppendLine();

            {
                // The label's text id is 10000 plus util1, and the amount is util2, multiplied by
                // the factor from IsEffectPercentType when that call reports a percent type.
                double target = itemInfo.util2;
                double percent = 0;

                if (Utility.IsEffectPercentType( (short)itemInfo.util1, out percent ))
                {
                    sb.AppendFormat( "{0}{1}   {2}{3:0}%", UtilityColor.DefaultOrange, TextTranslation.GetText( 10000 + itemInfo.util1 ), UtilityColor.DefaultBeige, target * percent );
                } else
                {
                    sb.AppendFormat( "{0}{1}   {2}{3}", UtilityColor.DefaultOrange, TextTranslation.GetText( 10000 + itemInfo.util1 ), UtilityColor.DefaultBeige, target );
                }
            }
        }

        // For any property other than weapon or armor the body stays empty, so SetText hides the
        // tip.
        ShowText( title, sb.ToString(), go );
    }
    
    static public void ShowStatusTip( GameObject go )
    {
        mInstance.Init();
        mInstance.SetStatusTip( go );
    }

    /// <summary>
    /// Uses a fixed 459 by 185 background with no separator and places it beside go by the same
    /// anchoring rules as SetText, or hides the tip when there is no UI camera.
    /// </summary>
    private void SetStatusTip( GameObject go )
    {
        _goLine.SetActive( false );
        _goStatusTip.SetActive( true );

        mTarget = 1f;
        // The mouse position is only a starting value; the anchoring below replaces it whenever a
        // camera exists.
        mPos = Input.mousePosition;

        mSize.x = 459;
        mSize.y = 185;

        _uiSpriteBG.width = Mathf.RoundToInt( mSize.x );
        _uiSpriteBG.height = Mathf.RoundToInt( mSize.y );

        if (uiCamera != null)
        {
            // Same ancestor walk as SetText: go needs an ancestor with a Rigidbody and must carry
            // a UIWidget.
            float posX = go.transform.localPosition.x;
            float posY = go.transform.localPosition.y;

            Transform parentTrans = go.transform;
            while (true)
            {
                parentTrans = parentTrans.parent;

                if (parentTrans.GetComponent<Rigidbody>() != null)
                    break;

                posX += parentTrans.localPosition.x;
                posY += parentTrans.localPosition.y;
            } // end while

            UIWidget widgetTr = go.GetComponent<UIWidget>();

            Vector2 vec2 = widgetTr.localSize;
            Vector2 offset = Vector2.zero;
            if (widgetTr.pivot == UIWidget.Pivot.TopRight || widgetTr.pivot == UIWidget.Pivot.Right || widgetTr.pivot == UIWidget.Pivot.BottomRight)
                offset = -vec2 / 2;
            else if (widgetTr.pivot == UIWidget.Pivot.TopLeft || widgetTr.pivot == UIWidget.Pivot.Left || widgetTr.pivot == UIWidget.Pivot.BottomLeft)
                offset = vec2 / 2;

            mPos.x = posX + offset.x - mSize.x;
            if (mPos.x < -640f)
            {
                mPos.x = posX + offset.x;
            }

            offset = Vector2.zero;
            if (widgetTr.pivot == UIWidget.Pivot.Top || widgetTr.pivot == UIWidget.Pivot.TopLeft || widgetTr.pivot == UIWidget.Pivot.TopRight)
            {
                offset = -vec2 / 2;
            } else if (widgetTr.pivot == UIWidget.Pivot.Bottom || widgetTr.pivot == UIWidget.Pivot.BottomLeft || widgetTr.pivot == UIWidget.Pivot.BottomRight)
            {
                offset = vec2 / 2;
            }

            // With height 185, a center at y 250 gives 435, which exceeds 360, so y becomes 250.
            mPos.y = posY + offset.y + mSize.y;
            if (mPos.y > 360f)
            {
                mPos.y = posY + offset.y;
            }

            mTrans.localPosition = mPos;

            NGUITools.SetActive( uiCamera.gameObject, true );
        } else
        {
            mTarget = 0f;
        }
    }
}
