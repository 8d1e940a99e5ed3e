using UnityEngine;

public class SinglePlace : MonoBehaviour
{
    public int groupID = 0;
    public UnityEngine.GameObject Tile;
    public int Axis_X { get; protected set; }
    public int Axis_Y { get; protected set; }

    public int Priority { get; protected set; }

    private UnitGroupBase groupBase;
    public UnitGroupBase GroupBase
    {
        get { return groupBase; }
        set
        {
            // Linking back through SetPlace keeps group and place pointing at each other;
            // assigning null unlinks nothing on the old group.
            groupBase = value;
            if(groupBase != null)
                groupBase.SetPlace(this);
        }
    }

    public void Init(int x, int y)
    {
        Axis_X = x;
        Axis_Y = y;
        // Cells nearer the grid middle get higher priority; x outweighs y by 10000 to 1000, and
        // the signed offset breaks ties toward the positive side. For example, with GridX 5, mid 2
        // and x 3: 50000 - 10000 + 1 = 40001.
        int xoff = Axis_X - GameMode_GridBattle.GridMidX;
        int xp = GameMode_GridBattle.GridX * 10000 - Mathf.Abs(xoff) * 10000 + xoff;
        int yoff = Axis_Y - GameMode_GridBattle.GridMidY;
        int yp = GameMode_GridBattle.GridY * 1000 - Mathf.Abs(yoff) * 1000 + yoff;
        Priority = xp + yp;

        ShowTile(false);
    }

    public void Clear()
    {
        groupID = 0;
        GroupBase = null;
    }

    public void ShowTile(bool value)
    {
        Tile.SetVisible(value);
    }
}
