/*
 * Plays staged attack sequences, each a Direct_Root child found under the scene parent at Awake.
 * DirectStart picks one by index and runs its start step through IEvent, SetHit triggers its hit
 * step, and DirectEnd plays its die and end steps. DirectEnd only plays anything after DirectStart
 * has set Finish and a caller has set Use, and it clears both afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DirectScene : MonoSingleton<DirectScene> 
{
	[SerializeField]
	private GameObject _goSceneParent;

	public Transform CameraDummy = null;
	public Transform CameraDummy_Clone = null;
	public bool Finish = false;
	public bool Use = false;
	public bool Die = false;
	public bool MultiTarget = false;
	
	[SerializeField]
	private int _i32DirectIndex = 0;
	public List<Direct_Root> _directs = new List<Direct_Root>();
	void Awake()
	{
		this.Finish = false;

		// Looks up children named Direct_000, Direct_001 and so on, up to childCount-1; a missing
		// name is skipped, so a list index matches the name's number only when there are no gaps.
		for (int i = 0; i < this._goSceneParent.transform.childCount; i++)
		{
			Transform Direct_Obj = this._goSceneParent.transform.FindChild("Direct_" + i.ToString("000"));
			if (Direct_Obj != null)
			{
				_directs.Add(Direct_Obj.GetComponent<Direct_Root>());
			}
		}
	}

	public void Destory()
	{
		GameObject.Destroy(this.gameObject);
	}

	public IEnumerator DirectStart(UnitState me, UnitState target , int number = -1)
	{
		if (_directs.Count > 0)
		{
			// With MultiTarget set and no explicit number, scene 0 is used; an explicit number is
			// taken as is and must be a valid index into _directs.
			if (this.MultiTarget == true && number == -1)
			{
				_i32DirectIndex = 0;
			}
			else
			{
				if (number >= 0)
				{
					_i32DirectIndex = number;
				}
				else
				{
					// The int Range excludes the upper bound, so the last scene and scene 0 are
					// never picked at random unless only one scene exists; index 3 is moved to 2,
					// so 3 is never used either.
					this._i32DirectIndex = UnityEngine.Random.Range(1, this._directs.Count - 1);
					if (this._i32DirectIndex == 3)
						this._i32DirectIndex--;
					if (this._i32DirectIndex >= this._directs.Count)
						this._i32DirectIndex = 0;
				}
			}
			IEvent iEvent = _directs[_i32DirectIndex] as IEvent;
			yield return StartCoroutine(iEvent.DirectStart(me, target));
		}

		// Finish is set even when no scene exists, so a later DirectEnd still clears Use.
		this.Finish = true;
		this.MultiTarget = false;
	}

	public IEnumerator DirectEnd()
	{
		if ( this.Finish == true && this.Use == true)
		{
			if (_directs.Count > 0)
			{
				IEvent iEvent = _directs[_i32DirectIndex] as IEvent;
				if (this.Die == true)
				{
					yield return StartCoroutine(iEvent.DirectDie());
				}
				yield return StartCoroutine(iEvent.DirectEnd());
			}
			
			this.Finish = false;
			this.Use = false;
		}
		
		// Die is cleared on every call, and StartDeath runs one frame later whether or not a scene
		// played.
		this.Die = false;

		//다이렉트 종료 시 몬스터 가짜 시체를 먼저 없애고 진짜 시체를 생성한다.
		yield return null;
		BattleManager.Instance.StartDeath();
	}

	public void SetHit()
	{
		if (_directs.Count > 0)
		{
			IEvent iEvent = _directs[_i32DirectIndex] as IEvent;

			StartCoroutine(iEvent.DIrectHit());
		}
	}
}
