using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapItem : MonoBehaviour
{
    protected MapGridData mapGridData;
    protected MapManager manager;

    protected List<MapElemMono> mapElems = new List<MapElemMono>();

    public List<MapElemMono> MapElems => mapElems;

    public MapGridData MapGridData => mapGridData;
    public MapManager Manager => manager;

    public void SetData(MapManager manager, MapGridData data, bool initMapRouteCtrl = true)
    {
        if (manager != null)
            this.manager = manager;
        mapGridData = data;
        var p2 = data.Index;
        gameObject.SetActive(true);
        transform.localPosition = MapUtil.GetPosByIndex(p2);
        // Old element objects are destroyed before new ones are created, so a grid reused for new
        // data never keeps stale elements.
        for (var i = 0; i < mapElems.Count; i++)
        {
            Destroy(mapElems[i].gameObject);
        }

        mapElems.Clear();

        var elms = mapGridData.GetDatas();
        for (var i = 0; i < elms.Count; i++)
        {
            mapElems.Add(MapUtil.CreateMapElemMono(elms[i], this));
        }

        // Pass false when filling many grids at once, then initialise the route control a single
        // time afterwards.
        if (initMapRouteCtrl)
            this.manager.InitMapRouteCtrl();
        name = p2.ToString() + " " + mapGridData.Id;
    }

    public void RemoveData(MapElemType type)
    {
        mapGridData.RemoveData(type);
        // Removing the base element also nulls the grid's Base. Later reads of Base.Active on this
        // grid would then fail.
        if (type == MapElemType.MapElemBaseData)
            mapGridData.Base = null;
        // This expects an element of the given type to exist. The route is then rebuilt and the
        // chapter map saved on every removal.
        Destroy(mapElems.Find(i => i.Data.Type == type).gameObject);
        manager.InitMapRouteCtrl();
        GameControl.Instance.SaveChaptersMapData();
    }

    public MapElemMono GetItem(MapElemType type)
    {
        return mapElems.Find(i => i.Data.Type == type);
    }

    public Vector2Int GetIndex()
    {
        return mapGridData.Index;
    }

    public void Refresh()
    {
        for (var i = 0; i < mapElems.Count; i++)
        {
            mapElems[i].Show();
        }
    }

    public void OnClick(MapElemMono mono)
    {
        if (GameControl.Instance.GuideMapGrid !=
            new Vector2Int(-1, -1) && GameControl.Instance.GuideMapGrid != mapGridData.Index)
        {
            return;
        }

        // The event element takes priority. Only a grid without an event passes the tap to its
        // base element.
        var eventMono = mapElems.Find(i => i.Data.Type == MapElemType.MapElemEventData);
        if (eventMono == null)
        {
            //没有事件，点击基础数据
            (GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).ExcuteByMouseDown();
        }
        else
        {
            eventMono.ExcuteByMouseDown();
        }
    }

    public void HandleFogDisplay()
    {
        for (var i = 0; i < mapElems.Count; i++)
        {
            mapElems[i].HandleFogDisplay();
        }
    }
}
