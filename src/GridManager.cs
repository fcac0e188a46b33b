/*
 * Keeps one grid-cell effect per unit, keyed by the unit's instance ID and parented under this
 * manager, which sits under BattleManager. SetUnitGrid creates the cell hidden, SetActiveGrid
 * shows or hides it, and DeathUnit destroys it and forgets the ID. Calls for IDs already present
 * or missing do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridManager : MonoSingleton<GridManager>
{
	private Dictionary<int, GridEffect> _UnitGrid = new Dictionary<int, GridEffect>();

	void Awake()
	{
		transform.parent = MonoSingleton<BattleManager>.Instance.transform;
	}

	public void SetUnitGrid( UnitState state )
	{
		int nId = state.GetInstanceID();
		
		if( !_UnitGrid.ContainsKey( nId ) )
		{
			GameObject goGrid = null;
			
			// 플레이어
			if( state.IsAllience == true )
			{
				// Allied units get the player cell prefab and all others get the enemy one.
				goGrid = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/Cell/", "cell_player_ef", gameObject );
			}
			// 적
			else
			{
				goGrid = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/Cell/", "cell_enemy_ef", gameObject );
			}

			goGrid.SetActive( false );
			
			GridEffect grid = goGrid.GetComponent<GridEffect>();
			grid.tfUnit = state.transform;
			// The cell is sized from the unit's tile size cast to a byte. It is then placed at its
			// default position next to the unit's transform.
			grid.SetScale( (byte)state.TileSize );
			grid.SetDefaultPosition();
			
			_UnitGrid.Add( nId, grid );
		}
	}

	public void SetActiveGrid( UnitState state, bool isShow )
	{
		int nId = state.GetInstanceID();
		
		if( _UnitGrid.ContainsKey( nId ) )
		{
			_UnitGrid[ nId ].gameObject.SetActive( isShow );
		}
	}

	public void DeathUnit( UnitState unit )
	{
		int nId = unit.GetInstanceID();
		
		if( _UnitGrid.ContainsKey( nId ) )
		{
			Destroy( _UnitGrid[ nId ].gameObject );
			
			_UnitGrid.Remove( nId );
		}
	}
}
