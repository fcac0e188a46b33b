/*
 * Creates a unit's floating name and health display and passes updates to it. CreateUIName spawns
 * the battlename prefab under the BATTLE_NAME panel and anchors it to the target's EffectDummy top
 * and center points. Every setter passes straight through to the created UIName, so it must run
 * before any of them. Destroying this component also destroys the name object.
 */
using UnityEngine;

public class Play_Data : MonoBehaviour
{
	[SerializeField] private UIName _uiName = null;
	public UIName uiName { get { return _uiName; } }

	void OnDestroy()
	{
		// The name object is parented under the UI panel rather than this object, so it has to be
		// destroyed explicitly.
		if( _uiName && _uiName.gameObject )
		{
			Destroy( _uiName.gameObject );
			_uiName = null;
		}
	}

	public void CreateUIName( Transform target, bool IsAllience )
	{
		EffectDummy effect = target.GetComponent<EffectDummy>();
		GameObject goBattleNameParent = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.BATTLE_NAME ).gameObject;
		GameObject goBattleName = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "prefab/ui_icon/", "battlename", goBattleNameParent );
		_uiName = goBattleName.GetComponent<UIName>();

		// 체력바, 이름
		if( _uiName != null )
		{
			// BattleManager's UINameIndex is post-incremented, so each new name gets one more
			// depth than the last and draws above names created earlier.
			_uiName.UIPanel.depth = goBattleNameParent.GetComponent<UIPanel>().depth + MonoSingleton<BattleManager>.Instance.UINameIndex++;
			_uiName.NamePos = effect.DmTop.transform;
			_uiName.CenterPos = effect.DmCenter.transform;

			// 레드, 그린
			if( IsAllience == true )
			{
				// Allies are shown in green and enemies in red.
				_uiName.SetColor( Color.green );
			}
			else
			{
				_uiName.SetColor( Color.red );
			}
		}

		// The marker placed on the EffectDummy top point holds a reference back to the spawned
		// name object.
		UIName_Dm comp = effect.DmTop.AddComponent<UIName_Dm>();
		comp.goUIName = goBattleName;
	}

	public void SetLevel( short level )
	{
		_uiName.SetLevel( level );
	}

	public void SetHP( float hp )
	{
		_uiName.SetHP( hp );
	}

	public void SetDamage( int damage, bool isCritical )
	{
		_uiName.SetDamage( damage, isCritical );
	}

	public void SetStateAtTop( DamageType type )
	{
		_uiName.SetStateAtTop( type );
	}

	public void SetDamageState( int value, DamageType type, bool isCritical = false )
	{
		_uiName.SetDamageState( value, type, isCritical );
	}
	
	public void SetHeal( int value, DamageType type )
	{
		_uiName.SetHeal( value, type );
	}

	public void SetStateAtCenter( EffectType type )
	{
		_uiName.SetStateAtCenter( type );
	}

	public void SetDamageStateAtCenter( int value, EffectType type )
	{
		_uiName.SetDamageStateAtCenter( value, type );
	}
		
	public short SetExp( short level, long exp, long expNext, UnitType unitType )
	{
		return _uiName.SetExp( level, exp, expNext, unitType );
	}

	public void SetLevelUp()
	{
		_uiName.SetLevelUp();
	}

	public void UpdateBuffIcons( UnitState unit )
	{
		_uiName.UpdateBuffIcons( unit );
	}

	public void UpdateBuffIcons( short skillIndex, bool isClear )
	{
		_uiName.UpdateBuffIcons( skillIndex, isClear );
	}
}
