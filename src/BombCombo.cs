/*
 * Serializable settings for one burst effect spawned on each target. Clear restores the defaults:
 * centre placement, unit scale, particle size 1, and no delay or lifetime.
 */
using System;
using UnityEngine;

[Serializable]
public class BombCombo
{
	public GameObject goEffect;
	public float fDelay;
	public float fLifeTime;
	public EffectPosition tPosType;
	public Vector3 v3AddPos;
	public Vector3 v3Scale;
	public float fParicleSize;
	public bool bNonScale;

	public BombCombo()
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
		fParicleSize = 1;
		bNonScale = false;
	}
}
