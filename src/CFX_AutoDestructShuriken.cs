/*
 * Checks the particle system every half second after the object is enabled. When the system and
 * its children have finished, it either deactivates or destroys the game object.
 */
using UnityEngine;
using System.Collections;

// Required component
[RequireComponent(typeof (ParticleSystem))]

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) 
        {
            yield return new WaitForSeconds(0.5f);
            if(!particleSystem.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    Destroy(gameObject);
                // Stops checking, so the next check starts only when the object is enabled again.
                break;
            }
        }
    }
}
