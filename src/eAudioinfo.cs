/*
 * Indices of the audio info fields, counting up from e00_key at 0 through e05_loop at 5.
 */
using UnityEngine;

public enum eAudioinfo
{
	e00_key,
	e01_domain,
	e02_category,
	e03_address,
	e04_volume,
	e05_loop,
	/// <summary>
	/// e99_MAX gets the value 6, which equals the count of fields before it.
	/// </summary>
	e99_MAX,
}
