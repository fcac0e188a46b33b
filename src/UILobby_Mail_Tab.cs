/*
 * Passes its serialized tab number to the mail panel's TabNum setter whenever this tab object is
 * enabled.
 */
using UnityEngine;

public class UILobby_Mail_Tab : MonoBehaviour
{
    [SerializeField] private UILobby_Mail _scMail;
    [SerializeField] private int _nTabNum;

    private void OnEnable()
    {
        if (_scMail != null)
        {
            _scMail.TabNum = _nTabNum;
        }
    }
}
