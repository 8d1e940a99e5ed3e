/// <summary>
/// 角色拥有的BUFF效果
/// </summary>
public enum PlayerState
{
    /// <summary>
    /// 普通
    /// </summary>
    Normal,

    /// <summary>
    /// 无敌
    /// </summary>
    Invincible,

    /// <summary>
    /// 冰冻
    /// </summary>
    Freeze,

    /// <summary>
    /// 被撞
    /// </summary>
    Shoving,

    /// <summary>
    /// 隐身
    /// </summary>
    Invisible,

    /// <summary>
    /// 反弹技能
    /// </summary>
    Reflect,
    /// <summary>
    /// 超级反弹技能(引爆炸弹)
    /// </summary>
    SuperReflect,

    /// <summary>
    /// 冲刺
    /// </summary>
    Sprint,

    /// <summary>
    /// 自燃
    /// </summary>
    SelfIgnition,

    /// <summary>
    /// 沉默
    /// </summary>
    Silent,

    /// <summary>
    /// 跳跃
    /// </summary>
    Jump,

    /// <summary>
    /// 拖拽地面
    /// </summary>
    Haul,

    /// <summary>
    /// 自身速度增减 
    /// </summary>
    EffectSelfSpeed,

    /// <summary>
    /// 自身减速
    /// </summary>
    EffectSeftDeceleration,

    /// <summary>
    /// 伤害减免
    /// </summary>
    DamageReduction,

    /// <summary>
    /// 停止
    /// </summary>
    STOP,
    
    /// <summary>
    /// 回复hp
    /// </summary>
    RecoverHP,

    /// <summary>
    /// 不死
    /// </summary>
    Athanasy,

    /// <summary>
    /// 免疫弱化buff
    /// </summary>
    ImmuneDeBuff,

    /// <summary>
    /// 受伤加成，影响受到的技能伤害。不影响普通伤害
    /// </summary>
    BeDamageInCrease,

    /// <summary>
    /// 吸力
    /// @param targetPos 目标位置
    /// @param speed 移动速度(m/s)
    /// @param stopDis 停住时的半径
    /// </summary>
    Vacuum,
    
    /// <summary>
    /// 护盾
    /// </summary>
    Shield,

    /// <summary>
    /// 技能伤害提高
    /// </summary>
    SkillDamageUp,

    /// <summary>
    /// 技能伤害根据血量做增幅
    /// </summary>
    SkillDamageAdditionByHealth,

    /// <summary>
    /// 技能伤害根据debuff做增幅
    /// </summary>
    SkillDamageAdditionByDebuff,

    /// <summary>
    /// 概率性伤害 
    /// </summary>
    Dot,

    /// <summary>
    /// 技能暴击率提高
    /// </summary>
    SkillCriticalUp,

    /// <summary>
    /// 吸血
    /// </summary>
    SuckBlood,

    /// <summary>
    /// 增加血量上限
    /// </summary>
    MaxHealthUp,


    /// <summary>
    /// 减少技能CD
    /// </summary>
    SkillCdCoolDown,
    /// <summary>
    /// 升级速度
    /// </summary>
    ExpSpeedUp,

    /// <summary>
    /// 不死不休
    /// </summary>
    Honor,

    /// <summary>
    /// 禁锢
    /// </summary>
    Imprison,

    /// <summary>
    /// 隐藏皮肤
    /// </summary>
    HideSkin,

    /// <summary>
    /// 眩晕
    /// </summary>
    Stun,

    /// <summary>
    /// 反弹伤害
    /// </summary>
    ReflectDamage,

    /// <summary>
    /// 拖拽到目标位置
    /// </summary>
    HaulToPosition,

    /// <summary>
    /// 快速击杀
    /// </summary>
    FastKill,

    /// <summary>
    /// 免疫限制移动的buff
    /// </summary>
    ImmuneLimitMoveBuff,

    /// <summary>
    /// 恐惧
    /// </summary>
    Fear,

    /// <summary>
    /// 地刺伤害
    /// </summary>
    Drilling,
}
