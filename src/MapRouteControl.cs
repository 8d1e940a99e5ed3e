using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pathfinding over the hex tiles given at Init; openList and closeList are shared and emptied
/// after each search, so searches must not overlap.
/// </summary>
public class MapRouteControl
{
    private MapManager manager;
    private List<MapElemBaseMono> openList = new List<MapElemBaseMono>();//开启列表
    private List<MapElemBaseMono> closeList = new List<MapElemBaseMono>();//关闭列表
    private List<MapElemBaseMono> allList = new List<MapElemBaseMono>();
    public void Init(MapManager manager, List<MapElemBaseMono> allList)
    {
        openList.Clear();
        closeList.Clear();
        this.allList.Clear();
        this.manager = manager;
        this.allList = allList;

    }

    /// <summary>
    /// A* from start to target; returns start through target inclusive, or an empty list when
    /// unreachable. The target is accepted even when it cannot be passed.
    /// </summary>
    public List<MapElemBaseMono> searchRoute(MapElemBaseMono thisHexagon, MapElemBaseMono targetHexagon)
    {

        MapElemBaseMono thisMono = thisHexagon; //先将起始点保存
        openList.Add(thisMono);//把起始点加入开启列表
        bool flag = false;

        while (!flag)//寻路的核心部分
        {
            openList.Remove(thisMono);
            closeList.Add(thisMono);//将自身从openList 放入closeList

            //将该节点的周围允许通过的节点放入openList
            foreach (var item in GetNeighborList(thisMono))
            {
                // The loop ends once the target is a neighbour, not when it is expanded, so the
                // route can be longer than the shortest.
                if (item == null) continue;
                if (item == targetHexagon)
                {
                    flag = true;            //终点已加入openList 路线已找到
                    item.setFatherHexagon(thisMono);
                }//每个节点保留父节点的信息（在这里就体现出g值的作用

                if (!closeList.Contains(item) && item.canPass())//只把openList中没有的 允许通过的节点加入进去
                {
                    if (openList.Contains(item))//已在openList中 比较路径长短g
                    {
                        float tempGValue = item.computeGValue(thisMono) + thisMono.getgValue();
                        // Ties also replace the parent, so among equal costs the latest expanded
                        // tile wins.
                        if (tempGValue <= item.getgValue())//找到更短路径 去除之前点信息，保存更优点信息
                        {
                            openList.Remove(item);
                            item.setgValue(tempGValue);
                            openList.Add(item);
                            item.setFatherHexagon(thisMono);
                        }
                    }
                    else//不在openList中  加入openList  计算(存储)各项属性值
                    {
                        item.sethValue(item.computeHValue(targetHexagon));
                        item.setgValue(item.computeGValue(thisMono) + thisMono.getgValue());
                        openList.Add(item);
                        item.setFatherHexagon(thisMono);
                    }
                }
            }

            if (openList.Count <= 0)//排除无路可走
            {
                break;
            }

            SortByF();//排序 每次设置F值小的为下一个始点
            thisMono = openList[0];

        }
        openList.Clear();
        closeList.Clear();//openList放下一次使用

        //寻找最终到此所需路线
        List<MapElemBaseMono> path = new List<MapElemBaseMono>();
        if (flag)
        {
            MapElemBaseMono temp = targetHexagon;//从终点反向寻找

            while (temp != thisHexagon)//直到起点
            {
                path.Add(temp);
                temp = temp.getFatherHexagon();
            }
            path.Add(temp);
        }
        path.Reverse();//别忘反向排序回来
        return path;
    }

    /// <summary>
    /// Selection-style swap sort by g+h, quadratic in the open list size; the first entry is
    /// expanded next.
    /// </summary>
    public void SortByF()//将开启列表排序，使F值小的为下一个始点
    {
        MapElemBaseMono commonHexagon = null;
        for (int i = 0; i < openList.Count; i++)
        {
            for (int j = i; j < openList.Count; j++)
            {
                if (openList[i].getgValue() + openList[i].gethValue() > openList[j].getgValue() + openList[j].gethValue())
                {
                    commonHexagon = openList[i];
                    openList[i] = openList[j];
                    openList[j] = commonHexagon;
                }
            }
        }
    }

