using UnityEngine;
using System;

/// <summary>
/// One random event shown on a level, with Chinese and English text.
/// </summary>
[Serializable]
public class LevelEventData
{
    public int ID;
    public string Icon;
    public string TitlezhCN;
    public string Title;
    public string DesczhCN;
    public string Desc;

    public string LocalTitle
    {
        // Only English uses Title; any other language falls back to the Chinese title.
        get
        {
            if (GameSettings.SystemLanguage == "English")
            {
                return Title;
            }
            return TitlezhCN;
        }
    }

    public string LocalDesc
    {
        get
        {
            if (GameSettings.SystemLanguage == "English")
            {
                return Desc;
            }
            return DesczhCN;
        }
    }

}

public class RefLevelEventList : BaseRefDataSingleton<RefLevelEventList, LevelEventData>
{
    protected override string AssetPath
    {
        get { return "LevelEvent"; }
    }

    public LevelEventData Get(int ID)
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

    /// <summary>
    /// Picks a random event ID; with an empty table the index is invalid.
    /// </summary>
    public int Random()
    {
        return refList[RandomTool.Range(0, refList.Count)].ID;
    }
}
