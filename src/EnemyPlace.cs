using UnityEngine;

public class EnemyPlace
{
    public int groupID = 0;
    public int Axis_X;
    public int Axis_Y;
    public int Priority;

    public Vector3 Pos;

    public StarShowMono2 starMono;

    public void Init(int x, int y)
    {
        Axis_X = x;
        Axis_Y = y;
        // Uses the same priority formula as SinglePlace, so both rank cells alike.
        int xoff = Axis_X - GameMode_GridBattle.GridMidX;
        int xp = GameMode_GridBattle.GridX * 10000 - Mathf.Abs(xoff) * 10000 + xoff;
        int yoff = Axis_Y - GameMode_GridBattle.GridMidY;
        int yp = GameMode_GridBattle.GridY * 1000 - Mathf.Abs(yoff) * 1000 + yoff;
        Priority = xp + yp;
    }

    public void Clear()
    {
        groupID = 0;
    }
    public void DestoryStarMono()
    {
        if(starMono!=null)
            starMono.Destory();
        starMono = null;
    }
}
