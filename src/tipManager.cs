/*
 * Every three minutes, while the main scene is current, shows a random tip in the chat panel, and
 * also as a notification when that panel is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tipManager : MonoSingleton<tipManager>
{
    void Awake()
    {
        if ( GameManager.Instance.ManagerBase != null )
        {
            this.transform.parent = GameManager.Instance.ManagerBase.transform;
        }
    }

    public void Initialize()
    {

    }

    void OnEnable()
    {
        // Stopping first keeps re-enabling from running two loops at once.
        StopCoroutine( "ShowTipMsg" );
        StartCoroutine( "ShowTipMsg" );
    }

    IEnumerator ShowTipMsg()
    {
        yield return new WaitForSeconds( 60.0f * 3 );

        if ( SceneManager.IsCreate && SceneManager.Instance.GetCurrentScene().name == "MainScene" )
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 1 to Count
            // - 1.
            short _nTableCount = (short)UnityEngine.Random.Range(1, (int)tb_tip_text.GetTable.Count);
            UIManager.Instance.GetPanel( G_ID.CHATTING ).GetComponent<UIChatting>().SetTip( tb_tip_text.GetTable[_nTableCount].szText );

            if( !UIManager.Instance.GetPanelActive( G_ID.CHATTING ) )
            {
                UIManager.Instance.OpenNotifyTip(tb_tip_text.GetTable[_nTableCount].szText);
            }
        }
        // Restarted by name so the StopCoroutine in OnEnable can end it.
        StartCoroutine( "ShowTipMsg" );
    }
}
