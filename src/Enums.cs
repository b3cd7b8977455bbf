using UnityEngine;

#region Cube Type
/// <summary>
/// The value is the block's length in cubes.
/// </summary>
public enum CUBE_TYPE
{
    SHORT = 1,
    NORMAL = 2,
    LONG = 3,
}
#endregion

#region Cube Direction
/// <summary>
/// Directions on one axis share their parity, which is how Cube.Move tells them apart.
/// </summary>
public enum CUBE_DIRECTION
{
    NONE = 0,
    UP,
    RIGHT,
    DOWN,
    LEFT,
}
#endregion

#region Cube State
public enum CUBE_STATE
{
    NONE = 0,
    MOVE,
}
#endregion

#region Tile Type
public enum TILE_TYPE
{
    NONE = 0,
    NORMAL,
    GOAL,
    WEAK,
    SOFT_SWITCH,
    HARD_SWITCH,
    HIDDEN,
    TELEPORT,
    MOVING_WALKER,
    SIZE_CHANGE,
}
#endregion

#region Tile State
public enum TILE_STATE
{
    NONE = 0,
    NORMAL,
    SWITCH_OFF,
    SWITCH_ON,
}
#endregion

#region Daily Item Type
/// <summary>
/// The value is the index of the item's object in DailyItem.itemObjs.
/// </summary>
public enum DAILYITEM_TYPE
{
    GUIDE = 0,
    HINT = 1,
    SKIN = 2,
}
#endregion

#region Store Type
public enum STORE_TYPE
{
    HINT = 0,
    ADFREE,
    REWARD,
}
#endregion
