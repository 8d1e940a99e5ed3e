using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One level row from the LevelConfig table.
/// </summary>
[Serializable]
public class LevelConfigData 
{
    public int Level;
    public string NamezhCN;
    public string Name;
    public string Res;
    public string Model;
    public string Icon;
    public string BgColor;
    public string Rewards;
    public int Coin;
    public string TeamConfig;
    public int EventCount;
    public string BattleConfig;
    public int EnemyLevel;
    public int EnemyCount;
    public int EnergyCost;
    public string MapGrid;

    public string LocalName
    {
        // Only English picks Name; every other language uses the Chinese name.
        get
        {
            if (GameSettings.SystemLanguage == "English")
            {
                return Name;
            }
            return NamezhCN;
        }
    }

    /// <summary>
    /// 获取战场数据
    /// </summary>
    /// <param name="data"></param>
    public void GetBattleConfig(ref List<int> data)
    {
        // Parses "id_count|id_count" into a flat list with each id repeated count times: "5_2|7_1"
        // gives 5, 5, 7. Each entry needs at least two parts.
        data.Clear();
        var levels = BattleConfig.Split('|');
        foreach (var item in levels)
        {
            var level = ValueParseTool.ToInts(item, '_');
            for (int j = 0; j < level[1]; j++)
            {
                data.Add(level[0]);
            }
        }
    }

}

public class RefLevelConfigList : BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>
{

    Dictionary<int, List<LevelConfigData>> m_dic = new Dictionary<int, List<LevelConfigData>>();
    protected override string AssetPath
    {
        get { return "LevelConfig"; }
    }

    public LevelConfigData Get(int Level)
    {
        var _refCount = refList.Count;
        for (int i = 0; i < _refCount; i++)
        {
            if (refList[i].Level == Level)
            {
                return refList[i];
            }
        }
        return null;
    }

    public int LastLevel { get; private set; }

    /// <summary>
    /// Assumes the table is non-empty and ordered so the last row holds the final level.
    /// </summary>
    protected override void OnLoaded()
    {
        base.OnLoaded();
        m_dic.Clear();

        var count = refList.Count;
        LastLevel = refList[count - 1].Level;
        // Clears the game-cleared flag when levels were added beyond the player's current one.
        if(BasePrefData<PlayerData>.Instance.GameClear && BasePrefData<PlayerData>.Instance.CurrentLevel<LastLevel)
        {
            BasePrefData<PlayerData>.Instance.GameClear = false;
        }
        
    }

    /// <summary>
    /// m_dic is cleared on load and never filled here, so the chapter lookups below return zero or
    /// null.
    /// </summary>
    public int GetChapterCount()
    {
        return m_dic.Keys.Count;
    }

    public int GetLevelCount(int chapter)
    {
        if (m_dic.ContainsKey(chapter))
        {
            return m_dic[chapter].Count;
        }
        return 0;
    }

    public LevelConfigData Get(int chapter, int level)
    {
        // Level is 1-based within a chapter; out-of-range values or an unknown chapter give null.
        if (level < 1 || !m_dic.ContainsKey(chapter) || level > m_dic[chapter].Count)
        {
            return null;
        }
        return m_dic[chapter][level - 1];
    }

    public List<int> GetReward(int levelId)
    {
        return new List<int>();
    }

    public List<int> GetChapterRewards(int chapter)
    {
        return new List<int>();
    }




}
