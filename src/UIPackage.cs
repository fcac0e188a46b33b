/*
 * Holds the package screen with its starter and monthly sub-panels. Both start hidden and open
 * from the buttons. Closing the screen closes its panel and then asks UIManager to check for a
 * forced UI.
 */
using UnityEngine;

public class UIPackage : MonoBehaviour
{
    [SerializeField] private GameObject _goStarter = null;
    [SerializeField] private GameObject _goMonth = null;

    private Load_AtlasTexture _scLoadAtTex			= null;
    
    private void Awake()
    {
        // Needs a Load_AtlasTexture component on the same GameObject.
        _scLoadAtTex = GetComponent<Load_AtlasTexture>();
        _goStarter.SetActive(false);
        _goMonth.SetActive(false);
    }
    
    private void OnEnable()
    {
        if(false == _scLoadAtTex.IsCompleteLoad)
            return;
    }
    
    private void OnDisable()
    {
        if(false == _scLoadAtTex.IsCompleteLoad)
            return;
    }
    
    #region 버튼 입력 함수
    public void OpenStarter()
    {
        _goStarter.SetActive(true);
    }

    public void OpenMonth()
    {
        _goMonth.SetActive(true);
    }

    public void CloseUI()
    {
        // Closes first, then runs the forced-open check.
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.PACKAGE, true);
        MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
    }
    #endregion
}
