/*
 * Holds a tile's UnitState, null after construction, and its world position, both settable through
 * properties.
 */
using UnityEngine;

public class TileInfo {
    UnitState _unit;
    Vector3 _v3Pos;

    public TileInfo()
    {
        _unit = null;
    }

    public UnitState Unit {
        get { return this._unit; }
        set { this._unit = value; }
    }

    public Vector3 TilePosition {
        get { return this._v3Pos; }
        set { this._v3Pos = value; }
    }
}