    /// <summary>
    /// Same search without the passability check or sorting, so it expands in insertion order and
    /// its count may exceed the true shortest; returns -1 when unreachable, since the empty path
    /// gives 0 - 1.
    /// </summary>
    public int GetRouteDis(MapElemBaseMono thisHexagon, MapElemBaseMono targetHexagon)
    {

        MapElemBaseMono thisMono = thisHexagon; //先将起始点保存
        openList.Add(thisMono);//把起始点加入开启列表
        bool flag = false;

        while (!flag)//寻路的核心部分
        {
            openList.Remove(thisMono);
            closeList.Add(thisMono);//将自身从openList 放入closeList

            //将该节点的周围节点放入openList
            foreach (var item in GetNeighborList(thisMono))
            {
                if (item == null) continue;
                if (item == targetHexagon)
                {
                    flag = true;            //终点已加入openList 路线已找到
                    item.setFatherHexagon(thisMono);
                }//每个节点保留父节点的信息（在这里就体现出g值的作用

                if (!closeList.Contains(item))//只把closeList中没有的节点加入进去
                {
                    if (openList.Contains(item))//已在openList中 比较路径长短g
                    {
                        float tempGValue = item.computeGValue(thisMono) + thisMono.getgValue();
                        if (tempGValue < item.getgValue())//找到更短路径 更新g值
                        {
                            openList.Remove(item);
                            item.setgValue(tempGValue);
                            openList.Add(item);
                        }
                    }
                    else//不在openList中  加入openList  计算(存储)各项属性值
                    {
                        item.sethValue(item.computeHValue(targetHexagon));
                        item.setgValue(item.computeGValue(thisMono) + thisMono.getgValue());
                        openList.Add(item);
                        item.setFatherHexagon(thisMono);
                    }
                }
            }

            if (openList.Count <= 0)//排除无路可走
            {
                break;
            }

            thisMono = openList[0];

        }
        openList.Clear();
        closeList.Clear();//openList放下一次使用

        //寻找最终到此所需路线
        List<MapElemBaseMono> path = new List<MapElemBaseMono>();
        if (flag)
        {
            MapElemBaseMono temp = targetHexagon;//从终点反向寻找

            while (temp != thisHexagon)//直到起点
            {
                path.Add(temp);
                temp = temp.getFatherHexagon();
            }
            path.Add(temp);
        }

        return path.Count - 1;
    }

    /// <summary>
    /// Offset hex grid where odd rows shift right: row y links to x and x+1 in odd rows, x-1 and x
    /// in even rows. E.g. (3,1) links to (3,2),(4,2),(3,0),(4,0).
    /// </summary>
    public List<MapElemBaseMono> GetNeighborList(MapElemBaseMono mono)
    {
        var neighborList = new List<MapElemBaseMono>();

        var maybeIndexs = new List<Vector2Int>();

        // Only negative x and y are filtered here; indexes past the far edge drop out because no
        // tile matches them.
        if (mono.Data.Index.x - 1 >= 0)
        {
            maybeIndexs.Add(new Vector2Int(mono.Data.Index.x - 1, mono.Data.Index.y));
        }
        maybeIndexs.Add(new Vector2Int(mono.Data.Index.x + 1, mono.Data.Index.y));
        if (mono.Data.Index.y % 2 != 0)
        {
            maybeIndexs.Add(new Vector2Int(mono.Data.Index.x, mono.Data.Index.y + 1));
            maybeIndexs.Add(new Vector2Int(mono.Data.Index.x + 1, mono.Data.Index.y + 1));
        }
        else
        {
            maybeIndexs.Add(new Vector2Int(mono.Data.Index.x - 1, mono.Data.Index.y + 1));
            maybeIndexs.Add(new Vector2Int(mono.Data.Index.x, mono.Data.Index.y + 1));
        }

        if (mono.Data.Index.y - 1 >= 0)
        {
            if (mono.Data.Index.y % 2 != 0)
            {
                maybeIndexs.Add(new Vector2Int(mono.Data.Index.x, mono.Data.Index.y - 1));
                maybeIndexs.Add(new Vector2Int(mono.Data.Index.x + 1, mono.Data.Index.y - 1));
            }
            else
            {
                maybeIndexs.Add(new Vector2Int(mono.Data.Index.x - 1, mono.Data.Index.y - 1));
                maybeIndexs.Add(new Vector2Int(mono.Data.Index.x, mono.Data.Index.y - 1));
            }
        }
        for (int i = 0; i < maybeIndexs.Count; i++)
        {
            var find = allList.Find(o => o.Data.Index == maybeIndexs[i]);
            if (find != null)
                neighborList.Add(find);
        }

        return neighborList;
    }

    private MapElemBaseMono GetHexagon(int x, int y)
    {
        return allList.Find(i => i.Data.Index.x == x && i.Data.Index.y == y);
    }
}
