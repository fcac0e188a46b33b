/*
 * Stages a single-target archer shot on the "Archor1_1_Boss" layout. The caster moves to "P" and
 * the target to "1", they face each other, and the camera is mounted on dummy child "16". After
 * blocking scenery is hidden, the "flyDirect_016" state plays on the Animator of the camera's new
 * parent, so the mount itself carries the camera. DirectEnd fades, then restores the camera and
 * both units from the saved fields.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 아처 활쏘기
/// </summary>
public class Direct_017 : Direct_Root, IEvent
{
	private Transform	_tfCameraParent 	= null;
	private Vector3 	_v3CameraPos    	= Vector3.zero;
	private Vector3 	_v3CameraRot    	= Vector3.zero;

	private Vector3		_v3Pos_me			= Vector3.zero;
	private Vector3		_v3Pos_target		= Vector3.zero;
	
	public IEnumerator DirectStart(UnitState me, UnitState target)
	{
		_me 		= me;
		_target 	= target;
		
		Transform tf_pos_1 = null, tf_pos_2 = null;
		
		Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
		// This layout is fixed whatever the target count, and sub-targets are not moved.
		tf_pos_1 = tfPos.FindChild("Archor1_1_Boss").FindChild("P");
		tf_pos_2 = tfPos.FindChild("Archor1_1_Boss").FindChild("1");
		
		_v3Pos_me 	  	= _me.transform.localPosition;
		_v3Pos_target 	= _target.transform.localPosition;

		_me.transform.localPosition 	= tf_pos_1.transform.localPosition;
		target.transform.localPosition 	= tf_pos_2.transform.localPosition;

		// Reflects both staged z values across _fCenterZ for casters outside Monster, Mercenary
		// and Friend. For example, z = 5 becomes 3.4.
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
		}
		
		_me.transform.LookAt(target.transform);
		target.transform.LookAt(_me.transform);
		
		
		// 카메라 넣기
		_tfCameraParent   = _cameraMain.transform.parent;
		_v3CameraPos 	  = _cameraMain.transform.localPosition;
		_v3CameraRot 	  = _cameraMain.transform.localRotation.eulerAngles;

		Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
		if(tf != null)
		{
			_cameraMain.transform.parent = tf.FindChild("16");
			_cameraMain.fieldOfView = MonoSingleton<UIManager>.Instance.nManualHeight*35f/720f;
			_cameraMain.nearClipPlane = 6.0f;
			
			_cameraMain.transform.localPosition = Vector3.zero;
			_cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		
		// One frame passes before the raycasts, so they see the camera at its new mount.
		yield return null;
		
		MonoSingleton<StageManager>.Instance.SetHideObject(true);
		HideObject();
		
		Transform parent = _cameraMain.transform.parent;
		Animator anim = parent.GetComponent<Animator>();
		anim.enabled = true;
		// Plays on layer 0 from normalized time 0, so each call restarts the flight from its
		// beginning.
		anim.Play("flyDirect_016", 0, 0f);

	}
	
	public IEnumerator DirectEnd()
	{
		// The fade opens after 0.5 s, and the restore happens 0.4 s later, behind it.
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
		
		_me.transform.LookAt(_target.transform);
		_target.transform.LookAt(_me.transform);
		
		ShowObjects();
		MonoSingleton<StageManager>.Instance.SetHideObject(false);
		
		yield return true;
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
