/*
 * Drives the infinite tower lobby: Awake builds one grid entry per tower stage, and Start centres
 * the scroll on the next stage to clear and stores it in TempStorage. SetTower then fills the
 * detail area for the stored stage. The enter button and complete mark depend on how the stored
 * stage compares with the user's cleared stage. The monster rows are stacked from the stage's
 * boss, champion and normal counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILobby_Infinite_Tower : MonoBehaviour
{
    [SerializeField]
    private UIInfiniteItem item;

    [SerializeField]
    private GameObject _goInfinityTower;
    [SerializeField]
    private UIScrollView _scrollView;
    [SerializeField]
    private UIGrid _grid;
    public GameObject _goComplete;
    public Transform tfStartBtn;
    [SerializeField]
    private UIButton _uiButtonEnter;
    [SerializeField]
    private UILabel _uiLabelFloor;
    [SerializeField]
    private UISprite _uiSpriteTowerTop;
    [SerializeField]
    private UITexture _uiTexture;
    [SerializeField]
    private UIWindow_TowerFriend friend;
    [SerializeField]
    private UIInfinityTowerMonsterInfo[] _scMonsterInfo = new UIInfinityTowerMonsterInfo[3];

    public void Finish(GameObject go)
    {
        

    }

    void Awake()
    {
        GameObject anchor = null;
        foreach (StageTowerInfo info in tb_stage_tower.GetDictionary.Values)
        {
            // Stage id 0 gets no grid entry.
            if (info.id == 0)
                continue;

            GameObject go = NGUITools.AddChild(_grid.gameObject, _goInfinityTower);
            // Entries are named by stage id so Start can find them with FindChild.
            go.name = info.id.ToString();
            UIInfiniteTower ii = go.GetComponent<UIInfiniteTower>();
            ii.SetInfo(info);
            anchor = go;
			foreach(MysticTower.SFRIEND fri in MonoSingleton<UserInfo>.Instance.FriendAll.Values) {
				// Each friend whose tower clear stage equals this id is passed to the entry.
				if(info.id == fri.iTowerClearStage) {
					ii.SetFriend(fri);
				}
			}
        }
        // The grid's ordering is switched before it is laid out, and the last entry built anchors
        // the tower top sprite.
        _grid.Ascending = false;

        _grid.Reposition();
        _scrollView.ResetPosition();
        _scrollView.SetNoDrag(true);
        _uiSpriteTowerTop.SetAnchor(anchor);
    }

    IEnumerator Start()
    {
        // Centring waits one frame after Awake's layout.
        yield return null;
		int nextStage = MonoSingleton<UserInfo>.Instance.CharStageInfo.iTowerClearStage + 1;
		// The next stage is capped at 80: a user who cleared 80 is centred on stage 80, not 81.
		if(nextStage > 80) {
			nextStage = 80;
		}
        _grid.GetComponent<UICenterOnChild>().CenterOn(_grid.transform.FindChild(nextStage.ToString()));
        MonoSingleton<TempStorage>.Instance.TowerStageNum = nextStage;
        SetTower();
    }

    void OnEnable()
    {
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TOWER))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_Tower", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetTower()
    {
        // Enter is enabled only on the next stage to clear, and stages above it also count as open
        // so the complete mark hides. With 10 cleared, stage 11 enables enter, stage 12 keeps it
        // off without the mark, and stage 5 shows the mark.
        bool isOpen = MonoSingleton<TempStorage>.Instance.TowerStageNum == MonoSingleton<UserInfo>.Instance.CharStageInfo.iTowerClearStage + 1 ? true : false;

        _uiButtonEnter.isEnabled = isOpen;

        if (MonoSingleton<TempStorage>.Instance.TowerStageNum > MonoSingleton<UserInfo>.Instance.CharStageInfo.iTowerClearStage + 1)
            isOpen = true;

        _goComplete.SetActive(!isOpen);

        item.SetInfo(tb_stage_tower.GetTowerInfo(MonoSingleton<TempStorage>.Instance.TowerStageNum));
        _uiLabelFloor.text = string.Format(TextTranslation.GetText(299), MonoSingleton<TempStorage>.Instance.TowerStageNum);
        MonoSingleton<ResourceManager>.Instance.Load_Texture("texture/", tb_stage_tower.GetTowerInfo(MonoSingleton<TempStorage>.Instance.TowerStageNum).map_type_img, _uiTexture, false);

		// Rows for present monster types stack down from y 120 in steps of 100; with no boss, the
		// champion row lands at 120 and the normal row at 20.
		int startY = 120;
		StageTowerInfo info = tb_stage_tower.GetTowerInfo(MonoSingleton<TempStorage>.Instance.TowerStageNum);
		_scMonsterInfo[0].Use(info.boss_amount > 0 ? true : false);
		if(info.boss_amount > 0) {
			_scMonsterInfo[0]._uiLabelCount.text = info.boss_amount.ToString();
			// Attack type text ids start at 436 for type 1.
			_scMonsterInfo[0]._uiLabelAttackType.text = TextTranslation.GetText(436 + info.boss_type - 1);
			_scMonsterInfo[0]._uiLabelUseSkill.text = TextTranslation.GetText(info.boss_text_id);
			_scMonsterInfo[0].SetPos(startY);
			startY -= 100;
		}
		_scMonsterInfo[1].Use(info.champ_amount > 0 ? true : false);
		if(info.champ_amount > 0) {
			_scMonsterInfo[1]._uiLabelCount.text = info.champ_amount.ToString();
			_scMonsterInfo[1]._uiLabelAttackType.text = TextTranslation.GetText(436 + info.champ_type - 1);
			_scMonsterInfo[1]._uiLabelUseSkill.text = TextTranslation.GetText(info.champ_text_id);
			_scMonsterInfo[1].SetPos(startY);
			startY -= 100;
		}
		_scMonsterInfo[2].Use(info.normal_amount > 0 ? true : false);
		if(info.normal_amount > 0) {
			_scMonsterInfo[2]._uiLabelCount.text = info.normal_amount.ToString();
			_scMonsterInfo[2]._uiLabelAttackType.text = TextTranslation.GetText(436 + info.normal_type - 1);
			_scMonsterInfo[2]._uiLabelUseSkill.text = TextTranslation.GetText(info.normal_text_id);
			_scMonsterInfo[2].SetPos(startY);
		}

		friend.AddFriend();
    }

    public void BtnTouch_Infinite_Tower_Wait()
    {
        // Opens the battle room info panel and has it load the tower data through SendMessage,
        // then closes this panel with false, where the exit path passes true.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO, G_ID.LOBBY_BATTLE_INFINITE_TOWER)
            .SendMessage("SetTowerInfo",SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER, false);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TOWER))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_Tower", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BtnTouch_Exit()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_ENTER);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER,true);
    }
}
