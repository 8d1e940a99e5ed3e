using System;
using System.Collections.Generic;
using UnityEngine;

public class RefMapEventList : BaseRefDataSingleton<RefMapEventList, MapEventData>
{
    protected override string AssetPath
    {
        get
        {
            return "MapEvent";
        }
    }

    public MapEventData Get(int ID)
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
    /// Returns the id of a random event unlocked by the given chapter, or of any event when force
    /// is set; 0 means no event qualifies.
    /// </summary>
    public int Random(int chapter,bool force)
    {
        // UnLockChapter 0 means always available; negative values are never picked unless force is
        // true.
        List<MapEventData> list = refList.FindAll((i) => force || i.UnLockChapter == 0 || i.UnLockChapter > 0 && chapter >= i.UnLockChapter);
        if (list.Count == 0)
        {
            return 0;
        }
        return list[RandomTool.Range(0, list.Count)].ID;
    }
}
