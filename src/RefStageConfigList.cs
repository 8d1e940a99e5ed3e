using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Stage table keyed by Id; also builds random chapter maps whose nodes are created in code, not
/// loaded.
/// </summary>
public class RefStageConfigList : BaseRefDataSingleton<RefStageConfigList, StageConfigData>
{
    protected override string AssetPath
    {
        get { return "StageConfig"; }
    }

    /// <summary>
    /// Linear scan; returns the first row with this Id, or null if none.
    /// </summary>
    public StageConfigData Get(int Id)
    {
        int count = refList.Count;
        for (int i = 0; i < count; i++)
        {
            if(refList[i].Id == Id)
                return refList[i];
        }
        return null;
    }

    public List<StageConfigData> FindStageConfigDatas(int chapterId)
    {
        List<StageConfigData> datas = new List<StageConfigData>();
        for (int i = 0; i < refList.Count; i++)
        {
            if(refList[i].ChapterId == chapterId)
                datas.Add(refList[i]);
        }
        return datas;
    }
    
    /// <summary>
    /// Returns the row with the highest Day for the chapter; on ties the earliest in table order
    /// wins. Null when the chapter has no rows.
    /// </summary>
    public StageConfigData FindMaxStageConfigData(int chapterId)
    {
        StageConfigData configData = null;
        List<StageConfigData> datas = Instance.refList.FindAll(i => i.ChapterId == chapterId);
        for (int i = 0; i < datas.Count; i++)
        {
            if (configData == null || configData.Day < datas[i].Day)
            {
                configData = datas[i];
            }
        }
        return configData;
    }

    /// <summary>
    /// Builds days 0..maxDay, then links each day to the next. The start and final nodes are fixed
    /// at days 0 and 20, so maxDay is expected to be 20.
    /// </summary>
    public List<StageConfigData> RandomStageDatas2(int maxDay, int chapter)
    {
        List<StageConfigData> datas = new List<StageConfigData>();
        int continueBattleCount = 0; // 连续战斗的次数
        for (int i = 0; i < maxDay + 1; i++)
        {
            RandomStage2(ref continueBattleCount, i, maxDay, chapter, datas);
            // Re-sorted after every day so each day's nodes are ordered by IndexX; RandomLine
            // relies on [0] being leftmost and [Count-1] rightmost.
            datas.Sort((x, y) =>
            {
                if (x.Day == y.Day)
                    return x.IndexX.CompareTo(y.IndexX);
                return x.Day.CompareTo(y.Day);
            });
        }
        
        // Links are added only after every day exists, because each node links to nodes of the
        // following day.
        RandomLine(chapter, datas);
        return datas;
    }

