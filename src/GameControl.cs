using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏控制器类
/// </summary>
public class GameControl
{ 
    public Vector2Int GuideMapGrid = new Vector2Int(-1, -1);

    public int MaxChapterId = 16; // 最大的章节ID

    //最大门店去备战次数
    public int MaxGoToWarCount
    {
        get
        {
            return GetGoToWarCount(BasePrefData<MapRoleData>.Instance.GetMaxChapterId());
        }
    }
    public int GetGoToWarCount(int chapter)
    {
        // Chapter 1 gives 3 and chapter 6 or higher gives 8. Anything below chapter 1 still gives
        // at least 3.
        return Mathf.Clamp(chapter + 2, 3, 8);
    }

    /// <summary> 体力控制器 </summary>
    private EnergyControl energyCtrl = new EnergyControl();

    /// <summary> 体力控制器 </summary>
    public EnergyControl EnergyCtrl
    {
        get{ return energyCtrl; }
    }

    private static GameControl instance; public static GameControl Instance
    {
        get
        {
            if (instance == null) instance = new GameControl();
            return instance;
        }
    }
    

    /// <summary> 章节砖数据 </summary>
    public LevelConfigData LevelData { get; set; }

    //正在查看关卡
    public bool WatchingStage = false;

    /// <summary>
    /// 各稀有度几率
    /// </summary>
    public Dictionary<int, int> qualityRates = new Dictionary<int, int>()
    {
        {1,71}, {2,27}, {3,9}, { 4, 3}, {5,1},
    };

    private float daoJiShiTime0 = 20;

    private float daoJiShiTime1 = 30;

    private float daoJiShiTime = 50;

    /// <summary> 卡池(可抽卡的关卡数据) </summary>
    public StageConfigData StageConfigData = new StageConfigData { Rate = 1 };

    /// <summary> 倒计时剩余时间 </summary>
    public float DaoJiShiTiming;

    /// <summary>
    /// 暂存游戏主mode
    /// </summary>
    private GameMode_GridBattle mode;

    /// <summary> 是否启动倒计时 </summary>
    public bool daoJiShi;

    /// <summary>
    /// 下一步要去的地方
    /// </summary>
    public Vector2Int ToBattleNextStep;

    /// <summary>
    /// 去打的关卡
    /// </summary>
    public int ToBattleChapter;

    /// <summary>
    /// 最后一步记录
    /// </summary>
    public Vector2Int ToBattleLastSecondStep;

    /// <summary>
    /// 战斗结果类型
    /// </summary>
    public BattleResultType BattleResultType;

    private bool banMapOperating = false;
    private bool banMapSliding = false;

    public bool BanMapOperating
    {
        get { return banMapOperating; }
        set { banMapOperating = value; }
    }
    public bool BanMapSliding
    {
        get { return banMapSliding; }
        set { banMapSliding = value; }
    }

    public float OldMapCameraPos = 0;

    public int MonsterIdByReadyBattle = 0; //战斗之前先定好第一个门神怪物的id

    public void Init()
    {
        energyCtrl.Init();
    }

    public void StartDaoJiShi()
    {
        mode = GameMode_Base.Ins as GameMode_GridBattle;
        daoJiShi = true;
        // Day 1 gets 20 seconds, days 2 and 3 get 30, and every later day gets 50.
        if (BasePrefData<FightData>.Instance.Day == 1)
        {
            DaoJiShiTiming = daoJiShiTime0;
        }
        else if (BasePrefData<FightData>.Instance.Day == 2 || BasePrefData<FightData>.Instance.Day == 3)
        {
            DaoJiShiTiming = daoJiShiTime1;
        }
        else
        {
            DaoJiShiTiming = daoJiShiTime;
        }
        Messenger.Broadcast("START_DAOJISHI");
    }

    public void DaoJiShiLogic()
    {
        // While invincibility is on, the countdown doesn't tick at all.
        if (GameConfig.Instance.双方无敌)
        {
            return;
        }
        if (daoJiShi)
        {
            // If the battle stops running for any reason, the countdown is turned off and nothing
            // is killed.
            if (mode.battleState != BattleState.Running)
            {
                DaoJiShiEnd();
                return;
            }
            DaoJiShiTiming -= Time.deltaTime;
            // When time runs out, every enemy is killed and the battle end is checked, so the
            // battle can't run past the timer.
            if (DaoJiShiTiming < 0)
            {
                DaoJiShiTiming = 0;
                DaoJiShiOver();
            }
        }
    }

    public void DaoJiShiEnd()
    {
        daoJiShi = false;
        Messenger.Broadcast("END_DAOJISHI");
    }

