using System.Collections.Generic;

public class RefSkillConfigList : BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>
{
    protected override string AssetPath
    {
        get
        {
            return "SkillConfig";
        }
    }

    public SkillConfigData Get(int ID)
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
    /// Only ids above 10000 are poolable; quality is a '|' separated int list, and an empty quality
    /// string allows every quality. With onlyUnlock, skills whose saved card level is 0 or lower
    /// are dropped.
    /// </summary>
    public List<SkillConfigData> GetPool(string _quality,bool onlyUnlock)
    {
        List<SkillConfigData> list = refList.FindAll((i) => i.ID > 10000);
        List<int> qualityList = null;
        if(!string.IsNullOrEmpty(_quality))
        {
            qualityList = ValueParseTool.ToIntList(_quality, '|');
        }
        List<SkillConfigData> resultList = new List<SkillConfigData>();
        foreach (SkillConfigData skillConfigData in list)
        {
            if (onlyUnlock && BasePrefData<CardData>.Instance.Get(skillConfigData.ID).Lv <= 0)
            {
                continue;
            }
            if (qualityList!=null && !qualityList.Contains(skillConfigData.Quality))
            {
                continue;
            }
            resultList.Add(skillConfigData);
        }
        return resultList;
    }

}
