using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tester switches set in the inspector; Reset restores the defaults, with the guide switch on.
/// </summary>
public class GameConfig : MonoBehaviour
{

    //参数配置
    public bool 卡牌全解锁;
    public bool 章节全解锁;
    public bool 所在地图全亮;
    public bool 无限体力;
    public int 战斗测试初始星级;
    public string 战斗初始卡组;
    public int 敌方战斗测试英雄;
    public int 指定天数;
    public int 我方虚拟战斗测试英雄;
    public int 敌方虚拟战斗测试英雄;

    public int 测试金币;
    public int 测试宝石;
    public int 新号测试金币;
    public int 新号测试宝石;

    public bool 解锁通行证等级;

    public bool StarOutline;

    public bool 战斗测试工具;
    public bool 战斗技能卡牌全开启;
    public bool 引导开关 = true;
    public bool 双方无敌;
    public bool 随机战斗地图;
    public bool 地图随意行走;

    //实例访问器
    static GameConfig instance;
    /// <summary>
    /// Falls back to finding the object tagged GameConfig if the instance is not cached yet.
    /// </summary>
    public static GameConfig Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindGameObjectWithTag("GameConfig").GetComponent<GameConfig>();
            return instance;
        }
    }

    private void Awake()
    {
        // Only the first copy persists; later copies destroy themselves. This Awake assigns
        // instance, and the getter sets it if it is read first.
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            BaseQuality.Instance.Init();
        }
        else
            Destroy(gameObject);
    }

    public void Init()
    {
        if (解锁通行证等级)
        {
            BasePrefData<SeasonPass>.Instance.Lv = 35;
            BasePrefData<SeasonPass>.Instance.UnLock = true;
            BasePrefData<SeasonPass>.Instance.Save(false);
        }

        if (无限体力)
        {
            BasePrefData<PlayerData>.Instance.Energy = 999999;
        }
        // Counts a new global login day once the days since the stored login time are above zero,
        // then saves.
        if (CommonFunction.GetDays(CommonFunction.GetLongTime(DateTime.Now), BasePrefData<PlayerData>.Instance.LoginDataGlobal) > 0)
        {
            BasePrefData<PlayerData>.Instance.LoginNumGlobal++;
            BasePrefData<PlayerData>.Instance.LoginDataGlobal = CommonFunction.GetIntTime(DateTime.Now);
            BasePrefData<PlayerData>.Instance.Save(false);
        }
    }

    public void TestCard()
    {
        if (!卡牌全解锁)
        {
            return;
        }
        foreach (var item in BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList)
        {
            // A level of 0 means the card is not owned, so it is added at its initial level.
            if (BasePrefData<CardData>.Instance.Get(item.ID).Lv == 0)
            {
                BasePrefData<CardData>.Instance.Data.Add(new Info() { Id = item.ID, Lv = item.InitialLevel });
            }
        }

        foreach (var skillConfigData in BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList)
        {
            var info = BasePrefData<CardData>.Instance.Get(skillConfigData.ID);
            // Only ids above 10000 are treated as skill cards.
            if (info.Id > 10000 && info.Lv == 0)
            {
                BasePrefData<CardData>.Instance.Data.Add(new Info() { Id = skillConfigData.ID, Lv = skillConfigData.InitialLevel });
            }
        }
    }

    public void TestChapter()
    {
        if (!章节全解锁)
        {
            return;
        }
    }

    public void TestDay()
    {
        if (指定天数 > 0)
        {
            BasePrefData<FightData>.Instance.Day = this.指定天数;
        }
    }

    public void TestFightCard()
    {
        List<int> list = new List<int>();
        if (!string.IsNullOrEmpty(战斗初始卡组))
        {
            list = ValueParseTool.ToIntList(战斗初始卡组, ',');
        }

        List<int> cardList = new List<int>();
        // The value "-1" loads every monster and every skill card with an id above 10000.
        if (战斗初始卡组 == "-1")
        {
            for (int i = 0; i < BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Count; i++)
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[i];
                cardList.Add(monsterData.ID);
            }

            for (int i = 0; i < BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Count; i++)
            {
                SkillConfigData skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList[i];
                if (skillConfigData.ID > 10000)
                {
                    cardList.Add(skillConfigData.ID);
                }
            }
        }
        else
        {
            if (string.IsNullOrEmpty(战斗初始卡组) || list.Count == 0)
            {
                return;
            }

            cardList.AddRange(list);
        }


        for (int i = 0; i < cardList.Count; i++)
        {
            // Skill cards are listed but never placed; only monster ids up to 10000 are placed.
            if (cardList[i] <= 10000)
            {
                var card = new FightUnit(cardList[i], 1, BasePrefData<CardData>.Instance.Get(cardList[i]).Lv, CardType.Monster);
                // The first 12 list positions go to team slots 1 to 12 and the rest go to the bag;
                // a skipped skill card still takes up a position.
                if (i < 12)
                {
                    card.Pos = i + 1;
                    GameControl.Instance.AddToTeam(card, card.Pos);
                }
                else
                {
                    BasePrefData<FightData>.Instance.AddToBag(card, null);
                }
            }
        }

    }

    public int TestFightStar()
    {
        return this.战斗测试初始星级;
    }

    public void Reset()
    {
        this.无限体力 = false;
        this.章节全解锁 = false;
        this.所在地图全亮 = false;
        this.卡牌全解锁 = false;
        this.战斗初始卡组 = "";
        this.指定天数 = 0;
        this.战斗测试初始星级 = 0;

        this.我方虚拟战斗测试英雄 = 0;
        this.敌方虚拟战斗测试英雄 = 0;

        测试金币 = 0;
        测试宝石 = 0;
        新号测试金币 = 0;
        新号测试宝石 = 0;

        解锁通行证等级 = false;
        敌方战斗测试英雄 = 0;

        战斗测试工具 = false;
        战斗技能卡牌全开启 = false;
        双方无敌 = false;
        引导开关 = true;
        随机战斗地图 = false;
        地图随意行走 = false;
    }
}
