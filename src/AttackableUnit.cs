/*
 * Holds a unit's target, extra targets and an attack tile index, initially -1.
 */
using UnityEngine;
using System.Collections.Generic;
public class AttackableUnit {

    public UnitState target;
    public List<UnitState> multiTarget = new List<UnitState>();
    public int attackTile = -1;
}
