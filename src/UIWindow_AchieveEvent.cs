/*
 * Shows one achievement row. SetAchieve stores the event, loads the mission-type icon and the
 * title and subject texts, and sets the progress slider and its label. It then builds the reward
 * area by reward type: 4 is a mercenary ticket, 5 is an item ticket, and any other type shows a
 * plain count. The slider shows while the event is incomplete and the complete button once it is
 * done. BtnTouch_Complete sends the reward request and then drops the mission from the manager's
 * completed list. IsComplete and isActive read the stored event, so SetAchieve must run before
 * them.
 */
using UnityEngine;

public class UIWindow_AchieveEvent : MonoBehaviour 
{
	[SerializeField]
	private UITexture _uiTextureIcon;
	[SerializeField]
	private UILabel _uiLabelTitle;
	[SerializeField]
	private UILabel _uiLabelNote;
	[SerializeField]
	private UISprite _uiSpriteIcon;
	[SerializeField]
	private UISlider _uiSlider;
	[SerializeField]
	private UILabel _uiLabelSlider;
	[SerializeField]
	private UIButton _uiButtonComplete;
	/// <summary>
	/// Stays null until SetAchieve runs. IsComplete, isActive and BtnTouch_Complete all read it.
	/// </summary>
	private CAchieveEvent _achieveEvent;
    
    [SerializeField]
    private UILabel _uiLabelCount;
    /// <summary>
    /// 티켓보상을 받을 경우 MOD박스 처리
    /// </summary>
    [SerializeField]
    private GameObject _goReward4_1;
    [SerializeField]
    private UILabel _uiLabelGradeMin;
    [SerializeField]
    private UILabel _uiLabelGradeMax;
    /// <summary>
    /// 티켓보상을 받을 경우 MaxSqureBox 처리
    /// </summary>
    [SerializeField]
    private GameObject _goReward4_2;
    [SerializeField]
    private UILabel _uiLabelGrade;
    [SerializeField]
    private UILabel _uiLabelNote4;

    public bool IsComplete
    {
        get { return this._achieveEvent.bComplete; }
    }

