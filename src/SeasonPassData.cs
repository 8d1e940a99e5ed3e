using System;

[Serializable]
public class SeasonPassData
{
    public int ID;
    public int Points;
    public int FreeReward;
    public int Reward;
    public string Tip;
}
