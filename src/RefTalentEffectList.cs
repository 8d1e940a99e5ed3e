using System;

[Serializable]
public class TalentEffectData
{
    public int ID;
    public int UnlockLv;
    public int Quality;
    public int Chance;
    public int MaxLv;
    public int BaseValue;
    public int Upgarde;
    public string Title;
    public string Title_enUS;
    public string Title_zhTW;
    public string Description;
    public string Description_enUS;
    public string Description_zhTW;


    public string GetName()
    {
        if (GameSettings.SystemLanguage == "English")
        {
            return Title_enUS;
        }

        return Title;
    }

    public string GetDescription(params object[] args)
    {
        if (GameSettings.SystemLanguage == "English")
        {
            // The format args fill placeholders in the text; a placeholder index beyond args
            // throws FormatException.
            return string.Format(Description_enUS, args);
        }

        return string.Format(Description, args);
    }

    public string GetDescriptionByLevel(int lv)
    {
        // Level 1 shows BaseValue, and each further level adds Upgarde; e.g. base 10, step 5,
        // level 3 gives 20.
        return GetDescription((lv - 1) * Upgarde + BaseValue);
    }
}

public class RefTalentEffectList : BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>
{
    protected override string AssetPath
    {
        get { return "TalentEffect"; }
    }

    public TalentEffectData Get(int ID)
    {
        int count = refList.Count;
        for (int i = 0; i < count; i++)
        {
            if(refList[i].ID == ID)
                return refList[i];
        }
        return null;
    }
}
