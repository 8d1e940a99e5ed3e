/// <summary>
/// 游戏设置,
/// </summary>
public class GameSettings : BasePrefData<GameSettings>
{
    public const string gameDataLanguage_Chinese = "Chinese";
    public const string gameDataLanguage_Chinese2 = "Chinese2";
    public const string gameDataLanguage_English = "English";

    /// <summary>
    /// At one point per 360 seconds, an empty bar of 20 refills in 7200 seconds, two hours.
    /// </summary>
    public const int Energy_Max = 20;
    public const int Energy_RecoverSec = 360;
    public const int Energy_AdDailyCount = 4;
    public const int Energy_AdRecoverSec = 360;

    public const int EndlessDailyMaxCount = 3;

    public const int DiamondChestMaxCount = 5;
    public const int DiamondChestCoolTime = 120;

    public const int FreeGoldChestMaxCount = 5;
    public const int FreeGoldChestCoolTime = 120;

    public const int EpicChestMaxCount = 1;
    /// <summary>
    /// 259200 seconds is three days between epic chests.
    /// </summary>
    public const int EpicChestCoolTime = 259200;
    public const int EpicChestGuarantCount = 0;

    public string Language;
    public int BGM = 1;
    public int SoundFx = 1;

    /// <summary>
    /// Each setter writes the field and saves at once, so every single change is persisted
    /// immediately.
    /// </summary>
    public static string SystemLanguage
    {
        get
        {
            return Instance.Language;
        }
        set
        {
            Instance.Language = value;
            Instance.Save();
        }
    }

    public static int SystemBGM
    {
        get
        {
            return Instance.BGM;
        }
        set
        {
            Instance.BGM = value;
            Instance.Save();
        }
    }

    public static int SystemSoundFx
    {
        get
        {
            return Instance.SoundFx;
        }
        set
        {
            Instance.SoundFx = value;
            Instance.Save();
        }
    }
}