	public void SetAchieve ( CAchieveEvent info )
	{
        // Both ticket boxes are hidden first, so a reused row never keeps the previous ticket
        // layout. They are shown again only for reward type 4 or 5 when the ticket row exists.
        _goReward4_1.SetActive(false);
        _goReward4_2.SetActive(false);

        // 리소스 교체
        this._achieveEvent = info;
		MonoSingleton<ResourceManager>.Instance.Load_Texture( "texture/", "img_ach_"+info.info.nMissionType.ToString(), _uiTextureIcon );
		this._uiLabelTitle.text = TextTranslation.GetText( (T_ID)this._achieveEvent.info.nName_Id);
		this._uiLabelNote.text = string.Format( TextTranslation.GetText( (T_ID)this._achieveEvent.info.nSbuject_Id), this._achieveEvent.info.nMission_Amount );
        
        // For example, count 3 and amount 10 give 0.3. An amount of 0 divides floats by zero and
        // yields infinity or NaN rather than throwing.
        float value = (float)this._achieveEvent.iCount / (float)this._achieveEvent.info.nMission_Amount;
        this._uiSlider.value = value;
		// Objective type 0 shows text like "3 / 10". Type 1 empties the slider and shows the
		// objective text instead. Any other type keeps the ratio and leaves the label untouched.
		if ( this._achieveEvent.info.byObjective_type == 0 )
		{
			this._uiLabelSlider.text = string.Format( "{0} / {1}", this._achieveEvent.iCount, this._achieveEvent.info.nMission_Amount );
		}
		else if ( this._achieveEvent.info.byObjective_type == 1 )
		{
			this._uiSlider.value = 0.0f;
			this._uiLabelSlider.text = TextTranslation.GetText(this._achieveEvent.info.nObjective_id);
		}
        this._uiSpriteIcon.spriteName = Utility.GetRewardIconName_achieve(_achieveEvent.info.byRewardType);


        // For ticket rewards, nReward_Amount is the ticket table id, not a quantity.
        if (_achieveEvent.info.byRewardType == 4)
        {
            NGUITools.SetActive(this._uiLabelCount.gameObject, false);
            NGUITools.SetActive(this._uiLabelNote4.gameObject, true);
            
            MercTicketInfo info_Ticket = tb_ticket_merc.GetMercTicketInfo(_achieveEvent.info.nReward_Amount);
            if (info_Ticket != null)
            {
                // If min and max level match, the single-grade box shows minLev. Otherwise the
                // range box shows both, for example 3 and 5. All three labels are written in
                // either case.
                this._goReward4_1.SetActive(!(info_Ticket.minLev == info_Ticket.maxLev));
                this._goReward4_2.SetActive(info_Ticket.minLev == info_Ticket.maxLev);
                this._uiLabelGradeMin.text = info_Ticket.minLev.ToString();
                this._uiLabelGradeMax.text = info_Ticket.maxLev.ToString();
                this._uiLabelGrade.text = info_Ticket.minLev.ToString();

                // A provideType other than 0 or 1 leaves the note's earlier text in place.
                if (info_Ticket.provideType == 0)
                {
                    this._uiLabelNote4.text = TextTranslation.GetText(T_ID.WORD_MISSION_GET_RANDOM);
                }
                else if (info_Ticket.provideType == 1)
                {
                    this._uiLabelNote4.text = TextTranslation.GetText(T_ID.WORD_MISSION_GET_SELECT);
                }
            }
        }
        else if (_achieveEvent.info.byRewardType == 5)
        {
            NGUITools.SetActive(this._uiLabelCount.gameObject, false);
            NGUITools.SetActive(this._uiLabelNote4.gameObject, true);

            ItemTicketInfo info_Ticket = tb_ticket_item.GetItemTicketInfo(_achieveEvent.info.nReward_Amount);
            if (info_Ticket != null)
            {
                this._goReward4_1.SetActive(!(info_Ticket.minLev == info_Ticket.maxLev));
                this._goReward4_2.SetActive(info_Ticket.minLev == info_Ticket.maxLev);
                this._uiLabelGradeMin.text = info_Ticket.minLev.ToString();
                this._uiLabelGradeMax.text = info_Ticket.maxLev.ToString();
                this._uiLabelGrade.text = info_Ticket.minLev.ToString();
                
                string weaponArmor = string.Empty;
                // textType 1 means armor, and any other value means weapon.
                if (info_Ticket.textType == 1)
                {
                    weaponArmor = TextTranslation.GetText(T_ID.WORD_ARMOR);
                }
                else
                {
                    weaponArmor = TextTranslation.GetText(T_ID.WORD_WEAPON);
                }

                string provideText = string.Empty;
                if (info_Ticket.provideType == 0)
                {
                    provideText = TextTranslation.GetText(T_ID.WORD_MISSION_GET_CREATE);
                }
                else if (info_Ticket.provideType == 1)
                {
                    provideText = TextTranslation.GetText(T_ID.WORD_MISSION_GET_SELECT);
                }
                // The note is the equipment word, a space, then the provide text. It ends with
                // only a trailing space when provideType is neither 0 nor 1.
                this._uiLabelNote4.text = weaponArmor +" "+ provideText;
                
            }
        }
        else
        {
            // Other rewards show a quantity like "x5"; the count label is shown and the ticket note hidden.
            NGUITools.SetActive(this._uiLabelCount.gameObject, true);
            NGUITools.SetActive(this._uiLabelNote4.gameObject, false);
            this._uiLabelCount.text = string.Format("x{0}", this._achieveEvent.info.nReward_Amount);
        }

		// info is the same object stored in _achieveEvent above.
		NGUITools.SetActive(this._uiSlider.gameObject, !info.bComplete);
		NGUITools.SetActive(this._uiButtonComplete.gameObject, info.bComplete);
	}
	
	public bool isActive ()
	{
		return this._achieveEvent.bActive;
	}
	
	public void BtnTouch_Complete ()
	{
        // Sends the mission type, its current step and a trailing 0, in that order.
        NetBase_Request.Send(R_ID.RequestMissionReward, new object[] { (int)_achieveEvent.info.nMissionType, _achieveEvent.info.byCurrent_Step, 0 });
		// The mission is removed locally right after sending, without waiting for any reply.
		MonoSingleton<MissionManager>.Instance.RevoveCompleteMission( _achieveEvent.info.nMissionType );
	}
}
