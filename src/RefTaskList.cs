using System;
using System.Collections.Generic;

[Serializable]
public class TaskData
{
    public int Id;
    public string Name;
    public string English;
    public string Traditional;
    public string Desc;
    public string DescEnglish;
    public string DescTraditional;

    public int Group;
    public int Type;
    public string Value;
    public string Rewards;
    public int sortNum;

    public string GetName() {
        string str = "";
        // "Chinese2" is matched by its own branch below, so it gets Traditional.
        if (GameSettings.SystemLanguage == "Chinese")
        {
            str = Name;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            str = English;
        }
        else if (GameSettings.SystemLanguage == "Chinese2")
        {
            str = Traditional;
        }
        else
        {
            str = Name;
        }

        return str;

    }

    public string GetDesc() {

        string str = "";
        if (GameSettings.SystemLanguage == "Chinese")
        {
            str = Desc;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            str = DescEnglish;
        }
        else if (GameSettings.SystemLanguage == "Chinese2")
        {
            str = DescTraditional;
        }
        else
        {
            str = Desc;
        }

        // Each '|'-separated part of Value fills {0}, {1}, … in the description text.
        return string.Format(str, Value.Split('|'));
    }

    public string Condition { get; private set; }

    public int Num { get; private set; }

    /// <summary>
    /// Value is "count" or "count|condition". Num is the part before the first '|', Condition is
    /// the rest or empty. int.Parse throws on a non-numeric count.
    /// </summary>
    public void ParseValue() {
        var num = Value.Contains("|") ? Value.Substring(0, Value.IndexOf("|")) : Value;

        Num = int.Parse(num);
        if (num.Length < Value.Length)
        {
            Condition = Value.Substring(num.Length + 1);
        }
        else
        {
            Condition = string.Empty;
        }

        // Only groups up to 2 hold a plain integer in Rewards; for the others RewardPoints stays
        // 0.
        if (Group <= 2)
        {
            RewardPoints = int.Parse(Rewards);
        }
    }

    public int RewardPoints { get; private set; }
}

public class RefTaskList : BaseRefDataSingleton<RefTaskList, TaskData>
{
    protected override string AssetPath
    {
        get { return "Task"; }
    }

    public TaskData Get(int Id)
    {
        int count = refList.Count;
        for (int i = 0; i < count; i++)
        {
            if(refList[i].Id == Id)
                return refList[i];
        }
        return null;
    }

    public List<TaskData> GetTasksByGroup(int _group) {
        List<TaskData> list = new List<TaskData>();
        for (int i = 0; i < refList.Count; i++)
        {
            TaskData taskData = refList[i];
            if (taskData.Group == _group) {
                list.Add(taskData);
            }
        }

        return list;
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

        // Parsed once on load so Num, Condition and RewardPoints are ready before any lookup.
        foreach (var t in refList)
        {
            t.ParseValue();
        }
    }
}
