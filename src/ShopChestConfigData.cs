using System;

[Serializable]
public class ShopChestConfigData
{
    public int ID;
    public string Mark;
    public int Name;
    public int Type;
    public int ChestId;
    public int Chapter;
    public string QualityCount;
    public float BestRate;
    public int ChangeCardCount;
    public int RewardCoinNum;
    public int CostDiamond;
}
