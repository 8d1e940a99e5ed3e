using DG.Tweening;
using Pathfinding;
using Pathfinding.RVO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled combat creature. Init sets up stats and materials, UnitStart adds skills, AI and buffs,
/// and NewDie or UnitDestroy clears it and returns the object to the pool.
/// </summary>
public class Unit : MonoBehaviour
{
    public Renderer[] meshRenderers;    //所有渲染器 用于显示变黑 变白
    public Transform hpPoint;       //血条点
    public Transform shotPoint;      //发射点 
    public Transform shotPoint2;      //发射点 
    public Transform shotPoint3;      //发射点 
    public Transform centerPointOfModel;  //模型中心点 用于修正取模型大小
    //-----------------------参数
    private int uId;    //战斗里的uid
    public int ID { get; private set; }     //数据表id
    private bool isSummoner = false;    //是否是召唤物
    private int groupIndex = 0;         //队伍index
    private FightUnit fightUnit = null; //我方怪专用
    /// <summary>
    /// Shared by SetMaterialColor and SetMaterialShineColor. Each renderer's block is read back
    /// first, so setting one colour keeps the other.
    /// </summary>
    public MaterialPropertyBlock ColorProperty = null;    //颜色属性块 不能每帧new
    public Transform Shield = null;      //护盾
    public UnitProperty unitProperty;  //属性
    public EventNotifyBase<ushort> Notify { get; protected set; } //通知
    public UnitType UnitType { get; private set; } //友方还是敌方
    private AudioClip attackAudio;
    private AudioClip runAudio;
    private MonsterData _monsterData = null;
    [HideInInspector]
    public int GroupID = 0;
    //-----状态
    [HideInInspector]
    public short[] UnitState = new short[50];
    [HideInInspector]
    public Unit currentTarget;   //当前的目标 
    [HideInInspector]
    public bool waitForStand = false;

    /// <summary>
    /// The uid comes from the FightUnit passed to Init. ID is set separately from
    /// RoomDataManager.UnitIDNow and is the value passed to death callbacks.
    /// </summary>
    public int UId { get { return uId; } }
    public bool IsSummoner { get { return isSummoner; } }
    public FightUnit FightUnit { get { return fightUnit; } }
    public UnitProperty UnitProperty { get { return unitProperty; } }

    private float speed = 1;
    public float MoveSpeed
    {
        get { return speed; }
        set
        {
            speed = value;
            if (agent != null)
            {
                agent.maxSpeed = speed;
            }
        }
    }

    public Vector2 PosV2
    {
        get { return new Vector2(transform.position.x, transform.position.z); }
    }
    public MonsterData MonsterData { get { return _monsterData; } }
    public float DisForCurrentTarget { get; protected set; }  //距离当前目标的距离
    /// <summary>
    /// True once ClearData has run, or while the pooled object is inactive. Either one counts as
    /// dead.
    /// </summary>
    public bool Dead { get { return !this.gameObject.activeSelf || dead; } }

    //---------自动寻路
    public AIPath agent;
    public RVOController rvoController;     //碰撞
    public Collider baseCollider;

    //-----动画


    public Animator animator;
    //-----音频

    public AudioSource source;

    [HideInInspector]
    public Vector3 randomTarget; //当前的随机目标点
    private WalkArea area;
    private ParticleSystem dustEffect; //脚底烟尘


    private int maxAlliesPerEnemy;//允许敌人最多的同组数

    private bool dead;

    private HpItem hpItem;

    private Material mainMaterial;

    private AISystem aiSystem;

    public HpItem HpItem { get { return hpItem; } }

    public AISystem AISystem
    {
        get
        {
            return aiSystem;
        }
    }
    public AIState_Base AICurrentState
    {
        get
        {
            if (aiSystem == null)
            {
                return null;
            }
            return aiSystem.currentState;
        }
    }

    #region Buff
    public BuffSystem buffSystem { get; protected set; }
    #endregion
    #region 攻击
    private bool isAttack = false;
    /// <summary>
    /// Also true while the skill component plays an attack animation. Movement and a new Attack
    /// call are both blocked until it ends.
    /// </summary>
    public bool IsAttack
    {
        get
        {
            return isAttack || skillComponent.InAttackAni;
        }
    }
    #endregion
    #region 移动
    public float SpeedDownValue = 0;
    public float SpeedUpValue = 0;
    #endregion

