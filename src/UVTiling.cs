/*
 * Steps a UITexture through a sprite sheet of _nTileX by _nTileY cells, one cell per second. It
 * goes left to right from the top row downward, loops, and skips cells whose index is listed in
 * _NotUses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UVTiling : MonoBehaviour 
{
	[SerializeField]
	private UITexture _tex;
	[SerializeField]
	private int _nTileX;
	[SerializeField]
	private int _nTileY;

	private float _fUVX = 0;
	private float _fUVY = 0;
	private int   _nMaxTileCount = 0;

	[SerializeField]
	private List<int> _NotUses  = new List<int>();

	void Awake()
	{
		if (_tex == null)
		{
			_tex = GetComponent<UITexture>();
		}
	}
	
	void OnDestroy()
	{
		_tex = null;
		_NotUses.Clear();
	}

	void Start()
	{
		// Tile counts must be non-zero. For example, 4 by 2 gives cells 0.25 wide and 0.5 high, 8
		// in total.
		_fUVX = 1.0f / _nTileX;
		_fUVY = 1.0f / _nTileY;

		_nMaxTileCount = _nTileX * _nTileY;

		StartCoroutine(UVAnimation());
	}

	IEnumerator UVAnimation()
	{
		if(_tex != null)
		{
			int _nUsedTileCount = 0;

			int nCurrX = 0;
			// Starts at the top row, because UV y grows upward.
			int nCurrY = _nTileY-1;

			while(true)
			{
				Rect uvRect = _tex.uvRect;

				uvRect.x = nCurrX * _fUVX;
				uvRect.y = nCurrY * _fUVY;
				++nCurrX;

				if(nCurrX == _nTileX)
				{
					nCurrX = 0;
					--nCurrY;
					if(nCurrY < 0)
					{
						nCurrY = _nTileY-1;
					}
                }

				// The index counts cells in playback order from 0 and wraps at the total. A listed
				// cell is passed over with no wait, so its frame is never shown.
				bool bNotUse = _NotUses.Contains(_nUsedTileCount++);
				if(_nUsedTileCount >= _nMaxTileCount)
				{
					_nUsedTileCount = 0;
				}
				if(bNotUse)
				{
					continue;
				}

				_tex.uvRect = uvRect;

				yield return new WaitForSeconds(1.0f);
			}
		}
	}
}
