using UnityEngine;

/// <summary>
/// A character's look: the bones its equipment hangs on and the part objects EquipManager builds.
/// Parts are indexed by SlotType.
/// </summary>
public class EquipSetting : MonoBehaviour
{
	public Transform tfWeaponBone = null;
	public Transform tfBowBone = null;
	public Transform tfShieldBone = null;
	public Transform tfBackBone = null;

	public GameObject[] PartsObjects { get; private set; } = new GameObject[(int)SlotType.max];
	public int[] PartsIndices { get; private set; } = new int[(int)SlotType.max];
	public GameObject ShieldObject { get; set; }
	public GameObject HairObject { get; set; }
	public GameObject FaceObject { get; set; }
	public MeleeWeaponTrail WeaponTrail { get; set; }
	public byte HairModelNum { get; set; }
	public byte CurrHairModelNum { get; set; }
	public byte HairTexNum { get; set; }
	public byte FaceTexNum { get; set; }
	public bool IsWeaponToBack { get; set; }

	public void SetTrail_Emit(bool isEmit)
	{
		if (WeaponTrail != null)
			WeaponTrail.Emit = isEmit;
	}

	/// <summary>
	/// Removes every part, so the next ChangeAllParts_Coroutine builds the whole look again.
	/// </summary>
	public void PartsClear()
	{
		if (WeaponTrail != null)
			WeaponTrail.DestoryTrail();
		WeaponTrail = null;

		for (int i = 0; i < PartsObjects.Length; i++)
		{
			Destroy(PartsObjects[i]);
			PartsObjects[i] = null;
			PartsIndices[i] = 0;
		}
		Destroy(ShieldObject);
		Destroy(HairObject);
		Destroy(FaceObject);
		ShieldObject = HairObject = FaceObject = null;
		HairModelNum = CurrHairModelNum = HairTexNum = FaceTexNum = 0;
		IsWeaponToBack = false;
	}
}
