using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One map plot tile template; the Index fields are overwritten when a map is generated.
/// </summary>
[Serializable]
public class MapConfigData
{
    public int Id;
    public int LargeId;
    public int PlotIndex;
    public int MapLevel;
    //排列e的X坐标
    public int IndexX;
    //排列e的Y坐标
    public int IndexY;
    public string BaseParams;
    public string ObstacleParams;
    public string EventParams;
    public string Mark;
    public int IsRoleInitPos;
}

public class RefMapConfigList : BaseRefDataSingleton<RefMapConfigList, MapConfigData>
{
    /// <summary>
    /// Plots are minPlot (6) tiles wide; a plot's rows start at plotIndex * 6.
    /// </summary>
    public int PlotCount = 6;
    protected int minPlot = 6;
    public List<int> plotMapLevelLst;

    protected override string AssetPath
    {
        get { return "MapConfig"; }
    }


    public MapConfigData Get(int Id)
    {
        var _refCount = refList.Count;
        for (int i = 0; i < _refCount; i++)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Map level for each plot slot in order: one level-1 plot, five level-2 plots, then one level
    /// 3 and one level 4. Each map level must hold enough plot groups for its slots.
    /// </summary>
    public RefMapConfigList()
    {
        List<int> _list = new List<int>();
        _list.Add(1);
        _list.Add(2);
        _list.Add(2);
        _list.Add(2);
        _list.Add(2);
        _list.Add(2);
        _list.Add(3);
        _list.Add(4);
        plotMapLevelLst = _list;
    }

    #region 世界地图算法


    /// <summary>
    /// 创建地图数据
    /// </summary>
    /// <param name="chapterId"></param>
    /// <returns></returns>
    public MapData CreateMapData(int chapterId)
    {
        var _mapData = new MapData();
        _mapData.ChapterId = chapterId;
        var _configDatas = RandomMapConfigDatas();
        for (int i = 0; i < _configDatas.Count; i++)
        {
            if (_configDatas[i].IsRoleInitPos == 1)
            {
                _mapData.InitPos = new Vector2Int(_configDatas[i].IndexX, _configDatas[i].IndexY);
            }
            // arg1 is never set, so positions use IndexY directly; the first base parameter is
            // parsed into arg2.
            int arg1 = 0, arg2 = 0, arg3 = 0, arg4 = 0, arg5 = 0;
            // Args are reused across element types; a short param string leaves earlier values in
            // place.
            SetParam(_configDatas[i], MapElemType.MapElemBaseData, ref arg2, ref arg3, ref arg4, ref arg5);
            var _basePos = new Vector2Int(_configDatas[i].IndexX, _configDatas[i].IndexY + arg1);
            var _baseData = _mapData.AddData(MapElemType.MapElemBaseData, _basePos, arg2, arg3, arg4, arg5) as MapElemBaseData;
            _mapData.SetMapGridDataId(_basePos, _configDatas[i].Id);
            //障碍数据
            if (!string.IsNullOrEmpty(_configDatas[i].ObstacleParams))
            {
                SetParam(_configDatas[i], MapElemType.MapElemObstacleData, ref arg2, ref arg3, ref arg4, ref arg5);
                _mapData.AddData(MapElemType.MapElemObstacleData, new Vector2Int(_configDatas[i].IndexX, _configDatas[i].IndexY + arg1), arg2, arg3, arg4, arg5);
            }
            //事件数据
            if (!string.IsNullOrEmpty(_configDatas[i].EventParams))
            {
                SetParam(_configDatas[i], MapElemType.MapElemEventData, ref arg2, ref arg3, ref arg4, ref arg5);
                _mapData.AddData(MapElemType.MapElemEventData, new Vector2Int(_configDatas[i].IndexX, _configDatas[i].IndexY + arg1), arg2, arg3, arg4, arg5);
            }

            //沙漠数据
            RandomDesert(_baseData, _mapData);
            //沼泽数据
            RandomSwamp(_baseData, _mapData);
            //绿化数据
            RandomGreenDecorate(_baseData, _mapData);
            //是否激活
            SetMapElemActive(_baseData, _mapData);
        }
        return _mapData;
    }

    /// <summary>
    /// Groups templates by map level and plot, then draws one unused plot per slot in
    /// plotMapLevelLst.
    /// </summary>
    public List<MapConfigData> RandomMapConfigDatas()
    {
        List<MapConfigData> _result = new List<MapConfigData>();
        var _datas = BaseRefDataSingleton<RefMapConfigList, MapConfigData>.Instance.refList;
        Dictionary<int, Dictionary<int, List<MapConfigData>>> _maps = new Dictionary<int, Dictionary<int, List<MapConfigData>>>();

        for (int i = 0; i < _datas.Count; i++)
        {
            if (!_maps.ContainsKey(_datas[i].MapLevel))
            {
                _maps.Add(_datas[i].MapLevel, new Dictionary<int, List<MapConfigData>>());
            }
            if (!_maps[_datas[i].MapLevel].ContainsKey(_datas[i].PlotIndex))
            {
                _maps[_datas[i].MapLevel].Add(_datas[i].PlotIndex, new List<MapConfigData>());
            }
            _maps[_datas[i].MapLevel][_datas[i].PlotIndex].Add(_datas[i]);
        }

        for (int j = 0; j < plotMapLevelLst.Count; j++)
        {
            // Chosen plots are removed so no plot repeats in a map; a map level with fewer plots
            // than slots throws.
            int _rd = UnityEngine.Random.Range(0, _maps[plotMapLevelLst[j]].Count);
            int count = 0;
            foreach (var map in _maps[plotMapLevelLst[j]])
            {
                if (_rd == count)
                {
                    _result.AddRange(RandomMapConfigDatasByMapLevel(map.Value, j, plotMapLevelLst[j]));
                    _maps[plotMapLevelLst[j]].Remove(map.Key);
                    break;
                }
                count++;
            }
        }

        return _result;
    }

    /// <summary>
    /// Lays tiles out in rows of 6, filled left to right or, at 50%, right to left. This changes
    /// the shared config rows.
    /// </summary>
    public List<MapConfigData> RandomMapConfigDatasByMapLevel(List<MapConfigData> data, int plotIndex, int mapLevel)
    {
        bool isOrdered = UnityEngine.Random.Range(1, 3) == 1;
        for (int j = 0; j < data.Count; ++j)
        {
            // Tile 7 of plot 2 goes to row 1 + 12 = 13, column 1, or 4 when mirrored.
            data[j].IndexY = (j / minPlot) + (plotIndex * minPlot);
            if (isOrdered)
            {
                data[j].IndexX = minPlot - 1 - j % minPlot;
            }
            else
            {
                data[j].IndexX = j % minPlot;
            }

        }
        return data;
    }

    /// <summary>
    /// Shifts each row into the given plot band: IndexY 8 in plot 2 becomes 8 % 6 + 12 = 14.
    /// </summary>
    public List<MapConfigData> GetMapConfigDatasByMapLevel(int plotIndex, int mapLevel)
    {
        var datas = BaseRefDataSingleton<RefMapConfigList, MapConfigData>.Instance.refList.FindAll(i => i.MapLevel == mapLevel);
        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].IndexY = datas[i].IndexY % minPlot + minPlot * plotIndex;
        }
        return datas;
    }

    #region 数据随机算法
    /// <summary>
    /// 随机沙漠数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="mapData"></param>
    public void RandomDesert(MapElemBaseData data, MapData mapData)
    {
        var _gridData = mapData.Grids.Find(i => i.Index == data.Index);
        // A 10% chance on land tiles that are not home and have no obstacle.
        if (!data.Home && data.BType != MapElemBaseType.Sea && _gridData.GetData(MapElemType.MapElemObstacleData) == null
            && UnityEngine.Random.Range(1, 11) <= 1)
        {
            data.BType = MapElemBaseType.Desert;
            data.DFlag = UnityEngine.Random.Range(1, 3);
            mapData.SetMapElemData(data);
            // Desert tiles get a decoration variant from 1 to 11.
            data.LandDFlag = UnityEngine.Random.Range(1, 12);
            mapData.AddData(MapElemType.MapElemDecorateData, data.Index, 0, 0, 0, 0);
        }
    }


    /// <summary>
    /// 随机沼泽数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="mapData"></param>
    public void RandomSwamp(MapElemBaseData data, MapData mapData)
    {
        var _gridData = mapData.Grids.Find(i => i.Index == data.Index);
        // A 1-in-7 chance, skipping home, sea, desert and port tiles and tiles with obstacles.
        if (!data.Home && data.BType != MapElemBaseType.Sea && data.BType != MapElemBaseType.Desert
            && data.BType != MapElemBaseType.Port && _gridData.GetData(MapElemType.MapElemObstacleData) == null
            && UnityEngine.Random.Range(1, 8) <= 1)
        {
            data.BType = MapElemBaseType.Swamp;
            data.DFlag = 1;
            mapData.SetMapElemData(data);
            data.LandDFlag = UnityEngine.Random.Range(3, 12);
            mapData.AddData(MapElemType.MapElemDecorateData, data.Index, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// 随机绿化
    /// </summary>
    /// <param name="data"></param>
    /// <param name="mapData"></param>
    public void RandomGreenDecorate(MapElemBaseData data, MapData mapData)
    {
        if (!data.Home && data.BType == MapElemBaseType.Land)
        {
            mapData.AddData(MapElemType.MapElemDecorateData, data.Index, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// 设置地图元素是否显示
    /// </summary>
    /// <param name="data"></param>
    /// <param name="mapData"></param>
    public void SetMapElemActive(MapElemBaseData data, MapData mapData)
    {
        // The home tile is always visible; others depend on the config switch.
        if (data.Home)
        {
            data.Active = true;
            mapData.SetMapElemData(data);
            return;
        }
        data.Active = GameConfig.Instance.所在地图全亮 ? true : false;
        mapData.SetMapElemData(data);
    }
    #endregion
    #endregion

    #region 通用地图算法
    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void SetParam(MapConfigData data, MapElemType type, ref int param1, ref int param2, ref int param3, ref int param4)
    {
        string strsParams = "";

        if (type == MapElemType.MapElemBaseData)
        {
            strsParams = data.BaseParams;
        }
        else if (type == MapElemType.MapElemObstacleData)
        {
            strsParams = data.ObstacleParams;
        }
        else if (type == MapElemType.MapElemEventData)
        {
            strsParams = data.EventParams;
        }
        // An empty param string still splits into one empty field, so param1 becomes 0.
        string[] _strs = strsParams.Split('|');
        if (_strs.Length >= 1)
        {
            int.TryParse(_strs[0], out param1);
        }
        if (_strs.Length >= 2)
        {
            int.TryParse(_strs[1], out param2);
        }
        if (_strs.Length >= 3)
        {
            int.TryParse(_strs[2], out param3);
        }
        if (_strs.Length >= 4)
        {
            int.TryParse(_strs[3], out param4);
        }
    }
    #endregion
}
