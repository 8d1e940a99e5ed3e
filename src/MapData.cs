/*
 * Models one chapter's map as a list of grids. Each grid is found by its hex index and holds at
 * most one element of each kind, plus the enemy group for a battle event. MapData finds or creates
 * the grid, builds element data from its type name and passes it to MapGridData.SetData. SetData
 * slots the data by type and, for events, rolls monsters through MapUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

[Serializable]
public class MapGridData
{
    public int Id;
    public Vector2Int Index;
    public MapElemBaseData Base;
    public MapElemEventData Event;
    public MapElemDecorateData Decorate;
    public MapElemObstacleData Obstacle;
    public BattleMonsterDatas Monster;

    public void SetId(int id)
    {
        this.Id = id;
    }

    /// <summary>
    /// Returns the filled slots in the fixed order Base, Event, Decorate, Obstacle, skipping null
    /// slots and those typed None. An empty grid gives an empty list.
    /// </summary>
    public List<MapElemData> GetDatas()
    {
        List<MapElemData> datas = new List<MapElemData>();
        if(Base != null && Base.Type != MapElemType.MapElemNone)
        {
            datas.Add(Base);
        }
        if (Event != null && Event.Type != MapElemType.MapElemNone)
        {
            datas.Add(Event);
        }
        if (Decorate != null && Decorate.Type != MapElemType.MapElemNone)
        {
            datas.Add(Decorate);
        }
        if (Obstacle != null && Obstacle.Type != MapElemType.MapElemNone)
        {
            datas.Add(Obstacle);
        }
        return datas;
    }

    /// <summary>
    /// Matches by each slot's stored Type rather than by field and returns the first match in the
    /// same fixed order, or null.
    /// </summary>
    public MapElemData GetData(MapElemType type)
    {
        if (Base != null && type == Base.Type)
        {
            return Base;
        }
        if (Event != null && type == Event.Type)
        {
            return Event;
        }
        if (Decorate != null && type == Decorate.Type)
        {
            return Decorate;
        }
        if (Obstacle != null && type == Obstacle.Type)
        {
            return Obstacle;
        }
        return null;
    }

    /// <summary>
    /// Setting a slot replaces what it held. A type outside the four kinds is ignored.
    /// </summary>
    public void SetData(MapElemData data)
    {
        if (data.Type == MapElemType.MapElemBaseData)
        {
            this.Base = data as MapElemBaseData;
        }
        else if(data.Type == MapElemType.MapElemEventData)
        {
            this.Event = data as MapElemEventData;
            // Only events with P1 of 0 or 1 get a monster group, rolled anew on every set with P3
            // as the candidate count. P2 appears only in the warning.
            if(Event.P1 == 0 || Event.P1 == 1)
            {
                this.Monster = MapUtil.CreateBattleMonsterDatas(this.Index, Event.P2, Event.P3);
                if(this.Monster == null || this.Monster.Datas == null || this.Monster.Datas.Count == 0)
                {
                    Debug.LogWarning($"战斗数据创建出错 {Event.P2} {Event.P3}");
                }
            }
        }
        else if(data.Type == MapElemType.MapElemDecorateData)
        {
            this.Decorate = data as MapElemDecorateData;
        }
        else if (data.Type == MapElemType.MapElemObstacleData)
        {
            this.Obstacle = data as MapElemObstacleData;
        }
    }

    public void RemoveData(MapElemType type)
    {
        if (type == MapElemType.MapElemBaseData)
        {
            this.Base = null;
        }
        else if (type == MapElemType.MapElemEventData)
        {
            // Removing the event also drops its monster group, so neither outlives the other.
            this.Event = null;
            this.Monster = null;
        }
        else if (type == MapElemType.MapElemDecorateData)
        {
            this.Decorate = null;
        }
        else if (type == MapElemType.MapElemObstacleData)
        {
            this.Obstacle = null;
        }
    }
}

[Serializable]
public class MapData
{
    public int ChapterId;
    public Vector2Int InitPos;
    public List<MapGridData> Grids = new List<MapGridData>();

    /// <summary>
    /// Does nothing when no grid exists at the index.
    /// </summary>
    public void SetMapGridDataId(Vector2Int index, int id)
    {
        var data = this.Grids.Find(i => i.Index == index);
        if(data != null)
        {
            data.SetId(id);
        }
    }

    /// <summary>
    /// Grids are matched by index with a linear search and created on first use. Each index keeps
    /// at most one grid as long as adds go through here or SetMapElemData.
    /// </summary>
    public MapElemData AddData(MapElemType type, Vector2Int index, int param1 = 0, int param2 = 0, int param3 = 0, int param4 = 0)
    {
        MapGridData grid = Grids.Find(o => o.Index == index);
        if(grid == null)
        {
            grid = new MapGridData() { Index = index };
            this.Grids.Add(grid);
        }
        MapElemData data = CreateData(type, index, param1, param2, param3, param4);
        grid.SetData(data);
        return data;
    }

    public MapElemData CreateData(MapElemType type, Vector2Int index, int param1, int param2, int param3, int param4)
    {
        // Resolves the class from the enum member's name, so this works only for members named
        // exactly like a MapElemData subclass. Init runs before SetParam so the parameters can
        // adjust the defaults Init sets.
        MapElemData data = (MapElemData)Activator.CreateInstance(Type.GetType(type.ToString()));
        data.Init(index);
        data.SetParam(param1, param2, param3, param4);
        return data;
    }

    public void SetMapElemData(MapElemData data)
    {
        MapGridData grid = Grids.Find(o => o.Index == data.Index);
        if (grid == null)
        {
            grid = new MapGridData() { Index = data.Index };
            this.Grids.Add(grid);
        }
        grid.SetData(data);
    }

    public MapElemData GetData(MapElemType type, Vector2Int index)
    {
        MapGridData grid = Grids.Find(o => o.Index == index);
        if (grid == null)
        {
            return null;
        }
        return grid.GetData(type);
    }

    /// <summary>
    /// Returns null, not an empty list, when no grid exists at the index.
    /// </summary>
    public List<MapElemData> GetData(Vector2Int index)
    {
        MapGridData grid = Grids.Find(o => o.Index == index);
        if (grid == null)
        {
            return null;
        }
        return grid.GetDatas();
    }

    public List<MapElemData> GetData(MapElemType type)
    {
        List<MapElemData> datas = new List<MapElemData>();
        for (int i = 0; i < Grids.Count; i++)
        {
            MapElemData data = Grids[i].GetData(type);
            if(data != null)
            {
                datas.Add(data);
            }
        }
        return datas;
    }
}

[Serializable]
public class MonsterKindData
{

}

[Serializable]
public class BattleMonsterDatas
{
    public Vector2Int Index;
    public List<BattleMonsterData> Datas = new List<BattleMonsterData>();
}

[Serializable]
public class BattleMonsterData
{
    public int Id;
    public int Star;
    public int Lv;
}
