/*
 * Shared base for the Direct_ scripts. It holds the main camera, caster and target, saves the
 * camera FOV in Awake, and offers the camera look-at helpers. HideObject samples a 5 × 4 grid of
 * screen points. HitObject deactivates hits on the Nature or Object layers and records them, so
 * ShowObjects can turn each one back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Direct_Root : MonoBehaviour 
{
	/// <summary>
	/// This is the z of the plane that subclasses mirror staged positions across.
	/// </summary>
	protected const float 		_fCenterZ		= 4.2f;
	
	[SerializeField] protected Camera 	_cameraMain 	= null;   
	
	protected UnitState		_me				= null;
	protected UnitState		_target			= null;
	protected UnitState		_tempTarget		= null;

	private List<GameObject>	_goHideObjects	= new List<GameObject>();
	
	protected float			_fSaveFov;
	
	void Awake()
	{
		// Create runs before the FOV is stored, so an override still sees _fSaveFov as 0.
		Create();		
		_fSaveFov = _cameraMain.fieldOfView;
	}

	void OnDestroy()
	{
		_cameraMain = null;
		_me = null;
		_target = null;
	}

	public virtual void Create()
	{
	}	

	protected void ResetCamera()
	{
		LookAtTarget ltt = _cameraMain.GetComponent<LookAtTarget>();
		ltt.target = null;
		
		TweenRotation tr = _cameraMain.GetComponent<TweenRotation>();
		tr.from = _cameraMain.transform.rotation.eulerAngles;
		// Turns from the current rotation to a fixed pitch of 34.7 and yaw of 59.3 over 0.7 s,
		// keeping the current roll.
		tr.to = new Vector3(34.7f, 59.3f, tr.from.z); 
		tr.duration = 0.7f;
		
		tr.ResetToBeginning();
		tr.PlayForward();
	}
	
	public void SetLookAtTarget(UnitState target, bool use = true)
	{
		LookAtTarget ltt = _cameraMain.GetComponent<LookAtTarget>();
		if(use)
		{
			ltt.target = target.scEffectDummy.DmCenter.transform;
			ltt.enabled = true;
			// Uses speed 3 here. SetLookAtTargetFinish uses 5 and also accepts a null target to
			// clear the aim.
			ltt.speed = 3;
		}
		else
		{
			ltt.target = null;
			ltt.enabled = false;
		}
	}
	
	public void SetLookAtTargetFinish(UnitState target)
	{
		LookAtTarget ltt = _cameraMain.GetComponent<LookAtTarget>();
		ltt.target = (target == null) ? null : target.scEffectDummy.DmCenter.transform;
		ltt.enabled = true;
		ltt.speed = 5;
	}
	
	public void HitObject(Vector3 v3Pos)
	{
		Ray ray = _cameraMain.ScreenPointToRay(v3Pos);
		RaycastHit hit;
			
		// The first ray starts 10 units back along world z, with its direction pushed strongly
		// toward +z, so it also catches objects behind the camera's origin. The second ray is the
		// plain screen ray.
		if(Physics.Raycast(ray.origin + Vector3.back*10, ray.direction + Vector3.forward*10, out hit))
		{
			if(hit.transform.gameObject.layer == LayerMask.NameToLayer("Nature") ||
				hit.transform.gameObject.layer == LayerMask.NameToLayer("Object"))
			{
				// The Contains check stops one object from being recorded twice when several rays
				// hit it.
				if(_goHideObjects.Contains(hit.transform.gameObject) == false)
				{
					_goHideObjects.Add(hit.transform.gameObject);
					hit.transform.gameObject.SetActive(false);
				}
			}
		}
		
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.transform.gameObject.layer == LayerMask.NameToLayer("Nature") ||
				hit.transform.gameObject.layer == LayerMask.NameToLayer("Object"))
			{
				if(_goHideObjects.Contains(hit.transform.gameObject) == false)
				{
					_goHideObjects.Add(hit.transform.gameObject);
					hit.transform.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void ShowObjects()
	{
		for(int i = 0; i < _goHideObjects.Count; i++)
			_goHideObjects[i].SetActive(true);
		
		_goHideObjects.Clear();
	}

	/// <summary>
	///	다이렉션중 화면끝에 붙은 물체가 나올 수 있으니 선테스트
	/// </summary>
	public void HideObject()
	{
		#region 높이단계 별로 가로좌표

		HitObject(new Vector3(0, 0, -10));			
		HitObject(new Vector3(0, 100, -10));
		HitObject(new Vector3(0, 200, -10));
		HitObject(new Vector3(0, 300, -10));
		
		// Columns sit at 0, a quarter, half, three quarters and the full width, for example 0,
		// 320, 640, 960 and 1280 on a 1280-wide screen. Rows sit 0 to 300 pixels up from the
		// bottom.
		HitObject(new Vector3(Screen.width/2f/2f, 0, -10));			
		HitObject(new Vector3(Screen.width/2f/2f, 100, -10));
		HitObject(new Vector3(Screen.width/2f/2f, 200, -10));
		HitObject(new Vector3(Screen.width/2f/2f, 300, -10));
		
		HitObject(new Vector3(Screen.width/2f, 0, -10));			
		HitObject(new Vector3(Screen.width/2f, 100, -10));
		HitObject(new Vector3(Screen.width/2f, 200, -10));
		HitObject(new Vector3(Screen.width/2f, 300, -10));
		
		HitObject(new Vector3(Screen.width - Screen.width/2f/2f, 0, -10));			
		HitObject(new Vector3(Screen.width - Screen.width/2f/2f, 100, -10));
		HitObject(new Vector3(Screen.width - Screen.width/2f/2f, 200, -10));
		HitObject(new Vector3(Screen.width - Screen.width/2f/2f, 300, -10));
		
		HitObject(new Vector3(Screen.width, 0, -10));			
		HitObject(new Vector3(Screen.width, 100, -10));
		HitObject(new Vector3(Screen.width, 200, -10));
		HitObject(new Vector3(Screen.width, 300, -10));
		#endregion
	}		
}
