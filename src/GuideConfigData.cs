using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One tutorial step row from the GuideConfig table, grouped by LargeId.
/// </summary>
[Serializable]
public class GuideConfigData
{
    public int Id;
    public int LargeId;
    public int GuideType;
    public string GuideParam;
    public string PaoPaoTalk;
    public int PassCondition;
    public int Save;
    public int IsCodeTrigger;
    public int TriggerNextGuide;
    public int BattleGuide;
    public string Mark;

}

public class RefGuideConfigList : BaseRefDataSingleton<RefGuideConfigList, GuideConfigData>
{

    protected override string AssetPath
    {
        get { return "GuideConfig"; }
    }

    public GuideConfigData Get(int Id)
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
    /// Distinct LargeId values in table order, each listed once no matter how many steps share it.
    /// </summary>
    public List<int> GetAllGuideLargeIds()
    {
        List<int> _largeIds = new List<int>();
        for (int i = 0; i < refList.Count; i++)
        {
            if (!_largeIds.Contains(refList[i].LargeId))
            {
                _largeIds.Add(refList[i].LargeId);
            }

        }
        return _largeIds;
    }

}
