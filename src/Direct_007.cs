/*
 * Stages a close-up for an attack with one main target and any number of extra targets taken from
 * TurnProcess's AtteckTarget.multiTarget. DirectStart saves every unit's local position, picks an
 * anchor group named after the extra-target count, places each unit on its anchor, turns the main
 * target toward the attacker, the attacker toward the main target and every extra target toward
 * the attacker. It then moves the camera under child "6" of the camera dummy. DirectEnd reverses
 * this by index over the same multiTarget list, so that list must not change between the two
 * calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Direct_007 : Direct_Root, IEvent {
	
	/// <summary>
	/// Camera parent and local pose saved for DirectEnd.
	/// </summary>
	private Transform _tfCameraParent = null;
	private Vector3 _v3CameraPos  = Vector3.zero;
	private Vector3 _v3CameraRot = Vector3.zero;

	private Vector3 _v3Pos_me = Vector3.zero;
	private Vector3 _v3Pos_target = Vector3.zero;
	/// <summary>
	/// Extra targets' positions in multiTarget order; DirectEnd writes them back by index.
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

		// Saves the extra targets' positions before any unit is moved, so originals are captured.
		foreach(UnitState unit in MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget) {
			_v3Pos_Sub.Add(unit.transform.localPosition);
		}

		Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
		// The group name counts the extras plus one: two extras give "Archor1_3" with the attacker
		// on "P", the main target on "1" and the extras on "2" and "3"; no extras give
		// "Archor1_1".
		Transform tfJob = tfPos.FindChild(("Archor1_" + (_v3Pos_Sub.Count + 1)));
		_p = tfJob.FindChild("P");
		_e = tfJob.FindChild("1");
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			_es.Add(tfJob.FindChild((i + 2).ToString()));
		}
		
		_me.transform.localPosition = _p.transform.localPosition;
		_target.transform.localPosition = _e.transform.localPosition;
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// Extra target i goes onto anchor i+2, matching the order in which positions were
			// saved.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _es[i].transform.localPosition;
		}

		if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend) {
		} else {
			
			Vector3 v3PosTemp = _me.transform.localPosition;
			float _fZ = v3PosTemp.z - _fCenterZ;
			// Mirrors z about _fCenterZ (z becomes 2·_fCenterZ − z) for actors that are not
			// Player, Mercenary or Friend; _fCenterZ 5 and z 9 give 1.
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_me.transform.localPosition = v3PosTemp;
			
			v3PosTemp = _target.transform.localPosition;
			_fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_target.transform.localPosition = v3PosTemp;

			// The same mirror is applied to each extra target so the whole group flips together.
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
			// Extra targets face the attacker, not the main target.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		}

		_tfCameraParent = _cameraMain.transform.parent;
		_v3CameraPos = _cameraMain.transform.localPosition;
		_v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null) {
			_cameraMain.transform.parent = tf.FindChild("6");
			// A 720 UI height gives 35 degrees; the value scales linearly with height.
			_cameraMain.fieldOfView = (MonoSingleton<UIManager>.Instance.nManualHeight * 35.0f) / 720.0f;
			_cameraMain.nearClipPlane = 6.0f;

			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// The stage is hidden one frame after the camera has moved.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd() {
		
		// Waits 0.5 s, opens the fade panel and waits 0.4 s more before restoring.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);

		_cameraMain.transform.parent = _tfCameraParent;
		_cameraMain.nearClipPlane = 0.01f;
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		// Near clip goes to a fixed 0.01 and field of view to the base class's _fSaveFov.
		_cameraMain.fieldOfView = _fSaveFov;
		
		_me.transform.localPosition = _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;
		// Restores extra targets by index from the saved list; its count drives the loop.
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
		}
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		for(int i = 0; i < _v3Pos_Sub.Count; i++) {
			// Orientation is recomputed for all units after positions are restored, since
			// rotations were not saved.
			MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		}
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		yield return null;

		// Clearing after the final frame leaves the list empty for the next DirectStart.
		_v3Pos_Sub.Clear();
	}
	
	public IEnumerator DirectDie() {
		yield return true;
	}
	
	public IEnumerator DIrectHit() {
		
		// Faces _target through the base class helper and completes after one step.
		SetLookAtTarget(_target, true);
		
		yield return true;
	}
}
