/*
 * Changes Time.timeScale at set moments. ApplyTimeEvent starts one coroutine per TimeList entry.
 * Each coroutine waits, then sets the scale to a multiple of the saved base.
 * EffectProperty.IsTimeEvent stays set until the last coroutine has fired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 애니메이션에 timeScale을 조절 할 수 있는 애니메이션 이벤트 스크립트.
/// timeScale을 바꾸는 주체는 정적으로 움직이기때문에 어색할수도 있음.
/// </summary>
public class AnimationTimeEvent : MonoBehaviour
{
	public List<float> TimeList;
	public List<float> ScaleList;
	
	private EffectProperty ep;
	private int _nTimeEventCount;
	
	private float _fSaveTimeScale = 1;
	
	void Awake()
	{
		_fSaveTimeScale = Time.timeScale;
	}

	void OnEnable()
	{
	}

	void OnDestroy()
	{
		Time.timeScale = _fSaveTimeScale;
		
		TimeList.Clear();
		ScaleList.Clear();
		
		ep = null;
	}

	/// <summary>
	/// 비동기식 초기화.
	/// </summary>
	public void ApplyTimeEvent()
	{
		if(TimeList == null || ScaleList == null)
		{
			return;
		}
		
		// The base is re-read here, so each ScaleList factor applies to the scale at start. For
		// example, a base of 1 and a factor of 0.5 give 0.5. OnDestroy puts this base back.
		_fSaveTimeScale = Time.timeScale;
		
		_nTimeEventCount = 0;
		ep = gameObject.GetComponent<EffectProperty>();
		if(ep != null)
		{
			ep.IsTimeEvent	= true;
		}
		
		for(int i = 0; i < TimeList.Count; i++)
		{
			StartCoroutine(PlayTimeEvent(TimeList[i], ScaleList[i]));
		}
	}
	
	IEnumerator PlayTimeEvent(float time, float sclae)
	{
		// WaitForSeconds counts scaled time, so an earlier slowdown stretches the waits of later
		// entries.
		yield return new WaitForSeconds(time);
		Time.timeScale = _fSaveTimeScale * sclae;
		
		_nTimeEventCount++;
		if(ep != null && _nTimeEventCount == TimeList.Count)
		{
			ep.IsTimeEvent	= false;
		}
	}
}