    public void DaoJiShiOver()
    {
        DaoJiShiEnd();
        List<Unit> enemys = RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Enemy);
        for (int i = 0; i < enemys.Count; i++)
        {
            enemys[i].NewDie();
        }
        mode.EndCheck(true);
    }

    #region [随机获取fight类]
    /// <summary>
    /// 随机获取一个角色信息
    /// </summary>
    /// <returns></returns>
    public List<FightUnit> RandomRoleFightUnits(string quality = "", CardType fixedCardType = CardType.None, int count = 1, int ignoreId = -1)
    {
        List<FightUnit> units = new List<FightUnit>();
        List<int> candidate = new List<int>();
        List<int> qualityList = null;
        if (!string.IsNullOrEmpty(quality))
        {//指定稀有度
            qualityList = ValueParseTool.ToIntList(quality, '|');
        }
        if (fixedCardType == CardType.None || fixedCardType == CardType.Monster)
        {
            foreach (var kv in GameModel.Instance.RoleCardPool[CardType.Monster])
            {
                if (qualityList == null || qualityList.Contains(kv.Key))
                {
                    for (int i = 0; i < kv.Value.Count; i++)
                    {
                        candidate.Add(kv.Value[i]);
                    }
                }
            }
        }
        if (fixedCardType == CardType.None || fixedCardType == CardType.Skill)
        {
            foreach (var kv in GameModel.Instance.RoleCardPool[CardType.Skill])
            {
                if (qualityList == null || qualityList.Contains(kv.Key))
                {
                    for (int i = 0; i < kv.Value.Count; i++)
                    {
                        candidate.Add(kv.Value[i]);
                    }
                }
            }
        }
        // Every copy of ignoreId is removed, not just one, so that id can never be drawn. Indexes
        // are collected first and removed from the back so earlier removals don't shift later
        // ones.
        if (ignoreId != -1)
        {
            List<int> removeIndexs = new List<int>();
            for (int i = 0; i < candidate.Count; i++)
            {
                if (candidate[i] == ignoreId)
                {
                    removeIndexs.Add(i);
                }
            }
            for (int i = removeIndexs.Count - 1; i >= 0; i--)
            {
                candidate.RemoveAt(removeIndexs[i]);
            }
        }

        for (int i = 0; i < count; i++)
        {
            // Picks with replacement, so the same id can appear more than once in the result. Each
            // id sits in the pool once per weight point of its quality, so commoner qualities win
            // more draws. An empty candidate list (no cards of the asked quality or type, or only
            // the ignored id) makes the index lookup throw.
            int randomId = candidate[UnityEngine.Random.Range(0, candidate.Count)];
            // Ids up to 10000 are treated as monsters and larger ids as skills; the same split is
            // used when the pool is built and when damage is computed.
            FightUnit fightUnit = new FightUnit(randomId, 1, BasePrefData<CardData>.Instance.Get(randomId).Lv, randomId <= 10000 ? CardType.Monster : CardType.Skill);
            units.Add(fightUnit);
        }
        return units;
    }

    /// <summary>
    /// 生成该门店点的怪物（章节+门店位置决定）
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="posIndex"></param>
    /// <returns></returns>
    public List<FightUnit> NewRandomEnemyFightUnits(int chapter, Vector2Int posIndex) {
        List<FightUnit> units = new List<FightUnit>();
        MapGridData mapGridData = BasePrefData<ChaptersMapData>.Instance.GetMapData(chapter).Grids.Find(i => i.Index == posIndex);

        for (int i = 0; i < mapGridData.Monster.Datas.Count; i++)
        {
            BattleMonsterData battleMonsterData = mapGridData.Monster.Datas[i];
            FightUnit fightUnit = new FightUnit(battleMonsterData.Id, battleMonsterData.Star, battleMonsterData.Lv, CardType.Monster);
            units.Add(fightUnit);
        }
        return units;
    }

    /// <summary>
    /// 生成该门店点的怪物（章节+门店位置决定）
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="posIndex"></param>
    /// <returns></returns>
    public List<FightUnit> NewRandomEnemyFightUnits(int chapter, Vector2Int posIndex, int lv, int forceEnemyCount = 0, int monsterIdByReadyBattle = 0)
    {
        int day = GetDayByMapGrid(posIndex);
        return RandomEnemyFightUnits(chapter, day, lv, forceEnemyCount, monsterIdByReadyBattle);
    }

    /// <summary>
    /// 门店奖励
    /// <para>金币：章节*250+门店所在y轴坐标*50</para>
    /// <para>卡牌：章节+门店所在y轴坐标*0.1</para>
    /// </summary>
    public List<RewardData> CreateRewardDatas(int chapter, Vector2Int index)
    {
        List<RewardData> list = new List<RewardData>();

        // For example, chapter 2 at y = 15 gives 500 + 750 = 1250 gold.
        int coinNum = chapter * 250 + index.y * 50;
        // The float result is truncated, so for example chapter 2 at y = 15 gives (int)3.5 = 3
        // cards.
        int cardNum = (int)(chapter + index.y * 0.1f);

        RewardData data = new RewardData();
        data.ID = 990000;
        data.RewardType = (int)RewardType.Gold;
        data.RewardParam = coinNum.ToString();
        list.Add(data);

        RewardData data2 = new RewardData();
        data2.ID = 990000;
        data2.RewardType = (int)RewardType.GetRandomCard;
        data2.RewardParam = cardNum.ToString();
        list.Add(data2);
        return list;
    }

    float paramA = -999;
    float paramB = 0;
    public int GetDayByMapGrid(Vector2Int posIndex)
    {
        if (paramA == -999)
        {
            paramB = 1;
            // Maps the y row onto a day linearly: row 0 gives day 1 and row 47 gives day 20. The
            // slope is worked out once, and -999 marks that it hasn't been worked out yet.
            paramA = (20 - paramB) / (47);
        }
        // For example, y = 24 gives 19/47 * 24 + 1 ≈ 10.7, which rounds to day 11.
        return Mathf.RoundToInt(paramA * posIndex.y + paramB);
    }

    public int GetEnemyCount(int chapter, int day)
    {
        // Grows with the fourth root of the chapter and linearly with the day. For example,
        // chapter 16 and day 10 give (2/4) * 16 = 8 enemies. The result is always kept within 1 to
        // 12.
        return Mathf.Clamp(Mathf.RoundToInt((Mathf.Sqrt(Mathf.Sqrt(chapter)) / 4) * (day * 1.6f)), 1, 12);
    }

    /// <summary>
    /// 随机创建敌方数据，以兵牌与金币而言
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="day"></param>
    /// <param name="forceEnemyCount">强制出现的怪数量</param>
    /// <returns></returns>
    public List<FightUnit> RandomEnemyFightUnits(int chapter, int day, int lv, int forceEnemyCount = 0, int monsterIdByReadyBattle = 0)
    {
        List<FightUnit> units = new List<FightUnit>();

        // The monster table is split by quality. dic loses each monster once it is picked, so a
        // squad holds no repeats while a quality still has unused monsters. dic2 stays full and is
        // used once a quality runs out.
        Dictionary<int, List<MonsterData>> dic = new Dictionary<int, List<MonsterData>>();
        Dictionary<int, List<MonsterData>> dic2 = new Dictionary<int, List<MonsterData>>();

        for (int i = 0; i < BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Count; i++)
        {
            MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[i];
            //填充数据1
            if (!dic.ContainsKey(data.Quality))
            {
                dic.Add(data.Quality, new List<MonsterData>());
            }
            dic[data.Quality].Add(data);
            //填充数据2
            if (!dic2.ContainsKey(data.Quality))
            {
                dic2.Add(data.Quality, new List<MonsterData>());
            }
            dic2[data.Quality].Add(data);
        }
        if (forceEnemyCount > 0)
        {
            GameModel.Instance.EnemyCount = forceEnemyCount;
        }
        else
        {
            GameModel.Instance.EnemyCount = GetEnemyCount(chapter, day);
        }

        int count = GameModel.Instance.EnemyCount;
        // Stops the squad from ever being empty when a forced or computed count comes out at 0 or
        // less.
        if (count <= 0)
        {
            count = 1;
        }
        for (int i = 0; i < count; i++)
        {
            int star = RandomEnemyStar(chapter, day);
            int quality = RandomEnemyQuality(chapter, day);
            // A set id overrides the random pick for every slot, so the whole squad is that one
            // monster. Star and quality are still rolled for each slot.
            if (monsterIdByReadyBattle != 0)
            {
                FightUnit fightUnit = new FightUnit(monsterIdByReadyBattle, star, lv, CardType.Monster);
                units.Add(fightUnit);
            }
            else if (dic[quality].Count <= 0)
            {
                FightUnit fightUnit = new FightUnit(dic2[quality][Random.Range(0, dic2[quality].Count)].ID, star, lv, CardType.Monster);
                units.Add(fightUnit);
            }
            else
            {
                MonsterData data = dic[quality][Random.Range(0, dic[quality].Count)];

                if (dic[quality].Remove(data))
                {
                    FightUnit fightUnit = new FightUnit(data.ID, star, lv, CardType.Monster);
                    units.Add(fightUnit);
                }
            }
        }
        return units;
    }
    
    #endregion

    #region CalAttackValue功能方法
    private float tempFloat;

    /// <summary>
    /// 计算还算函数
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="skillConfigData"></param>
    /// <returns></returns>
    public int CalAttackValue(Unit unit, SkillConfigData skillConfigData)
    {
        // tempFloat is a shared field that RandomCanCrit also overwrites. That's fine here only
        // because the crit call comes after tempFloat has already been used in the product.
        tempFloat = 1;
        if (skillConfigData.ID <= 10000)
        {
            if (unit.UnitType == UnitType.Player)
            {
                tempFloat *= GameModel.Instance.GetAttackRate(unit);
            }
            tempFloat *= unit.UnitProperty.rate;
            // Only ids up to 10000 are scaled by attack rates and crits, and a crit multiplies
            // damage by 3. Other ids return their raw Damage. The result is cut toward zero by the
            // cast to int.
            return (int)(skillConfigData.Damage * tempFloat * (Instance.RandomCanCrit(unit) ? 3 : 1));
        }
        return skillConfigData.Damage;
    }
    #endregion

    #region 根据战斗结果，设置战斗类型
    public BattleResultType SetBattleResultType(bool isWin)
    {
        BattleResultType type = BattleResultType.None;
        if (isWin)
        {
            // Counts as a full clear only when the next level would go past the last configured
            // level.
            if (BasePrefData<FightData>.Instance.Level + 1 > BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.LastLevel)
            {
                type = BattleResultType.VictoryAllClear;
            }
            else
            {
                type = BattleResultType.VictoryStage;
            }
        }
        else
        {
            // Defeat becomes final once a revive has been used; before that, a revive is offered.
            if (GameModel.Instance.ReviveCount >= 1)
            {
                type = BattleResultType.DefeatGlobal;
            }
            else
            {
                type = BattleResultType.DefeatCanRevive;
            }
        }
        return type;
    }
    #endregion

    /// <summary>
    /// 创建角色原始卡池
    /// </summary>
    /// <returns></returns>
    public Dictionary<CardType, Dictionary<int, List<int>>> CreateRoleCardPool()
    {
        Dictionary<CardType, Dictionary<int, List<int>>> roleCardPool = new Dictionary<CardType, Dictionary<int, List<int>>>();

        if (!roleCardPool.ContainsKey(CardType.Monster))
        {
            roleCardPool.Add(CardType.Monster, new Dictionary<int, List<int>>());
        }
        if (!roleCardPool.ContainsKey(CardType.Skill))
        {
            roleCardPool.Add(CardType.Skill, new Dictionary<int, List<int>>());
        }
        // Every quality bucket is created up front for both card types, so lookups by quality in
        // RandomRoleFightUnits never miss even when the player owns no card of that quality.
        foreach (var kv in qualityRates)
        {
            if (!roleCardPool[CardType.Monster].ContainsKey(kv.Key))
            {
                roleCardPool[CardType.Monster].Add(kv.Key, new List<int>());
            }
            if (!roleCardPool[CardType.Skill].ContainsKey(kv.Key))
            {
                roleCardPool[CardType.Skill].Add(kv.Key, new List<int>());
            }
        }
        for (int i = 0; i < BasePrefData<CardData>.Instance.Data.Count; i++)
        {
            int quality = 0;
            Info roleInfo = BasePrefData<CardData>.Instance.Data[i];
            if (roleInfo.Id <= 10000)
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(roleInfo.Id);
                quality = monsterData.Quality;
                // The id is added once per weight point of its quality, e.g. a quality 1 card goes
                // in 71 times and a quality 5 card once, so a uniform pick over the list follows
                // the weights. A quality missing from qualityRates throws here.
                for (int j = 0; j < qualityRates[quality]; j++)
                {
                    roleCardPool[CardType.Monster][quality].Add(monsterData.ID);
                }
            }
            else
            {
                SkillConfigData skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(BasePrefData<CardData>.Instance.Data[i].Id);
                quality = skillConfigData.Quality;
                for (int j = 0; j < qualityRates[quality]; j++)
                {
                    roleCardPool[CardType.Skill][quality].Add(skillConfigData.ID);
                }
            }
        }
        return roleCardPool;
    }

    /// <summary>
    /// 随机星级
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="day"></param>
    /// <returns></returns>
    public int RandomEnemyStar(int chapter, int day)
    {
        int star = 1;

        bool canTriggerPower = false;
        // For the first three days, enemies never rise above the base roll.
        if (day <= 3)
        {
            canTriggerPower = false;
        }
        else
        {
            // The chance is a percentage. For example, day 9 in chapter 5 gives sqrt(36) * sqrt(7)
            // ≈ 15.9%. Once the value passes 100, a star upgrade is certain.
            float currentDayPowerRate = Mathf.Sqrt(day * 4) * Mathf.Sqrt(chapter * 1.4f);
            if (Random.Range(0f, 100f) <= (currentDayPowerRate))
            {
                canTriggerPower = true;
            }
            else
            {
                canTriggerPower = false;
            }
        }
        if (canTriggerPower)
        {

            // Random.Range(1, 5) returns 1 to 4, so this is a 1 in 4 chance of 3 stars, and only
            // from day 10 and chapter 6.
            if (Random.Range(1, 5) <= 1 && day >= 10 && chapter >= 6)
            {
                star = 3;
            }
            else
            {
                star = 2;
            }
        }
        return star;
    }

    /// <summary>
    /// 随机品质
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="day"></param>
    /// <returns></returns>
    public int RandomEnemyQuality(int chapter, int day)
    {
        int quality = 2;

        //双倍品质
        if (Random.Range(1, 37) <= 9)
        {
            quality = 3;
        }
        else
        {
            quality = 2;
        }

        bool canTriggerPower = false;
        if (day <= 3)
        {
            canTriggerPower = false;
        }
        else
        {
            // For example, day 10 in chapter 4 gives 100 - 95 * 0.9 = 14.5%. The result can go
            // below 0 (never upgrades) or above 100 (always upgrades).
            float currentDayPowerRate = 100 - (-1 * day + 105) * (1 - chapter * 0.025f);

            if (Random.Range(0f, 100f) <= (currentDayPowerRate))
            {
                canTriggerPower = true;
            }
            else
            {
                canTriggerPower = false;
            }
        }
        if (canTriggerPower)
        {

            if (Random.Range(1, 5) <= 1 && day >= 10 && chapter >= 6)
            {
                quality = 5;
            }
            else
            {
                quality = 4;
            }
        }

        return quality;
    }

    #region 单位死亡概率回城逻辑
    /// <summary>
    /// 检查单位复活
    /// </summary>
    /// <param name="unit"></param>
    public void CheckReviveUnit(Unit unit)
    {
        if (unit == null)
        {
            return;
        }
        float reviveRate = unit.UnitProperty.GetAdvancePropertyValue(UnitAdvancePropertyType.Revive);
        if (reviveRate <= 0)
        {
            return;
        }
        // reviveRate is read as a probability from 0 to 1. Any value of 1 or more always revives.
        if (Random.Range(0f, 1f) > reviveRate)
        {
            return;
        }
        // The copy keeps the dead unit's star, level, rate and advanced properties. It spawns at
        // the same position, facing -90.
        Unit orcN = CommonFunction.SummonSpawnUnit(unit.UnitType, unit.MonsterData.ID, unit.FightUnit.Star,
            unit.FightUnit.Level, unit.transform.position, -90, false, unit.UnitProperty.rate, unit.UnitProperty.advancePropertys);
        CommonFunction.EnableUnit(orcN);
    }
    #endregion

    #region 获取攻击的范围
    /// <summary>
    /// 获取攻击范围
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public float GetAttackDistance(Unit unit, SkillConfigData data)
    {
        if (data == null || unit == null)
        {
            return 0;
        }
        float distance = 0;
        // Only skill ids up to 2000 get the unit's bonus attack distance.
        if (data.ID <= 2000)
        {
            distance = data.AttackDistance + unit.UnitProperty.GetAdvancePropertyValue(UnitAdvancePropertyType.AttackDistance);
        }
        else
        {
            distance = data.AttackDistance;
        }
        return distance;
    } 
    #endregion

    #region 获取冷却时间
    /// <summary>
    /// 获取冷却时间
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public float GetCD(Unit unit, SkillConfigData data)
    {
        if (data == null || unit == null)
        {
            return 0;
        }
        float cd = 0;
        // The CD property is a fraction added to 1, e.g. -0.3 shortens the cooldown by 30%. The
        // result is kept at 0 or above in case the bonus goes under -1.
        cd = data.CD * (1 + unit.UnitProperty.GetAdvancePropertyValue(UnitAdvancePropertyType.CD));
        if (cd < 0)
        {
            cd = 0;
        }
        return cd;
    } 
    #endregion

    #region 攻击吸血
    /// <summary>
    /// 攻击吸血
    /// </summary>
    /// <param name="orc"></param>
    /// <param name="damage"></param>
    public void SuckBlood(Unit orc, float damage)
    {
        if (orc == null)
        {
            return;
        }
        float rate = orc.UnitProperty.GetAdvancePropertyValue(UnitAdvancePropertyType.Suck);
        if (rate <= 0)
        {
            return;
        }
        // Heals a share of the damage dealt, e.g. a rate of 0.2 on 100 damage heals 20. Healing
        // never raises HP past the maximum.
        orc.UnitProperty.curHp += (rate * damage);
        if (orc.UnitProperty.curHp > orc.UnitProperty.maxHp)
        {
            orc.UnitProperty.curHp = orc.UnitProperty.maxHp;
        }
        orc.UpdateHpUI(true);
    } 
    #endregion

    #region 伤害暴击随机
    /// <summary>
    /// 伤害暴击随机
    /// </summary>
    /// <param name="orc"></param>
    /// <returns></returns>
    public bool RandomCanCrit(Unit orc)
    {
        tempFloat = orc.UnitProperty.GetAdvancePropertyValue(UnitAdvancePropertyType.Crit);
        if (tempFloat <= 0)
        {
            return false;
        }
        // The crit value is a probability from 0 to 1.
        if (Random.Range(0, 1f) <= tempFloat)
        {
            return true;
        }
        return false;
    } 
    #endregion
    
    #region 随机商店奖励
    public List<ChestPopValue> RandomShopChestPopValues(ShopChestConfigData data, bool forceMonsterCard = false)
    {
        List<ChestPopValue> chestPopValues = new List<ChestPopValue>();
        ChestPopValue coinValue = new ChestPopValue(RewardType.Gold, 0, data.RewardCoinNum);
        chestPopValues.Add(coinValue);
        // QualityCount has the form "quality_count|quality_count". Each entry gives a count of one
        // randomly picked card of that quality.
        string[] qualityCounts = data.QualityCount.Split('|');
        for (int i = 0; i < qualityCounts.Length; i++)
        {
            List<int> qNums = ValueParseTool.ToIntList(qualityCounts[i], '_');
            List<int> ids = GetAllCardIdsByQuality(qNums[0], forceMonsterCard);
            // Throws if no card has this quality, because ids is empty.
            ChestPopValue ids1Value = new ChestPopValue(RewardType.Card, ids[Random.Range(0, ids.Count)], qNums[1]);
            chestPopValues.Add(ids1Value);
        }

        //四枚奖励几率
        if (Random.Range(0, 99.9f) <= data.BestRate)
        {
            List<int> ids = GetAllCardIdsByQuality(5, forceMonsterCard);
            ChestPopValue qualityCount5 = new ChestPopValue(RewardType.Card, ids[Random.Range(0, ids.Count)], 1);
            chestPopValues.Add(qualityCount5);
        }
        return chestPopValues;
    }
    #endregion

    #region 随机新版奖励
    /// <summary>
    /// 随机新版奖励
    /// </summary>
    /// <param name="newChestData"></param>
    /// <returns></returns>
    public List<ChestPopValue> RandomChestPopValuesByNewChestData(List<NewChestData> newChestData)
    {
        List<ChestPopValue> chestPopValues = new List<ChestPopValue>();
        List<NewChestData> otherCards = newChestData.FindAll(i => i.RewardType != RewardType.Card);
        if (otherCards != null)
        {
            // A single non-card entry marked EQUAL gives a fixed amount. With two or more entries,
            // the amount is drawn between LEAST and MOST, both ends included, and takes its type
            // from the first entry.
            if (otherCards.Count == 1 && otherCards[0].Relation == "EQUAL")
            {
                chestPopValues.Add(new ChestPopValue { RewardType = otherCards[0].RewardType, AddNum = otherCards[0].Num, RewardParam = otherCards[0].Num.ToString() });
            }
            else if (otherCards != null && otherCards.Count >= 2)
            {
                NewChestData least = otherCards.Find(i => i.Relation == "LEAST");
                NewChestData most = otherCards.Find(i => i.Relation == "MOST");
                chestPopValues.Add(new ChestPopValue { RewardType = otherCards[0].RewardType, AddNum = Random.Range(least.Num, most.Num + 1), RewardParam = otherCards[0].Num.ToString() });
            }
        }

        List<NewChestData> cards = newChestData.FindAll(i => i.RewardType == RewardType.Card);
        NewChestData equalData = cards.Find(i => i.Relation == "EQUAL");
        NewChestData leastData = cards.Find(i => i.Relation == "LEAST");

        if (equalData != null && leastData == null)
        {
            chestPopValues.AddRange(RandomChestPopValuesByQualityAndNum(equalData.Quality, equalData.Num));
        }
        else if (equalData != null && leastData != null)
        {
            // equalNumber is the number of LEAST-quality cards, at least leastData.Num. The rest,
            // up to equalData.Num, go to the EQUAL quality. For example, EQUAL 5 and LEAST 2 with
            // a roll of 1 gives 2 LEAST and 3 EQUAL. If LEAST asks for more than EQUAL's total,
            // leastNumber comes out negative.
            int equalNumber = Random.Range(1, equalData.Num + 1);
            if (equalNumber < leastData.Num)
            {
                equalNumber = leastData.Num;
            }
            else if (equalNumber > equalData.Num)
            {
                equalNumber = equalData.Num;
            }
            int leastNumber = equalData.Num - equalNumber;
            chestPopValues.AddRange(RandomChestPopValuesByQualityAndNum(equalData.Quality, leastNumber));
            chestPopValues.AddRange(RandomChestPopValuesByQualityAndNum(leastData.Quality, equalNumber));
        }
        return chestPopValues;
    }

    private List<ChestPopValue> RandomChestPopValuesByQualityAndNum(int quality, int number)
    {
        List<ChestPopValue> list = new List<ChestPopValue>();
        List<int> ids = GetAllCardIdsByQuality(quality);
        int countOver = number;
        int forCount = 0;
        if (quality <= 3)
        {
            // Qualities up to 3 split the number across 1 to 3 random cards, and higher qualities
            // give one card. The last pass always takes what is left, so the counts add up to
            // number.
            forCount = Random.Range(1, 4);
        }
        else
        {
            forCount = 1;
        }
        for (int j = 0; j < forCount; j++)
        {
            if (countOver > 0)
            {
                int addCount = 0;
                if (forCount - 1 == j)
                {
                    addCount = countOver;
                }
                else
                {
                    addCount = Random.Range(1, countOver + 1);
                }

                ChestPopValue qualityCount = new ChestPopValue(RewardType.Card, ids[Random.Range(0, ids.Count)], addCount);
                // If the same card id is drawn twice, the stacks merge instead of adding a second
                // entry. ChestPopValue is copied out, changed and written back, which implies it
                // is a value type.
                int findIndex = list.FindIndex(o => o.Id == qualityCount.Id);
                if (findIndex >= 0 && list[findIndex].Id != 0)
                {
                    ChestPopValue findData = list[findIndex];
                    findData.AddNum += qualityCount.AddNum;
                    list[findIndex] = findData;
                }
                else
                {
                    list.Add(qualityCount);
                }
                countOver -= addCount;
            }
        }
        return list;
    }
    #endregion

    #region 帧响应方法

    /// <summary>
    /// 每物理帧
    /// </summary>
    public void Update()
    {
        //经验数
        if (Input.GetKeyDown(KeyCode.U))
        {
            CommonFunction.ProcessingPlayerExp(5000, Vector3.zero);
        }
        TriggerLevelUpLogic();
        DaoJiShiLogic();

        //体力计时器
        energyCtrl.Update();

        if (saveChaptersMapData)
        {
            BasePrefData<ChaptersMapData>.Instance.Save(true);
            saveChaptersMapData = false;
        }
    }
    #endregion

    #region 获取所以对应品质的卡片id
    public List<int> GetAllCardIdsByQuality(int quality, bool forceMonsterCard = false)
    {
        List<int> ids = new List<int>();
        // Monsters with a CastCoin of 0 never appear in the pool.
        List<MonsterData> mds = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.FindAll(i => i.Quality == quality && i.CastCoin != 0);
        List<SkillConfigData> scs = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.FindAll(i => i.ID > 10000 && i.Quality == quality);
        for (int i = 0; i < mds.Count; i++)
        {
            // Note on operator precedence: && binds tighter than ||, so without forceMonsterCard
            // every id passes, and with it only ids up to 10000 pass.
            if (forceMonsterCard && mds[i].ID <= 10000 || !forceMonsterCard)
            {
                ids.Add(mds[i].ID);
            }
        }
        for (int i = 0; i < scs.Count; i++)
        {
            if (forceMonsterCard && scs[i].ID <= 10000 || !forceMonsterCard)
            {
                ids.Add(scs[i].ID);
            }
        }
        return ids;
    }
    #endregion

    #region 检查卡牌界面的红点
    /// <summary>
    /// 检查卡牌界面的红点
    /// </summary>
    public void CheckCardPanelRedPoint()
    {
        if (WndCard.Instance == null || WndCard.Instance.Items == null)
        {
            return;
        }
        List<BaseCardItemUI> list = WndCard.Instance.Items;
        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].CheckUpgrade())
            {
                count++;
            }
        }
        if (count == 0)
        {
            Messenger<string>.Broadcast("RefreshRedDot_CARD", string.Empty);
        }
        else
        {
            Messenger<string>.Broadcast("RefreshRedDot_CARD", count.ToString());
        }
    }
    #endregion

    #region 检查赛季红点
    /// <summary>
    /// 检查赛季红点
    /// </summary>
    public void CheckRelicRedPoint()
    {
        int count = 0;
        if (GlobalSetting.Instance.GetFuncLimit("SeasonPass") <= BasePrefData<PlayerData>.Instance.Level)
        {
            for (int i = 0; i <= BasePrefData<SeasonPass>.Instance.Lv; i++)
            {
                if (!BasePrefData<SeasonPass>.Instance.FreeRcv.Contains(i))
                {
                    count++;
                }
                if (!BasePrefData<SeasonPass>.Instance.RewardRcv.Contains(i) && BasePrefData<SeasonPass>.Instance.UnLock)
                {
                    count++;
                }
            }
            if (BasePrefData<SeasonPass>.Instance.Tasks != null)
            {
                for (int i = 0; i < BasePrefData<SeasonPass>.Instance.Tasks.Count; i++)
                {
                    if (BasePrefData<SeasonPass>.Instance.Tasks[i].Status == 1)
                    {
                        count++;
                    }
                }
            }
        }

        if (count == 0)
        {
            Messenger<string>.Broadcast("RefreshRedDot_RELIC", string.Empty);
        }
        else
        {
            Messenger<string>.Broadcast("RefreshRedDot_RELIC", count.ToString());
        }
    }

    public int GetCanGetTaskRewardNum()
    {
        int count = 0;
        if (GlobalSetting.Instance.GetFuncLimit("SeasonPass") <= BasePrefData<PlayerData>.Instance.Level)
        {
            if (BasePrefData<SeasonPass>.Instance.Tasks != null)
            {
                for (int i = 0; i < BasePrefData<SeasonPass>.Instance.Tasks.Count; i++)
                {
                    if (BasePrefData<SeasonPass>.Instance.Tasks[i].Status == 1)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }
    #endregion

    #region 玩家经验变化
    private List<int> waitingLevelUps = new List<int>();

    /// <summary>
    /// 玩家等级升级的时候处理（升级体力变化等、弹出升级界面）
    /// </summary>
    /// <param name="oldLv"></param>
    /// <param name="lv"></param>
    /// <param name="oldExp"></param>
    /// <param name="exp"></param>
    public void OnPlayerLvUpgrade(int oldLv, int lv, int oldExp, int exp)
    {
        // Each level is queued only once. TriggerLevelUpLogic shows them one at a time in the
        // order reached.
        if (!waitingLevelUps.Contains(lv))
        {
            waitingLevelUps.Add(lv);
        }

        TapDBManager.Instance.SetLevel(lv);
    }

    /// <summary>
    /// 玩家等级经验增加的时候处理
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="oldExp"></param>
    /// <param name="exp"></param>
    public void OnPlayerExpAdd(int lv, int oldExp, int exp)
    {

    }
    #endregion

    #region 玩家经验等级
    ChestRewardPanel chestRewardPanel;
    public ChestRewardPanel ChestRewardPanel
    {
        get
        {
            if (chestRewardPanel == null)
            {
                chestRewardPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/ChestRewardPanel")).GetComponent<ChestRewardPanel>();
            }
            // Re-parented and reset every time it is accessed, so callers always get it at the
            // centre of the main UI, even after it was moved.
            chestRewardPanel.transform.SetParent(MgrMainUI.Ins.transform);
            chestRewardPanel.transform.localScale = Vector3.one;
            chestRewardPanel.transform.localPosition = Vector3.zero;
            return chestRewardPanel;
        }
    }

    public void ShowLevelUpRewardPanel(RewardData data, System.Action callback)
    {
        List<int> list = ValueParseTool.ToIntList(data.RewardParam, '_');

        System.Action action = new System.Action(() =>
        {
            CommonFunction.AddNewReward(data, 1f, null, "玩家等级升级奖励");
            // The panel is destroyed after every reward, so the next access builds a new one.
            if (chestRewardPanel)
            {
                GameObject.Destroy(chestRewardPanel.gameObject);
                chestRewardPanel = null;
            }

            if (callback != null)
            {
                callback();
            }
        });

        if (data.RewardType == (int)RewardType.Card)
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, list[0], list[1], action, new Vector3(0, -465, 0), false);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, 0, list[0], action, new Vector3(0, -465, 0), false);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

    }
    #endregion

    #region 升级弹出界面处理
    public void TriggerLevelUpLogic()
    {
        if (waitingLevelUps == null || waitingLevelUps.Count <= 0)
            return;
        // Waits for the current level-up panel to close, so only one opens per frame and none
        // overlap.
        if (LevelUpPanel.OpeningLevelUpPanel)
            return;
        if (MgrMainUI.Ins == null)
            return;

        int lv = waitingLevelUps[0];
        waitingLevelUps.RemoveAt(0);

        MgrMainUI.Ins.LevelUpPanel.Open(lv, () =>
        {
            Messenger<int>.Broadcast("LEVEL_UP_OVER", lv);
        });
    }
    #endregion

    #region 地图主界面到战斗
    /// <summary>
    /// 战斗
    /// </summary>
    public void MapMainToBattle(Vector2Int index, int monsterId)
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false, null);
        BasePrefData<FightData>.Instance.Level = BasePrefData<MapRoleData>.Instance.RoleChapter;
        BasePrefData<FightData>.Instance.Day = Instance.GetDayByMapGrid(index);
        Instance.StageConfigData = new StageConfigData();
        Instance.StageConfigData.Rate = 1;
        //Battle战斗时候，角色奖励用得到该参数
        Instance.ToBattleNextStep = index;
        instance.ToBattleChapter = BasePrefData<MapRoleData>.Instance.RoleChapter;
        Instance.MonsterIdByReadyBattle = monsterId;
        OldMapCameraPos = Camera.main.transform.localPosition.z;

        SingletonManager.Ins.EnterGame(false);
    }
    #endregion
    
    #region 获取新卡牌
    /// <summary>
    /// 获取新卡牌
    /// </summary>
    /// <param name="fightUnit"></param>
    public int GetNewCard(FightUnit fightUnit, System.Action startCallback)
    {
        // Result codes: 0 is a new card that goes to the bag and may join the team, 1 is a deck
        // upgrade, 2 joins the team directly, 3 is a merge, and 4 is a merge that also joins the
        // team.
        int result = BasePrefData<FightData>.Instance.TryCombineUnit2(fightUnit);
        if (result == 0)
        {
            AudioManager.Instance.PlaySound("getcard", false, null);
            BasePrefData<FightData>.Instance.AddToBag(fightUnit, delegate (FightUnit _unit)
                {
                    if (fightUnit.CardType == CardType.Monster)
                    {
                        fightUnit.ResetHps();
                    }
                    AddUnit(fightUnit, -1, false);
                });
        }
        else if (result == 1)//牌库升级
        {
            fightUnit.ResetHps();
        }
        else if (result == 2)//上阵间谍
        {
            fightUnit.ResetHps();
            AddUnit(fightUnit, -1, false);
        }
        else if (result == 3)//合并
        {
            fightUnit.ResetHps();
        }
        else if (result == 4)//合并并上阵
        {
            fightUnit.ResetHps();
            AddUnit(fightUnit, -1, false);
        }
        if (startCallback != null)
        {
            startCallback();
        }
        return result;
    }
    #endregion

    #region 触发随机物
    private MapElemEventMono triggerRandomEventMono;
    private System.Action triggerRandomEventCompleteCallback;

    /// <summary>
    /// 触发随机物
    /// </summary>
    /// <param name="mono"></param>
    public void TriggerRandomEvent(MapElemMono mono, System.Action completeCallback)
    {
        triggerRandomEventMono = mono as MapElemEventMono;
        triggerRandomEventCompleteCallback = completeCallback;

        // Runs before the speech bubble so the description shown comes from the newly created
        // event.
        RandomEvent();

        EventPaoPaoTalk(triggerRandomEventMono.EventScript.Descript, new System.Action(triggerRandomEvent));
    }

    public void EventPaoPaoTalk(int descript, System.Action closeCallback)
    {
        PaoPaoTalkParam item = new PaoPaoTalkParam("-125_-395|1|" + descript);
        GuideManager.Instance.PaoPaoTalk.Play(item, string.Empty, string.Empty, closeCallback);
    }

    protected void RandomEvent()
    {
        MapElemEventMono mono = triggerRandomEventMono;
        Dictionary<MapElemEventType, Vector2Int> dic = new Dictionary<MapElemEventType, Vector2Int>();
        dic.Add(MapElemEventType.MapElemEventMonster, new Vector2Int(1, 11));
        dic.Add(MapElemEventType.MapElemEventFriend, new Vector2Int(11, 21));
        dic.Add(MapElemEventType.MapElemEventHotSpring, new Vector2Int(21, 31));
        dic.Add(MapElemEventType.MapElemEventWish, new Vector2Int(31, 41));
        dic.Add(MapElemEventType.MapElemEventGold, new Vector2Int(41, 51));
        dic.Add(MapElemEventType.MapElemEventDiamond, new Vector2Int(51, 61));
        dic.Add(MapElemEventType.MapElemEventEnergy, new Vector2Int(61, 71));
        MapElemEventType eventType = MapElemEventType.MapElemEventMonster;
        // Random.Range(1, 70) returns 1 to 69. That means the energy range 61 to 70 never gets a
        // 70, so energy is 9 in 69 while every other event is 10 in 69.
        int random = Random.Range(1, 70);
        foreach (var kv in dic)
        {
            if (random >= kv.Value.x && random < kv.Value.y)
            {
                eventType = kv.Key;
                break;
            }
        }
        int gold = 0;
        int diamond = 0;
        int isOccupation = 0;
        if (eventType == MapElemEventType.MapElemEventMonster)
        {//禅格斯
            gold = 0;
            diamond = 0;
            isOccupation = 1;
        }
        else if (eventType == MapElemEventType.MapElemEventFriend)
        {
            gold = 0;
            diamond = 0;
            isOccupation = 1;
        }
        else if (eventType == MapElemEventType.MapElemEventHotSpring)
        {
            gold = 0;
            diamond = 0;
            isOccupation = 0;
        }
        else if (eventType == MapElemEventType.MapElemEventGold)
        {//随机施舍
            gold = Random.Range(200, 301);
            diamond = 0;
            isOccupation = 0;
        }
        else if (eventType == MapElemEventType.MapElemEventWish)
        {//抽卡
            gold = 0;
            diamond = 0;
            isOccupation = 0;
        }
        else if (eventType == MapElemEventType.MapElemEventDiamond)
        {//随机流星
            // Both the diamond and energy events put their roll into gold, and diamond stays 0.
            gold = Random.Range(1, 6);
            diamond = 0;
            isOccupation = 0;
        }
        else if (eventType == MapElemEventType.MapElemEventEnergy)
        {
            gold = Random.Range(8, 15);
            diamond = 0;
            isOccupation = 0;
        }
        //直接加载
        MapData mapData = BasePrefData<ChaptersMapData>.Instance.GetCurMapData();
        mapData.AddData(MapElemType.MapElemEventData,
            mono.Data.Index, (int)eventType, gold, diamond, isOccupation);

        mono.Manager.SetData(null, mapData.Grids.Find(i => i.Index == mono.Data.Index), true);
        // SetData rebuilds the grid's elements, so the stored mono is looked up again. The old one
        // can no longer be used by the talk callback.
        triggerRandomEventMono = mono.Manager.GetItem(MapElemType.MapElemEventData) as MapElemEventMono;
    }

    protected void triggerRandomEvent()
    {
        if (triggerRandomEventCompleteCallback != null)
        {
            triggerRandomEventCompleteCallback();
        }
        // Turns the speech bubble off before acting on it, so the event doesn't ask to talk again
        // when it runs.
        triggerRandomEventMono.EventScript.PaoPaoTalk = false;
        triggerRandomEventMono.ExcuteByMouseDown();
    }
    #endregion

    #region 添加战斗单位
    /// <summary>
    /// 添加战斗单位
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="pos"></param>
    public void AddToTeam(FightUnit unit, int pos)
    {
        unit.Pos = pos;
        BasePrefData<FightData>.Instance.Units.Add(unit);
    }
    #endregion

    #region 移除背包上的单位
    public void RemoveBagUnit(int uid)
    {
        BasePrefData<FightData>.Instance.UnitBag.RemoveAll(i => i.UId == uid);
    }
    #endregion

    #region 添加单位
    /// <summary>
    /// 添加单位
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    public bool AddUnit(FightUnit unit, int tipId = -1, bool refreshPlace = true)
    {
        if (unit.CardType != CardType.Monster)
        {
            return false;
        }
        // A unit with the same id and star already on the team blocks the add.
        if (BasePrefData<FightData>.Instance.Units.Find(i => i.Id == unit.Id && i.Star == unit.Star) != null)
        {
            return false;
        }
        MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        int pos = GetBestPos(data);
        if (pos != -1)
        {
            // Leaves the bag before joining the team, so the unit is never in both lists.
            GameControl.Instance.RemoveBagUnit(unit.UId);
            GameControl.Instance.AddToTeam(unit, pos);
            return true;
        }
        return false;
    }
    #endregion

    #region 随机事件给予伙伴
    public void AddFetterItem(bool paopaoTalk, int descript, int fetterId, System.Action completeCallback)
    {
        FettersConfigData fetterConfigData = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(fetterId);
        if (paopaoTalk)
        {
            EventPaoPaoTalk(descript, new System.Action(() =>
            {
                GameEventManager.Instance.AddItem(fetterConfigData.GameEventId);
                if (completeCallback != null)
                {
                    completeCallback();
                }
            }));
        }
        else
        {
            GameEventManager.Instance.AddItem(fetterConfigData.GameEventId);
            if (completeCallback != null)
            {
                completeCallback();
            }
        }
    }
    #endregion

    #region 打开并随机回合结束触发地块
    public void OpenAndRandomGameEvent(bool paopaoTalk, int descript, System.Action closeCallback, Transform transform)
    {
        if (paopaoTalk)
        {
            EventPaoPaoTalk(descript, new System.Action(() =>
            {
                openAndRandomGameEvent(closeCallback, transform);
            }));
        }
        else
        {
            openAndRandomGameEvent(closeCallback, transform);
        }
    }

    protected void openAndRandomGameEvent(System.Action closeCallback, Transform transform)
    {
        List<GameEventConfigData> list = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.refList.FindAll(i => i.ID <= 3);
        GameEventConfigData gameEvent = list[UnityEngine.Random.Range(0, list.Count)];
        WndUtil.OpenWnd("WndGameEvent", transform);
        BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance.SetData(gameEvent.ID, closeCallback);
    }
    #endregion

    #region 获取上阵的最佳位置
    /// <summary>
    /// 获取上阵的最佳位置
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public int GetBestPos(MonsterData data)
    {
        int pos = -1;
        //根据职位找位置
        pos = GetBestPosByPlace(data.FirstPlace);
        if (pos == -1)
        {
            pos = GetBestPosByPlace(data.SecondPlace);
        }
        return pos;
    }
    #endregion

    #region 职位优先级
    public List<List<int>> BestPlaces = new List<List<int>>()
    {
        new List<int>(){2,3,1,4}, new List<int>(){6,7,5,8}, new List<int>(){10,11,9,12}
    };
    #endregion

    #region 根据职位获取最佳位置
    /// <summary>
    /// 根据职位获取最佳位置
    /// </summary>
    /// <param name="place"></param>
    /// <returns></returns>
    public int GetBestPosByPlace(int place)
    {
        // place is counted from 1, and only 1 to 3 are valid. Slots are tried in the listed order,
        // e.g. place 1 tries 2, 3, 1, 4 and takes the first free one. It returns -1 when all four
        // are taken.
        List<int> lst = BestPlaces[place - 1];
        for (int i = 0; i < lst.Count; i++)
        {
            FightUnit unit = BasePrefData<FightData>.Instance.Units.Find(o => o.Pos == lst[i]);
            if (unit == null)
            {
                return lst[i];
            }
        }
        return -1;
    }
    #endregion

    #region 卖出战斗坑位单位
    /// <summary>
    /// 卖出战斗坑位单位
    /// </summary>
    public void SellUnit(int pos, float mulit = 1)
    {
        FightUnit f = BasePrefData<FightData>.Instance.Units.Find(i => i.Pos == pos);
        MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(f.Id);

        //将unit从sharedata移到
        BasePrefData<FightData>.Instance.Units.Remove(f);
    }
    #endregion

    #region 卖出背包坑单位
    /// <summary>
    /// 卖出背包坑单位
    /// </summary>
    public void SellBagUnit(int uid)
    {
        FightUnit f = BasePrefData<FightData>.Instance.UnitBag.Find(i => i.UId == uid);
        MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(f.Id);

        //将unit从sharedata移除
        BasePrefData<FightData>.Instance.UnitBag.Remove(f);
    }
    #endregion

    #region 播放音乐
    /// <summary>
    /// 播放（战斗）音乐
    /// </summary>
    /// <param name="name">音乐名字</param>
    public AudioSource PlaySoundBattleByName(string name, bool loop = false)
    {
        if (!GameModel.Instance.Fighting)
        {//防止同步调用的时候，战斗已经停止了
            return null;
        }
        return AudioManager.Instance.PlaySound(name, loop);
    }

    /// <summary>
    /// 停止播放音乐
    /// </summary>
    public void StopSound(AudioSource source)
    {
        AudioManager.Instance.StopSound(source);
    }
    #endregion

    #region 游戏状态恢复与暂停
    public void OnApplicationPause(bool isPause)
    {
        energyCtrl.OnApplicationPause(isPause);
    }
    #endregion

    #region 计算单点路径
    /// <summary>
    /// 计算单点路径
    /// </summary>
    /// <param name="mono"></param>
    /// <param name="penultimate"></param>
    /// <returns></returns>
    public List<Vector3> GetPossList(MapElemBaseMono mono, bool penultimate)
    {
        List<MapElemBaseMono> list = new List<MapElemBaseMono>();
        bool canPass = mono.canPass();
        if (penultimate)
        {
            mono.setCanPass(true);
        }
        List<MapElemBaseMono> path = MapManager.Instance.MapRouteCtrl.searchRoute(MapManager.Instance.Items.Find(i =>
                 i.GetIndex() == MapManager.Instance.MapRoleCtrl.Role.RolePos).GetItem(MapElemType.MapElemBaseData)
                     as MapElemBaseMono, mono);
        // If no path is found, the passable flag is put back before returning.
        if (path == null || path.Count == 0)
        {
            UnityEngine.Debug.LogWarning("没有路线可以行走");
            if (penultimate)
            {
                mono.setCanPass(canPass);
            }
            return new List<Vector3>();
        }
        if (penultimate)
        {
            mono.setCanPass(canPass);
        }
        list.Clear();
        for (int i = 0; i < path.Count; i++)
        {
            list.Add(path[i]);
        }

        //路线路径点收集
        List<Vector3> paths = new List<Vector3>();
        for (int i = 0; i < list.Count; i++)
        {
            paths.Add(list[i].transform.position);
        }

        return paths;
    }
    #endregion

    #region 地图转下一关
    private bool saveChaptersMapData;

    /// <summary>
    /// 地图转下一关
    /// </summary>
    public bool MapToNextChapter(MapElemEventMono mono, System.Action action1, System.Action action2 = null)
    {
        int chapter = BasePrefData<MapRoleData>.Instance.RoleChapter;
        // From the last chapter, a hint is shown and both callbacks run at once, so callers can
        // always count on them finishing.
        if (BasePrefData<MapRoleData>.Instance.RoleChapter < MaxChapterId)
        {
            chapter++;
        }
        else
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(2193);
            if (action1 != null)
            {
                action1();
            }
            if (action2 != null)
            {
                action2();
            }
            return false;
        }
        MapManager.Instance.MapRoleCtrl.Role.gameObject.SetActive(false);
        MapToChapter(chapter, action1, action2);
        return true;
    }

    /// <summary>
    /// 传送到指定章节
    /// </summary>
    public void MapToChapter(int chapter, System.Action action1 = null, System.Action action2 = null)
    {
        // Clears battle and map data for the chapter the player is leaving, before RoleChapter is
        // changed.
        ResetGameData();
        BasePrefData<MapRoleData>.Instance.RoleChapter = chapter;
        if (BasePrefData<MapRoleData>.Instance.RoleChapter > BasePrefData<MapRoleData>.Instance.RoleMaxChapter)
        {
            BasePrefData<MapRoleData>.Instance.RoleMaxChapter = BasePrefData<MapRoleData>.Instance.RoleChapter;
        }
        // The map refreshes and action1 runs during the fade. The player model and action2 only
        // come back after the fade ends.
        MgrMainUI.Ins.UISceneFadeMono.Play(1,
            new System.Action(() =>
            {
                MapManager.Instance.RefreshMap();
                if (action1 != null)
                {
                    action1();
                }
            }),
            new System.Action(() =>
            {
                MapManager.Instance.MapRoleCtrl.Role.gameObject.SetActive(true);
                if (action2 != null)
                {
                    action2();
                }
            }));
    }

    public void SaveChaptersMapData()
    {
        // Sets a flag so the next Update writes the map data once, however many times it was asked
        // for in that frame.
        saveChaptersMapData = true;
    }
    #endregion

    #region 地图获取随机物飞行事件
    public void MapGetGameEvent(int gameEventId, Vector3 startLocalPos)
    {
        GameEventConfigData gameEventConfigData = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.Get(gameEventId);
        string startFlyPath = "Prefab/Fx/Tashenji_PT";
        string flyingFxPath = "Prefab/Fx/Daodanta_tuowei";
        string flyOvetFxPath = "Prefab/Fx/swhuodenengliang";
        string[] infos = gameEventConfigData.IconPath.Split('|');
        Sprite sprite = SpriteLoader.Load(infos[0], infos[1]);
        GetSomethingFlying(startLocalPos, BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEquip, sprite, startFlyPath, flyingFxPath, flyOvetFxPath, delegate
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.UpdateMapBtnValue();

        });
    }

    //正在飞的组件（点击区域交互时候暂停）
    public List<Transform> FlyingTrans = new List<Transform>();
    public List<RewardGoodsAnimMono> FlyingGoods = new List<RewardGoodsAnimMono>();

    public void ResetFlying()
    {
        for (int i = 0; i < FlyingTrans.Count; i++)
        {
            if (FlyingTrans[i] != null)
                GameObject.Destroy(FlyingTrans[i].gameObject);
        }
        for (int i = 0; i < FlyingGoods.Count; i++)
        {
            if (FlyingGoods[i] != null)
                FlyingGoods[i].Destroy();
        }
        FlyingTrans.Clear();
        FlyingGoods.Clear();
    }
    public void OnFlyingPause()
    {
        for (int i = 0; i < FlyingTrans.Count; i++)
        {
            if (FlyingTrans[i] != null)
                FlyingTrans[i].DOPause();
        }
        for (int i = 0; i < FlyingGoods.Count; i++)
        {
            if (FlyingGoods[i] != null)
                FlyingGoods[i].OnPause();
        }
    }
    public void OnFlyingContinue()
    {
        for (int i = 0; i < FlyingTrans.Count; i++)
        {
            if (FlyingTrans[i] != null)
                FlyingTrans[i].DOPlay();
        }
        for (int i = 0; i < FlyingGoods.Count; i++)
        {
            if (FlyingGoods[i] != null)
                FlyingGoods[i].OnContinue();
        }
    }
    /// <summary>
    /// 获取飞的方法
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="target"></param>
    /// <param name="sprite"></param>
    /// <param name="startFlyPath">起始飞行特效</param>
    /// <param name="flyingFxPath"></param>
    /// <param name="flyOverFxPath">飞行结束特效</param>
    /// <param name="callback"></param>
    private void GetSomethingFlying(Vector3 startPos, GameObject target, Sprite sprite, string startFlyPath,
         string flyingFxPath, string flyOverFxPath, System.Action callback)
    {
        Vector3 endPos = target.transform.position;
        GameObject go = new GameObject("Flying");
        go.AddComponent<RectTransform>();

        CustomDepth customDepth = go.AddComponent<CustomDepth>();
        customDepth.order = 360;
        go.transform.SetParent(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // Only x and y come from the start point. z is kept from the object's current world
        // position.
        go.transform.localPosition = new Vector3(startPos.x, startPos.y, go.transform.position.z);
        go.layer = LayerMask.NameToLayer("UI");
        RewardGoodsAnimMono rewardGoodsAnimMono = go.AddComponent<RewardGoodsAnimMono>();
        rewardGoodsAnimMono.objs = new List<Image>();
        rewardGoodsAnimMono.radius = 0;
        rewardGoodsAnimMono.step1TimeLimit = new Vector2(0, 0f);
        rewardGoodsAnimMono.step2TimeLimit = new Vector2(0.6f, 0.7f);

        //go1
        GameObject go1 = new GameObject("image");
        go1.transform.SetParent(go.transform);
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localScale = Vector3.one;
        go1.layer = LayerMask.NameToLayer("UI");
        Image image = go1.AddComponent<Image>();
        image.sprite = sprite;
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
        rewardGoodsAnimMono.objs.Add(image);

        //添加特效
        GameObject fxx = GameObject.Instantiate(Loader.Get<GameObject>(flyingFxPath), image.transform);
        fxx.transform.localPosition = Vector3.zero;
        fxx.transform.localScale = Vector3.one;
        GameObject fxxx = GameObject.Instantiate(Loader.Get<GameObject>(startFlyPath), image.transform);
        fxxx.transform.localPosition = Vector3.zero;
        fxxx.transform.localScale = Vector3.one;

        go.transform.localScale = Vector3.zero;
        FlyingTrans.Add(go.transform);
        AudioManager.Instance.PlaySound("UISfx_goumaichenggong", false);

        // The icon first grows in from scale 0. Only after that does it join FlyingGoods and fly
        // to the target, so pause and reset reach it in either stage.
        go.transform.DOScale(1, 0.8f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            FlyingTrans.Remove(go.transform);

            FlyingGoods.Add(rewardGoodsAnimMono);
            rewardGoodsAnimMono.Trigger(go.transform.position, endPos, null, delegate
            {
                AudioManager.Instance.PlaySound("sfx_fx_Card_open_A", false);
                FlyingGoods.Remove(rewardGoodsAnimMono);
                GameObject fx = GameObject.Instantiate(Loader.Get<GameObject>(flyOverFxPath), target.transform);
                DelayCloseFlag delayCloseFlag = fx.AddComponent<DelayCloseFlag>();
                delayCloseFlag.DestroyWhenOver = true;
                delayCloseFlag.DelayTime = 2;
                // The flying object is destroyed only when the end effect closes, about 2 seconds
                // after it lands.
                delayCloseFlag.DestroyWhenOverCallback = delegate
                {
                    GameObject.Destroy(rewardGoodsAnimMono.gameObject);
                };
                fx.transform.localPosition = Vector3.zero;
                fx.transform.localScale = Vector3.one;
                if (callback != null)
                {
                    callback();
                }
            }, Vector3.zero, Vector3.zero);
        });
    }
    #endregion

    #region 引导禁止游戏点击
    private GraphicRaycaster[] gr;

    /// <summary>
    /// 禁止游戏点击
    /// </summary>
    /// <param name="gridIndex"></param>
    public void BanGameClick(Vector2Int gridIndex)
    {
        GraphicRaycaster[] grs = MgrMainUI.Ins.transform.GetComponentsInChildren<GraphicRaycaster>();
        for (int i = 0; i < grs.Length; i++)
        {
            grs[i].enabled = false;
        }
        // Keeps only the guide grid usable and stops map sliding. AllowGameClick turns both back,
        // and also turns on every raycaster, including any that were off before.
        Instance.GuideMapGrid = gridIndex;
        Instance.BanMapSliding = true;
    }

    /// <summary>
    /// 引导完毕恢复游戏点击
    /// </summary>
    public void AllowGameClick()
    {
        GraphicRaycaster[] grs = MgrMainUI.Ins.transform.GetComponentsInChildren<GraphicRaycaster>();
        for (int i = 0; i < grs.Length; i++)
        {
            grs[i].enabled = true;
        }
        Instance.GuideMapGrid = new Vector2Int(-1, -1);
        Instance.BanMapSliding = false;
    }
    #endregion

    #region 游戏数据重置
    public void ResetGameData()
    {
        BasePrefData<MapRoleData>.Instance.FirstRandomCard = true;
        BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel = false;
        Instance.BanMapOperating = false;
        Instance.OldMapCameraPos = 0;

        BasePrefData<FightData>.Instance.Clear();
        GameModel.Instance.Reset();
        GameEventManager.Instance.Clear();
        BattleResultType = BattleResultType.None;
        //重置章节地图数据
        BasePrefData<ChaptersMapData>.Instance.ClearMapDataAndSave(BasePrefData<MapRoleData>.Instance.RoleChapter);
        ResetFlying();
    } 
    #endregion
}
