/*
 * Turns saved tile data into scene objects and world positions, and rolls the enemy group for a
 * battle tile. CreateMapElemMono picks a component class from the data's type, parents it under
 * the MapItem, then calls SetData and Show in that order. GetPosByIndex lays out a row-offset hex
 * grid. CreateBattleMonsterDatas reads the role's chapter, the tile's day and the monster tables
 * through GameControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapUtil
{
    public static string GrayStr = "_Gray";
    public static float MapElemLength = 5.1f;
    public static Vector2Int MapScale = new Vector2Int(6, 48);
    private static Dictionary<MapElemType, List<GameObject>> mapElemPrefabs = new Dictionary<MapElemType, List<GameObject>>();
    private static bool inited;
    /// <summary>
    /// Fills the prefab table once and returns at once on later calls, so CreateMapElemMono can
    /// call it every time.
    /// </summary>
    public static void Init()
    {
        if(inited)
        { return; }
        mapElemPrefabs.Clear();
        mapElemPrefabs.Add(MapElemType.MapElemBaseData, new List<GameObject>() {
            Loader.Get<GameObject>("MapElem/3DUi_41")
        });
        mapElemPrefabs.Add(MapElemType.MapElemObstacleData, new List<GameObject>() {
            Loader.Get<GameObject>("MapElem/obstacle1")
        });
        inited = true;
    }

    /// <summary>
    /// Each call makes a fresh GameObject named after the element type and places it at the
    /// manager's local origin before SetData and Show run.
    /// </summary>
    public static MapElemMono CreateMapElemMono(MapElemData data, MapItem manager)
    {
        Init();
        MapElemMono mono = null;
        if(data.Type == MapElemType.MapElemBaseData)
        {
            mono = new GameObject(data.Type.ToString()).AddComponent<MapElemBaseMono>();
        }
        else if (data.Type == MapElemType.MapElemEventData)
        {
            mono = new GameObject(data.Type.ToString()).AddComponent<MapElemEventMono>();
        }
        else if (data.Type == MapElemType.MapElemDecorateData)
        {
            mono = new GameObject(data.Type.ToString()).AddComponent<MapElemDecorateMono>();
        }
        else if (data.Type == MapElemType.MapElemObstacleData)
        {
            mono = new GameObject(data.Type.ToString()).AddComponent<MapElemObstacleMono>();
        }
        else if (data.Type == MapElemType.MapElemGlaxyData)
        { 
            
        }
        mono.gameObject.SetActive(true);
        mono.gameObject.name = $"{data.Type}";
        mono.transform.SetParent(manager.transform);
        mono.transform.localPosition = Vector3.zero;

        mono.SetData(data, manager);
        mono.Show();
        return mono;
    }

    /// <summary>
    /// Odd rows shift half a tile along x, and rows sit Sin(60°)·MapElemLength apart on z. Example:
    /// index (2,3) is an odd row, so x = 2.55 + 10.2 = 12.75 and z ≈ 0.866·5.1·3 ≈ 13.25.
    /// </summary>
    public static Vector3 GetPosByIndex(Vector2Int index)
    {
        if(index.y %2 == 0)
        {
            return new Vector3(MapElemLength * index.x, 0, Mathf.Sin(Mathf.PI / 3) * MapElemLength * index.y);
        }
        else
        {
            return new Vector3(MapElemLength / 2 + MapElemLength * index.x, 0, Mathf.Sin(Mathf.PI / 3) * MapElemLength * index.y);
        }
    }

    public static BattleMonsterDatas CreateBattleMonsterDatas(Vector2Int index, int param2, int param3)
    {
        BattleMonsterDatas battleDatas = new BattleMonsterDatas();
        battleDatas.Index = index;
        battleDatas.Datas = new List<BattleMonsterData>();
        var puppetInfo = BasePrefData<MapRoleData>.Instance;
        int lv = puppetInfo.RoleChapter;
        int day = GameControl.Instance.GetDayByMapGrid(index);
        // Also stores the rolled count on GameModel. A count of zero or less still yields one
        // enemy.
        GameModel.Instance.EnemyCount = GameControl.Instance.GetEnemyCount(lv, day);
        int count = GameModel.Instance.EnemyCount;
        if (count <= 0)
        {
            count = 1;
        }
        var ids = new List<int>();
        // First draws param3 candidate monster ids, each from a random entry of a randomly rolled
        // quality list. When param3 is 0 the list stays empty.
        for (int i = 0; i < param3; i++)
        {
            int line = GameControl.Instance.RandomEnemyQuality(lv, day);
            var monster = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.MonsterDict[line][Random.Range(0, BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.MonsterDict[line].Count)];
            ids.Add(monster.ID);
        }
        for (int i = 0; i < count; i++)
        {
            int star = GameControl.Instance.RandomEnemyStar(lv, day);
            int line = GameControl.Instance.RandomEnemyQuality(lv, day);
            int id = 0;
            // Each enemy takes one of the candidates, so repeats are possible: with param3 of 2
            // and a count of 3, three enemies are drawn from two ids. Without candidates, each
            // enemy draws from its own quality list.
            if (ids.Count > 0)
            {
                id = ids[Random.Range(0, ids.Count)];
            }
            else
            {
                id = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.MonsterDict[line][Random.Range(0, BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.MonsterDict[line].Count)].ID;
            }
            BattleMonsterData data = new BattleMonsterData();
            data.Id = id;
            data.Star = star;
            data.Lv = lv;
            battleDatas.Datas.Add(data);
        }
        return battleDatas;
    }
}
