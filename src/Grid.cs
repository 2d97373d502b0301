/*
 * A path-search cell with column x, row y, costs g and h with their sum f, a type and a parent
 * link; Reset clears costs and parent but keeps the type, and CompareTo orders cells by f.
 */
using UnityEngine;

/// <summary>
/// 网格类
/// </summary>
public class Grid : System.IComparable
{
    public int x;
    public int y;
    public int f;
    public int g;
    public int h;
    public GridType type;

    public Grid parent;

    public Grid(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public void Reset()
    {
        f = 0;
        g = 0;
        h = 0;
        parent = null;
    }
    public int CompareTo(object obj)
    {
        Grid grid = (Grid)obj;
        if (this.f < grid.f)
        {
            return -1;
        }
        else if (this.f > grid.f)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
