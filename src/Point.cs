/// <summary>
/// A cell of the board grid. A struct, so copies of a point are independent.
/// </summary>
public struct Point
{
    public int x;
    public int y;

    public Point(int _x, int _y)
    {
        x = _x;
        y = _y;
    }

    public void Set(int _x, int _y)
    {
        x = _x;
        y = _y;
    }

    public void Set(Point _point)
    {
        x = _point.x;
        y = _point.y;
    }
}
