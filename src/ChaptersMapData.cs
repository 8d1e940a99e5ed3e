/*
 * Keeps every chapter's MapData in one persisted list, looked up by ChapterId, and offers add,
 * replace, read and clear operations on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChaptersMapData : BasePrefData<ChaptersMapData>
{
    public List<MapData> AllMapDatas = new List<MapData>();

    /// <summary>
    /// Replaces every entry with the same ChapterId, or appends when none exists, then saves.
    /// </summary>
    public void AddMapDataAndSave(MapData mapData)
    {
        if (AllMapDatas.Find(i => i.ChapterId == mapData.ChapterId) == null)
        {
            AllMapDatas.Add(mapData);
        }
        else
        {
            for (int i = 0; i < AllMapDatas.Count; i++)
            {
                if (AllMapDatas[i].ChapterId == mapData.ChapterId)
                {
                    AllMapDatas[i] = mapData;
                }
            }
        }
        Save();
    }

    public override void Save(bool third = false)
    {
        base.Save(third);
    }

    /// <summary>
    /// Creates the chapter entry on demand and forwards to MapData.AddData. Unlike the AndSave
    /// methods it does not call Save, so callers must save for the change to persist.
    /// </summary>
    public MapElemData AddData(int chapter, MapElemType type, Vector2Int index, int param1 = 0, int param2 = 0, int param3 = 0, int param4 = 0)
    {
        if (AllMapDatas == null)
        {
            AllMapDatas = new List<MapData>();
        }
        MapData mapData = AllMapDatas.Find(i => i.ChapterId == chapter);
        if (mapData == null)
        {
            mapData = new MapData() { ChapterId = chapter };
            AllMapDatas.Add(mapData);
        }
        return mapData.AddData(type, index, param1, param2, param3, param4);
    }

    /// <summary>
    /// A missing chapter gets an empty entry added to the list without saving. A null result
    /// therefore comes only from a missing tile or type, never from the chapter.
    /// </summary>
    public MapElemData GetMapElemData(int chapter, MapElemType type, Vector2Int index)
    {
        MapData mapData = AllMapDatas.Find(i => i.ChapterId == chapter);
        if (mapData == null)
        {
            mapData = new MapData() { ChapterId = chapter };
            AllMapDatas.Add(mapData);
        }
        return mapData.GetData(type, index);
    }

    public MapData GetMapData(int chapter)
    {
        return AllMapDatas.Find(i => i.ChapterId == chapter);
    }

    public MapData GetCurMapData()
    {
        return AllMapDatas.Find(i => i.ChapterId == BasePrefData<MapRoleData>.instance.RoleChapter);
    }

    /// <summary>
    /// A chapter of -1 wipes all chapters. An unknown chapter changes nothing but still saves.
    /// </summary>
    public void ClearMapDataAndSave(int chapter)
    {
        if (chapter == -1)
        {
            AllMapDatas.Clear();
        }
        else
        {
            MapData mapData = GetMapData(chapter);
            if (mapData != null)
            {
                AllMapDatas.Remove(mapData);
            }
        }
        Save();
    }

    public void None()
    {
    }
}
