/*
 * Stages a boss close-up for an attack with a main target plus the extra targets in TurnProcess's
 * AtteckTarget.multiTarget. DirectStart saves all local positions, selects an anchor group from
 * "Pos" by extra-target count with a "_Boss" suffix, places each unit on its anchor and sets
 * facing. It then puts the main camera under child "7" of the camera dummy. DirectEnd fades and
 * restores camera and units by index over the same multiTarget list, then empties the saved list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Direct_008 : Direct_Root, IEvent {
	
	/// <summary>
	/// Saved camera parent and local pose, restored in DirectEnd.
	/// </summary>
	private Transform _tfCameraParent = null;
	private Vector3 _v3CameraPos  = Vector3.zero;
	private Vector3 _v3CameraRot = Vector3.zero;
	
	private Vector3 _v3Pos_me = Vector3.zero;
	private Vector3 _v3Pos_target = Vector3.zero;
	/// <summary>
	/// Extra targets' original positions, kept in multiTarget order for restore by index.
	/// </summary>
	private List<Vector3> _v3Pos_Sub = new List<Vector3>();

	//********************************
	//일반
	//********************************
	public IEnumerator DirectStart(UnitState me, UnitState target) {

		_me = me;
		_target = target;

		Transform _p = null;
		Transform _e = null;
		List<Transform> _es = new List<Transform>();

		_v3Pos_me = _me.transform.localPosition;
		_v3Pos_target = target.transform.localPosition;

		// Records each extra target's position before anything is moved.
		foreach(UnitState unit in MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget) {
			_v3Pos_Sub.Add(unit.transform.localPosition);
		}

		Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
		// One extra target selects "Archor1_2_Boss", whose child "2" takes that target; with none
		// the group is "Archor1_1_Boss".
		Transform tfJob = tfPos.FindChild(("Archor1_" + (_v3Pos_Sub.Count + 1) + "_Boss"));
		_p = tfJob.FindChild("P");
		_e = tfJob.FindChild("1");
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// Anchor names start at "2" because "P" and "1" hold the attacker and main target.
			_es.Add(tfJob.FindChild((i + 2).ToString()));
		}
		
		_me.transform.localPosition = _p.transform.localPosition;
		_target.transform.localPosition = _e.transform.localPosition;
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _es[i].transform.localPosition;
		}

		if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend) {
		} else {
			
			Vector3 v3PosTemp = _me.transform.localPosition;
			// Flips z across _fCenterZ (z becomes 2·_fCenterZ − z) when the actor is not Player,
			// Mercenary or Friend; _fCenterZ 4 and z 7 give 1.
			float _fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_me.transform.localPosition = v3PosTemp;
			
			v3PosTemp = _target.transform.localPosition;
			_fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_target.transform.localPosition = v3PosTemp;
			
			// Extra targets are mirrored too, keeping the group's layout consistent.
			for(int i = 0; i < _v3Pos_Sub.Count; i++) {
				v3PosTemp = MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition;
				_fZ = v3PosTemp.z - _fCenterZ;
				v3PosTemp.z = (_fCenterZ)-_fZ;
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = v3PosTemp;
			}
		}
		
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// Every extra target turns toward the attacker.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		}

		_tfCameraParent = _cameraMain.transform.parent;
		_v3CameraPos = _cameraMain.transform.localPosition;
		_v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null) {
			_cameraMain.transform.parent = tf.FindChild("7");
			// Field of view is 40 degrees at a 720 UI height and 60 at 1080.
			_cameraMain.fieldOfView = (MonoSingleton<UIManager>.Instance.nManualHeight * 40.0f) / 720.0f;
			_cameraMain.nearClipPlane = 5.0f;

			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// Hiding waits one frame after the camera switch.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd() {
		
		// A 0.5 s hold, the fade panel, then 0.4 s before the restore.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);

		_cameraMain.transform.parent = _tfCameraParent;
		_cameraMain.nearClipPlane = 0.01f;
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		// Near plane returns to 0.01 and field of view to the base class's _fSaveFov.
		_cameraMain.fieldOfView = _fSaveFov;
		
		_me.transform.localPosition = _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// Writes each saved position back to the multiTarget entry at the same index.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
		}
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// LookAt rebuilds facing for all units because rotations were not saved.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		}
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		yield return null;
		// Emptying the list after one more frame stops old positions carrying into the next
		// DirectStart.
		_v3Pos_Sub.Clear();
	}
	
	public IEnumerator DirectDie() {
		yield return true;
	}
	
	public IEnumerator DIrectHit() {
		
		// Turns toward _target via the base class and ends after one yield.
		SetLookAtTarget(_target, true);
		
		yield return true;
	}
}
