using System;

[Serializable]
public class MonsterData
{
    public int ID;
    public string Mark;
    public string MarkEN;
    public int NameKey;
    public string HeadIconName;
    public string ResName;
    public int Quality;
    public int MoveSpeedValue;
    public string RacezhCN;
    public string Race;
    public int RaceInt;
    public string ClasszhCN;
    public string Class;
    public int ClassInt;
    public string AIConfig;
    public int Hp;
    public int HpViki;
    public int Hp0;
    public int HpMonster;
    public float AtkSpd;
    public float Range;
    public int CastCoin;
    public int GroupNum;
    public string UnitComs;
    public string UnitComsParam;
    public float HpHeight;
    public string Skills;
    public string AttackAudio;
    public string RunAudio;
    public float NavSpeed;
    public string SpeedDes;
    public float NavStopDistance;
    public float NavRadius;
    public float NavHeight;
    public int NavPriority;
    public float Mark1;
    public int FirstPlace;
    public int SecondPlace;
    public int FirstPlace0;
    public int SecondPlace0;
    public float CapsuleCenterYoffset;
    public int Own;
    public int Ban;
    public string ExtensionData;
    public float UIModelScale;
    public float BattleModelScale;
    public float Height;
    /// <summary>
    /// Default level comes from the quality through the upgrade table.
    /// </summary>
    public int InitialLevel { get { return RefUpgradeConfigList.GetDefaultLv(Quality); } }
    public string LocalName { get { return BaseRefDataSingleton<RefLanguageList,LanguageData>.Instance.Get(NameKey); } }

    /// <summary>
    /// Any language other than "English" gets the Chinese race and class names.
    /// </summary>
    public string LocalRace
    {
        get
        {
            if(GameSettings.SystemLanguage == "English")
            {
                return Race;
            }
            else
            {
                return RacezhCN;
            }
        }
    }
    public string LocalClass
    {
        get
        {
            if (GameSettings.SystemLanguage == "English")
            {
                return Class;
            }
            else
            {
                return ClasszhCN;
            }
        }
    }
    protected string Chinese;
    protected string Chinese2;
    protected string English;
}