    #region 技能
    protected SkillComponent_Unit skillComponent;
    #endregion


    #region 动画

    DG.Tweening.Tweener shaderColorTweener;
    DG.Tweening.Tweener shaderColorTweener2;
    DG.Tweening.Sequence hitScaleTweener;
    Action<int> deathCallback;
    public bool CanMove
    {
        get
        {
            return !dead && !IsAttack;
        }
    }
    //可不可以做AI
    public bool CanDoAI
    {
        get
        {
            // Frozen or stunned units skip the AI update, but buffs, unit components, confusion
            // and destination fading still run each frame.
            return UnitState[(int)UnitEffectState.Frozon] <= 0 && UnitState[(int)UnitEffectState.Stun] <= 0;
        }
    }

    Vector3 deathCenterPosition;

    public float SpeedChangeValue
    {
        get
        {
            // The slow and haste fractions multiply. For example, a slow of 0.2 with a haste of
            // 0.5 gives 0.8 * 1.5 = 1.2. A slow of 1 or more stops the unit or reverses its speed.
            return (1 - SpeedDownValue) * (1 + SpeedUpValue);
        }
    }
    public float UnitDeltaTime
    {
        get
        {
            return Time.deltaTime * SpeedChangeValue;
        }
    }
    #endregion


    public SkillComponent_Unit SkillComponent { get => skillComponent; }

    #region 生命周期
    /// <summary>
    /// Call after Init. ClearData(false) in Init sets dead, so this is what revives the unit. It
    /// needs MonsterData, which Init sets. The buff system is created last, after the spawn
    /// passives have run.
    /// </summary>
    public void UnitStart()
    {
        dead = false;
        if (hpItem != null)
        {
            hpItem.SetActive(true);
        }
        skillComponent = SkillComponentManager.Ins.GetSkillCom(this);
        skillComponent.Init(this.MonsterData.Skills.ToInts(';'));
        DisForCurrentTarget = 9999;
        maxAlliesPerEnemy = 1;

        area = FindObjectOfType<WalkArea>();


        aiSystem = new AISystem(this);
        aiSystem.AddStates(this.MonsterData.AIConfig);


        skillComponent.PassiveCheck(PassiveSkillType.OnSpawn);


        buffSystem = new BuffSystem(this);
    }

    float tempFloat;
    /// <summary>
    /// After death the model centre can move or be pooled, so the position recorded in NewDie is
    /// returned instead.
    /// </summary>
    public Vector3 liveCenterPosition
    {
        get
        {
            if (Dead)
            {
                return deathCenterPosition;
            }
            return centerPointOfModel.position;
        }
    }
    /// <summary>
    /// Any target distance below zero is clamped to 0. With no live target the distance is 9999, so
    /// that range checks fail.
    /// </summary>
    private void Update()
    {
        if (currentTarget != null && !currentTarget.Dead)
        {
            DisForCurrentTarget = CommonFunction.GetDisBetweenTwoUnit(currentTarget, this);
            if (DisForCurrentTarget < 0)
            {
                DisForCurrentTarget = 0;
            }
        }
        else
        {
            DisForCurrentTarget = 9999;
        }

        if (buffSystem != null)
        {
            buffSystem.Update();
        }

        if (aiSystem != null && CanDoAI)
        {
            aiSystem.Update();
        }
        UnitComsUpdate();
        ConfuseLogic();
        SetDestinationLogic();
    }
    #endregion
    #region 战斗
    /// <summary>
    /// 调用攻击 产生攻击动画 产生攻击伤害
    /// </summary>
    public void Attack()
    {
        if (Dead)
        {
            return;
        }
        if (IsAttack)
        {
            return;
        }
        int skillId = skillComponent.ChooseSkill();
        if (skillId == 0)
        {
            return;
        }
        //检查攻击目标是否合理
        if (currentTarget == null || currentTarget.Dead)
        {
            return;
        }

        skillComponent.UseSkill(skillId, currentTarget, Vector3.zero);
    }

