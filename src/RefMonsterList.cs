using System.Collections.Generic;

public class RefMonsterList : BaseRefDataSingleton<RefMonsterList, MonsterData>
{
    private Dictionary<int, List<MonsterData>> monsterDict;
    protected override string AssetPath
    {
        get
        {
            return "Monster";
        }
    }

    public MonsterData Get(int ID)
    {
        int count = refList.Count;
        for (int index1 = 0; index1 < count; ++index1)
        {
            if (refList[index1].ID == ID)
            {
                return refList[index1];
            }
        }
        return null;
    }

    /// <summary>
    /// Each filter is skipped when its argument is null or empty. Quality is a '|' list of ints;
    /// race and class are matched by substring, so a short name can match inside a longer one.
    /// </summary>
    public List<MonsterData> GetPool(string _quality = null, string _race = null, string _class = null,bool onlyUnlock = false)
    {
        List<int> qualityList = null;
        if (!string.IsNullOrEmpty(_quality))
        {
            qualityList = ValueParseTool.ToIntList(_quality, '|');
        }
        List<MonsterData> resultList = new List<MonsterData>();
        foreach (MonsterData monsterData in refList)
        {
            // With onlyUnlock, cards whose saved level is 0 or lower are left out.
            if (onlyUnlock && BasePrefData<CardData>.Instance.Get(monsterData.ID).Lv <= 0)
            {
                continue;
            }
            if (qualityList != null && !qualityList.Contains(monsterData.Quality))
            {
                continue;
            }
            if (!string.IsNullOrEmpty(_race) && _race.Contains(monsterData.Race) == false)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(_class) && _class.Contains(monsterData.Class) == false)
            {
                continue;
            }
            resultList.Add(monsterData);
        }
        return resultList;
    }

    /// <summary>
    /// Built lazily, grouping monsters by quality; it is rebuilt whenever it is empty, so an empty
    /// table rebuilds it on every read.
    /// </summary>
    public Dictionary<int, List<MonsterData>> MonsterDict
    {
        get
        {
            if (monsterDict == null || monsterDict.Count == 0)
            {
                monsterDict = new Dictionary<int, List<MonsterData>>();
                for (int i = 0; i < RefMonsterList.Instance.refList.Count; i++)
                {
                    MonsterData member = RefMonsterList.Instance.refList[i];
                    if (!monsterDict.ContainsKey(member.Quality))
                    {
                        monsterDict.Add(member.Quality, new List<MonsterData>());
                    }
                    monsterDict[member.Quality].Add(member);
                }
            }
            return monsterDict;
        }
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

    }
}
