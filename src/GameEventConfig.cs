using UnityEngine;
using System;

/// <summary>
/// One row of the GameEventConfig table; lookup is by ID.
/// </summary>
[Serializable]
public class GameEventConfigData
{
    public int ID;
    public string Mark;
    public int Group;
    public int NameKey;
    public string NameColor;
    public string DescKeys;
    public int DescKey;
    public int GameEventGroup;
    public int GameEventType;
    public int Value1;
    public int Value2;
    public int Target;
    public string IconPath;
    public string LargeIconPath;
    public string LinkWnd;
}

public class RefGameEventConfigList : BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>
{


    protected override string AssetPath
    {
        get { return "GameEventConfig"; }
    }

    /// <summary>
    /// Linear scan over all rows; returns the first matching ID or null.
    /// </summary>
    public GameEventConfigData Get(int ID)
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
