/*
 * Serializable settings for one projectile combo. The effect starts at the caster's tPosType point
 * and flies to the target's tTargetPosType point at fFireSpeed. Clear resets to centre points,
 * zero speed, unit scale and no delay.
 */
using System;
using UnityEngine;

[Serializable]
public class FireCombo
{
	public GameObject goEffect;
	public float fDelay;
	public float fLifeTime;
	public EffectPosition tPosType;
	public EffectPosition tTargetPosType;
	public Vector3 v3AddPos;
	public Vector3 v3Scale;
	public float fParicleSize;
	public float fFireSpeed;
	public bool bNonScale;

	public FireCombo()
	{
		Clear();
	}

	public void Clear()
	{
		goEffect = null;
		fDelay = 0;
		fLifeTime = 0;
		tPosType = EffectPosition.Center;
		tTargetPosType = EffectPosition.Center;
		v3AddPos = Vector3.zero;
		v3Scale = Vector3.one;
		fFireSpeed = 0;
		fParicleSize = 1;
		bNonScale = false;
	}
}
