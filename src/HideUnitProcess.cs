/*
 * Hides every living unit that has no part in a skill, then brings them back. StartHideUnit moves
 * each unit other than the caster, main target and skill targets under the scene's hide transform.
 * EndHideUnit, which only acts after StartHideUnit has set Play, uses the same exclusions to
 * return those units to the unit parent at their tile positions.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HideUnitProcess : MonoSingleton<HideUnitProcess>
{
	public bool Play = false;

	private UnitState _me;
	private UnitState _target;
	private List<UnitState> _list = new List<UnitState>();

	void Awake()
	{
		transform.parent = MonoSingleton<BattleManager>.Instance.transform;
	}
	
	public IEnumerator StartHideUnit( UnitState me, UnitState target, List<UnitState> list )
	{
		_me = me;
		_target = target;
		// The caller's list is stored by reference, so the Clear in EndHideUnit empties the
		// caller's list as well.
		_list = list;

		foreach( UnitState unit in MonoSingleton<BattleManager>.Instance.UnitList )
		{
			if( unit.IsDeath == true )
			{
				LogManager.LogError( "[StartHideUnit] unit is death" );
				continue;
			}

			if( _me == unit )		// 스킬 사용하는 유닛(me)
				continue;

			if( _target == unit )	// 주 타겟(target)
				continue;

			if( _list.Contains( unit ) )	// 스킬에 대한 전체 타겟들
				continue;

			unit.transform.parent = BattleScene.Instance.UnitHide;
			unit.transform.localPosition = Vector3.zero;
		}

		Play = true;

		yield return null;
	}

	public void EndHideUnit()
	{
		if( Play == false )
			return;

		foreach( UnitState unit in MonoSingleton<BattleManager>.Instance.UnitList )
		{
			// A unit that dies while hidden is logged and left under the hide transform.
			if( unit.IsDeath == true )
			{
				LogManager.LogError( "[EndHideUnit] unit is death" );
				continue;
			}
			
			if( _me == unit )		// 스킬 사용하는 유닛(me)
				continue;
			
			if( _target == unit )	// 주 타겟(target)
				continue;
			
			if( _list.Contains( unit ) )	// 스킬에 대한 전체 타겟들
				continue;

			unit.transform.parent = BattleScene.Instance.UnitParent;

			int nTileSize = (int)unit.TileSize - 1;
			Vector3 vPos = MonoSingleton<TileManager>.Instance.GetTilePosition( unit.TileIndex );
			// A unit larger than one tile is shifted 0.6 units per extra tile. For example,
			// TileSize 3 gives an offset of +1.2 on x and -1.2 on z from its tile position.
			vPos.x += 0.6f * nTileSize;
			vPos.z -= 0.6f * nTileSize;
			unit.transform.localPosition = vPos;
		}

		Play = false;
		
		_list.Clear();
	}
}
