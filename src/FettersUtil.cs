using System.Collections.Generic;
using UnityEngine;

public class FettersUtil
{
    /// <summary>
    /// Counts each unit once for its race and once for its class, then activates, per type, the
    /// config entry with the highest Count the tally reaches. E.g. 4 units of one race with entries
    /// for 2 and 4 activates the 4 entry.
    /// </summary>
    public static void SetByFetters(List<FightUnit> units)
    {
        Dictionary<MonsterType, int> fetters = new Dictionary<MonsterType, int>();
        for (int i = 0; i < units.Count; i++)
        {
            MonsterData item = RefMonsterList.Instance.Get(units[i].Id);
            MonsterType a = (MonsterType)item.RaceInt;
            if (!fetters.ContainsKey(a))
                fetters.Add(a, 0);
            fetters[a] = fetters[a] + 1;
            MonsterType b = (MonsterType)item.ClassInt;
            if (!fetters.ContainsKey(b))
                fetters.Add(b, 0);
            fetters[b] = fetters[b] + 1;
        }
        List<FettersConfigData> activeFetters = new List<FettersConfigData>();
        foreach (var item in fetters)
        {
            FettersConfigData a = null;
            for (int i = 0; i < RefFettersConfigList.Instance.refList.Count; i++)
            {
                FettersConfigData fetter = RefFettersConfigList.Instance.refList[i];
                if (fetter.MonsterType == (int)item.Key)
                {
                    if (item.Value >= fetter.Count)
                    {
                        if (a == null)
                        {
                            a = fetter;
                        }
                        else
                        {
                            if(a.Count < fetter.Count)
                            {
                                a = fetter;
                            }
                        }
                    }
                }
            }
            if(a!=null)
                activeFetters.Add(a);
        }
        GameEventManager.Instance.SetFightUnits(units);
        // Group 2 events are cleared first so bonuses from an earlier lineup do not pile up.
        GameEventManager.Instance.ClearByGroup(2);
        for (int i = 0; i < activeFetters.Count; i++)
        {
            GameEventManager.Instance.AddItem(activeFetters[i].GameEventId);
        }
    }

    /// <summary>
    /// Counts units whose race or class matches; a unit matching both still counts once.
    /// </summary>
    public static int GetMonsterTypeCount(MonsterType monsterType,List<FightUnit> units)
    {
        int result = 0;
        for (int i = 0; i < units.Count; i++)
        {
            MonsterData item = RefMonsterList.Instance.Get(units[i].Id);
            if (item.RaceInt == (int)monsterType || item.ClassInt == (int)monsterType)
            {
                result++;
            }
        }
        return result;
    }
}
