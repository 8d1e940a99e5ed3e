using UnityEngine;
using System;

/// <summary>
/// One row of the FettersConfig table, looked up by ID.
/// </summary>
[Serializable]
public class FettersConfigData
{
    public int ID;
    public string Model;
    public int NameKey;
    public int Quality;
    public string Mark;
    public int MonsterType;
    public int Count;
    public int GameEventId;
}

public class RefFettersConfigList : BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>
{
    protected override string AssetPath
    {
        get { return "FettersConfig"; }
    }

    /// <summary>
    /// Linear scan returning the first row with this ID, or null when none matches.
    /// </summary>
    public FettersConfigData Get(int ID)
    {
        var _refCount = refList.Count;
        for (int i = 0; i < _refCount; i++)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }
        return null;
    }
}
