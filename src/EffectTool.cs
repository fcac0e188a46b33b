/*
 * Plain data holders for effects. They are a bundle of values passed when an effect ends, a
 * serializable setup for one effect, and a sound paired with a bomb combo list.
 */
using System.Collections.Generic;
using UnityEngine;

#region EffectParam
public struct EffectEndParam
{
	public int nCurrCombo;
	public GameObject goEffect;
	public GameObject goTarget;
	public SoundData soundInfo;
	public List<BombCombo> listBomb;
	
	public EffectEndParam(int currCombo, GameObject effect, GameObject target, SoundData sound, List<BombCombo> bombList)
	{
		this.nCurrCombo = currCombo;
		this.goEffect = effect;
		this.goTarget = target;
		this.soundInfo = sound;
		this.listBomb = bombList;
	}
}
#endregion
#region EffectData
[System.Serializable]
public class EffectData
{
	public GameObject goEffect;
	public float fDelay;
	public float fLifeTime;
	public EffectPosition tPosType;
	public Vector3 v3AddPos;
	public Vector3 v3Scale;
	public float fParicleSize;
	public bool bNonScale;
	
	/// <summary>
	/// The constructor defers to Clear, so new and reset instances share the same defaults: no
	/// effect, no delay, Center position, unit scale and particle size 1.
	/// </summary>
	public EffectData()
	{
		Clear();
	}
	
	public void Clear()
	{
		goEffect = null;
		fDelay = 0;
		fLifeTime = 0;
		tPosType = EffectPosition.Center;
		v3AddPos = Vector3.zero;
		v3Scale = Vector3.one;
		fParicleSize = 1.0f;
		bNonScale = false;
	}
}
#endregion

#region BombData
[System.Serializable]
public class BombData
{
	/// <summary>
	/// Both members start as new instances, so a freshly created BombData never holds null here.
	/// </summary>
	public SoundData SoundInfo = new SoundData();
	public List<BombCombo> BombList = new List<BombCombo>();
}
#endregion
