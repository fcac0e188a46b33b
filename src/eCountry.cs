/*
 * Country choice stored in one byte: Eng is 0, Kor 1 and Ina 2.
 */
using UnityEngine;

public enum eCountry : byte
{
	Eng,
	Kor,
	Ina
}