    /// <summary>
    /// 接收伤害方法
    /// </summary>
    /// <param name="_damage"></param>
    /// <returns>是否死亡</returns>
    public bool OnDamage(int _damage, Unit fromUnit)
    {
        if (Dead || _damage == 0 || UnitState[(int)UnitEffectState.Invincible] > 0)
        {
            return true;
        }

        if (fromUnit != null)
        {
            if (!fromUnit.dead)
            {
                fromUnit.skillComponent.PassiveCheck(PassiveSkillType.OnAttack, this);
            }
        }

        skillComponent.PassiveCheck(PassiveSkillType.OnHit, this);

        if (UnitState[(int)UnitEffectState.IceAsh] == 0)
        {
            PlayHitColor();
        }

        PlayHitScaleTween();

        // If a unit component takes over damage calculation, no HP is removed here and no
        // lifesteal is applied.
        if (!UnitComsOnHit(_damage, fromUnit))
        {
            var trueDamage = CalculateDamage(_damage);     //伤害计算
            GameControl.Instance.SuckBlood(fromUnit, trueDamage);//吸血计算
        }

        // The !dead check stops NewDie from running twice for the same unit.
        if (UnitProperty.curHp <= 0 && !dead)
        {
            NewDie();
            return true;
        }

        return false;
    }
    /// <summary>
    /// 计算伤害
    /// </summary>
    /// <param name="_damage"></param>
    /// <returns>返回实际伤害</returns>
    public float CalculateDamage(int _damage)
    {
        if (GameMode_Base.Ins.battleState == BattleState.Over || (_damage > 0 && UnitState[(int)UnitEffectState.Invincible] > 0))
        {
            return 0;
        }

        tempFloat = UnitProperty.curHp;
        UnitProperty.curHp = Mathf.Clamp(UnitProperty.curHp - _damage, 0, UnitProperty.maxHp);
        if (GameConfig.Instance.战斗测试工具 && FloatingBloodManager.Instance != null && FloatingBloodManager.Instance.FloatingBloodFlag[UnitType])
        {
            FloatingBloodManager.Instance.Show(hpPoint.gameObject, UnitType == UnitType.Player ? true : false, -_damage);
        }
        // Debug option that keeps both sides alive at 1 HP. It runs after the floating number, so
        // the full damage is still shown.
        if (GameConfig.Instance.双方无敌 && unitProperty.curHp <= 0)
        {
            unitProperty.curHp = 1;
        }
        UpdateHpUI();
        // tempFloat is a shared field that holds HP from before the change.
        return Mathf.Abs(tempFloat - UnitProperty.curHp);
    }

    private void PlayHitScaleTween()
    {
        // Only one scale pulse runs at a time. Hits taken during the 0.1 s pulse are ignored. The
        // scale is read from child 0 each time, so a pulse that is cut off could leave the larger
        // scale in place.
        if (hitScaleTweener != null && hitScaleTweener.IsActive() && hitScaleTweener.IsPlaying())
        {
            return;
        }
        Transform tran = this.transform.GetChild(0).transform;
        Vector3 po = new Vector3(tran.localScale.x, tran.localScale.y, tran.localScale.z);
        hitScaleTweener = DOTween.Sequence();
        hitScaleTweener.Append(tran.DOScale(po * 1.05f, 0.05f));
        hitScaleTweener.Append(tran.DOScale(po, 0.05f));
    }

