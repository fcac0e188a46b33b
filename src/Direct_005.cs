/*
 * Stages a one-on-one attack close-up. DirectStart saves where the acting unit and its target
 * stand, moves them onto the "P" and "1" anchors under the scene's "Pos/Archor1_1" node and turns
 * them to face each other. It then reparents the main camera under child "4" of the scene's camera
 * dummy and hides the stage. DirectEnd fades, puts the camera and both units back from the saved
 * fields and shows the stage again, so it must only run after DirectStart.
 */
using UnityEngine;
using System.Collections;

public class Direct_005 : Direct_Root, IEvent {
	
	/// <summary>
	/// Camera parent, local position and local Euler angles captured in DirectStart and written
	/// back in DirectEnd.
	/// </summary>
	private Transform _tfCameraParent = null;
	private Vector3 _v3CameraPos  = Vector3.zero;
	private Vector3 _v3CameraRot = Vector3.zero;

	/// <summary>
	/// Local positions of the two units before staging, restored in DirectEnd.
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

		_p = tfPos.FindChild("Archor1_1").FindChild("P");
		_e = tfPos.FindChild("Archor1_1").FindChild("1");
		
		_v3Pos_me = _me.transform.localPosition;
		_v3Pos_target = _target.transform.localPosition;
		
		_me.transform.localPosition = _p.transform.localPosition;
		_target.transform.localPosition = _e.transform.localPosition;
		
		
		if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend) {
		} else {
			
			Vector3 v3PosTemp = _me.transform.localPosition;
			// Mirrors z about _fCenterZ (z becomes 2·_fCenterZ − z), so units that are not Player,
			// Mercenary or Friend get the layout from the other side; with _fCenterZ 10, z 14
			// becomes 6.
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

		_tfCameraParent = _cameraMain.transform.parent;
		_v3CameraPos = _cameraMain.transform.localPosition;
		_v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null) {
			_cameraMain.transform.parent = tf.FindChild("4");
			// Field of view scales with the UI manual height: 720 gives 30 degrees, 1080 gives 45.
			_cameraMain.fieldOfView = (MonoSingleton<UIManager>.Instance.nManualHeight * 30.0f) / 720.0f;
			_cameraMain.nearClipPlane = 5.0f;

			// Zeroed local position and rotation make the camera take the dummy's pose exactly.
			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// Stage objects are hidden only on the frame after the camera has moved.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd() {

		// Waits 0.5 s, opens the fade panel and waits 0.4 s more, so the camera and units jump
		// back after the fade has begun.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);

		_cameraMain.transform.parent = _tfCameraParent;
		_cameraMain.nearClipPlane = 0.01f;
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		// Near clip returns to a fixed 0.01 and field of view to the base class's _fSaveFov;
		// neither was captured in this class.
		_cameraMain.fieldOfView = _fSaveFov;
		
		_me.transform.localPosition = _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;
		// Rotations were not saved, so facing is recomputed from the restored positions.
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		yield return true;
	}
	
	public IEnumerator DirectDie() {
		yield return true;
	}
	
	/// <summary>
	/// Turns toward _target through the base class helper and finishes after one step.
	/// </summary>
	public IEnumerator DIrectHit() {
		
		SetLookAtTarget(_target, true);
		
		yield return true;
	}
}
