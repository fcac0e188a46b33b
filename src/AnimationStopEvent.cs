using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 애니메이션에서 StopPlayback 이 불가능한 부분을 컨트롤.
/// </summary>
/// <remarks>
/// 바로 OnEnable 호출시 몇개 List가 복사되지 않은 상태로 호출되어 상속자가 수동 호출하도록 함.
/// </remarks>
public class AnimationStopEvent : MonoBehaviour
{
	private Animator _anim;
	
	[SerializeField]
	private List<float> _startList = new List<float>();
	
	[SerializeField]
	private List<float> _stopTime = new List<float>();
	
	void OnDestroy()
	{
		_anim = null;
		_startList.Clear();
		_stopTime.Clear();
		
		_startList = null;
		_stopTime = null;
	}
	
	/// <summary>
	/// 초기화부분을 별도로 빼놓은 함수.
	/// </summary>
	/// <param name='goParent'>
	/// Animator가 컴퍼넌트된 부모오브젝트.
	/// </param>
	public void AnimationStop(GameObject goParent)
	{
		_anim = goParent.GetComponent<Animator>();
		
		for(int i = 0; i < _startList.Count; i++)
		{
			StartCoroutine(AnimationStop(_startList[i], _stopTime[i]));
		}
	}
	
	/// <summary>
	/// Freezes the Animator after waitTime and releases it stopTime seconds later. For example, 1.0
	/// and 0.5 freeze it from 1.0 s to 1.5 s.
	/// </summary>
	IEnumerator AnimationStop(float waitTime, float stopTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		_anim.StartPlayback();
		
		yield return new WaitForSeconds(stopTime);
		
		_anim.StopPlayback();
	}
}
