using UnityEngine;

/// <summary>
/// Sizes of the board's pieces. The grid's x runs along world x, its y (UP) along world z.
/// </summary>
public static class Bloxorz
{
    public static readonly Vector3 cubeSize = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 tileSize = new Vector3(1f, 0.5f, 1f);

    /// <summary>
    /// Grid x, height and grid y to the world position on the board.
    /// </summary>
    public static Vector3 GetWorldPos(Vector3 _gridPos)
    {
        return new Vector3(_gridPos.x * tileSize.x, _gridPos.y, _gridPos.z * tileSize.z);
    }
}
