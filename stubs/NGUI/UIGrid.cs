// Stand-in for NGUI's UIGrid (NGUI can't be had here): lays its active children out in cells, in
// their order under the grid, at Start and whenever asked (Reposition, or repositionNow for the
// next Update).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public bool repositionNow { set { if (value) enabled = true; } }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }

    List<Transform> Cells()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    public int GetIndex(Transform trans) { return Cells().IndexOf(trans); }

    /// <summary>Places the active children one a cell, from the top left, maxPerLine to a line (0: one line).</summary>
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in Cells())
        {
            float depth = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
