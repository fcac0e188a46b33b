/*
 * Keeps a 5-column by 8-row battle grid that records which unit occupies each tile, and uses it to
 * place and move units and to plan AI turns. Tiles are addressed as index = row * 5 + column. A
 * unit of TileSize n covers an n-by-n block that runs from its anchor tile toward lower row
 * numbers and higher column numbers. GetMoveListNTarget runs a breadth-first search from the
 * caster, building PathTree nodes in _dicPath with _checkList as the queue. It gathers candidates
 * into _targetList through the attack-range patterns, adds splash units through the skill-range
 * patterns, picks one with GetBestUnit and turns its path into a move list. These buffers are
 * shared fields, so searches must not interleave, and Initialize must run before any method
 * touches the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : MonoSingleton<TileManager> {
    /// <summary>
    /// Indexed [row, column], the reverse of the (x, y) order most methods take, so every lookup
    /// swaps them: tile index 13 is row 2, column 3, read as _aTileInfo[2, 3].
    /// </summary>
    private TileInfo[,]         _aTileInfo ;
    /// <summary>
    /// Set only by GetMoveListNTarget and read by GetBestUnit's distance tie-break; GetBestUnit is
    /// only called from GetMoveListNTarget after this has been assigned.
    /// </summary>
    private UnitState           _caster ;
    /// <summary>
    /// Board size in tiles; all index arithmetic divides and takes remainders by MAX_TILE_X, so
    /// changing it renumbers every tile index.
    /// </summary>
    private readonly int       MAX_TILE_X = 5;
    private readonly int       MAX_TILE_Y = 8;

    /// <summary>
    /// Maps tile index to its PathTree node in the current search; a key being present means the
    /// tile was already reached, which is how SearchOneTile avoids revisits and Dictionary.Add
    /// avoids duplicate keys.
    /// </summary>
    private Dictionary<int,PathTree>        _dicPath = new Dictionary<int, PathTree>();

    /// <summary>
    /// Breadth-first queue: InsertOpenTile appends each new tile and GetMoveListNTarget walks it by
    /// index while it keeps growing, so tiles are handled in order of step count.
    /// </summary>
    private List<int>                       _checkList = new List<int>();

    /// <summary>
    /// One AttackableUnit per candidate found by the range checks; cleared at the start of
    /// GetMoveListNTarget, while CheckCounterAttack adds to it without clearing.
    /// </summary>
    private List<AttackableUnit>            _targetList = new List<AttackableUnit>();

	// Use this for initialization
    private void Awake() {
        // Reparents this object under the BattleManager singleton on wake, so
        // BattleManager.Instance must already be resolvable then.
        transform.parent = BattleManager.Instance.transform;
    }

    /// <summary>
    /// Builds a fresh grid of empty tiles spaced 1.2 units apart: column j maps to x = j * 1.2 and
    /// row i to z = i * 1.2, so tile 13 (row 2, column 3) sits at (3.6, 0, 2.4). Calling it again
    /// discards all occupancy.
    /// </summary>
    public void Initialize() {
        _aTileInfo = new TileInfo[MAX_TILE_Y, MAX_TILE_X];
        for (int i = 0; i < MAX_TILE_Y; ++i) {
            for (int j = 0; j < MAX_TILE_X; ++j)
            {
                _aTileInfo[i, j] = new TileInfo();
                _aTileInfo[i, j].TilePosition = new Vector3(j * 1.2f, 0, i * 1.2f);
            }
        }
    }

    /// <summary>
    /// Empties every tile's occupant but keeps the TileInfo objects and their positions, unlike
    /// Initialize, which replaces them.
    /// </summary>
    public void ClearTileInfo() {
        for (int i = 0 ; i < MAX_TILE_Y ; ++i) {
            for (int j = 0 ; j < MAX_TILE_X ; ++j) {
                _aTileInfo[i, j].Unit = null;
            }
        }
    }

    /// <summary>
    /// Places a unit on its start tile by writing it into every cell of its footprint, recording
    /// its tile index and moving its transform there, either through an iTween move or an instant
    /// jump. Placement stops as soon as a footprint cell belongs to a different unit; cells already
    /// holding this same unit pass the check.
    /// </summary>
    public void ArrangementUnit(UnitState unitState, bool next = false) {
        int tileIndex = unitState.StartTile;

        // Start tiles of these two unit types carry an offset: values of 35 or more lose 35 and
        // smaller ones lose 25, so 37 becomes 2 (row 0, column 2) and 30 becomes 5 (row 1, column
        // 0). Anything below 25 turns negative and the unit is not placed.
        if (unitState.ThisUnitType == UnitType.OtherMercenary || unitState.ThisUnitType == UnitType.OtherPlayer) {
            if (tileIndex >= 35) {
                tileIndex -= 35;
            }
            else {
                tileIndex -= 25;
            }
        }

        if (tileIndex < 0) {
            return ;
        }

        // Anchor column and row; the loops below cover rows targetYPos down to targetYPos -
        // tileSize + 1 and columns up to targetXPos + tileSize - 1 with no bounds checks, so the
        // start tile must leave room for the whole block.
        int targetXPos = tileIndex % MAX_TILE_X;
        int targetYPos = tileIndex / MAX_TILE_X;
        int tileSize = (int)unitState.TileSize;
        for (int i = 0 ; i < tileSize ; ++i) {
            for (int j = 0 ; j < tileSize ; ++j) {
                if (_aTileInfo[targetYPos - i, targetXPos + j].Unit != null) {
                    if (_aTileInfo[targetYPos - i, targetXPos + j].Unit != unitState) {
                        return ;
                    }
                }
                _aTileInfo[targetYPos - i, targetXPos + j].Unit = unitState;
            }
        }

        // Moves the transform to the middle of a multi-tile block: each extra tile adds half a
        // spacing (0.6) in x and removes it in z, matching the footprint's growth. A 2x2 unit
        // anchored at row 3, column 1 (tile position 1.2, 0, 3.6) ends at (1.8, 0, 3.0), the
        // centre of its four tiles.
        Vector3 fixPosition = Vector3.zero;
        if (tileSize > 1) {
            tileSize--;
            fixPosition.x += tileSize * 0.6f;
            fixPosition.z -= tileSize * 0.6f;
        }

        // Rebuilt from row and column, which equals the offset-adjusted index, so TileIndex holds
        // the grid index even when StartTile carries the offset.
        unitState.TileIndex = targetYPos * MAX_TILE_X + targetXPos;
        // Only alliance units placed with next set are animated, at speed 4 with linear easing;
        // every other case snaps the local position straight to the tile.
        if (next && unitState.IsAllience) {
            Vector3 position = _aTileInfo[targetYPos, targetXPos].TilePosition + fixPosition;
            
            iTween.MoveTo(unitState.gameObject, iTween.Hash("position", position, "speed", 4.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
        }
        else {
            unitState.transform.localPosition = _aTileInfo[targetYPos, targetXPos].TilePosition + fixPosition;
        }
    }

    /// <summary>
    /// Splits a flat index into row and column without a range check, so -1 or any index of 40 or
    /// more makes the array access throw.
    /// </summary>
    public TileInfo GetTileInfo(int tileIndex) {
        int xPos = tileIndex % MAX_TILE_X;
        int yPos = tileIndex / MAX_TILE_X;
        
        return _aTileInfo[yPos, xPos];
    }

    /// <summary>
    /// Takes column first, then row, and swaps them for the [row, column] array.
    /// </summary>
    public TileInfo GetTileInfo(int xPos, int yPos) {
        return _aTileInfo[yPos, xPos];
    }

    /// <summary>
    /// Scans rows from 0 upward, columns left to right, and returns the first cell holding the
    /// unit, or null when it is not on the grid. For a multi-tile unit that is the lowest row and
    /// leftmost column of its block, not its anchor: a 2x2 unit anchored at index 7 (row 1, column
    /// 2) is found at index 2.
    /// </summary>
    public TileInfo GetTileInfo(UnitState unit) {
        for (int i = 0 ; i < MAX_TILE_Y ; ++i) {
            for (int j = 0 ; j < MAX_TILE_X ; ++j) {
                if (_aTileInfo[i, j].Unit == unit) {
                    return _aTileInfo[i, j];
                }
            }
        }

        return null;
    }

    public Vector3 GetTilePosition(int tileIndex) {
        // Negative indexes return Vector3.zero instead of throwing, so -1 can stand for no tile;
        // indexes of 40 or more still throw.
        if (tileIndex < 0) {
            return Vector3.zero;
        }
        int xPos = tileIndex % MAX_TILE_X;
        int yPos = tileIndex / MAX_TILE_X;

        return _aTileInfo[yPos, xPos].TilePosition;
    }

    /// <summary>
    /// Clears the footprint of the unit standing on tileIndex using that unit's TileSize; the index
    /// must be its anchor, because the block is cleared downward and rightward from it. An empty
    /// tile leaves the grid unchanged.
    /// </summary>
    public void DeathUnit(int tileIndex) {
        int xPos = tileIndex % MAX_TILE_X;
        int yPos = tileIndex / MAX_TILE_X;

        if (_aTileInfo[yPos, xPos].Unit == null) {
            return ;
        }

        int tileSize = (int)_aTileInfo[yPos, xPos].Unit.TileSize;
        for (int i = 0 ; i < tileSize ; ++i) {
            for (int j = 0 ; j < tileSize ; ++j) {
                _aTileInfo[yPos - i, xPos + j].Unit = null;
            }
        }
    }

    /// <summary>
    /// Builds a walk of up to MaxMoveCount single steps into moveList without touching the grid.
    /// Each step looks only at the current tile's four neighbours: while the walk is away from the
    /// unit's StartTile it takes the neighbour nearest to StartTile's position, otherwise a random
    /// one.
    /// </summary>
    public void GetScareMoveTile(UnitState unit, ref List<int> moveList) {
        moveList.Clear();

        int startTile   = unit.TileIndex;
        int yPos;

        for (int i = 0 ; i < unit.MaxMoveCount ; ++i) {
            // Both search buffers are reset every step, so a step's choice depends only on the
            // tile it starts from.
            _dicPath.Clear();
            _checkList.Clear();

            // The variable named yPos holds the column (index % 5) and xPos the row;
            // SearchAroundTile takes them in that order as its x and y, so it still receives
            // column then row.
            yPos = startTile % MAX_TILE_X;
            int xPos = startTile / MAX_TILE_X;
            // A parent index of -1 makes every free neighbour its own step-0 root. The current
            // tile is not inserted and earlier tiles are not excluded, so the walk can step back
            // onto a tile it just left. The unit's own cells count as free.
            SearchAroundTile(unit, yPos, xPos, (int)unit.TileSize, -1);


            // No free neighbour ends the walk early, so moveList can hold fewer than MaxMoveCount
            // tiles.
            if (_dicPath.Count == 0) {
                break;
            }

            Dictionary<int,PathTree>.KeyCollection.Enumerator iter = _dicPath.Keys.GetEnumerator();

            // Distance is measured between tile world positions, and the strict less-than keeps
            // the first neighbour in the dictionary's enumeration order on a tie. Setting
            // startTile to -1 first makes the first neighbour the initial best.
            if (startTile != unit.StartTile) {
                startTile = -1;
                float distance = 0.0f;
                Vector3 startPos = GetTilePosition(unit.StartTile);

                while (iter.MoveNext()) {
                    Vector3 targetPos = GetTilePosition(iter.Current);
                    
                    float tempDistance = Vector3.Distance(startPos, targetPos);
                    if (startTile < 0 || tempDistance < distance) {
                        startTile = iter.Current;
                        distance = tempDistance;
                    }
                }
            }
            else {
                // Integer Random.Range excludes the upper bound, so the value is 0 to Count - 1;
                // the loop skips that many keys and takes the next, e.g. with three neighbours a
                // roll of 2 picks the third key.
                int iRandomValue = UnityEngine.Random.Range(0, _dicPath.Count);
                int iIndex = 0;
                while (iter.MoveNext()) {
                    if (iIndex < iRandomValue) {
                        iIndex++;
                    }
                    else {
                        startTile = iter.Current;
                        break;
                    }
                }
            }


            // The chosen tile also becomes the origin of the next step.
            moveList.Add(startTile);
        }
    }

    /// <summary>
    /// Plans an AI action: finds candidates reachable within the move budget, picks one with
    /// GetBestUnit and fills moveList with the tiles to walk through, start tile excluded. Returns
    /// the chosen entry, or null when nothing qualifies or when the path uses the unit's full
    /// MaxMoveCount, in which case moveList still holds the walk. maxMoveCount caps how deep the
    /// search expands; unit.MaxMoveCount decides when a pick is tried and how long the returned
    /// path may be.
    /// </summary>
    public AttackableUnit GetMoveListNTarget(int maxMoveCount, UnitState unit, SkillInfo skillInfo, bool isForce, eSkillPriority priority, ref List<int> moveList) {
        moveList.Clear();
        _targetList.Clear();
        _dicPath.Clear();
        _checkList.Clear();
        _caster = unit;

        // Self skills end here: the caster is the sole candidate, party members inside the skill
        // range around it become splash targets, and moveList stays empty.
        if (skillInfo.tTargetType == TargetType.Self) {
            AttackableUnit attackUnit = new AttackableUnit();
            attackUnit.target = unit;
            GetMultiTarget(unit, unit, skillInfo.tSkillRange, TargetType.Party, ref attackUnit);
            _targetList.Add(attackUnit);

            return GetBestUnit(isForce, priority, skillInfo);
        }
        else if (skillInfo.tTargetType == TargetType.Party) {
            AttackableUnit attackUnit = new AttackableUnit();
            attackUnit.target = unit;
            attackUnit.attackTile = unit.TileIndex;
            GetMultiTarget(unit, unit, skillInfo.tSkillRange, TargetType.Party, ref attackUnit);
            _targetList.Add(attackUnit);
        }

        int tileSize = (int)unit.TileSize;
        // As in GetScareMoveTile, yPos holds the column and xPos the row, and both are passed on
        // in the callees' (x, y) order.
        int yPos = unit.TileIndex % MAX_TILE_X;
        int xPos = unit.TileIndex / MAX_TILE_X;

        // Makes the caster's tile the step-0 root and the first queue entry, so candidates hit
        // from the current tile get an empty path.
        InsertOpenTile(yPos, xPos, -1);

        // Gathers candidates reachable without moving before any step is considered.
        GetTargetInRange(unit, skillInfo.tAttackRange, skillInfo.tSkillRange, yPos, xPos, skillInfo.tTargetType);

        AttackableUnit bestUnit = null;

        // No search runs when either move limit is zero, leaving only the current-tile candidates.
        if(unit.MaxMoveCount > 0 && maxMoveCount > 0) {
            // Seeds the step-1 neighbours under the caster's tile before the queue loop starts.
            SearchAroundTile(unit, yPos, xPos, tileSize, unit.TileIndex);

            int checkPoint;
            // Count is reread on every pass, so tiles that SearchAroundTile appends inside the
            // loop are processed in turn. When a node is handled, each of its children is checked
            // for targets and expanded, so targets from step k + 1 tiles are collected while
            // step-k nodes are processed.
            for (int i = 0 ; i < _checkList.Count ; ++i) {
                checkPoint = _checkList[i];
                PathTree nowPath = _dicPath[checkPoint];

                // Once the node being handled is at step MaxMoveCount - 1 or deeper, a pick is
                // tried on the candidates gathered so far, and the search stops at the first
                // success; each try draws new random numbers. With MaxMoveCount 1 this fires on
                // the root, before any neighbour's targets have been checked.
                if (nowPath.step >= unit.MaxMoveCount - 1) {
                    bestUnit = GetBestUnit(isForce, priority, skillInfo);
                    if (bestUnit != null) {
                        break ;
                    }
                }


                // Depth limit: a node at step maxMoveCount is not expanded, and since nodes arrive
                // in step order, no later node is either.
                if (nowPath.step >= maxMoveCount) {
                    break;
                }

                for (int j = 0 ; j < nowPath.child.Count ; ++j) {
                    int index = nowPath.child[j];

                    yPos = index % MAX_TILE_X;
                    xPos = index / MAX_TILE_X;

                    GetTargetInRange(unit, skillInfo.tAttackRange, skillInfo.tSkillRange, yPos, xPos, skillInfo.tTargetType);

                    SearchAroundTile(unit, yPos, xPos, tileSize, index);
                }
            }
        }

        // Falls back to choosing among every candidate gathered when the loop ended without a
        // pick.
        if (bestUnit == null) {
            bestUnit = GetBestUnit(isForce, priority, skillInfo);
        }

        if (bestUnit != null) {
            // Follows parent links from the attack tile back toward the root and prepends each
            // tile, stopping before the step-0 start: a target hit from a step-2 tile reached via
            // 12 then 17 gives moveList [12, 17].
            PathTree nowPath = _dicPath[bestUnit.attackTile];
            while (nowPath != null && nowPath.step > 0) {
                moveList.Insert(0, nowPath.value);
                nowPath = nowPath.parent;
            }

            // A path as long as MaxMoveCount or longer drops the target but keeps the walk: with
            // MaxMoveCount 2, [12, 17] returns null with moveList [12, 17], and a three-tile path
            // is cut to its first two tiles.
            if (moveList.Count >= unit.MaxMoveCount) {
                bestUnit = null;
            }

            if (moveList.Count > unit.MaxMoveCount) {
                moveList.RemoveRange(unit.MaxMoveCount, moveList.Count - unit.MaxMoveCount);
            }
        }

        return bestUnit; 
    }

    public AttackableUnit CheckCounterAttack(UnitState unit, UnitState attacker, SkillInfo skillInfo) {
        // Checks whether unit can strike back at attacker from where it stands. It runs its range
        // pattern on its current tile and returns the entry for attacker with its splash targets
        // cleared, or null when attacker is not listed. _targetList is added to, not cleared, so
        // entries already in it are searched too.
        int xPos = unit.TileIndex % MAX_TILE_X;
        int yPos = unit.TileIndex / MAX_TILE_X;

        GetTargetInRange(unit, skillInfo.tAttackRange, skillInfo.tSkillRange, xPos, yPos, skillInfo.tTargetType);

        for (int i = 0 ; i < _targetList.Count ; ++i) {
            if (_targetList[i].target == attacker) {
                _targetList[i].multiTarget.Clear();
                return _targetList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Tries the four neighbours in the order row + 1, row - 1, column - 1, column + 1 and adds
    /// each one the footprint fits on. This order settles ties later, both for the
    /// nearest-neighbour pick in GetScareMoveTile and for the breadth-first order in
    /// GetMoveListNTarget.
    /// </summary>
    private void SearchAroundTile(UnitState unit, int xPos, int yPos, int tileSize, int parentIndex) {
        if (SearchOneTile(unit, xPos, yPos + 1, tileSize, parentIndex)) {
            InsertOpenTile(xPos, yPos + 1, parentIndex);
        }

        if (SearchOneTile(unit, xPos, yPos - 1, tileSize, parentIndex)) {
            InsertOpenTile(xPos, yPos - 1, parentIndex);
        }

        if (SearchOneTile(unit, xPos - 1, yPos, tileSize, parentIndex)) {
            InsertOpenTile(xPos - 1, yPos, parentIndex);
        }

        if (SearchOneTile(unit, xPos + 1, yPos, tileSize, parentIndex)) {
            InsertOpenTile(xPos + 1, yPos, parentIndex);
        }
    }

    /// <summary>
    /// Tells whether the unit could stand with its anchor on (xPos, yPos): the tile must not be in
    /// _dicPath yet, and every cell of the block below and to the right must be on the board and
    /// empty or held by this unit. An off-board column can alias a tile in another row, as x = -1,
    /// y = 1 gives index 4, but such a position fails either the visited check or the bounds loop.
    /// </summary>
    private bool SearchOneTile(UnitState unit, int xPos, int yPos, int tileSize, int parentIndex) {
        int index = yPos * MAX_TILE_X + xPos;

        if (_dicPath.ContainsKey(index)) {
            return false;
        }

        for (int i = 0 ; i < tileSize ; ++i) {
            int y = (yPos - i);
            if (y < 0 || y >= MAX_TILE_Y) {
                return false;
            }
            for (int j = 0 ; j < tileSize ; ++j) {
                int x = xPos + j;
                if (x >= MAX_TILE_X || x < 0) {
                    return false;
                }

                TileInfo tile = _aTileInfo[y, x];
                if (tile.Unit != null) {
                    if (tile.Unit != unit) {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Queues the tile and records its node: a negative parentIndex makes a step-0 root; otherwise
    /// the node sits under the parent at parent.step + 1 and joins the parent's child list, which
    /// GetMoveListNTarget expands. The parent must already be in _dicPath and the tile must not be,
    /// or the dictionary throws; SearchOneTile's visited check ensures the second.
    /// </summary>
    private void InsertOpenTile(int xPos, int yPos, int parentIndex) {
        int index = yPos * MAX_TILE_X + xPos;
        _checkList.Add(index);

        if (parentIndex < 0) {            
            _dicPath.Add(index, new PathTree(0, index, null));
        }
        else {
            PathTree parent = _dicPath[parentIndex];
            parent.child.Add(index);

            _dicPath.Add(index, new PathTree(parent.step + 1, index, parent));
        }    
    }

    /// <summary>
    /// Moves a unit's footprint on the grid only, leaving the transform alone. Clearing runs before
    /// writing, so cells shared by both footprints end up holding the unit: a 2x2 unit sliding one
    /// column right keeps its overlapping column. No bounds or occupancy checks are made, so both
    /// anchors must leave room for the block.
    /// </summary>
    public void UnitMove(UnitState unit, int tileSize, int newTile, int oldTile) {
        int xPos = oldTile % MAX_TILE_X;
        int yPos = oldTile / MAX_TILE_X;

        for (int i = 0 ; i < tileSize ; ++i) {
            for (int j = 0 ; j < tileSize ; ++j) {
                _aTileInfo[yPos - i, xPos + j].Unit = null;
            }
        }

        xPos = newTile % MAX_TILE_X;
        yPos = newTile / MAX_TILE_X;

        for (int i = 0 ; i < tileSize ; ++i) {
            for (int j = 0 ; j < tileSize ; ++j) {
                _aTileInfo[yPos - i, xPos + j].Unit = unit;
            }
        }
    }

    /// <summary>
    /// Adds every valid target the unit could hit from anchor (xPos, yPos) to _targetList, using
    /// the offset pattern chosen by attackRange. Patterns are built from cross rings (the four
    /// cells at one distance along row and column) and diagonal offsets, and an attackRange with no
    /// case adds nothing. rangeType is passed through so each new candidate also collects its
    /// splash targets.
    /// </summary>
    public void GetTargetInRange(UnitState unit, AttackRangeType attackRange, SkillRangeType rangeType, int xPos, int yPos, TargetType targetType) {
        switch (attackRange) {
        case AttackRangeType.Type_11110:
            Check_11110(unit, xPos, yPos, targetType, rangeType);       
            break;
        case AttackRangeType.Type_11210:
            Check_11210(unit, xPos, yPos, targetType, rangeType);    
            break;
        case AttackRangeType.Type_11220:
            Check_11220(unit, xPos, yPos, targetType, rangeType);     
            break;
        case AttackRangeType.Type_11230:
            Check_11230(unit, xPos, yPos, targetType, rangeType);

            break;
        case AttackRangeType.Type_11310:
            Check_11310(unit, xPos, yPos, targetType, rangeType);
            break;
        

        case AttackRangeType.Type_11400:
            Check_11400(unit, targetType, rangeType);
            break;

        case AttackRangeType.Type_21110:
            Check_21110(unit, xPos, yPos, targetType, rangeType);
            break;
        case AttackRangeType.Type_21210:
            Check_21210(unit, xPos, yPos, targetType, rangeType);
            break;
        case AttackRangeType.Type_21211:
            Check_21211(unit, xPos, yPos, targetType, rangeType);
            break;
        case AttackRangeType.Type_21212:
            Check_21212(unit, xPos, yPos, targetType, rangeType);
            break;
        case AttackRangeType.Type_21213:
            Check_21213(unit, xPos, yPos, targetType, rangeType);
            break;


        case AttackRangeType.Type_21220:
            Check_21220(unit, xPos, yPos, targetType, rangeType);

            break;
        case AttackRangeType.Type_21230:
            Check_21230(unit, xPos, yPos, targetType, rangeType);
            break;

        // 2X2 
        case AttackRangeType.Type_21400:
            Check_21400(unit, xPos, yPos, targetType, rangeType);
            break;
        case AttackRangeType.Type_21401:
            Check_21401(unit, xPos, yPos, targetType, rangeType);
            break;


        case AttackRangeType.Type_21402:
            Check_21402(unit, xPos, yPos, targetType, rangeType);

            break;
        case AttackRangeType.Type_21403:
            Check_21403(unit, xPos, yPos, targetType, rangeType);

            break;

        }
    }

    /// <summary>
    /// Adjacent cells only: the four orthogonal neighbours.
    /// </summary>
    private void Check_11110(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        CheckCrossType(unitState, xPos, yPos, targetType, rangeType, 1);

    }

    /// <summary>
    /// The four diagonal neighbours plus the cells two away in a straight line; the orthogonally
    /// adjacent cells are left out.
    /// </summary>
    private void Check_11210(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 1);
        CheckCrossType(unitState, xPos, yPos, targetType, rangeType, 2);
    }

    /// <summary>
    /// Straight lines out to two cells in each direction.
    /// </summary>
    private void Check_11220(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 2; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);
    }

    /// <summary>
    /// Straight lines at two and three, skipping the adjacent cells.
    /// </summary>
    private void Check_11230(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 2; i <= 3; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);
    }

    /// <summary>
    /// Straight lines out to two plus the diagonal neighbours: every cell within Manhattan distance
    /// 2.
    /// </summary>
    private void Check_11310(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 2; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);

        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 1);
    }

    /// <summary>
    /// Ignores any anchor and scans the whole board, recording the unit's current tile as the
    /// attack tile for every target, so candidates from it never require a move.
    /// </summary>
    private void Check_11400(UnitState unitState, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 0 ; i < MAX_TILE_Y ; ++i) {
            for (int j = 0 ; j < MAX_TILE_X ; ++j) {
                CheckAvailableTarget(unitState, unitState.TileIndex, j, i, targetType, rangeType);
            }
        }
    }

    /// <summary>
    /// The eight surrounding cells.
    /// </summary>
    private void Check_21110(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        CheckCrossType(unitState, xPos, yPos, targetType, rangeType, 1);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 1);
    }

    /// <summary>
    /// Cross rings to four plus the listed diagonals give every cell within Manhattan distance 4,
    /// since (2, 2), (1, 3) and (3, 1) each sum to 4.
    /// </summary>
    private void Check_21210(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 4; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);

        for (int i = 1; i <= 2; i++)
            for (int j = 1; j <= 2; j++)
                CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, i, j);

        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 3);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 3, 1);
    }

    /// <summary>
    /// Every cell within Manhattan distance 5 except the four straight-line cells at 5: the loop
    /// adds the unequal offsets up to 3, and the extra calls add (1, 1), (2, 2), (1, 4) and (4, 1).
    /// </summary>
    private void Check_21211(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 4; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);

        for (int i = 1; i <= 3; i++)
            for (int j = 1; j <= 3; j++)
            {
                if (i == j)
                    continue;
                CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, i, j);
            }

        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 1);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 2, 2);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 4);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 4, 1);
    }

    /// <summary>
    /// Straight lines only, out to five cells.
    /// </summary>
    private void Check_21212(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 5; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);
    }

    /// <summary>
    /// Straight lines only, out to six cells.
    /// </summary>
    private void Check_21213(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 6; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);
    }

    /// <summary>
    /// Every cell within Manhattan distance 3.
    /// </summary>
    private void Check_21220(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 3; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);

        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 1);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 2);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 2, 1);
    }

    /// <summary>
    /// Straight lines at two and three plus every diagonal offset summing to 3 or 4; adjacent
    /// cells, diagonal neighbours and straight cells at four are left out.
    /// </summary>
    private void Check_21230(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 2; i <= 3; i++)
            CheckCrossType(unitState, xPos, yPos, targetType, rangeType, i);

        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 2);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 1, 3);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 2, 1);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 2, 2);
        CheckDiagonalType(unitState, xPos, yPos, targetType, rangeType, 3, 1);
    }

    // 2X2 
    private void Check_21400(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        // For a 2x2 unit: the ring of twelve cells touching its block, eight along the edges and
        // four at the corners.
        CheckCrossType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 1);
    }

    /// <summary>
    /// Around a 2x2 block, every cell within Manhattan distance 3 of it except the straight-line
    /// cells at three.
    /// </summary>
    private void Check_21401(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 2; i++)
            CheckCrossType_2Tile(unitState, xPos, yPos, targetType, rangeType, i);

        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 1);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 2);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 2, 1);
    }

    /// <summary>
    /// Like Check_21401 but with edge rings out to three, covering every cell within Manhattan
    /// distance 3 of the block.
    /// </summary>
    private void Check_21402(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 3; i++)
            CheckCrossType_2Tile(unitState, xPos, yPos, targetType, rangeType, i);

        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 1);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 2);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 2, 1);
    }

    /// <summary>
    /// Every cell within Manhattan distance 4 of the 2x2 block.
    /// </summary>
    private void Check_21403(UnitState unitState, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType) {
        for (int i = 1; i <= 4; i++)
            CheckCrossType_2Tile(unitState, xPos, yPos, targetType, rangeType, i);

        for (int i = 1; i <= 2; i++)
            for (int j = 1; j <= 2; j++)
                CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, i, j);

        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 3, 1);
        CheckDiagonalType_2Tile(unitState, xPos, yPos, targetType, rangeType, 1, 3);
    }

    /// <summary>
    /// Checks the four cells at distance away along the row and column from (xPos, yPos) and
    /// records that tile's index as the attack tile; CheckAvailableTarget filters off-board cells.
    /// </summary>
    private void CheckCrossType(UnitState unit, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType, int away) {
        int index = yPos*MAX_TILE_X + xPos;

        CheckAvailableTarget(unit, index, xPos, yPos + away, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos, yPos - away, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos - away, yPos, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + away, yPos, targetType, rangeType);
    }

    /// <summary>
    /// Checks the four cells offset by awayX columns and awayY rows in each diagonal direction;
    /// calling with both (1, 2) and (2, 1) covers all eight knight-like offsets.
    /// </summary>
    private void CheckDiagonalType(UnitState unit, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType, int awayX, int awayY) {
        int index = yPos*MAX_TILE_X + xPos;

        CheckAvailableTarget(unit, index, xPos - awayX, yPos + awayY, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + awayX, yPos + awayY, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos - awayX, yPos - awayY, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + awayX, yPos - awayY, targetType, rangeType);
    }

    // 2X2 
    private void CheckCrossType_2Tile(UnitState unit, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType, int away) {
        // For a 2x2 block anchored at (xPos, yPos), covering columns xPos to xPos + 1 and rows
        // yPos - 1 to yPos, checks the two cells at distance away beyond each edge. With away 1
        // and anchor (1, 4), the cells below are (1, 2) and (2, 2).
        int index = yPos * MAX_TILE_X + xPos;

        CheckAvailableTarget(unit, index, xPos, yPos + away, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + 1, yPos + away, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos, yPos - away - 1, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + 1, yPos - away - 1, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos - away, yPos, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos - away, yPos - 1, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + away + 1, yPos, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + away + 1, yPos - 1, targetType, rangeType);
    }

    // 2X2 
    private void CheckDiagonalType_2Tile(UnitState unit, int xPos, int yPos, TargetType targetType, SkillRangeType rangeType, int awayX, int awayY) {
        // Checks one cell off each corner of the 2x2 block, measured from its corner columns xPos
        // and xPos + 1 and rows yPos and yPos - 1.
        int index = yPos * MAX_TILE_X + xPos;

        CheckAvailableTarget(unit, index, xPos - awayX, yPos + awayY, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + awayX + 1, yPos + awayY, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos - awayX, yPos - awayY - 1, targetType, rangeType);
        CheckAvailableTarget(unit, index, xPos + awayX + 1, yPos - awayY - 1, targetType, rangeType);
    }

    /// <summary>
    /// Fills info.multiTarget with the splash units a skill would also hit when aimed at target.
    /// Routines that receive the caster's position shape the area by the direction from caster to
    /// target; the rest centre it on the target alone. None and any type without a case add
    /// nothing, and Type_22120 and Type_22210 share one routine.
    /// </summary>
    public void GetMultiTarget(UnitState unit, UnitState target, SkillRangeType skillRange, TargetType targetType, ref AttackableUnit info) {
        int myXPos = unit.TileIndex % MAX_TILE_X;
        int myYPos = unit.TileIndex / MAX_TILE_X;
        int targetXPos = target.TileIndex % MAX_TILE_X;
        int targetYPos = target.TileIndex / MAX_TILE_X;

        switch (skillRange) {
            case SkillRangeType.None:
                break;

            case SkillRangeType.Type_12100:        
                SkillRange_12100(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12101:
                SkillRange_12101(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12102:
                SkillRange_12102(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12103:        
                SkillRange_12103(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12104:        
                SkillRange_12104(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12105:
                SkillRange_12105(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12106:
                SkillRange_12106(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12200:
                SkillRange_12200(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12300:
                SkillRange_12300(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12301:
                SkillRange_12301(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12302:
                SkillRange_12302(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12303:        
                SkillRange_12303(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
            case SkillRangeType.Type_12304:        
                SkillRange_12304(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12305:
                SkillRange_12305(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_12306:
                SkillRange_12306(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

                
            case SkillRangeType.Type_12400:
                SkillRange_All(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;


            case SkillRangeType.Type_22120:
            case SkillRangeType.Type_22210:
                SkillRange_22120(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_22130:
                SkillRange_22130(myXPos, myYPos, targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_22310:
                SkillRange_22310(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;

            case SkillRangeType.Type_22311:
                SkillRange_22311(targetXPos, targetYPos, unit.IsAllience, targetType, ref info);
                break;
        }
    }

    /// <summary>
    /// One cell directly beyond the target, on the far side from the caster.
    /// </summary>
    private void SkillRange_12100(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_OD_Back(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Two cells beyond the target in a line.
    /// </summary>
    private void SkillRange_12101(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_OD_Back(i, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
    }

    /// <summary>
    /// Two cells beyond, plus the pair two beyond and one to each side.
    /// </summary>
    private void SkillRange_12102(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_OD_Back(i, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
        SkillRange_OD_Diagonal(1, 2, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }


    /// <summary>
    /// The two cells flanking the target across the caster's line of attack.
    /// </summary>
    private void SkillRange_12103(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_OD_Side(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// A T shape: one cell beyond the target and one on each side of it.
    /// </summary>
    private void SkillRange_12104(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_OD_Back(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_OD_Side(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Two beyond, one on each side, and the two cells diagonally beyond the target.
    /// </summary>
    private void SkillRange_12105(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_OD_Back(i, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
        SkillRange_OD_Side(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);

        SkillRange_OD_Diagonal(1, 1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Two beyond, two on each side, and the two cells diagonally beyond.
    /// </summary>
    private void SkillRange_12106(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_OD_Back(i, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
            SkillRange_OD_Side(i, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }

        SkillRange_OD_Diagonal(1, 1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Adds one cell on the caster-target line by distance: at two apart the cell beyond the
    /// target, at three the cell between them next to the target. Caster in row 1 and target in row
    /// 3 of one column add row 4; a target in row 4 adds row 3. Other distances and unaligned pairs
    /// add nothing.
    /// </summary>
    private void SkillRange_12200(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX == targetX) {
            if (myY < targetY) {
                if (targetY - myY == 2) {
                    CheckMultiTarget(targetX, targetY + 1, selfAllience, targetType, ref info);
                }
                else if (targetY - myY == 3) {
                    CheckMultiTarget(targetX, targetY - 1, selfAllience, targetType, ref info);
                }
            }
            else if (myY > targetY) {
                if (myY - targetY == 2) {
                    CheckMultiTarget(targetX, targetY - 1, selfAllience, targetType, ref info);
                }
                else if (myY - targetY == 3) {
                    CheckMultiTarget(targetX, targetY + 1, selfAllience, targetType, ref info);
                }

            }
        }
        else if (myY == targetY) {
            if (myX < targetX) {
                if (targetX - myX == 2) {
                    CheckMultiTarget(targetX + 1, targetY, selfAllience, targetType, ref info);
                }
                else if (targetX - myX == 3) {
                    CheckMultiTarget(targetX - 1, targetY, selfAllience, targetType, ref info);
                }
            }
            else if (myX > targetX) {
                if (myX - targetX == 2) {
                    CheckMultiTarget(targetX - 1, targetY, selfAllience, targetType, ref info);
                }
                else if (myX - targetX == 3) {
                    CheckMultiTarget(targetX + 1, targetY, selfAllience, targetType, ref info);
                }
            }
        }
    }

    /// <summary>
    /// From here the shapes centre on the target whatever the caster's position; this one is the
    /// four cells around it.
    /// </summary>
    private void SkillRange_12300(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_AD_Cross(1, targetX, targetY, selfAllience, targetType, ref info);
    }	

    /// <summary>
    /// The eight cells around the target.
    /// </summary>
    private void SkillRange_12301(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_AD_Cross(1, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_AD_Diagonal(1, 1, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Straight lines out to two from the target.
    /// </summary>
    private void SkillRange_12302(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }
    }	

    /// <summary>
    /// Straight cells at two plus the diagonal neighbours, leaving the adjacent orthogonal cells
    /// out.
    /// </summary>
    private void SkillRange_12303(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        SkillRange_AD_Cross(2, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_AD_Diagonal(1, 1, targetX, targetY, selfAllience, targetType, ref info);
    }	

    /// <summary>
    /// Straight cells at two and three from the target.
    /// </summary>
    private void SkillRange_12304(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 2; i <= 3; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }
    }	

    /// <summary>
    /// Straight lines out to three from the target.
    /// </summary>
    private void SkillRange_12305(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 3; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }
    }	

    /// <summary>
    /// Every cell within Manhattan distance 2 of the target.
    /// </summary>
    private void SkillRange_12306(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 2; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }
        SkillRange_AD_Diagonal(1, 1, targetX, targetY, selfAllience, targetType, ref info);
    }	

    /// <summary>
    /// Every valid unit on the board except on the target's own cell; for a multi-tile target its
    /// other cells are still excluded by CheckMultiTarget's main-target check.
    /// </summary>
    private void SkillRange_All(int xPos, int yPos, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 0; i < MAX_TILE_Y; ++i) {
            for (int j = 0; j < MAX_TILE_X; ++j) {
                if (xPos == j && yPos == i) {
                    continue;
                }
                CheckMultiTarget(j, i, selfAllience, targetType, ref info);
            }
        }
    }

    ///  22120 , 22210
    private void SkillRange_22120(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        // When caster and target share a row or column this hits the two flanking cells; otherwise
        // the two cells next to the target on the caster's side.
        if (myX == targetX || myY == targetY) {
            SkillRange_OD_Side(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
        else {
            SkillRange_OD_LeftDown(myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
    }	

    ///  22130
    private void SkillRange_22130(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        // In line, the cell beyond the target; otherwise the cell diagonally beyond it, away from
        // the caster.
        if (myX == targetX || myY == targetY) { 
            SkillRange_OD_Back(1, myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
        else {
            SkillRange_OD_DiagonalBack(myX, myY, targetX, targetY, selfAllience, targetType, ref info);
        }
    }

    //  22310
    private void SkillRange_22310(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        // Every cell within Manhattan distance 3 of the target except the four straight-line cells
        // at three.
        for (int i = 1; i <= 2; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }

        SkillRange_AD_Diagonal(1, 1, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_AD_Diagonal(1, 2, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_AD_Diagonal(2, 1, targetX, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Every cell within Manhattan distance 4 of the target except the four straight-line cells at
    /// four.
    /// </summary>
    private void SkillRange_22311(int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        for (int i = 1; i <= 3; ++i) {
            SkillRange_AD_Cross(i, targetX, targetY, selfAllience, targetType, ref info);
        }

        for (int i = 1; i <= 2; ++i) {
            for (int j = 1; j <= 2; ++j) {
                SkillRange_AD_Diagonal(i, j, targetX, targetY, selfAllience, targetType, ref info);
            }
        }

        SkillRange_AD_Diagonal(1, 3, targetX, targetY, selfAllience, targetType, ref info);
        SkillRange_AD_Diagonal(3, 1, targetX, targetY, selfAllience, targetType, ref info);
    }


    /// <summary>
    /// Adds the cell away tiles past the target along the caster-target line; nothing when they
    /// share neither row nor column or stand on one cell. Caster (2, 0), target (2, 3) and away 1
    /// give (2, 4).
    /// </summary>
    private void SkillRange_OD_Back(int away, int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX == targetX) {
            if (myY < targetY) {
                CheckMultiTarget(targetX, targetY + away, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX, targetY - away, selfAllience, targetType, ref info);
            }
        }
        else if (myY == targetY) {
            if (myX < targetX) {
                CheckMultiTarget(targetX + away, targetY, selfAllience, targetType, ref info);
            }
            else if (myX > targetX) {
                CheckMultiTarget(targetX - away, targetY, selfAllience, targetType, ref info);
            }
        }
    }

    /// <summary>
    /// Adds the two cells away tiles to each side of the target, across the line from the caster:
    /// column-aligned pairs spread along the row, row-aligned pairs along the column.
    /// </summary>
    private void SkillRange_OD_Side(int away, int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX == targetX) {
            CheckMultiTarget(targetX - away, targetY, selfAllience, targetType, ref info);
            CheckMultiTarget(targetX + away, targetY, selfAllience, targetType, ref info);
        }
        else if (myY == targetY) {
            CheckMultiTarget(targetX, targetY + away, selfAllience, targetType, ref info);
            CheckMultiTarget(targetX, targetY - away, selfAllience, targetType, ref info);
        }
    }

    /// <summary>
    /// Adds two cells beyond the target, awayY along the caster's line and awayX across it on each
    /// side; for row-aligned pairs the offsets swap axes so the shape keeps its orientation. With
    /// (1, 2), caster (2, 0) and target (2, 3) give (1, 5) and (3, 5); caster (0, 3) and target (2,
    /// 3) give (4, 4) and (4, 2).
    /// </summary>
    private void SkillRange_OD_Diagonal(int awayX, int awayY, int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX == targetX) {
            if (myY < targetY) {
                CheckMultiTarget(targetX - awayX, targetY + awayY, selfAllience, targetType, ref info);
                CheckMultiTarget(targetX + awayX, targetY + awayY, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX - awayX, targetY - awayY, selfAllience, targetType, ref info);
                CheckMultiTarget(targetX + awayX, targetY - awayY, selfAllience, targetType, ref info);
            }
        }
        else if (myY == targetY) {
            if (myX < targetX) {
                CheckMultiTarget(targetX + awayY, targetY + awayX, selfAllience, targetType, ref info);
                CheckMultiTarget(targetX + awayY, targetY - awayX, selfAllience, targetType, ref info);
            }
            else if (myX > targetX) {
                CheckMultiTarget(targetX - awayY, targetY + awayX, selfAllience, targetType, ref info);
                CheckMultiTarget(targetX - awayY, targetY - awayX, selfAllience, targetType, ref info);
            }
        }
    }

    /// <summary>
    /// For an unaligned caster, adds the two cells beside the target toward the caster, one in its
    /// row and one in its column: caster (0, 0) and target (2, 3) give (1, 3) and (2, 2).
    /// </summary>
    private void SkillRange_OD_LeftDown(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX < targetX) {
            CheckMultiTarget(targetX - 1, targetY, selfAllience, targetType, ref info);
            if (myY < targetY) {
                CheckMultiTarget(targetX, targetY - 1, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX, targetY + 1, selfAllience, targetType, ref info);
            }
        }
        else if (myX > targetX) {
            CheckMultiTarget(targetX + 1, targetY, selfAllience, targetType, ref info);
            if (myY < targetY) {
                CheckMultiTarget(targetX, targetY - 1, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX, targetY + 1, selfAllience, targetType, ref info);
            }
        }
    }

    /// <summary>
    /// For an unaligned caster, adds the single cell diagonally past the target, away from the
    /// caster: caster (0, 0) and target (2, 3) give (3, 4).
    /// </summary>
    private void SkillRange_OD_DiagonalBack(int myX, int myY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (myX < targetX) {
            if (myY < targetY) {
                CheckMultiTarget(targetX + 1, targetY + 1, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX + 1, targetY - 1, selfAllience, targetType, ref info);
            }
        }
        else if (myX > targetX) {
            if (myY < targetY) {
                CheckMultiTarget(targetX - 1, targetY + 1, selfAllience, targetType, ref info);
            }
            else if (myY > targetY) {
                CheckMultiTarget(targetX - 1, targetY - 1, selfAllience, targetType, ref info);
            }
        }
    }

    /// <summary>
    /// Four cells at distance away in straight lines from the target.
    /// </summary>
    private void SkillRange_AD_Cross(int away, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        CheckMultiTarget(targetX, targetY + away, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX, targetY - away, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX - away, targetY, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX + away, targetY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Four cells at awayX columns and awayY rows from the target in each diagonal direction.
    /// </summary>
    private void SkillRange_AD_Diagonal(int awayX, int awayY, int targetX, int targetY, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        CheckMultiTarget(targetX - awayX, targetY + awayY, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX + awayX, targetY + awayY, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX - awayX, targetY - awayY, selfAllience, targetType, ref info);
        CheckMultiTarget(targetX + awayX, targetY - awayY, selfAllience, targetType, ref info);
    }

    /// <summary>
    /// Records the unit on (xPos, yPos) as a candidate hit from attackTileIndex if the cell is on
    /// the board, occupied, active and on the side targetType asks for. For a unit already listed,
    /// Party keeps the first entry, while Enemy replaces it when the new attack tile is farther
    /// from the target, so the kept tile is the farthest found.
    /// </summary>
    private void CheckAvailableTarget(UnitState unit, int attackTileIndex, int xPos, int yPos, TargetType targetType, SkillRangeType tRange) {
        if (xPos < 0 || yPos < 0 || xPos >= MAX_TILE_X || yPos >= MAX_TILE_Y) {
            return ;
        }
        TileInfo tile = _aTileInfo[yPos, xPos];

        if (tile.Unit == null) {
            return ;
        }

        if (tile.Unit.IsNotActiveState()) {
            return ;
        }

        if (IsCorrectTarget(tile.Unit.IsAllience, unit.IsAllience, targetType) == false) {
            return ;
        }


        // Lookup is by unit, so a multi-tile unit seen through several of its cells still gets one
        // entry.
        AttackableUnit aTarget = _targetList.Find((search) => {
            return search.target == tile.Unit;
        });

        if (aTarget != null) {
            if (targetType == TargetType.Enemy) {
                TileInfo newMyTile = _aTileInfo[attackTileIndex / MAX_TILE_X, attackTileIndex % MAX_TILE_X];
                TileInfo aTargetAttackTile = _aTileInfo[aTarget.attackTile / MAX_TILE_X, aTarget.attackTile % MAX_TILE_X];
                // For a 1x1 target on its tile position at row 5, column 2 (2.4, 0, 6.0): an entry
                // made from row 4 is 1.2 away, a new check from row 3 is 2.4 away, so the entry is
                // dropped and remade with row 3 as its attack tile.
                float distanceA = Vector3.Distance(aTarget.target.transform.localPosition, aTargetAttackTile.TilePosition);
                float distanceNowMyTile = Vector3.Distance(aTarget.target.transform.localPosition, newMyTile.TilePosition);
                if (distanceNowMyTile > distanceA) {
                    _targetList.Remove(aTarget);
                }
                else {
                    return ;
                }
            }
            else {
                return;
            }
        }

        // A replaced Enemy entry reuses the removed object: its target and attack tile are
        // overwritten, splash targets are gathered again into its existing list, and it goes back
        // at the end of the list.
        if (aTarget == null) {
            aTarget = new AttackableUnit();
        }
        aTarget.target = tile.Unit;
        aTarget.attackTile = attackTileIndex;
        GetMultiTarget(unit, tile.Unit, tRange, targetType, ref aTarget);
        _targetList.Add(aTarget);
    }

    /// <summary>
    /// Chooses one candidate. With eEnd priority, 60 percent of calls (a roll below 60000 out of 0
    /// to 99999) return a random candidate without checking CheckSkillCondition. Otherwise
    /// candidates that fail CheckSkillCondition are skipped unless isForce is set, and the rest are
    /// compared in list order under the priority's rules. Returns null for an empty list or when
    /// none pass.
    /// </summary>
    private AttackableUnit GetBestUnit(bool isForce, eSkillPriority priority, SkillInfo skillInfo) {
        if (_targetList.Count == 0) {
            return null;
        }

        AttackableUnit bestUnit = null;


        int iRandomValue = UnityEngine.Random.Range(0, 100000);
        if (priority == eSkillPriority.eEnd && iRandomValue < 60000) {
            iRandomValue = UnityEngine.Random.Range(0, _targetList.Count);
            bestUnit = _targetList[iRandomValue];
        }
        else {
            for(int i = 0; i < _targetList.Count; ++i) {
                AttackableUnit nowTarget = _targetList[i];

                if (isForce == false && CheckSkillCondition(priority, skillInfo, nowTarget) == false) {
                    continue;
                }

                // Ties settled by a 50 percent roll favour later candidates: among n tied
                // candidates the last wins half the time and the first only 1 in 2^(n - 1).
                if (bestUnit == null) {
                    bestUnit = nowTarget;
                }
                else {
                    if (priority == eSkillPriority.eEnd) {

                        // 낮은 Tactics 1순위 .
                        if (nowTarget.target.Tactics < bestUnit.target.Tactics) {
                            bestUnit = nowTarget;
                        }
                        // 가장낮은 HP율 2순위. 
                        else if (nowTarget.target.Tactics == bestUnit.target.Tactics) {
                            // Ratio is current HP over TotalStatus.iHp as a double, so 300 of 1000
                            // (0.3) ranks ahead of 400 of 1000 (0.4).
                            double BestHpRatio  = (((double)bestUnit.target.HP) / bestUnit.target.TotalStatus.iHp);
                            double nowHpRatio   = (((double)nowTarget.target.HP) / nowTarget.target.TotalStatus.iHp);

                            if (nowHpRatio < BestHpRatio) {
                                bestUnit = nowTarget;
                            }
                                // 같으면, 
                            else if (nowHpRatio == BestHpRatio) {
                                // 낮은 ATK 3순위. 
                                if (nowTarget.target.AP < bestUnit.target.AP) {
                                    bestUnit = nowTarget;
                                }
                                    // 같으면, 
                                else if (nowTarget.target.AP == bestUnit.target.AP) {
                                    // 가까운 거리 5순위 .
                                    float BestDist   = Vector3.Distance(bestUnit.target.transform.localPosition, _caster.transform.localPosition);
                                    float NowDist    = Vector3.Distance(nowTarget.target.transform.localPosition, _caster.transform.localPosition);

                                    // Distances are between the units' transform local positions,
                                    // not tile indexes.
                                    if (NowDist < BestDist) {
                                        bestUnit = nowTarget;
                                    }
                                    // 같으면 , 
                                    else if (NowDist == BestDist) {
                                        int randomValue = UnityEngine.Random.Range(0, 100000);
                                        if (randomValue < 50000) {
                                            bestUnit = nowTarget;
                                        }
                                    }
                                }
                            }
                        }                        

                    }
                    else if (priority == eSkillPriority.eHeal) {
                        // 가장낮은 HP율 1순위. 
                        double BestHpRatio  = (((double)bestUnit.target.HP) / bestUnit.target.TotalStatus.iHp);
                        double nowHpRatio   = (((double)nowTarget.target.HP) / nowTarget.target.TotalStatus.iHp);

                        if (nowHpRatio < BestHpRatio) {
                            bestUnit = nowTarget;
                        }
                            // 같으면, 
                        else if (nowHpRatio == BestHpRatio) {
                            // 50% 확률로 최종 결정.
                            int randomValue = UnityEngine.Random.Range(0, 100000);
                            if (randomValue < 50000) {
                                bestUnit = nowTarget;
                            }
                        }
                    }
                    else if (priority == eSkillPriority.eBuff || priority == eSkillPriority.eFirstBuff) {
                        // Only Monster candidates can replace the current best here, so a
                        // non-Monster is chosen only as the first candidate to pass. Grades
                        // compare after integer halving: 4 and 5 both give 2 and tie, while 6
                        // gives 3 and wins. If either lookup returns null, a coin flip decides.
                        if (nowTarget.target.ThisUnitType == UnitType.Monster) {
                            // 몬스터 등급 비교.
                            MonsterInfo BestInfo    = tb_mob.GetMonsterInfo(bestUnit.target.Key);
                            MonsterInfo nowInfo     = tb_mob.GetMonsterInfo(nowTarget.target.Key);

                            if (BestInfo != null && nowInfo != null) {
                                if ((nowInfo.grade/2) > (BestInfo.grade/2)) {
                                    bestUnit = nowTarget;
                                }
                                else if (((nowInfo.grade/2)) == (BestInfo.grade/2)) {
                                    int randomValue = UnityEngine.Random.Range(0, 100000);
                                    if (randomValue < 50000) {
                                        bestUnit = nowTarget;
                                    }
                                }
                            }
                            else {
                                int randomValue = UnityEngine.Random.Range(0, 100000);
                                if (randomValue < 50000) {
                                    bestUnit = nowTarget;
                                }
                            }
                        }
                    }
                    else {
                        // Other priorities, eDispell among them, have no ordering and rely on the
                        // coin flip alone.
                        int randomValue = UnityEngine.Random.Range(0, 100000);
                        if (randomValue < 50000) {
                            bestUnit = nowTarget;
                        }
                    }
                }
            }
        }

        return bestUnit;
    }

    /// <summary>
    /// Tells whether a candidate suits the skill: eEnd accepts all, eHeal wants injured targets,
    /// eDispell a non-passive debuff, and eBuff and eFirstBuff a target lacking the skill's states.
    /// Any other priority accepts none, which GetBestUnit only bypasses with isForce.
    /// </summary>
    private bool CheckSkillCondition(eSkillPriority priority, SkillInfo skillInfo, AttackableUnit attackUnit) {
        if (priority == eSkillPriority.eEnd) {
            return true;
        }
        else if (priority == eSkillPriority.eHeal) {
            // Single-target heals (no skill range) need HP at or below 50 percent and area heals
            // 70 percent: with iHp 1000 the limits are 500 and 700, and the cast truncates, so iHp
            // 999 gives 499.
            if (skillInfo.tSkillRange == SkillRangeType.None) {
                int checkHP = (int)(attackUnit.target.TotalStatus.iHp * 0.5);
                if (attackUnit.target.HP <= checkHP) {
                    return true;

                }
            }
            else {
                int checkHP = (int)(attackUnit.target.TotalStatus.iHp * 0.7);
                if (attackUnit.target.HP <= checkHP) {
                    return true;

                }
            }

        }
        else if (priority == eSkillPriority.eDispell) {
            // One non-passive effect of type Debuff is enough.
            Dictionary<EffectType, HaveSubActiveData>.ValueCollection.Enumerator iter = attackUnit.target.SubActiveList.Values.GetEnumerator();
            while (iter.MoveNext()) {
                HaveSubActiveData nowSubActive = iter.Current;
                if (nowSubActive.isPassive == false && nowSubActive.tBuffType == BuffType.Debuff) {
                    return true;
                }
            }
        }
        else if (priority == eSkillPriority.eBuff || priority == eSkillPriority.eFirstBuff) {
            // Rejects the target if it already has the state of either of the first two
            // sub-skills, so cSubSkill must hold at least two entries.
            for(int i = 0; i < 2; ++i) {
                if (attackUnit.target.CheckSubState(skillInfo.cSubSkill[i].tType)) {
                    return false;
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds the unit on (xPos, yPos) to info.multiTarget when the cell is on the board and holds an
    /// active unit of the wanted side that is neither the main target nor already listed. The
    /// duplicate check matters because a multi-tile unit can be reached through several of its
    /// cells.
    /// </summary>
    private void CheckMultiTarget(int xPos, int yPos, bool selfAllience, TargetType targetType, ref AttackableUnit info) {
        if (xPos < 0 || yPos < 0 || xPos >= MAX_TILE_X || yPos >= MAX_TILE_Y) {
            return ;
        }
        UnitState target = _aTileInfo[yPos, xPos].Unit;

        if (target != null) {
            // IsCorrectTarget only compares the two flags, so putting the caster's flag first here
            // gives the same answer as the order used in CheckAvailableTarget.
            if (IsCorrectTarget(selfAllience, target.IsAllience, targetType)) {
                if (info.target == target) {
                    return ;
                }

                if (info.multiTarget.Contains(target)) {
                    return ;
                }

                if (target.IsNotActiveState()) {
                    return ;
                }

                info.multiTarget.Add(target);
            }
        }    
    }

    /// <summary>
    /// Enemy wants a unit on the other side from the caster and Party one on the same side; any
    /// other TargetType, Self included, matches nothing.
    /// </summary>
    private bool IsCorrectTarget(bool target, bool caster, TargetType targetType) {
        if (targetType == TargetType.Enemy) {
            return (caster == target) == false;
        }
        else if (targetType == TargetType.Party) {
            return caster == target;
        }

        return false;
    }

}
