/*
 * Holds references to a character parent and male and female models.
 */
using UnityEngine;

public class UIBattle_Result_View : MonoBehaviour
{
    public GameObject goCharParent;

    public GameObject goMale;
    public GameObject goFemale;

}
