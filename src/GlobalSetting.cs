using UnityEngine;
using System;

public class GlobalSetting : ScriptableObject {

    protected static GlobalSetting instance;


    /// <summary>
    /// Lazily loaded from Resources/global, and reloaded if the cached asset has been destroyed.
    /// </summary>
    public static GlobalSetting Instance
    {
        get
        {
            if (!instance)
            {
                instance = Resources.Load("global") as GlobalSetting;
            }
            return instance;
        }
    }

    [System.Serializable]
    public struct FuncLimit
    {
        public string FuncName;
        public int Level;
    }

    public FuncLimit[] Level_Limits;
    /// <summary>
    /// Matching ignores case. A missing or empty key returns 0, meaning no level limit.
    /// </summary>
    public int GetFuncLimit(string key)
    {
        if (string.IsNullOrEmpty(key))
            return 0;
        for (int i = 0; i < Level_Limits.Length; i++)
        {
            if (Level_Limits[i].FuncName.ToLower() == key.ToLower())
                return Level_Limits[i].Level;
        }
        return 0;
    }

    public string APPID;
    public string CHANNELID;

    [Space]
    public int InitBladeCount = 5;
    public int InitBladeSpeed = 240;
    public float SpeedDownBuff = 0.25f;
    public int UnlockShopChest;
    public int LotteryAdsTimes = 5;

    public float LevelDifficulty = 0.1f;
    public float LevelDifficultyPercent = 1.5f;

    public float EndlessAdd = 0.05f;
    public float EndlessLevelAdd = 0.3f;
    public int EndlessRewardGold = 20;
    [Space]
    public int UnlockEndLess = 90;
}
