using UnityEngine;
using System;

/// <summary>
/// One localized text row keyed by ItemId, with per-language columns.
/// </summary>
[Serializable]
public class LanguageData 
{
    public int ItemId;
    public string Name;
    public string English;
    public string Traditional;
}

public class RefLanguageList : BaseRefDataSingleton<RefLanguageList, LanguageData>
{

    protected override string AssetPath
    {
        get { return "Language"; }
    }

    /// <summary>
    /// Unknown ids give an empty string. When arguments are passed the text is used as a
    /// string.Format pattern, so its placeholders must match them.
    /// </summary>
    public string Get(int _Id,params object[] _arg)
    {
        string str = "";
        int _Count = refList.Count;
        for (int i = 0; i < _Count; i++)
        {
            if (refList[i].ItemId == _Id)
            {
                if (GameSettings.SystemLanguage == "Chinese")
                {
                    str = refList[i].Name;
                    break;
                }
                else if (GameSettings.SystemLanguage == "English")
                {
                    str = refList[i].English;
                    break;
                }

                else if (GameSettings.SystemLanguage == "Chinese2")
                {
                    str = refList[i].Traditional;
                    break;
                }

                else
                {
                    str = refList[i].Name;
                    break;
                }
            }
        }
        if (_arg.Length == 0)
        {
            return str;
        }
        return string.Format(str, _arg);
    }


    private static readonly string no_breaking_space = "\u00A0";

    /// <summary>
    /// Swaps ordinary spaces for non-breaking ones so text does not wrap at them.
    /// </summary>
    public static string ClearSpace(string str)
    {
        if (str.Contains(" "))
        {
            return str.Replace(" ", RefLanguageList.no_breaking_space);
        }
        return str; 
    }

}
