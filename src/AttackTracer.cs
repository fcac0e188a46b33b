/*
 * Draws a trace object stretched from a source point toward a target. AddTracer records both
 * positions and, only when either one has changed, CalCumRoot rebuilds the trace through
 * CreateTrace and points its LookAtTarget at the target transform. With bAbsolute false, both
 * positions reset to zero and the trace is removed. The component holds at most one trace at a
 * time, in _goTrace.
 */
using UnityEngine;
using System;

public class AttackTracer : MonoBehaviour
{
	private GameObject _goTrace;
	
	public Transform _tfSrc;
	public Transform _tfTarget;
	
	public Vector3 _v3SrcPos = Vector3.zero;
	public Vector3 _v3TargetPos = Vector3.zero;
	
	void SetDisable()
	{
		if (_goTrace != null)
		{
			_goTrace.GetComponent<LookAtTarget>().gameObject.SetActive(false);
			// Deactivating first hides the trace at once, since Destroy only takes effect later in
			// the frame.
			UnityEngine.Object.Destroy(_goTrace);
		}
		
	}
	
	private void CreateTrace(float Distance)
	{
		SetDisable();
		
		string TracesGameobjectName = "Prefab/Trace2/trace_a";
		
		GameObject TracesParentGameobject = GameObject.Find("Traces");
		if(TracesParentGameobject == null)
		{
			TracesParentGameobject = new GameObject("Traces");
			TracesParentGameobject.transform.parent = (MonoSingleton<BattleManager>.Instance).transform;
		}
		
		GameObject newTrace = UnityEngine.Object.Instantiate(Resources.Load(TracesGameobjectName)) as GameObject;
		
		_goTrace = newTrace;
		
		_goTrace.transform.parent = TracesParentGameobject.transform;
		_goTrace.transform.position = _v3SrcPos;
		
		// The Y and Z scale follow the source-to-target distance, so a distance of 6 gives 6 ×
		// 0.83333 ≈ 5.0, while X stays fixed at 3.
		float Scale = Vector3.Distance(_v3SrcPos, _v3TargetPos) * 0.83333f;
		
		Vector3 vecScal = _goTrace.transform.localScale;
		vecScal.x = 3.0f;
		vecScal.z = Scale;
		vecScal.y = Scale;
		
		_goTrace.transform.localScale = vecScal;
	}
	
	// TF-->TF
	public void AddTracer(Transform Src, Transform Dest, bool bAbsolute)
	{
		if (bAbsolute == true)
		{
			Vector3 Ctogether = Vector3.zero;
			// When Src or Dest is null, that point stays at zero and the previously stored
			// transform is kept.
			if (Src != null)
			{
				Ctogether = Src.position;
				_tfSrc = Src;
			}
			Vector3 CusterTarget = Vector3.zero;
			if (Dest != null)
			{
				CusterTarget = Dest.position + Vector3.down * 0.1f;
				_tfTarget = Dest;
			}
			// Equals compares components exactly, so any change in either point recreates the
			// trace.
			if( (_v3SrcPos.Equals(Ctogether) == false) || (_v3TargetPos.Equals(CusterTarget) == false) )
			{
				_v3SrcPos = Ctogether;
				_v3TargetPos = CusterTarget;
				CalCumRoot ();
			}	
		}
		else
		{
			_v3SrcPos = Vector3.zero;
			_v3TargetPos = Vector3.zero;
			this.SetDisable();	
		}		
	}
	private void CalCumRoot ()
	{
		float Distance = Vector3.Distance(_v3TargetPos, _v3SrcPos);
		CreateTrace(Distance);
		LookAtTarget ta = _goTrace.GetComponent<LookAtTarget>();
		ta.target = _tfTarget;
		_goTrace.GetComponent<LookAtTarget>().gameObject.SetActive(true);
	}
}
