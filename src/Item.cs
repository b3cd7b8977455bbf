/*
 * Item colors for each game mode; the same five colors get different integer values in each enum.
 */
using UnityEngine;

#region Normal Mode Item Color
public enum NORMAL_MODE_ITEM_COLOR
{
    green = 0,
    blue,
    pink,
    orange,
    purple,
}
#endregion

#region Star Mode Item Color
public enum STAR_MODE_ITEM_COLOR
{
    pink = 0,
    orange,
    green,
    blue,
    purple,
}
#endregion
