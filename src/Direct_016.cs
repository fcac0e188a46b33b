/*
 * Stages the multi-target shot on the boss variant of the layout. The caster, the main target and
 * every multiTarget have their positions saved and are moved onto marker children. All of them are
 * turned to face the caster's line, and the camera is mounted on dummy child "15" with a wider
 * view. DirectEnd waits, fades, and restores the camera and every unit from the saved fields, so
 * it must run after the matching DirectStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 매직미사일  부하
/// </summary>
public class Direct_016 : Direct_Root, IEvent
{
	private Transform		_tfCameraParent 	= null;
	private Vector3 		_v3CameraPos    	= Vector3.zero;
	private Vector3 		_v3CameraRot    	= Vector3.zero;
	
	private Vector3			_v3Pos_me			= Vector3.zero;
	private Vector3			_v3Pos_target		= Vector3.zero;
	/// <summary>
	/// Holds the original sub-target positions in multiTarget order. The list is filled by
	/// appending, so it relies on DirectEnd clearing it before the next DirectStart.
	/// </summary>
	private List<Vector3>	_v3Pos_Sub			= new List<Vector3>();
	
	public IEnumerator DirectStart(UnitState me, UnitState target)
	{
		_me 		= me;
		_target 	= target;
		
		Transform tf_pos_1 = null, tf_pos_2 = null;
		List<Transform> list_pos_subs = new List<Transform>();
		_v3Pos_me 	  	= _me.transform.localPosition;
		_v3Pos_target 	= target.transform.localPosition;
		
		foreach(UnitState unit in TurnProcess.Instance.AtteckTarget.multiTarget)
			_v3Pos_Sub.Add(unit.transform.localPosition);			
	
		Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
		// Uses the "_Boss" layouts. One sub-target gives "mage1_2_Boss", with child "P" for the
		// caster, "1" for the main target and "2" onward for the sub-targets.
		Transform tfJob = tfPos.FindChild(string.Format("mage1_{0}_Boss", (_v3Pos_Sub.Count+1).ToString()));
		
		tf_pos_1 = tfJob.FindChild("P");
		tf_pos_2 = tfJob.FindChild("1");
		
		for(int i = 0; i < _v3Pos_Sub.Count; i++)
			list_pos_subs.Add(tfJob.FindChild((i+2).ToString()));
					
		_me.transform.localPosition 	= tf_pos_1.transform.localPosition;
		target.transform.localPosition 	= tf_pos_2.transform.localPosition;

		for(int i = 0; i < _v3Pos_Sub.Count; i++)
			TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = list_pos_subs[i].transform.localPosition;
		
		// Non-Monster, non-Mercenary, non-Friend casters get every staged z reflected across
		// _fCenterZ. For example, z = 3 gives fZ = −1.2 and a new z of 5.4.
		if(me.ThisUnitType != UnitType.Monster && me.ThisUnitType != UnitType.Mercenary && me.ThisUnitType != UnitType.Friend)
		{
			// 역으로 서기
			Vector3 v3PosTemp = _me.transform.localPosition;
			float fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = _fCenterZ - fZ;
			_me.transform.localPosition = v3PosTemp;
		
			v3PosTemp = target.transform.localPosition;
			fZ = v3PosTemp.z - _fCenterZ;
			v3PosTemp.z = _fCenterZ - fZ;
			target.transform.localPosition = v3PosTemp;
			
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
			{
				v3PosTemp = TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition;
				fZ = v3PosTemp.z - _fCenterZ;
				v3PosTemp.z = _fCenterZ - fZ;
				TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = v3PosTemp;
			}
		}
		
		_me.transform.LookAt(target.transform);
		target.transform.LookAt(_me.transform);
		
		for(int i = 0; i < _v3Pos_Sub.Count; i++)
			TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		
		
		// 카메라 넣기
		_tfCameraParent   = _cameraMain.transform.parent;
		_v3CameraPos 	  = _cameraMain.transform.localPosition;
		_v3CameraRot 	  = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null)
		{
			_cameraMain.transform.parent = tf.FindChild("15");
			// Here the FOV is nManualHeight × 40 / 720: a height of 720 gives 40 degrees and 900
			// gives 50.
			_cameraMain.fieldOfView = MonoSingleton<UIManager>.Instance.nManualHeight*40f/720f;
			_cameraMain.nearClipPlane = 6.0f;
			
			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		
		// Waits one frame so the raycasts in HideObject see the camera's new pose.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
	}
	
	public IEnumerator DirectEnd()
	{		
		// Waits 0.5 s, opens the fade panel, then waits 0.4 s so the teleport back happens under
		// the fade.
		yield return new WaitForSeconds(0.5f);
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT);
		yield return new WaitForSeconds(0.4f);
		
		// 카메라 원복
		_cameraMain.transform.parent 		= _tfCameraParent;
		_cameraMain.nearClipPlane 			= 0.01f;
			
		_cameraMain.transform.localPosition = _v3CameraPos;
		_cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
		_cameraMain.fieldOfView				= _fSaveFov;						

		_me.transform.localPosition 	= _v3Pos_me;
		_target.transform.localPosition = _v3Pos_target;

		for(int i = 0; i < _v3Pos_Sub.Count; i++)
			TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];

		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		
		for(int i = 0; i < _v3Pos_Sub.Count; i++)
			TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
		
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		
		yield return null;
		// Cleared only after the restore, because the loops above read the saved positions by
		// index.
		_v3Pos_Sub.Clear();
	}
	
	public IEnumerator DirectDie()
	{		
		yield return true;
	}

	public IEnumerator DIrectHit()
	{
		SetLookAtTarget(_target);
		
		yield return true;
	}
}
