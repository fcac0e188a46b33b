/*
 * Destroys its own GameObject when DestroyMe is called or sent.
 */
using UnityEngine;

public class Receiver_DestroyMe : MonoBehaviour 
{
    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
