/*
 * Shows a cloud cover over one map area: SetCloud records the area index and stage type, picks day
 * or night cloud textures and sets the open and lock objects. BtnTouch_Key answers a key tap with
 * a message box or the key help panel. UnLock_OpenMap_Wrapper slides both cloud halves away and
 * destroys the cloud object three seconds later.
 */
using UnityEngine;
using System.Collections;

public class UICloud : MonoBehaviour {
    [SerializeField]
    private TweenPosition _twPosLeft;
    [SerializeField]
    private TweenPosition _twPosRight;
    [SerializeField]
    private UITexture _uiTextureBGLeft;
    [SerializeField]
    private UITexture _uiTextureBGRight;
    [SerializeField]
    private GameObject _goOpen;
    [SerializeField]
    private GameObject _goLock;

    private short _nIndex;
    private eStageType _tType = eStageType.eNormal;

    public void SetCloud(eStageType type, short index, bool isLock)
    {
        _nIndex = index;
        _tType = type;

        _goOpen.SetActive(!isLock);
        _goLock.SetActive(true);

        // Hard stages use the night textures and every other type uses the plain ones, all from
        // the same folder.
        string pathLeft = type == eStageType.eHard ? "clouds_night_l" : "clouds_l";
        string pathRight = type == eStageType.eHard ? "clouds_night_r" : "clouds_r";
        if (_uiTextureBGLeft != null)
        {
            _uiTextureBGLeft.mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", pathLeft);
        }
        if (_uiTextureBGRight != null)
        {
            _uiTextureBGRight.mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", pathRight);
        }
    }

    public void UnLock()
    {
        _goOpen.SetActive(true);
    }

    public void BtnTouch_Key()
    {
        if (_tType == eStageType.eHard)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.ASK_NORMAL_STAGE_AFTER_GO), string.Format("{0}-20", _nIndex + 1)), null);
        }
        else
        {
            // A normal area needs enough hard clears first: with _nIndex 2 the panel opens only
            // once iHardClearStage reaches 40, otherwise the message names stage 2-20.
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage < _nIndex * 20)
            {
                MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.MSG_HARD_STAGE_AFTER_GO), string.Format("{0}-20", _nIndex)), null);
            }
            else 
            {
                // The area index reaches the panel's OpenUI through SendMessage, and
                // DontRequireReceiver means a panel without that method raises no error.
                MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_KEY_HELP)
                                                    .SendMessage("OpenUI", _nIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void UnLock_OpenMap_Wrapper()
    {
        StartCoroutine(UnLock_OpenMap());
    }

    IEnumerator UnLock_OpenMap()
    {
        _twPosLeft.PlayForward();
        _twPosRight.PlayForward();
        yield return StartCoroutine(EndUnLock());
    }

    IEnumerator EndUnLock()
    {
        yield return new WaitForSeconds(3f);
        DestroyImmediate(gameObject);
    }
}
