/*
 * Holds an id, a name and an isAlready flag, false by default.
 */
using UnityEngine;

using LitJson;


public class FBFriendInfo
{
    public string id;
    public string name;
    public bool isAlready = false;
}
