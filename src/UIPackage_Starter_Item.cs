/*
 * Holds the widget references for one starter package entry.
 */
using UnityEngine;

[System.Serializable]
public class UIPackage_Starter_Item
{
    public GameObject goItem = null;
    public UISprite spImage = null;
    public UILabel lbName = null;
    public UILabel lbQty = null;
    public GameObject goQty = null;
}