    /// <summary>
    /// 随机线路
    /// </summary>
    public void RandomLine(int chapter, List<StageConfigData> datas)
    {
        //分类节点,按天 
        Dictionary<int, List<StageConfigData>> db = new Dictionary<int, List<StageConfigData>>();
        for (int i = 0; i < datas.Count; i++)
        {
            if (!db.ContainsKey(datas[i].Day))
            {
                db.Add(datas[i].Day, new List<StageConfigData>());
            }
            db[datas[i].Day].Add(datas[i]);
        }

        foreach (var item in db)
        {
            //获取下一天
            if (db.ContainsKey(item.Key + 1))
            {
                //获取下一天节点
                List<StageConfigData> nextList = db[item.Key + 1];
                // Day 0 holds the single start node, which links to every day-1 node.
                if (item.Key == 0)
                {
                    //1天只添加与2天的连接
                    for (int i = 0; i < nextList.Count; i++)
                    {
                        item.Value[0].NextIdList.Add(nextList[i].Id);
                    }
                }
                else
                {
                    //1天，已经添加了 1-2的连接
                    item.Value[0].NextIdList.Add(nextList[0].Id);
                    //下一天，0-1 的连接
                    if (!item.Value[item.Value.Count - 1].NextIdList.Contains(nextList[nextList.Count - 1].Id))
                    {
                        // Leftmost links to leftmost and rightmost to rightmost, so every next-day
                        // edge node has at least one incoming link.
                        item.Value[item.Value.Count - 1].NextIdList.Add(nextList[nextList.Count - 1].Id);
                    }

                    //默认添加一个 和二个节点的连接
                    if (UnityEngine.Random.Range(1, 3) == 1)
                    {
                        for (int i = 0; i < item.Value.Count; i++)
                        {
                            for (int j = 0; j < nextList.Count; j++)
                            {
                                if ((2 - item.Value[i].NextIdList.Count) <= 0)
                                    break;

                                // Caps incoming links per next-day node at two, except from day
                                // 19, whose nodes all feed the single final node.
                                if (GetNextDataLineCount(item.Value, nextList[j]) < 2 || item.Key == 19)
                                {
                                    if (!item.Value[i].NextIdList.Contains(nextList[j].Id))
                                        item.Value[i].NextIdList.Add(nextList[j].Id);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = item.Value.Count - 1; i >= 0; i--)
                        {
                            for (int j = nextList.Count - 1; j >= 0; j--)
                            {
                                if ((2 - item.Value[i].NextIdList.Count) <= 0)
                                    break;

                                if (GetNextDataLineCount(item.Value, nextList[j]) < 2 || item.Key == 19)
                                {
                                    if (!item.Value[i].NextIdList.Contains(nextList[j].Id))
                                        item.Value[i].NextIdList.Add(nextList[j].Id);
                                }
                            }
                        }
                    }

                    //相同线路
                    var sames = new List<List<Vector2Int>>();
                    List<Vector2Int> lines = new List<Vector2Int>();
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        if (item.Value[i].NextIdList.Count > 0)
                        {
                            for (int j = 0; j < item.Value[i].NextIdList.Count; j++)
                            {
                                StageConfigData next = nextList.Find(o => o.Id == item.Value[i].NextIdList[j]);

                                Vector2Int config = Vector2Int.zero;
                                config.x = item.Value[i].IndexX;
                                config.y = next.IndexX;

                                lines.Add(config);
                            }
                        }
                    }
                    // Two links cross when their start and end IndexX are in opposite order, e.g.
                    // (1→3) with (2→0).
                    for (int i = 0; i < lines.Count; i++)
                    {
                        for (int j = i; j < lines.Count; j++)
                        {
                            if ((lines[i].x < lines[j].x && lines[i].y > lines[j].y) || (lines[i].x > lines[j].x && lines[i].y < lines[j].y))
                            {
                                sames.Add(new List<Vector2Int>() { lines[i], lines[j] });
                            }
                        }
                    }

                    //随机去除相同线路
                    for (int i = 0; i < sames.Count; i++)
                    {
                        List<int> removeList = new List<int>();

                        //同天数的，没有更选择了
                        StageConfigData c1 = nextList.Find(o => o.IndexX == sames[i][0].y);
                        StageConfigData c2 = item.Value.Find(o => o.IndexX == sames[i][0].x);
                        // Marks link 0 as kept when removing it would leave its source with one
                        // exit or its target with one entry, or when the target has more than two
                        // entries.
                        if (c2.NextIdList.Count <= 1 || GetNextDataLineCount(item.Value, c1) <= 1 || GetNextDataLineCount(item.Value, c1) > 2)
                            removeList.Add(0);

                        //同天数的，没有更选择了
                        StageConfigData c3 = nextList.Find(o => o.IndexX == sames[i][1].y);
                        StageConfigData c4 = item.Value.Find(o => o.IndexX == sames[i][1].x);
                        if (c4.NextIdList.Count <= 1 || GetNextDataLineCount(item.Value, c3) <= 1 || GetNextDataLineCount(item.Value, c3) > 2)
                            removeList.Add(1);

                        // At most one entry is removed, and the highest marked index goes first.
                        // If both are marked, one link still remains and is removed at random.
                        for (int j = removeList.Count - 1; j >= 0; j--)
                        {
                            sames[i].RemoveAt(removeList[j]);
                            break;
                        }

                        Vector2Int remove = sames[i][UnityEngine.Random.Range(0, sames[i].Count)];
                        // Removes the chosen crossing link from its source node by matching IndexX
                        // on both days.
                        item.Value.Find(o => o.IndexX == remove.x).NextIdList.Remove(nextList.Find(o => o.IndexX == remove.y).Id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts the nodes in datas that link to nextData, i.e. its incoming links from that day.
    /// </summary>
    public int GetNextDataLineCount(List<StageConfigData> datas, StageConfigData nextData)
    {
        int count = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].NextIdList.Contains(nextData.Id))
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// Adds one day's nodes. Day 0 is the single start at column 2, day 1 has 3–5 fights, and day
    /// 20 is a single fight at column 2.
    /// </summary>
    public void RandomStage2(ref int continueBattleCount, int day, int maxDay, int chapter, List<StageConfigData> datas)
    {
        //开始
        if (day == 0)
        {
            StageConfigData configData = CreateData(2, day, chapter, StageType.None);
            datas.Add(configData);
            return;
        }

        //第1天必出战斗
        if (day == 1)
        {
            // Five columns, 0–4, drawn without replacement so no two nodes of a day share an
            // IndexX.
            List<int> empty = new List<int> { 0, 1, 2, 3, 4 };
            int count = UnityEngine.Random.Range(3, 6);
            for (int j = 0; j < count; j++)
            {
                int index = UnityEngine.Random.Range(0, empty.Count);
                StageConfigData configData = CreateData(empty[index], day, chapter, StageType.Fight);
                empty.RemoveAt(index);
                datas.Add(configData);
            }
            return;
        }

        //结尾必出boss
        if (day == 20)
        {
            StageConfigData data = CreateData(2, day, chapter, StageType.Fight);
            datas.Add(data);
            return;
        }

        int num = 0;

        //普通关卡
        List<int> emptyIndex = new List<int> { 0, 1, 2, 3, 4 };
        List<StageConfigData> lastDatas = datas.FindAll(i => i.Day == day - 1 && i.ChapterId == chapter);
        
        // After 5 nodes there are 4, and after 4 there are 3. Otherwise the count is previous−1 to
        // previous+1, clamped to 1–5; e.g. 3 gives 2, 3 or 4.
        if (lastDatas.Count == 5)
        {
            num = 4;
        }
        else if(lastDatas.Count == 4)
        {
            num = 3;
        }
        else
        {
            num = Mathf.Clamp(UnityEngine.Random.Range(lastDatas.Count-1, lastDatas.Count+1+1), 1, 5);
        }
        
        for (int j = 0; j < num; j++)
        {
            StageType type = StageType.Fight;
            int index = UnityEngine.Random.Range(0, emptyIndex.Count);

            if (day == 5)
            {
                type = StageType.Fight;
            }
            else if (day == 9)
            {
                type = StageType.Chest;
            }
            else if (day == 11)
            {
                type = StageType.Fight;
            }
            else if (day == 15)
            {
                type = StageType.Fire;
            }
            else if (day == 16)
            {
                type = StageType.Fight;
            }
            else
            {
                // Range(1, 10) gives 1–9. Values 6–9 are fights and 1–5 are cast to StageType, so
                // about 4/9 are fights plus whatever the cast maps to Fight.
                int rand = UnityEngine.Random.Range(1, 10);
                if (rand > 5)
                {//战斗
                    type = StageType.Fight;
                }
                else
                {
                    type = (StageType)rand;
                }
            }
            
            StageConfigData data = CreateData(emptyIndex[index], day, chapter, type);
            emptyIndex.RemoveAt(index);
            datas.Add(data);
        }
    }

    private StageConfigData CreateData(int indexX, int day, int chapter, StageType stageType)
    {
        StageConfigData data = new StageConfigData();
        if (day != 0)
            data.Id = chapter * 10000 + day * 100 + indexX;
        data.Day = day;
        data.ChapterId = chapter;
        data.StageType = (int)stageType;
        data.StageParam = day.ToString();
        data.Rate = GetRate(chapter, day);
        data.IndexX = indexX;
        return data;
    }
    
    public List<StageConfigData> RandomStageDatas(int maxDay, int chapter)
    {
        List<StageConfigData> datas = new List<StageConfigData>();

        int continueBattleCount = 0; // 连续战斗的次数
        for (int i = 0; i < maxDay + 1; i++)
        {
            var randomDatas = RandomStage(ref continueBattleCount, i, maxDay, chapter);
            datas.AddRange(randomDatas);
        }

        return datas;
    }

    /// <summary>
    /// Older generator: one fight node per day, or 2–3 distinct non-fight nodes, which resets the
    /// fight streak.
    /// </summary>
    public List<StageConfigData> RandomStage(ref int continueBattleCount, int day, int maxDay, int chapter)
    {
        bool isFight = false;

        List<StageConfigData> result = new List<StageConfigData>();

        if (day == 0)
        {
            isFight = false;
        }
        else if (day >= maxDay)
        {
            isFight = true;
        }
        else
        {
            // Any streak of 2 or less already forces a fight, so the ==1 and ==2 branches below
            // are never reached.
            if (continueBattleCount <= 2)
            {
                isFight = true;
            }
            else if (continueBattleCount > 5)
            {
                isFight = false;
            }
            else if (continueBattleCount == 1)
            {
                if (UnityEngine.Random.Range(0, 100) <= 90)
                {
                    isFight = true;
                }
                else
                {
                    isFight = false;
                }
            }
            else if (continueBattleCount == 2)
            {
                if (UnityEngine.Random.Range(0, 100) <= 70)
                {
                    isFight = true;
                }
                else
                {
                    isFight = false;
                }
            }
            else if (continueBattleCount == 3)
            {
                if (UnityEngine.Random.Range(0, 100) <= 30)
                {
                    isFight = true;
                }
                else
                {
                    isFight = false;
                }
            }
            else
            {
                isFight = false;
            }
        }

        if (isFight)
        {
            StageConfigData configData = new StageConfigData();
            configData.Id = chapter * 10000 + day * 100 + 1;
            configData.Day = day;
            configData.ChapterId = chapter;
            configData.StageType = (int)StageType.Fight;
            configData.StageParam = day.ToString();
            configData.Rate = GetRate(chapter, day);
            result.Add(configData);
            continueBattleCount += 1;
        }
        else
        {
            int num = 1;
            if (day > 0)
            {
                // Range(2, 4) gives 2 or 3.
                num = UnityEngine.Random.Range(2, 4); // 最低出2个
            }

            List<StageType> stageTypes = new List<StageType>();
            foreach (var type in Enum.GetValues(typeof(StageType)))
            {
                if ((StageType)type != StageType.None && (StageType)type != StageType.Fight)
                {
                    stageTypes.Add((StageType)type);
                }
            }

            for (int i = 0; i < num; i++)
            {
                StageConfigData configData = new StageConfigData();
                if (day == 0)
                {
                    configData.Id = 0;
                }
                else
                {
                    configData.Id = chapter * 10000 + day * 100 + (i + 1);
                }

                configData.Day = day;
                configData.ChapterId = chapter;
                if (day == 0)
                {
                    configData.StageType = 0;
                }
                else
                {
                    int index = UnityEngine.Random.Range(0, stageTypes.Count);
                    configData.StageType = (int)stageTypes[index];
                    stageTypes.RemoveAt(index);
                }
                configData.StageParam = "";
                configData.Rate = GetRate(chapter, day);
                result.Add(configData);
            }

            continueBattleCount = 0;
        }
       
        return result;
    }

    /// <summary>
    /// Days 1 and 2 use a 0.7 rate; every other day, and every day under the test flag, uses 1.0.
    /// </summary>
    public float GetRate(int chapter, int stage)
    {
        if (GameConfig.Instance.战斗测试工具)
        {
            return 1.0f;
        }

        if (stage == 1)
        {
            return 0.7f;
        }
        else if (stage == 2)
        {
            return 0.7f;
        }
        else
        {
            return 1.0f;
        }
    }
}
