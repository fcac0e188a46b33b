/*
 * Stage preview popup. SetInfo writes the floor label, the stage name and description, and up to
 * five monster names for a stage at the stored difficulty. It keeps the stage number so Enter can
 * open the battle room info for that same stage.
 */
using UnityEngine;

public class UILobby_BattleRoom_MonsterInfo : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelFloor;
	[SerializeField] UILabel _uiLabelStageName;
	[SerializeField] UILabel _uiLabelStageInfo;
	/// <summary>
	/// Each label needs a matching entry in info.mobIndex, so mobIndex must be at least this long.
	/// </summary>
	[SerializeField] UILabel[] _uiLabelMob = new UILabel[5];	// one per StageInfo.mobIndex

	public Transform tfEnter;

	int _nStageNum;

	public void SetInfo(int stageNum)
	{
		_nStageNum = stageNum;

		// Stages are grouped 20 per floor, as in the battle room: stage 21 is 2-1.
		_uiLabelFloor.text = string.Format(TextTranslation.GetText(T_ID.WORD_FLOOR), string.Format("{0}-{1}", (stageNum - 1) / 20 + 1, (stageNum - 1) % 20 + 1));

		// When no stage row is found, the name, description and monster labels keep their previous
		// text.
		StageInfo info = tb_stage.GetStageInfo((short)stageNum, (byte)MonoSingleton<TempStorage>.Instance.DifficultyType);
		if (info != null)
		{
			_uiLabelStageName.text = tb_text_stage.GetStageName(info.Index);
			_uiLabelStageInfo.text = tb_text_stage_info.GetStageInfoText(info.infoIndex);
			for (int i = 0; i < _uiLabelMob.Length; i++)
			{
				// A mob index of 0 or less hides its label; only positive indexes get a name.
				_uiLabelMob[i].gameObject.SetActive(info.mobIndex[i] > 0);
				if (info.mobIndex[i] > 0)
					_uiLabelMob[i].text = tb_text_mob.GetMobName(info.mobIndex[i]);
			}
		}

		// The adventure tutorial moves on whether or not the stage row was found.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_1_Adventure", SendMessageOptions.DontRequireReceiver);
	}

	public void BtnTouch_Enter()
	{
		// The info panel must already be set up with SetNormalRoomInfo when this popup closes.
		UILobby_BattleRoom_Info sc = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO, G_ID.LOBBY_MAP).GetComponent<UILobby_BattleRoom_Info>();
		sc.SetNormalRoomInfo(_nStageNum);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_MONSTER_INFO);
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_MONSTER_INFO);
	}
}
