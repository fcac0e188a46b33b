/*
 * Stages a one-on-one attack close-up on the "Pos/ArchorR1_1" layout. DirectStart stores both
 * units' local positions, moves the attacker onto anchor "P" and the target onto "1" and turns
 * them toward each other. It then reparents the main camera under child "8" of the camera dummy
 * and hides the stage. DirectEnd fades, restores camera pose and unit positions from this class's
 * fields and shows the stage, so it depends on DirectStart running first.
 */
using UnityEngine;
using System.Collections;

public class Direct_009 : Direct_Root, IEvent {
	
	/// <summary>
	/// Camera parent and local pose recorded for DirectEnd.
	/// </summary>
	private Transform _tfCameraParent = null;
	private Vector3 _v3CameraPos  = Vector3.zero;
	private Vector3 _v3CameraRot = Vector3.zero;

	/// <summary>
	/// Units' local positions before they are moved onto the anchors.
	/// </summary>
	private Vector3 _v3Pos_me = Vector3.zero;
	private Vector3 _v3Pos_target = Vector3.zero;
	
	//********************************
	//일반
	//********************************
	public IEnumerator DirectStart(UnitState me, UnitState target) {

		_me = me;
		_target = target;

		Transform _p = null;
		Transform _e = null;

		Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");

		_p = tfPos.FindChild("ArchorR1_1").FindChild("P");
		_e = tfPos.FindChild("ArchorR1_1").FindChild("1");
		
		_v3Pos_me = _me.transform.localPosition;
		_v3Pos_target = _target.transform.localPosition;
		
		_me.transform.localPosition = _p.transform.localPosition;
		_target.transform.localPosition = _e.transform.localPosition;
		
		
		if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend) {
		} else {
			
			Vector3 v3PosTemp = _me.transform.localPosition;
			// Reflects z through _fCenterZ for actors other than Player, Mercenary or Friend;
			// _fCenterZ 2 and z 5 give −1.
			float _fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_me.transform.localPosition = v3PosTemp;
			
			v3PosTemp = _target.transform.localPosition;
			_fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = (_fCenterZ)-_fZ;
			_target.transform.localPosition = v3PosTemp;
		}
		
		
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);

		// The camera pose is saved before the dummy check, so it is restored whether or not the
		// dummy exists.
		_tfCameraParent = _cameraMain.transform.parent;
		_v3CameraPos = _cameraMain.transform.localPosition;
		_v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null) {
			_cameraMain.transform.parent = tf.FindChild("8");
			// 35 degrees at a 720 UI height, 52.5 at 1080.
			_cameraMain.fieldOfView = (MonoSingleton<UIManager>.Instance.nManualHeight * 35.0f) / 720.0f;
			_cameraMain.nearClipPlane = 5.0f;

			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// One frame passes before the stage objects are hidden.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd() {
		
		// Holds 0.5 s, starts the fade panel, then waits 0.4 s before putting things back.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);

		_cameraMain.transform.parent = _tfCameraParent;
		_cameraMain.nearClipPlane = 0.01f;
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		// Near clip gets a fixed 0.01 and field of view the base class's _fSaveFov.
		_cameraMain.fieldOfView = _fSaveFov;
		
		_me.transform.localPosition = _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;
		_me.transform.LookAt(_target.transform);
		// Facing is recomputed from restored positions since rotations were not stored.
		_target.transform.LookAt(_me.transform);
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		yield return true;
	}
	
	public IEnumerator DirectDie() {
		yield return true;
	}
	
	public IEnumerator DIrectHit() {
		
		// Looks at _target through the base class helper, then ends after one step.
		SetLookAtTarget(_target, true);
		
		yield return true;
	}
}
