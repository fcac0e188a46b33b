/*
 * Sets the start color of every listed particle system to the color UtilityColor gives for the
 * grade.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectChangeColor : MonoBehaviour
{
	public List<ParticleSystem> particles = new List<ParticleSystem>();

	public void SetGradeColor(byte grade_current)
	{
		foreach(ParticleSystem particle in particles)
			particle.startColor = UtilityColor.GetGradeColor(grade_current);
	}
}
