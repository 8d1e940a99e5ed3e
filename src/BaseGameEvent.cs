using System.Collections.Generic;

/// <summary>
/// Base of the in-match events; subclasses override the hooks they use, and OnInit must come before
/// everything else.
/// </summary>
public class BaseGameEvent
{
    public GameEventConfigData Data
    {
        get
        {
            return data;
        }
    }
    private bool addedListener = false;
    protected GameEventConfigData data;
    protected GameEventManager manager;
    GameEventConfigData otherConfigData;

    public virtual void OnInit(GameEventConfigData data, GameEventManager manager)
    {
        this.data = data;
        this.manager = manager;
        // Another config in the same group, used for the greyed-out description line.
        otherConfigData = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.refList.Find(i => i.Group == this.data.Group && i.ID != this.data.ID);
    }

    public virtual void OnEnter()
    {
        // addedListener keeps AddListener and RemoveListener paired even if OnEnter or OnExit is
        // called more than once.
        if (this.addedListener == false)
        {
            AddListener();
            addedListener = true;
        }
    }
    public virtual void OnExit()
    {
        if (addedListener)
        {
            RemoveListener();
            addedListener = false;
        }
    }
    public virtual void Trigger()
    {
    }
    public virtual void AddListener()
    {
    }
    public virtual void RemoveListener()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public GameEventType GetGameEventType()
    {
        return (GameEventType)data.GameEventType;
    }
    public virtual void OnBattleToStage()
    {

    }
    public virtual void OnDie(Unit unit)
    {

    }
    public virtual void OnToStage()
    {

    }
    public virtual void OnStartGame()
    {

    }
    public override string ToString()
    {
        string str = "";
        // DescKeys holds keys separated by '|'. A key equal to DescKey shows this event's text;
        // any other key shows the sibling's description in grey, with blank lines between entries.
        var KeyList = ValueParseTool.ToIntList(data.DescKeys, '|');
        int count = 0;
        for (int i = 0; i < KeyList.Count; i++)
        {
            if (KeyList[i] == data.DescKey)
            {
                count++;
                if (count >= 2)
                {
                    str += "\n\n";
                }
                str += string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(KeyList[i]), data.Value1.ToString(), GetUnitStr());
            }
            else if (otherConfigData != null)
            {
                count++;
                if (count >= 2)
                {
                    str += "\n\n";
                }
                str += "<color=#AEAEAE>" + string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(otherConfigData.DescKey), otherConfigData.Value1.ToString(), GetUnitStr()) + "</color>";
            }
        }

        return str;
    }

    public virtual void AddGameEventReward(List<RewardData> rewardDatas)
    {

    }
    public virtual string GetTip()
    {
        return "";
    }
    public List<FightUnit> GetUnits(MonsterType monsterType)
    {
        List<FightUnit> units = new List<FightUnit>();
        if (manager.Units == null)
            return units;
        for (int i = 0; i < manager.Units.Count; i++)
        {
            FightUnit fightUnit = manager.Units[i];
            if (fightUnit != null)
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(fightUnit.Id);
                // Target 0 matches every unit; otherwise a unit matches when its race or class
                // equals the target.
                if (monsterData.RaceInt == (int)monsterType || monsterData.ClassInt == (int)monsterType || data.Target == 0)
                {
                    units.Add(fightUnit);
                }
            }
        }
        return units;
    }

    public string GetUnitStr()
    {
        if (data.Target == 0)
        {
            return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40010);
        }
        else
        {
            // Targets under 100 and from 100 up get different suffix texts; the name text key is
            // 400000 + Target.
            if (data.Target < 100)
            {
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(400000 + data.Target) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40009);
            }
            else
            {
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(400000 + data.Target) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40011);
            }
        }
    }
}
