/*
 * Serializable sound cue holding a name, a delay and a play length. An empty name means nothing is
 * played.
 */
using System;

[Serializable]
public class SoundData
{
	public string strName;
	public float  fDelayTime;
	public float  fLifeTime;

	public SoundData()
	{
		Clear();
	}

	public void Clear()
	{
		strName = string.Empty;
		fDelayTime = 0;
		fLifeTime = 0;
	}
}
