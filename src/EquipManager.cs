/*
 * Builds and swaps a character's visible gear (body parts, weapon, shield, hair and face) from
 * item table entries. It loads models and textures through the ResourceManager and grafts skinned
 * meshes onto the character's own skeleton. The public Change coroutines run as batches: each
 * waits until no other batch holds the character's instance ID in _dicLoadCount, registers that ID
 * with a count of zero and shifts the character 30 units left. It then starts one Create coroutine
 * per piece, waits until the pieces have reported in, removes the key and shifts back. A Create
 * coroutine that reaches its end increments the count only if the key is present, so it can also
 * run outside a batch. SetWeaponToBack and ResetWeaponToBack move the already built weapon and
 * shield between the hand bones and the back bone, guarded by the IsWeaponToBack flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipManager : MonoSingleton<EquipManager>
{
    /// <summary>
    /// Keyed by a character GameObject's instance ID. A key being present marks a batch in progress
    /// for that character, and its value counts how many of that batch's Create coroutines have
    /// finished.
    /// </summary>
    Dictionary<int, int> _dicLoadCount = new Dictionary<int, int>();

    void Awake()
    {
        // If the GameManager has a ManagerBase object, this manager is reparented under it.
        if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
        {
            transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
        }
    }

    /// <summary>
    /// Rebuilds the five body slots, the weapon, the shield, hair and face in one batch. The
    /// caller's parts array is modified in place: zero entries are overwritten from
    /// GameSetting.DefaultParts, and the array must hold at least SlotType.max entries.
    /// </summary>
    public IEnumerator ChangeAllParts_Coroutine(EquipSetting scEquip, int[] parts, byte hairType, byte hairColor, byte faceType, byte sex)
    {
        int nID = scEquip.gameObject.GetInstanceID();
        // Waits for any other batch on the same character to remove its key, so two batches never
        // interleave their counter updates for one character.
        while (_dicLoadCount.ContainsKey(nID) == true)
        {
            yield return null;
        }

        // Added in the same frame as the check above, with no yield in between, so no other
        // coroutine can register first; the Create coroutines below count up from this zero.
        _dicLoadCount.Add(nID, 0);

        // The character is moved 30 units left while its pieces load and moved back by the same
        // amount at the end, so the net displacement is zero once the batch finishes.
        scEquip.transform.localPosition += Vector3.left * 30f;

        // Example: if parts[i] is 0 and DefaultParts[i] is 1001, slot i is built from item 1001,
        // and the caller sees 1001 in its array afterwards.
        for (int i = 0; i < (int)SlotType.max; i++)
        {
            if (parts[i] == 0)
            {
                parts[i] = GameSetting.DefaultParts[i];
            }
        }

        // Started without yielding so all pieces load concurrently; completion is tracked only
        // through the counter, not by awaiting these coroutines.
        StartCoroutine(CreateEquips_Coroutine(scEquip, parts[(int)SlotType.cap], SlotType.cap, sex));
        StartCoroutine(CreateEquips_Coroutine(scEquip, parts[(int)SlotType.chest], SlotType.chest, sex));
        StartCoroutine(CreateEquips_Coroutine(scEquip, parts[(int)SlotType.pants], SlotType.pants, sex));
        StartCoroutine(CreateEquips_Coroutine(scEquip, parts[(int)SlotType.shoes], SlotType.shoes, sex));
        StartCoroutine(CreateEquips_Coroutine(scEquip, parts[(int)SlotType.gloves], SlotType.gloves, sex));
        StartCoroutine(CreateWeapon_Coroutine(scEquip, parts[(int)SlotType.weapon]));
        // The shield is derived from the weapon item, so it receives the weapon index rather than
        // a slot of its own.
        StartCoroutine(CreateShield_Coroutine(scEquip, parts[(int)SlotType.weapon]));
        // Hair takes the cap index because the cap item decides whether hair is hidden or swapped
        // for a substitute model.
        StartCoroutine(CreateHair_Coroutine(scEquip, hairType, hairColor, parts[(int)SlotType.cap], sex));
        StartCoroutine(CreateFace_Coroutine(scEquip, faceType, sex));

        // Nine coroutines are started above; this wait ends only when the counter equals
        // SlotType.max + 3.
        while (_dicLoadCount[nID] != (int)SlotType.max + 3)
        {
            yield return null;
        }

        // Removing the key frees the character for the next batch; any later increments from
        // Create coroutines are ignored because they check for the key first.
        _dicLoadCount.Remove(nID);

        scEquip.transform.localPosition -= Vector3.left * 30f;
    }

    /// <summary>
    /// A batch of two, hair and face only, with capIndex supplied by the caller so the hair hiding
    /// rules follow the cap being worn.
    /// </summary>
    public IEnumerator ChangeHairFace_Coroutine(EquipSetting scEquip, byte hairType, byte hairColor, byte faceType, int capIndex, byte sex)
    {
        int nID = scEquip.gameObject.GetInstanceID();
        while (_dicLoadCount.ContainsKey(nID) == true)
        {
            yield return null;
        }

        _dicLoadCount.Add(nID, 0);

        scEquip.transform.localPosition += Vector3.left * 30f;

        StartCoroutine(CreateHair_Coroutine(scEquip, hairType, hairColor, capIndex, sex));
        StartCoroutine(CreateFace_Coroutine(scEquip, faceType, sex));

        // One for hair plus one for face.
        while (_dicLoadCount[nID] != 1 + 1)
        {
            yield return null;
        }

        _dicLoadCount.Remove(nID);

        scEquip.transform.localPosition -= Vector3.left * 30f;
    }

    /// <summary>
    /// Changes a single slot. The number of coroutines it waits for depends on the slot: chest
    /// waits for 1, cap for 2 (part plus hair) and weapon for 2 (weapon plus shield).
    /// </summary>
    public IEnumerator ChangeOneParts_Coroutine(EquipSetting scEquip, SlotType slotType, int itemIndex, byte sex)
    {

        // Here the 30-unit shift happens before the wait for another batch, so the character also
        // stays shifted during that wait.
        scEquip.transform.localPosition += Vector3.left * 30f;

        int nLoadCount = 0;

        int nID = scEquip.gameObject.GetInstanceID();
        while (_dicLoadCount.ContainsKey(nID) == true)
        {
            yield return null;
        }

        _dicLoadCount.Add(nID, 0);

        if (slotType != SlotType.weapon)
        {
            nLoadCount = 1;
            StartCoroutine(CreateEquips_Coroutine(scEquip, itemIndex, slotType, sex));

            if (slotType == SlotType.cap)
            {
                nLoadCount = 2;
                // Rebuilds hair from the stored requested hair model and color, so a new cap can
                // hide, substitute or restore hair without the caller passing hair settings.
                StartCoroutine(CreateHair_Coroutine(scEquip, scEquip.HairModelNum, scEquip.HairTexNum, itemIndex, sex));
            }
        }
        else
        {
            nLoadCount = 2;
            StartCoroutine(CreateWeapon_Coroutine(scEquip, itemIndex));
            StartCoroutine(CreateShield_Coroutine(scEquip, itemIndex));
        }

        // nLoadCount must match the number of coroutines started in the branch above, or this loop
        // keeps waiting.
        while (_dicLoadCount[nID] != nLoadCount)
        {
            yield return null;
        }

        _dicLoadCount.Remove(nID);

        scEquip.transform.localPosition -= Vector3.left * 30f;
    }

    /// <summary>
    /// Builds one skinned body part for the given slot. Nothing is reloaded when the slot already
    /// holds itemIndex. Otherwise the old part is destroyed at once and the slot's index is reset
    /// to 0 before anything new is loaded.
    /// </summary>
    IEnumerator CreateEquips_Coroutine(EquipSetting scEquip, int itemIndex, SlotType type, byte sex)
    {
        int index = (int)type;

        if (scEquip.PartsIndices[index] != itemIndex)
        {
            if (scEquip.PartsObjects[index] != null)
            {
                DestroyImmediate(scEquip.PartsObjects[index]);
                scEquip.PartsObjects[index] = null;
                scEquip.PartsIndices[index] = 0;
            }

            // If the table has no entry for itemIndex, or the slot is weapon, the slot is left
            // empty with index 0.
            ItemInfo itemInfo = ItemTable.GetItemInfo(itemIndex);
            if (itemInfo != null && type != SlotType.weapon)
            {
                // Folder names come from the enum name: SlotType.chest gives "equip/model/chest/"
                // and "equip/texture/chest/".
                string strModelPath = string.Format("equip/model/{0}/", type.ToString());
                string strTexturePath = string.Format("equip/texture/{0}/", type.ToString());

                string strModelName = Utility.GetEquipModelName(itemInfo, sex);
                // The texture name is the model name plus the item's texture number padded to two
                // digits. For a model named X, texture 3 gives "X_03" and texture 12 gives "X_12".
                string strTextureName = string.Format("{0}_{1:00}", strModelName, itemInfo.texture);

                // In asset bundle mode, a bundle is fetched and awaited only when the
                // ResourceManager's cache lacks the name; in other modes the code goes straight to
                // the Get calls below.
                if (GameSetting.ResourceLoadType == LoadType.AssetBundle)
                {
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Equip.ContainsKey(strModelName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Equip(strModelPath, strModelName));
                    }
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Texture.ContainsKey(strTextureName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture(strTexturePath, strTextureName, null));
                    }
                }

                try
                {
                    Texture2D texture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D(strTexturePath, strTextureName);
                    // The loaded model serves only as a template: its renderers are copied onto
                    // the character, and it is destroyed afterwards.
                    GameObject partsObject = MonoSingleton<ResourceManager>.Instance.GetResource_Equip(strModelPath, strModelName);

                    Transform parent = scEquip.transform;

                    SkinnedMeshRenderer[] BonedObjects = partsObject.GetComponentsInChildren<SkinnedMeshRenderer>();

                    foreach (SkinnedMeshRenderer smr in BonedObjects)
                    {
                        // Set on the template's material before copying, so the copy made in
                        // ProcessBonedObject carries this texture.
                        smr.material.mainTexture = texture;
                        // create a skinned mesh renderer and assign info from it.
                        scEquip.PartsObjects[index] = ProcessBonedObject(parent, smr, strTextureName);
                    }

                    Destroy(partsObject);
                    // The index is recorded only after the objects are built, so the check at the
                    // top treats the item as present only once it has been attached.
                    scEquip.PartsIndices[index] = itemIndex;
                }
                finally
                {
                }
            }
        }
        // The coroutine may have yielded while loading, and the character can be destroyed
        // meanwhile; Unity's null comparison reports a destroyed object as null.
        if (scEquip != null)
        {
            int nID = scEquip.gameObject.GetInstanceID();
            if (_dicLoadCount.ContainsKey(nID) == true)
            {
                _dicLoadCount[nID]++;
            }
        }
    }

    /// <summary>
    /// Builds the rigid weapon model for the weapon slot. Changing the weapon also destroys the
    /// current trail and shield. The new index is stored before loading, and index 0 leaves the
    /// hand empty.
    /// </summary>
    IEnumerator CreateWeapon_Coroutine(EquipSetting scEquip, int weaponIndex)
    {
        int index = (int)SlotType.weapon;

        if (scEquip.PartsIndices[index] != weaponIndex)
        {
            if (scEquip.PartsObjects[index] != null)
            {
                // The trail belongs to the old weapon, so it is torn down before the weapon object
                // is destroyed.
                if (scEquip.WeaponTrail != null)
                {
                    scEquip.WeaponTrail.DestoryTrail();
                }
                scEquip.WeaponTrail = null;
                Destroy(scEquip.PartsObjects[index]);
                scEquip.PartsObjects[index] = null;
                scEquip.PartsIndices[index] = 0;

                // Removed together with the weapon so that CreateShield_Coroutine, which builds
                // only when no shield exists, can attach the shield matching the new weapon.
                if (scEquip.ShieldObject != null)
                {
                    Destroy(scEquip.ShieldObject);
                    scEquip.ShieldObject = null;
                }
            }

            scEquip.PartsIndices[index] = weaponIndex;

            if (weaponIndex == 0)
            {
                scEquip.WeaponTrail = null;
            }
            else
            {
                ItemInfo itemInfo = ItemTable.GetItemInfo(weaponIndex);
                if (itemInfo != null)
                {
                    // Weapons pass sex 0 when building the model name, so both sexes get the same
                    // weapon model name.
                    string strModelName = Utility.GetEquipModelName(itemInfo, 0);
                    string strTextureName = string.Format("{0}_{1:00}", strModelName, itemInfo.texture);

                    if (GameSetting.ResourceLoadType == LoadType.AssetBundle)
                    {
                        if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Equip.ContainsKey(strModelName) == false)
                        {
                            yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Equip("equip/model/weapon/", strModelName));
                        }
                        if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Texture.ContainsKey(strTextureName) == false)
                        {
                            yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture("equip/texture/weapon/", strTextureName, null));
                        }
                    }

                    try
                    {
                        Texture2D texture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("equip/texture/weapon/", strTextureName);
                        scEquip.PartsObjects[index] = MonoSingleton<ResourceManager>.Instance.GetResource_Equip("equip/model/weapon/", strModelName);

                        MeshRenderer mr = scEquip.PartsObjects[index].GetComponent<MeshRenderer>();
                        if (mr != null)
                        {
                            mr.material.mainTexture = texture;
                        }

                        // Setting the parent keeps the object's world pose, so the model's own
                        // local offset and rotation are saved here and reapplied under the bone.
                        Quaternion oriRotation = scEquip.PartsObjects[index].transform.localRotation;
                        Vector3 oriPosition = scEquip.PartsObjects[index].transform.localPosition;
                        // property2 holds the weapon type; bows attach to the bow bone and every
                        // other type to the weapon bone.
                        if (itemInfo.property2 == (byte)WeaponType.bow)
                        {
                            scEquip.PartsObjects[index].transform.parent = scEquip.tfBowBone;
                        }
                        else
                        {
                            scEquip.PartsObjects[index].transform.parent = scEquip.tfWeaponBone;
                        }

                        scEquip.PartsObjects[index].transform.localPosition = oriPosition;
                        scEquip.PartsObjects[index].transform.localRotation = oriRotation;
                        scEquip.PartsObjects[index].transform.localScale = Vector3.one;

                        // Null when the model has no MeleeWeaponTrail component.
                        scEquip.WeaponTrail = scEquip.PartsObjects[index].GetComponent<MeleeWeaponTrail>();

                        // Hooks the new weapon's effect anchor into this manager's EffectDummy.
                        ChangeWeapon(scEquip.PartsObjects[index]);
                    }
                    finally
                    {
                    }
                }
            }
        }
        int nID = scEquip.gameObject.GetInstanceID();
        if (_dicLoadCount.ContainsKey(nID) == true)
        {
            _dicLoadCount[nID]++;
        }
    }

    /// <summary>
    /// Attaches a shield only when the weapon's type is ohs and no shield is already present. The
    /// shield's item index comes from the weapon's property3, and that item must have
    /// EquipType.shield in its property2; otherwise nothing is built and only the counter is
    /// bumped.
    /// </summary>
    IEnumerator CreateShield_Coroutine(EquipSetting scEquip, int weaponIndex)
    {
        ItemInfo itemInfo = ItemTable.GetItemInfo(weaponIndex);
        if (scEquip.ShieldObject == null && itemInfo != null && (WeaponType)itemInfo.property2 == WeaponType.ohs)
        {
            ItemInfo shieldInfo = ItemTable.GetItemInfo(itemInfo.property3);
            if (shieldInfo != null && (EquipType)shieldInfo.property2 == EquipType.shield)
            {
                string strModelName = Utility.GetEquipModelName(shieldInfo, 0);
                string strTextureName = string.Format("{0}_{1:00}", strModelName, shieldInfo.texture);

                if (GameSetting.ResourceLoadType == LoadType.AssetBundle)
                {
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Equip.ContainsKey(strModelName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Equip("equip/model/weapon/", strModelName));
                    }
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Texture.ContainsKey(strTextureName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture("equip/texture/weapon/", strTextureName, null));
                    }
                }

                try
                {
                    Texture2D texture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("equip/texture/weapon/", strTextureName);
                    scEquip.ShieldObject = MonoSingleton<ResourceManager>.Instance.GetResource_Equip("equip/model/weapon/", strModelName);

                    MeshRenderer mr = scEquip.ShieldObject.GetComponent<MeshRenderer>();
                    if (mr != null)
                    {
                        mr.material.mainTexture = texture;
                    }

                    // Saved and reapplied after reparenting to the shield bone, as for the weapon,
                    // so the model's own offset is kept.
                    Quaternion oriRotation = scEquip.ShieldObject.transform.localRotation;
                    Vector3 oriPosition = scEquip.ShieldObject.transform.localPosition;
                    scEquip.ShieldObject.transform.parent = scEquip.tfShieldBone;
                    scEquip.ShieldObject.transform.localPosition = oriPosition;
                    scEquip.ShieldObject.transform.localRotation = oriRotation;
                }
                finally
                {
                }
            }
        }
        int nID = scEquip.gameObject.GetInstanceID();
        if (_dicLoadCount.ContainsKey(nID) == true)
        {
            _dicLoadCount[nID]++;
        }
    }

    /// <summary>
    /// Builds or updates hair; nothing is done when hairNum or hairColor is 0. The cap's property3
    /// is read as a HairType that can hide the hair or swap it for model 1, with separate rules per
    /// sex. With no cap entry, HairType.None applies and the requested model is used.
    /// </summary>
    IEnumerator CreateHair_Coroutine(EquipSetting scEquip, byte hairNum, byte hairColor, int capIndex, byte sex)
    {
        if (hairNum > 0 && hairColor > 0)
        {
            HairType hairType = HairType.None;
            byte useModelNum = hairNum;
            ItemInfo capInfo = ItemTable.GetItemInfo(capIndex);
            if (capInfo != null)
            {
                hairType = (HairType)capInfo.property3;
            }

            // Hidden case: the hair object is removed and CurrHairModelNum is set to 0, but the
            // requested model and color are still stored so a later cap change can bring the hair
            // back. Example: a male under a HideM_ShowF cap loses his hair, while a female keeps
            // hers.
            if ((sex == (byte)SexType.MALE && (hairType == HairType.HideAll || hairType == HairType.HideM_ShowF || hairType == HairType.HideM_SubF)) ||
                (sex == (byte)SexType.FEMALE && (hairType == HairType.HideAll || hairType == HairType.SubM_HideF || hairType == HairType.ShowM_HideF)))
            {
                if (scEquip.HairObject != null)
                {
                    Destroy(scEquip.HairObject);
                    scEquip.HairObject = null;
                }
                scEquip.CurrHairModelNum = 0;
                scEquip.HairModelNum = hairNum;
                scEquip.HairTexNum = hairColor;
            }
            else
            {
                // Substitute case: model 1 replaces the requested model, for example for a female
                // under a HideM_SubF cap.
                if ((sex == (byte)SexType.MALE && (hairType == HairType.SubAll || hairType == HairType.SubM_HideF || hairType == HairType.SubM_ShowF)) ||
                    (sex == (byte)SexType.FEMALE && (hairType == HairType.SubAll || hairType == HairType.HideM_SubF || hairType == HairType.ShowM_SubF)))
                {
                    useModelNum = 1;
                }

                // Skips the work when the same model and color are already shown; a
                // CurrHairModelNum of 0 left by hiding forces a rebuild once hair is shown again.
                if (scEquip.HairObject == null || scEquip.CurrHairModelNum != useModelNum || scEquip.HairTexNum != hairColor)
                {
                    string strModelName = Utility.GetHairModelName(useModelNum, sex);
                    string strTextureName = string.Format("{0}_{1:00}", strModelName, hairColor);

                    if (GameSetting.ResourceLoadType == LoadType.AssetBundle)
                    {
                        if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Equip.ContainsKey(strModelName) == false)
                        {
                            yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Equip("equip/model/face/", strModelName));
                        }
                        if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Texture.ContainsKey(strTextureName) == false)
                        {
                            yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture("equip/texture/face/", strTextureName, null));
                        }
                    }

                    try
                    {
                        Texture2D texture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("equip/texture/face/", strTextureName);

                        // Same model already attached, so only the texture is swapped; a color
                        // change does not rebuild the mesh.
                        if (scEquip.HairObject != null && scEquip.CurrHairModelNum == useModelNum)
                        {
                            if (texture != null)
                            {
                                SkinnedMeshRenderer[] BonedObjects = scEquip.HairObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                                foreach (SkinnedMeshRenderer smr in BonedObjects)
                                {
                                    smr.material.mainTexture = texture;
                                }
                            }
                        }
                        else
                        {
                            if (scEquip.HairObject != null)
                            {
                                Destroy(scEquip.HairObject);
                                scEquip.HairObject = null;
                            }

                            GameObject partsObject = MonoSingleton<ResourceManager>.Instance.GetResource_Equip("equip/model/face/", strModelName);

                            Transform parent = scEquip.transform;

                            SkinnedMeshRenderer[] BonedObjects = partsObject.GetComponentsInChildren<SkinnedMeshRenderer>();

                            foreach (SkinnedMeshRenderer smr in BonedObjects)
                            {
                                if (texture != null)
                                {
                                    smr.material.mainTexture = texture;
                                }

                                // create a skinned mesh renderer and assign info from it.
                                scEquip.HairObject = ProcessBonedObject(parent, smr, strTextureName);
                            }

                            Destroy(partsObject);
                        }

                        // HairModelNum keeps the requested model while CurrHairModelNum records
                        // the one actually shown; the two differ when a substitute is in use.
                        scEquip.HairModelNum = hairNum;
                        scEquip.CurrHairModelNum = useModelNum;
                        scEquip.HairTexNum = hairColor;
                    }
                    finally
                    {
                    }
                }
            }
        }
        int nID = scEquip.gameObject.GetInstanceID();
        if (_dicLoadCount.ContainsKey(nID) == true)
        {
            _dicLoadCount[nID]++;
        }
    }

    /// <summary>
    /// Builds or retextures the face; faceType 0 does nothing. faceType doubles as the texture
    /// number, and the model name depends only on sex, so once a face object exists a later call
    /// just swaps its texture.
    /// </summary>
    IEnumerator CreateFace_Coroutine(EquipSetting scEquip, byte faceType, byte sex)
    {
        if (faceType > 0)
        {
            if (scEquip.FaceObject == null || faceType != scEquip.FaceTexNum)
            {
                string strModelName = Utility.GetFaceModelName(sex);
                string strTextureName = string.Format("{0}_{1:00}", strModelName, faceType);

                if (GameSetting.ResourceLoadType == LoadType.AssetBundle)
                {
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Equip.ContainsKey(strModelName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Equip("equip/model/face/", strModelName));
                    }
                    if (MonoSingleton<ResourceManager>.Instance.ResourceCaching_Texture.ContainsKey(strTextureName) == false)
                    {
                        yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture("equip/texture/face/", strTextureName, null));
                    }
                }

                try
                {
                    Texture2D texture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("equip/texture/face/", strTextureName);

                    if (scEquip.FaceObject == null)
                    {
                        GameObject partsObject = MonoSingleton<ResourceManager>.Instance.GetResource_Equip("equip/model/face/", strModelName);

                        Transform parent = scEquip.transform;

                        SkinnedMeshRenderer[] BonedObjects = partsObject.GetComponentsInChildren<SkinnedMeshRenderer>();

                        foreach (SkinnedMeshRenderer smr in BonedObjects)
                        {
                            if (texture != null)
                            {
                                smr.material.mainTexture = texture;
                            }

                            // create a skinned mesh renderer and assign info from it.
                            scEquip.FaceObject = ProcessBonedObject(parent, smr, strTextureName);
                        }

                        Destroy(partsObject);
                    }
                    else
                    {
                        if (texture != null)
                        {
                            SkinnedMeshRenderer[] BonedObjects = scEquip.FaceObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                            foreach (SkinnedMeshRenderer smr in BonedObjects)
                            {
                                smr.material.mainTexture = texture;
                            }
                        }
                    }

                    // Stored so that an identical later request is skipped by the check above.
                    scEquip.FaceTexNum = faceType;
                }
                finally
                {
                }
            }
        }
        int nID = scEquip.gameObject.GetInstanceID();
        if (_dicLoadCount.ContainsKey(nID) == true)
        {
            _dicLoadCount[nID]++;
        }
    }

    /// <summary>
    /// Copies one skinned renderer onto a new child of parent, named partsName, so the part deforms
    /// with the character's skeleton. Bones are matched by name: for each source bone, a same-named
    /// transform is searched under parent, and an unmatched name leaves a null entry. The mesh is
    /// shared and the materials are taken from the source renderer.
    /// </summary>
    GameObject ProcessBonedObject(Transform parent, SkinnedMeshRenderer ThisRenderer, string partsName)
    {
        // create a new subobject
        GameObject NewObj = new GameObject(partsName);

        // set the parent of our new object to the base character
        NewObj.transform.parent = parent;

        // create the renderer
        SkinnedMeshRenderer NewRenderer = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        // create an array of GameOnjects to store the bones.
        Transform[] MyBones = new Transform[ThisRenderer.bones.Length];

        // next for each of of the bones in the first skinnedmeshrenderer 
        // find the bone thats attached to the base characters skeleton.
        for (int i = 0; i < ThisRenderer.bones.Length; i++)
        {
            // Runs a full depth-first search per bone, so the cost grows with the bone count times
            // the hierarchy size.
            MyBones[i] = FindChildByName(ThisRenderer.bones[i].name, parent);
        }

        NewRenderer.bones = MyBones;

        // assign the mesh that we are attaching and the materials 
        NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
        NewRenderer.materials = ThisRenderer.materials;

        // return
        return NewObj;
    }

    /// <summary>
    /// Depth-first search starting with ThisGObj itself. It returns the first transform whose name
    /// matches, so with duplicate names the earliest one in child order wins, and it returns null
    /// if none matches.
    /// </summary>
    Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        if (ThisGObj.name == ThisName)
            return ThisGObj;

        foreach (Transform child in ThisGObj)
        {
            Transform found = FindChildByName(ThisName, child);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Moves the current weapon, and for ohs also the shield, onto the back bone. It returns
    /// without change when the target has no EquipSetting, the weapon is already on the back, no
    /// weapon object exists or its item is unknown.
    /// </summary>
    public void SetWeaponToBack(GameObject target)
    {
        EquipSetting scEquip = target.GetComponent<EquipSetting>();

        if (scEquip == null)
        {
            return;
        }

        if (scEquip.IsWeaponToBack == true)
        {
            return;
        }

        int index = (int)SlotType.weapon;

        if (scEquip.PartsObjects[index] == null)
        {
            return;
        }

        ItemInfo itemInfo = ItemTable.GetItemInfo(scEquip.PartsIndices[index]);
        if (itemInfo == null)
        {
            return;
        }

        // The back bone's world position: the point that the weapon's AttachPos child is brought
        // to below.
        Vector3 oriPosition = scEquip.tfBackBone.position;

        Transform weaponObj = scEquip.PartsObjects[index].transform;
        weaponObj.parent = scEquip.tfBackBone;
        weaponObj.localScale = Vector3.one;
        weaponObj.localPosition = Vector3.zero;
        // Reset under the new parent so the per-type rotation below starts from the bone's own
        // axes.
        weaponObj.localRotation = Quaternion.identity;

        // 방패
        WeaponType weaponType = (WeaponType)(byte)itemInfo.property2;
        switch (weaponType)
        {
            case WeaponType.ohs:
                // The shield gets a fixed tilt and is placed at the bone, then its pivot is moved
                // to where its AttachPos child lies.
                if (scEquip.ShieldObject != null)
                {
                    Transform shieldObj = scEquip.ShieldObject.transform;
                    if (shieldObj != null)
                    {
                        shieldObj.parent = scEquip.tfBackBone;
                        shieldObj.localScale = Vector3.one;
                        shieldObj.localRotation = Quaternion.identity;
                        shieldObj.localRotation = Quaternion.Euler(-90f, -45f, 0f);
                        shieldObj.position = oriPosition;

                        Transform shieldAttachPos = shieldObj.FindChild("AttachPos");
                        shieldObj.position = shieldAttachPos.position;
                    }
                }
                weaponObj.localRotation = Quaternion.Euler(90f, 0f, -45f);
                break;
            case WeaponType.ths:
                weaponObj.localRotation = Quaternion.Euler(90f, 0f, -45f);
                break;
            case WeaponType.spear:
            case WeaponType.staff:
                weaponObj.localRotation = Quaternion.Euler(-90f, 45f, 0f);
                break;
            case WeaponType.bow:
                weaponObj.localRotation = Quaternion.Euler(-90f, 180f, 45f);
                break;
            case WeaponType.crossbow:
                weaponObj.localRotation = Quaternion.Euler(0f, -45f, 0f);
                break;
            case WeaponType.ballista:
                weaponObj.localRotation = Quaternion.Euler(0f, -45f, 0f);
                break;
        }

        // The pivot is placed at the back bone before AttachPos is used to shift it.
        weaponObj.position = oriPosition;

        // Trace: with the pivot at bone point P and AttachPos at local offset a, flipping the
        // offset to -a puts AttachPos at P minus a in the weapon's rotated frame. Moving the pivot
        // there and restoring +a lands AttachPos exactly on P. The weapon model needs an AttachPos
        // child for this.
        Transform tfAttachPos = weaponObj.FindChild("AttachPos");
        Vector3 attachPos = tfAttachPos.localPosition;
        attachPos *= -1f;
        tfAttachPos.localPosition = attachPos;

        weaponObj.position = tfAttachPos.position;

        // 원상복구
        attachPos *= -1f;
        tfAttachPos.localPosition = attachPos;

        // Marks the weapon as on the back, so repeated calls are ignored until ResetWeaponToBack
        // runs.
        scEquip.IsWeaponToBack = true;
    }

    /// <summary>
    /// Returns the weapon and any shield to the hand bones. It has the same early exits as
    /// SetWeaponToBack, but requires IsWeaponToBack to be set.
    /// </summary>
    public void ResetWeaponToBack(GameObject target)
    {
        EquipSetting scEquip = target.GetComponent<EquipSetting>();

        if (scEquip == null)
        {
            return;
        }

        if (scEquip.IsWeaponToBack == false)
        {
            return;
        }

        int index = (int)SlotType.weapon;

        if (scEquip.PartsObjects[index] == null)
        {
            return;
        }

        ItemInfo itemInfo = ItemTable.GetItemInfo(scEquip.PartsIndices[index]);
        if (itemInfo == null)
        {
            return;
        }

        Transform weaponObj = scEquip.PartsObjects[index].transform;
        weaponObj.localScale = Vector3.one;

        // 부모 재설정
        WeaponType weaponType = (WeaponType)(byte)itemInfo.property2;
        if (weaponType == WeaponType.bow)
        {
            weaponObj.parent = scEquip.tfBowBone;
        }
        else
        {
            weaponObj.parent = scEquip.tfWeaponBone;
        }

        // 방패
        if (scEquip.ShieldObject != null)
        {
            Transform shieldObj = scEquip.ShieldObject.transform;
            shieldObj.parent = scEquip.tfShieldBone;
            shieldObj.localScale = Vector3.one;
            shieldObj.localPosition = Vector3.zero;
            // The shield and the weapon both use zero local position and a fixed 270-degree X
            // rotation here.
            shieldObj.localRotation = Quaternion.Euler(270f, 0f, 0f);
        }

        weaponObj.localRotation = Quaternion.Euler(270f, 0f, 0f);
        weaponObj.localPosition = Vector3.zero;

        scEquip.IsWeaponToBack = false;
    }

    /// <summary>
    /// Points the EffectDummy on this manager's own GameObject at the weapon's "DM_Weapon" child;
    /// does nothing if either one is missing.
    /// </summary>
    void ChangeWeapon(GameObject goWeapon)
    {
        EffectDummy emEffect = this.gameObject.GetComponent<EffectDummy>();
        if (emEffect == null)
        {
            return;
        }

        Transform tfDM_Weapon = goWeapon.transform.FindChild("DM_Weapon");
        if (tfDM_Weapon != null)
        {
            emEffect.DmWeapon = tfDM_Weapon.gameObject;
        }
    }
}
