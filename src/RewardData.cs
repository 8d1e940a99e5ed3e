using System;

[Serializable]
public class RewardData
{
    public int ID;
    public int RewardType;
    public string RewardParam;
    public int Name;
    public string Icon;
    public string Prefab;
    public string Remark;
}
