/*
 * Stages a one-on-one close-up on the boss layout. DirectStart records the acting unit's and
 * target's local positions, places them on the "P" and "1" anchors of "Pos/Archor1_1_Boss" and has
 * them face each other. It then moves the main camera under child "5" of the camera dummy and
 * hides the stage. DirectEnd fades, restores camera and unit positions from this class's fields
 * and shows the stage again, relying on DirectStart having filled those fields first.
 */
using UnityEngine;
using System.Collections;

public class Direct_006 : Direct_Root, IEvent {
	
	/// <summary>
	/// Camera pose saved by DirectStart so DirectEnd can return the camera to it.
	/// </summary>
	private Transform _tfCameraParent = null;
	private Vector3 _v3CameraPos  = Vector3.zero;
	private Vector3 _v3CameraRot = Vector3.zero;

	/// <summary>
	/// Original local positions of the acting unit and its target.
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

		_p = tfPos.FindChild("Archor1_1_Boss").FindChild("P");
		_e = tfPos.FindChild("Archor1_1_Boss").FindChild("1");
		
		_v3Pos_me = _me.transform.localPosition;
		_v3Pos_target = _target.transform.localPosition;
		
		_me.transform.localPosition = _p.transform.localPosition;
		_target.transform.localPosition = _e.transform.localPosition;
		
		
		if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend) {
		} else {
			
			Vector3 v3PosTemp = _me.transform.localPosition;
			// Reflects z across _fCenterZ for actors that are not Player, Mercenary or Friend:
			// with _fCenterZ 0, an anchor at z 8 ends at −8.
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

		// The pose is captured even when no camera dummy exists, so DirectEnd restores it either
		// way.
		_tfCameraParent = _cameraMain.transform.parent;
		_v3CameraPos = _cameraMain.transform.localPosition;
		_v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null) {
			_cameraMain.transform.parent = tf.FindChild("5");
			// Field of view is 35 degrees at a 720 UI height and grows in proportion: 1080 gives
			// 52.5.
			_cameraMain.fieldOfView = (MonoSingleton<UIManager>.Instance.nManualHeight * 35.0f) / 720.0f;
			// Near plane of 6 clips anything closer to the close-up camera.
			_cameraMain.nearClipPlane = 6.0f;

			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// One frame passes before the stage and the base class's objects are hidden.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd() {
		
		// Half a second of hold, then the fade panel opens and 0.4 s later the scene is put back.
		yield return new WaitForSeconds(0.5f);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);

		_cameraMain.transform.parent = _tfCameraParent;
		_cameraMain.nearClipPlane = 0.01f;
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		// _fSaveFov comes from the base class; the near plane goes back to a constant 0.01, not a
		// saved value.
		_cameraMain.fieldOfView = _fSaveFov;
		
		_me.transform.localPosition = _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;
		// Facing is rebuilt with LookAt from the restored positions because rotations were not
		// stored.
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
	/// Points at _target via the base class and ends after a single yield.
	/// </summary>
	public IEnumerator DIrectHit() {
		
		SetLookAtTarget(_target, true);
		
		yield return true;
	}
}