    /// <summary>
    /// Fades the shine colour from black to a grey of about 50/255 over 0.15 s, then back to black
    /// over 0.15 s. A new hit kills only the first tween.
    /// </summary>
    public void PlayHitColor(Renderer[] fixedMeshRenderers = null)
    {
        if (shaderColorTweener != null && shaderColorTweener.IsActive() && shaderColorTweener.IsPlaying())
        {
            shaderColorTweener.Kill();
            shaderColorTweener = null;
        }

        Color ColorTemp = new Color(0, 0, 0, 1);
        Color originalColor = new Color(ColorTemp.r, ColorTemp.g, ColorTemp.b, ColorTemp.a);
        Color targColor = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1);
        if (UnitType != UnitType.Player)
        {
            targColor = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1f);
        }
        shaderColorTweener = DOTween.To(() => { return ColorTemp; }, x => { ColorTemp = x; }, targColor, 0.15f).OnUpdate(() =>
        {
            SetMaterialShineColor(ColorTemp, fixedMeshRenderers);
        }).OnComplete(() =>
        {
            shaderColorTweener2 = DOTween.To(() => { return ColorTemp; }, x => { ColorTemp = x; }, originalColor, 0.15f).OnUpdate(() =>
            {
                SetMaterialShineColor(ColorTemp, fixedMeshRenderers);
            });
        });
    }

    /// <summary>
    /// Picks a new random point only when the unit is within endReachedDistance + 0.5 of its
    /// current destination and a WalkArea exists.
    /// </summary>
    public void walkRandomly()
    {
        if (area != null && Vector3.Distance(transform.position, agent.destination) < agent.endReachedDistance + 0.5f)
        {
            SetAIRandomPath();
        }
    }

    public void SetAIRandomPath()
    {
        SetDestination(CommonFunction.getRandomPosition(area, transform.position));
    }

    /// <summary>
    /// Coroutine version of death. It needs hpItem to be non-null, and it ends in
    /// UnitDestroy(false), so the unit stays in the room data.
    /// </summary>
    public IEnumerator Die()
    {
        if (skillComponent != null)
        {
            skillComponent.PassiveCheck(PassiveSkillType.OnDeath);
        }
        hpItem.Recycle();
        deathCallback?.Invoke(ID);
        deathCallback = null;

        float delayTime = 0;
        UnitComsOnDeath(out delayTime);

        ClearData();//去除已死亡信息

        animator.CrossFade("death", 0.2f); //死亡动画       
        RefreshUnitSpeed();
        rvoController.enabled = false;

        // While effects from death components are still playing, the battle end is locked so it
        // cannot finish early.
        if (delayTime > 0)
        {
            GameMode_Base.Ins.LockEnd(true);
            yield return new WaitForSeconds(delayTime);         //这里延迟死亡动画给特效
            GameMode_Base.Ins.LockEnd(false);
        }

        GameMode_Base.Ins.EndCheck(false);

        //这里是为了让原来的死亡动画正常 不会因为特效时间过长而播不完
        if (delayTime < 1f)
        {
            yield return new WaitForSeconds(1f - delayTime);
        }

        DeathMaterialTween();

        //x秒后隐藏怪 不影响后续其他怪死亡
        yield return new WaitForSeconds(1);//死亡动画 停留时间
        UnitDestroy(false);
    }

    /// <summary>
    /// Immediate death. The pooled effect is recycled after 2000 ms, and the unit goes back to the
    /// pool straight away. The steps below still run on this instance's fields after it is
    /// recycled.
    /// </summary>
    public void NewDie()
    {
        if (skillComponent != null)
        {
            skillComponent.PassiveCheck(PassiveSkillType.OnDeath);
        }

        if (hpItem != null)
        {
            hpItem.Recycle();
            hpItem = null;
        }
        deathCallback?.Invoke(ID);
        deathCallback = null;

        float delaytime = 0;
        UnitComsOnDeath(out delaytime);

        //死亡特效
        GameObject deathGo = null;
        if (UnitState[(int)UnitEffectState.IceAsh] > 0)
        {
            deathGo = GamePool.Ins.GetGO("20011", true, GamePool.PoolType.Prefab);
        }
        else if (UnitType == UnitType.Player)
        {
            deathGo = GamePool.Ins.GetGO("109022_1", true, GamePool.PoolType.Prefab);
        }
        else
        {
            deathGo = GamePool.Ins.GetGO("109022_2", true, GamePool.PoolType.Prefab);
        }
        deathGo.transform.position = transform.position;
        TimerSystem.Inst.AddTimer(2 * 1000, () =>
        {
            GamePool.Ins.RecycleGO(deathGo.name, deathGo.transform);
        });

        // Recorded before ClearData so that liveCenterPosition still has a point to use after
        // death.
        deathCenterPosition = centerPointOfModel.position;        //记录死亡的中心点坐标
        ClearData();//去除已死亡信息

        RefreshUnitSpeed();
        rvoController.enabled = false;

        


        if (UnitType == UnitType.Player)
        {
            GameControl.Instance.CheckReviveUnit(this);
        }

        // With a delay, the lock is released by a timer and EndCheck is not called in this method.
        // Without a delay, the end check runs at once.
        if (delaytime > 0)
        {
            GameMode_Base.Ins.LockEnd(true);
            TimerSystem.Inst.AddTimer((int)(delaytime * 1000f), () =>
            {
                GameMode_Base.Ins.LockEnd(false);
            });
        }
        else
        {
            GameMode_Base.Ins.EndCheck(false);
        }

        GamePool.Ins.RecycleGO(this.gameObject.name, this.transform, true);
        agent.isStopped = true;
        //卡组卡牌数据处理
        if (UnitType == UnitType.Player && FightUnit.UId != 0 && !isSummoner)
        {
            if (RoomDataManager.Ins.GetSameParamUnitList(fightUnit.Star, fightUnit.Id).Count == 0)
            {
                if (FightSceneUI.Ins != null)
                {
                    FightSceneUI.Ins.MoveTeamToCemetery(UId);
                }
            }
            else
            {
                fightUnit.HPs[groupIndex] = 0;
            }
        }
        // The messages are sent only when there is no fight scene UI.
        if (!isSummoner && FightSceneUI.Ins == null)
        {
            if (UnitType == UnitType.Player)
            {
                Messenger.Broadcast("ON_UNIT_PLAYER_DIE");
            }
            else if (UnitType == UnitType.Enemy)
            {
                Messenger.Broadcast("ON_UNIT_ENEMY_DIE");
            }
        }
        #region 守卫统计怪物击杀数目
        if (UnitType == UnitType.Enemy)
        {
            GameModel.Instance.KillCount++;
        }
        #endregion
    }


    #endregion
    #region 数据初始化

    /// <summary>
    /// 怪物的init
    /// </summary>
    /// <param name="fightUnit"></param>
    public void Init(FightUnit fightUnit, UnitType selfType, float rate = 1, bool isSummoner = false, int groupIndex = 0)
    {
        this.fightUnit = fightUnit;
        this.UnitType = selfType;
        uId = fightUnit.UId;
        this.isSummoner = isSummoner;
        this.groupIndex = groupIndex;
        SetMonsData(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(fightUnit.Id));
        unitProperty = new UnitProperty();
        unitProperty.Init(fightUnit, MonsterData, rate, groupIndex);
        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        desFade = false;
        Notify = new EventNotifyBase<ushort>();

        if (animator!=null)
        {
            animator.speed = 1;
        }
        ClearData(false);
        RefreshUnitSpeed();
        ID = RoomDataManager.UnitIDNow;
        MoveSpeed = MonsterData.NavSpeed;
        InitSkillHitRangeFx();
        RefreshMaterial(UnitType);



        ColorProperty = new MaterialPropertyBlock();
        SetMaterialColor(Color.white);
        SetMaterialShineColor(Color.black);

        rvoController.enabled = true;
        baseCollider.enabled = true;


        UnitComsInit();

        RoomDataManager.Ins.AddUnit(this);

        if (FightSceneUI.Ins != null)
        {
            // The hp bar goes under the tagged root when one exists, otherwise under the UI root.
            // It requires an object tagged FightHpCanvas.
            var hpRoot = GameObject.FindGameObjectWithTag("FightHpRoot");
            if (hpRoot == null && FightSceneUI.Ins != null)
            {
                hpRoot = FightSceneUI.Ins.hpUIRoot;
            }
            hpItem = CommonFunction.InstantiateMono<HpItem>(HpItem.ResName, hpRoot.transform);
            hpItem.Init(this, GameObject.FindGameObjectWithTag("FightHpCanvas").GetComponent<Canvas>());
        }

        UpdateHpUI(false);
        if (FightSceneUI.Ins != null)
        {
            transform.localScale = new Vector3(MonsterData.BattleModelScale, MonsterData.BattleModelScale, MonsterData.BattleModelScale);
        }
        else
        {
            transform.localScale = new Vector3(MonsterData.UIModelScale, MonsterData.UIModelScale, MonsterData.UIModelScale);
        }
    }

    public void UpdateHpUI(bool needShine = true)
    {
        if (hpItem != null)
        {
            // The HP ratio is from 0 to 1. If maxHp is zero, the ratio is not a number.
            hpItem.SetValue(UnitProperty.curHp / UnitProperty.maxHp, needShine);
        }
    }

    public void SetMonsData(MonsterData monsterData)
    {
        _monsterData = monsterData;
    }

    public void RefreshMaterial(UnitType type)
    {
        string matName = "";
        MaterialType materialType = MaterialType.Normal;
        if (UnitState[(int)UnitEffectState.Frozon] > 0)
        {
            materialType = MaterialType.Ice;
        }
        else
        {
            materialType = GetMaterialTypeByStar();
        }

        // Material names follow the pattern "<object name>_<MaterialType>", with "_enemy" added
        // when the UnitType value is 1 or 2.
        matName = this.name + "_" + materialType;
        switch ((int)type)
        {
            case 1:
            case 2:
                matName += "_enemy";
                break;
        }

        mainMaterial = MeshAnimatorManager.GetMaterial(matName, type, materialType);
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            meshRenderers[i].sharedMaterial = mainMaterial;
        }
    }


    /// <summary>
    /// Only star values 2 and 3 get outlines. Any other star, or StarOutline turned off, uses
    /// Normal.
    /// </summary>
    public MaterialType GetMaterialTypeByStar()
    {
        MaterialType materialType = MaterialType.Normal;
        if (GameConfig.Instance.StarOutline)
        {
            if (this.UnitProperty.FightUnit.Star == 1)
            {
                materialType = MaterialType.Normal;
            }
            else if (this.UnitProperty.FightUnit.Star == 2)
            {
                materialType = MaterialType.Silvery_Outline;
            }
            else if (this.UnitProperty.FightUnit.Star == 3)
            {
                materialType = MaterialType.Gold_Outline;
            }
        }
        else
        {
            materialType = MaterialType.Normal;
        }
        return materialType;

    }

    #region shader属性
    public void SetMaterialColor(Color tarColor, Renderer[] fixedMeshRenderers = null)
    {
        Renderer[] curRenderers = meshRenderers;
        if (fixedMeshRenderers != null)
        {
            curRenderers = fixedMeshRenderers;
        }

        if (curRenderers == null)
        {
            curRenderers = GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < curRenderers.Length; i++)
        {
            if (ColorProperty == null)
            {
                ColorProperty = new MaterialPropertyBlock();
            }
            curRenderers[i].GetPropertyBlock(ColorProperty);      //测试下 使用new MaterialPropertyBlock()时  光感设置失效
            ColorProperty.SetColor(SingletonManager.ColorProp, tarColor);
            curRenderers[i].SetPropertyBlock(ColorProperty);
        }
    }

    public void SetMaterialShineColor(Color tarColor, Renderer[] fixedMeshRenderers = null)
    {
        Renderer[] curRenderers = meshRenderers;
        if (fixedMeshRenderers != null)
        {
            curRenderers = fixedMeshRenderers;
        }

        if (curRenderers == null)
        {
            curRenderers = GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < curRenderers.Length; i++)
        {
            if (ColorProperty == null)
            {
                ColorProperty = new MaterialPropertyBlock();
            }
            curRenderers[i].GetPropertyBlock(ColorProperty);      //测试下 使用new MaterialPropertyBlock()时  光感设置失效
            ColorProperty.SetColor(SingletonManager.ShineColorProp, tarColor);
            curRenderers[i].SetPropertyBlock(ColorProperty);
        }
    }

    /// <summary>
    /// Fades the colour to white with zero alpha over 1 s. shaderColorTweener keeps only the last
    /// tween, and every tween writes to all renderers.
    /// </summary>
    private void DeathMaterialTween()
    {
        RefreshMaterial(UnitType);
        shaderColorTweener.Kill();
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            Color ColorTemp = meshRenderers[i].sharedMaterial.color;
            Color targColor = new Color(1f, 1, 1, 0);
            shaderColorTweener = DOTween.To(() => { return ColorTemp; }, x => { ColorTemp = x; }, targColor, 1).OnUpdate(() =>
            {
                SetMaterialColor(ColorTemp);
            });
        }
    }
    #endregion

    #endregion
    #region 战斗单元组件

    private void UnitComsInit()
    {
        unitComponents = BaseSingleton<UnitComponentManager>.Ins.GetComs(this, MonsterData.UnitComs.Split(';'), MonsterData.UnitComsParam.Split(';'));
        for (int i = 0; i < unitComponents.Count; i++)
        {
            unitComponents[i].ComponentStart();
        }
    }

    private void UnitComsUpdate()
    {
        for (int i = 0; i < unitComponents.Count; i++)
        {
            unitComponents[i].ComponentUpdate();
        }
    }

    /// <summary>
    /// Components run in list order. The first one that takes over damage stops the rest from
    /// seeing the hit.
    /// </summary>
    private bool UnitComsOnHit(int dmg, Unit fromUnit)
    {
        bool isTakedOverDamageCalculate = false;
        for (int i = 0; i < unitComponents.Count; i++)
        {
            unitComponents[i].ComponentOnHit(dmg, fromUnit);
            if (unitComponents[i].TakeOverDamageCalculate)
            {
                isTakedOverDamageCalculate = true;
                break;
            }
        }
        return isTakedOverDamageCalculate;
    }

    /// <summary>
    /// The longest delay reported by any component is used. Components that report zero or less add
    /// no delay.
    /// </summary>
    private void UnitComsOnDeath(out float delaytime)
    {
        delaytime = 0;
        for (int i = 0; i < unitComponents.Count; i++)
        {
            float dt = unitComponents[i].ComponentOnDeath();
            if (dt > delaytime)
            {
                delaytime = dt;
            }
        }
    }

    /// <summary>
    /// One component that refuses is enough to block the skill. With no components, any skill is
    /// allowed.
    /// </summary>
    public bool UnitComsSkillCondition(int _skillid)
    {
        bool result = true;
        for (int i = 0; i < unitComponents.Count; i++)
        {
            if (!unitComponents[i].SkillCondition(_skillid))
            {
                result = false;
                break;
            }
        }
        return result;
    }

    #endregion

    #region 去除数据
    public List<UnitComponentBase> unitComponents = new List<UnitComponentBase>();
    /// <summary>
    /// 释放 回对象池
    /// 这个方法 主要是为了清除每场战斗战斗结束 残留的数据单位 比如最后一个怪打完所有多余的怪 会只剩下一个在那
    /// 他会把卡牌、怪物、子弹 通通删除  正常怪死亡调用销毁方法 给他加到Die里去  这样每个怪别忘记删自己
    /// </summary>
    public void UnitDestroy(bool deleteRoomData = true)//加这个bool的用意：有时候不需要remove掉roomdata 因为这样会让循环的时候 有时候集合里被删除 会被类化 所以提供一个参数 就不会这样  
    {
        ClearData(deleteRoomData);
        deathCallback = null;
        GamePool.Ins.RecycleGO(this.gameObject.name, this.transform);
        hpItem?.Recycle();
        hpItem = null;
    }
    /// <summary>
    /// 清除数据
    /// 这个方法 主要是为了清除每场战斗战斗结束 残留的数据单位
    /// </summary>
    public void ClearData(bool removeRoomdata = true)
    {
        if (buffSystem != null)
        {
            buffSystem.EndAll();
        }

        unitComponents.Clear();

        DisForCurrentTarget = 9999;
        maxAlliesPerEnemy = 1;

        agent.enabled = false;
        baseCollider.enabled = false;



        aiSystem = null;
        buffSystem = null;
        SpeedDownValue = 0;
        SpeedUpValue = 0;
        skillComponent = null;
        currentTarget = null;

        dead = true;
        for (int i = 0; i < UnitState.Length; i++)
        {
            UnitState[i] = 0;
        }

        if (hitScaleTweener != null && hitScaleTweener.IsActive() && !hitScaleTweener.IsPlaying())
        {
            hitScaleTweener.Kill();
            hitScaleTweener = null;
        }


        if (removeRoomdata)
        {
            RoomDataManager.Ins.DeleteUnit(this);
        }
    }
    #endregion


    /// <summary>
    /// 注册死亡回调 只执行1次
    /// </summary>
    /// <param name="callback"></param>
    public void RegisterOnDeathCallback(Action<int> callback)
    {
        deathCallback += callback;
    }

    /// <summary>
    /// 刷新总的移动速度
    /// </summary>
    public void RefreshUnitSpeed()
    {
        if (MonsterData != null)
        {
            MoveSpeed = MonsterData.NavSpeed * SpeedChangeValue;
        }
        if (animator != null)
        {
            animator.speed = SpeedChangeValue;
        }
    }

    #region 混乱
    /// <summary>
    /// Starting again resets the timer. The effect prefab is reused while it exists.
    /// </summary>
    public void HandleConfuse(float time)
    {
        confusing = true;
        confusingTiming = 0;
        confuseTime = time;
        PlayConfuseFx();
    }
    public bool confusing;
    private float confuseTime;
    private float confusingTiming;
    public void ConfuseLogic()
    {
        if (Dead)
        {
            return;
        }
        if (confusing)
        {
            confusingTiming += Time.deltaTime;

            if (confusingTiming >= confuseTime)
            {
                StopConfuseFx();
                confusing = false;
                confusingTiming = 0;
            }
        }
    }
    private GameObject confuseFx;
    public void PlayConfuseFx()
    {
        if (confuseFx == null)
        {
            confuseFx = Instantiate(Loader.Get<GameObject>("Prefab/20031"));
            confuseFx.transform.SetParent(transform);
            var s = 0.5f;
            // The effect is sized to half the model height and placed at its midpoint. For
            // example, a height of 4 gives a scale of 2 at y = 1.
            var h = (MonsterData.Height * s);
            confuseFx.transform.localScale = new Vector3(h, h, h);
            confuseFx.transform.localEulerAngles = Vector3.zero;
            confuseFx.transform.localPosition = new Vector3(0, h / 2, 0);
        }

    }

    public void StopConfuseFx()
    {
        if (confuseFx != null)
        {
            Destroy(confuseFx);
            confuseFx = null;
        }
    }
    #endregion

    #region 方向
    WaitForEndOfFrame _waitForEndOfFrame = new WaitForEndOfFrame();
    Vector3 destinationDst;
    private bool desFade = false;
    float desFadeSpeed = 15;
    public void SetDestination(Vector3 des, bool fade = false)
    {
        destinationDst = des;
        desFade = fade;
        if (!fade)
        {
            agent.destination = des;
        }
    }
    /// <summary>
    /// Moves the agent's destination 15 * deltaTime of the remaining way toward the target each
    /// frame. At 60 fps this is 25%.
    /// </summary>
    private void SetDestinationLogic()
    {
        if (!desFade)
        {
            return;
        }
        agent.destination = Vector3.Lerp(agent.destination, destinationDst, desFadeSpeed * Time.deltaTime);
    }

    Vector3 rotationDst;
    float rotationFadeSpeed = 15;
    Tweener tweenerRotate;
    public void SetRotation(Vector3 forward, bool fade = false)
    {
        rotationDst = forward;
        // fade is overwritten to false, so the rotation is always set at once and the tween branch
        // never runs.
        fade = false;
        if (!fade)
        {
            transform.rotation = Quaternion.LookRotation(rotationDst);
        }
        else
        {
            if (tweenerRotate != null)
            {
                tweenerRotate.Kill();
            }
            tweenerRotate = transform.DORotateQuaternion(Quaternion.LookRotation(rotationDst), 0.5f);
        }
    }

    private GameObject SkillRangeFx;
    public void InitSkillHitRangeFx()
    {
        if (SkillRangeFx != null)
        {
            SkillRangeFx.SetActive(false);
        }
    }

    /// <summary>
    /// The effect is reset to zero offset under the unit, then detached so it stays in place when
    /// the unit moves. Turning it off and on restarts it.
    /// </summary>
    public void PlaySkillHitRangeFx(float radius)
    {
        if (SkillRangeFx == null)
        {
            SkillRangeFx = Instantiate(Loader.Get<GameObject>("Prefab/SkillRange"));
        }
        SkillRangeFx.transform.SetParent(transform);
        SkillRangeFx.gameObject.SetActive(false);
        SkillRangeFx.gameObject.SetActive(true);
        SkillRangeFx.transform.localScale = new Vector3(radius, radius, radius);
        SkillRangeFx.transform.localPosition = Vector3.zero;
        SkillRangeFx.transform.localEulerAngles = Vector3.zero;
        SkillRangeFx.transform.SetParent(null);
    }
    #endregion

    private void OnDestroy()
    {
        if (shaderColorTweener != null)
        {
            shaderColorTweener.Kill();
        }
        if (shaderColorTweener2 != null)
        {
            shaderColorTweener2.Kill();
        }
        if (hitScaleTweener != null)
        {
            hitScaleTweener.Kill();
        }
        if (tweenerRotate != null)
        {
            tweenerRotate.Kill();
        }
    }
    public void SetBool(string name, bool value)
    {
        animator.SetBool(name, value);
    }
}
