using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single-target melee attack built as one group of timed steps.
/// </summary>
public class Skill_1003 : SkillEntityBase
{
    public const int ID = 1003;
    
    public Skill_1003(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        // The hit at 0.35 s comes well before the 1 s attack end; the aim does not wait for the
        // hit.
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.35f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1f));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// 劈砍
/// </summary>
public class Skill_1004 : SkillEntityBase
{
    public const int ID = 1004;
    
    public Skill_1004(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.35f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        // The extra false argument to EndAttackWithTime sets the end behaviour apart from
        // Skill_1003's default; it ends at 1.3 s.
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.3f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1005 : SkillEntityBase
{
    public const int ID = 1005;
    
    public Skill_1005(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.3f;
        
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        
        // The slash effect starts at 0.3 s, the same as the aim delay, and is attached to the shot
        // point so it follows the user's weapon for 0.9 s.
        var _fx = new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one,
            fxOffsetPos = new Vector3(0,0,0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 0.9f,
            delayTime = delayAttackTime,
            needAddToPlayerShotPoint = true,
            needLogicFinish = false,
        };
        skillParts.Add(_fx);

        // hitTimes 999 with a 0.15 s lifetime makes a short swing area that can hit every unit
        // inside it once.
        skillParts.Add(new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.15f
        });
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.6f));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));
        // A can-break time of 999 keeps this attack from being interrupted for its whole 1.6 s
        // length.
        var breakTime = new SkillPart_SetCanBreakTime(skillGroup1, new SkillPartConditionBase(), 999);
        skillParts.Add(breakTime);
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1006 : SkillEntityBase
{
    public const int ID = 1006;
    
    public Skill_1006(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        // The hit and the aim share one delay, so damage lands at 0.3 s in the direction faced at
        // that time; 0.8 s ends the attack.
        var delayAttackTime = 0.3f;

        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, delayAttackTime));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 0.8f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// 劈砍
/// </summary>
public class Skill_1007 : SkillEntityBase
{
    public const int ID = 1007;
    
    public Skill_1007(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.45f;

        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, delayAttackTime));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1008 : SkillEntityBase
{
    public const int ID = 1008;
    
    public Skill_1008(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.55f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        
        // The projectile spawns at 0.55 s with a 6 s lifetime, far beyond the 0.9 s attack end, so
        // it keeps flying after the attack is over.
        var createFx = new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one*1f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime =  6,
            delayTime = delayAttackTime,
            deadBreak = true
        };
        skillParts.Add(createFx);
        
        // FollowTarget keeps steering toward the target; hitTimes 1 means the projectile hits once
        // and is then spent.
        SkillPart_FlyFollow flyFollow = new SkillPart_FlyFollow(skillGroup1, new SkillPartConditionBase(), FlyMode.FollowTarget,ConfigData.FlySpeed);
        skillParts.Add(flyFollow);

        var collider =  new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 1,
            hitEffectRes =ConfigData.SkillHitEffectObjName
        };
        skillParts.Add(collider);
        
        
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 0.9f,false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));

        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// 劈砍
/// </summary>
public class Skill_1009 : SkillEntityBase
{
    public const int ID = 1009;
    
    public Skill_1009(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.45f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.3f,false));
        // The aim delay is written as 0.45 here rather than shared with the hit delay above; both
        // must change together.
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true,0.45f,false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1010 : SkillEntityBase
{
    public const int ID = 1010;
    
    public Skill_1010(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.0f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        

        // UseShotPoint false with needAddToPlayer puts the effect on the user's body instead of
        // its shot point, scaled 1.2x.
        var _fx = new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase(), false)
        {
            UseShotPoint = false,
            goScale = Vector3.one*1.2f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime =  0.4f,
            delayTime = delayAttackTime,
            needAddToPlayer = true,
        };
        skillParts.Add(_fx);
        // The hit area starts 0.1 s after the effect appears and lives 0.1 s, so damage lands only
        // from 0.1 s to 0.2 s of the 0.4 s effect; hitTimes 999 allows every unit inside to be
        // hit.
        skillParts.Add(new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.1f,
            delayTime = 0.1f
        });
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.3f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true,0,false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// 劈砍
/// </summary>
public class Skill_1011 : SkillEntityBase
{
    public const int ID = 1011;
    
    public Skill_1011(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.6f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();


       
        
        // The projectile is spawned at 0.6 s, matching the aim delay, so it leaves in the
        // direction the user faces at release.
        var createFx = new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one*0.75f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime =  6,
            delayTime = delayAttackTime,
            deadBreak = true
        };
        skillParts.Add(createFx);
        
        // FlyMode.Line sends the projectile straight, unlike FollowTarget in Skill_1008; hitTimes
        // 1 makes it stop at the first unit hit.
        SkillPart_FlyFollow flyFollow = new SkillPart_FlyFollow(skillGroup1, new SkillPartConditionBase(), FlyMode.Line,ConfigData.FlySpeed);
        skillParts.Add(flyFollow);

        var collider =  new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 1,
        };
        skillParts.Add(collider);
        
        
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.7f,false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true,delayAttackTime));
        

        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1012 : SkillEntityBase
{
    public const int ID = 1012;
    
    public Skill_1012(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);

        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.3f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        // This group passes true to EndAttackWithTime, unlike the melee skills that pass false.
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1f, true));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
     
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1013 : SkillEntityBase
{
    public const int ID = 1013;
    
    public Skill_1013(int id) : base(id)
    {
    }

    /// <summary>
    /// 单体攻击
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="tarunit"></param>
    /// <param name="lv"></param>
    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.3f;
        
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, delayAttackTime));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.2f, true));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
     
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1014 : SkillEntityBase
{
    public const int ID = 1014;

    public Skill_1014(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.3f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 0.85f, true));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));

        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// 劈砍
/// </summary>
public class Skill_1015 : SkillEntityBase
{
    public const int ID = 1015;
    
    public Skill_1015(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        // The hit at 0.8 s must stay under the 1.5 s attack end, or the attack ends before damage
        // is dealt.
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.8f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.5f,true));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1016 : SkillEntityBase
{
    public const int ID = 1016;
    
    public Skill_1016(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        // Two hits on the same target inside one animation, at 0.25 s and 0.7 s, both before the
        // 1.2 s attack end.
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.25f));
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, 0.7f));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1.2f,true));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1017 : SkillEntityBase
{
    public const int ID = 1017;
    
    public Skill_1017(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.3f;

        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase(), tarunit, delayAttackTime));
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 0.65f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1018 : SkillEntityBase
{
    public const int ID = 1018;
    
    public Skill_1018(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.3f;

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // Uses the condition-object form of TargetAttack so damageTarget can be set to Enemy and
        // needAddBuff turned off; otherwise it matches Skill_1017.
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase())
            {
                targetUnit = tarunit,
                delayAttackTime = delayAttackTime,
                damageTarget = SkillDamageTarget.Enemy,
                needAddBuff = false
            }
        );
        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 0.65f, false));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));
        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

public class Skill_1019 : SkillEntityBase
{
    public const int ID = 1019;

    public Skill_1019(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.5f;

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // deadBreak on the projectile effect, with a LiveTime of 6 s, lets it outlive the 1 s
        // attack end on its own flight.
        var createFx = new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 6,
            delayTime = delayAttackTime,
            deadBreak = true
        };
        skillParts.Add(createFx);

        SkillPart_FlyFollow flyFollow =
            new SkillPart_FlyFollow(skillGroup1, new SkillPartConditionBase(), FlyMode.Line, ConfigData.FlySpeed);
        skillParts.Add(flyFollow);

        // hitTimes 9999 lets the line projectile hit every unit it passes through rather than
        // stopping at the first.
        var collider = new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 9999,
        };
        skillParts.Add(collider);


        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1, false));
        // Arrow step: bodies tagged "Arrow" are disabled from 0.5 s, when the projectile spawns,
        // for 0.45 s; the time condition is built from the same delayAttackTime, so both must
        // change together.
        var Unitcondition = new SkillPartCondition_Time(delayAttackTime, unit, false);
        skillParts.Add(new SkillPart_DisableBodyWithTag(skillGroup1, Unitcondition, "Arrow", 0.45f));
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAttackTime));


        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}

/// <summary>
/// Leap attack: the user aims, gains an invincible buff, jumps to the target's position, deals one
/// hit to the enemy, then is killed, leaving a lingering hit area that hurts its own side.
/// </summary>
public class Skill_1020 : SkillEntityBase
{
    public const int ID = 1020;

    public Skill_1020(int id) : base(id)
    {
    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv = 0)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();
        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        var delayAttackTime = 0.4f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();
        // buffTime -1 with buffIttTime 999 is the pairing used for the invincibility buff; it is
        // added before the jump so the user cannot be hurt during the leap.
        BuffData buffData = new BuffData() { buffTime = -1, buffIttTime = 999, buffType = BuffType.Invincible };
        skillParts.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), false));
        skillParts.Add(new SkillPart_AddBuff(skillGroup1, new SkillPartConditionBase(),
            new List<BuffData>() { buffData }));

        // The landing point is read from tarunit when the skill is built, so the jump goes to
        // where the target stood then, not where it moves later; tarunit must not be null here.
        skillParts.Add(new SkillPart_DoUnitJump(skillGroup1, new SkillPartConditionBase(), tarunit.transform.position,
            0.4f, 2,
            false));
        skillParts.Add(new SkillPart_TargetAttack(skillGroup1, new SkillPartConditionBase())
            {
                targetUnit = tarunit,
                delayAttackTime = delayAttackTime,
                damageTarget = SkillDamageTarget.Enemy,
                needAddBuff = false
            }
        );
        // KillSelf is gated by the same 0.4 s time condition as the target hit, so the user dies
        // at the moment its attack lands.
        skillParts.Add(new SkillPart_KillSelf(skillGroup1, new SkillPartCondition_Time(delayAttackTime, unit, false),
            true));
  

        skillParts.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName));
        // The effect's tarPos is also taken at build time, so the blast shows at the target's
        // starting position even after it moves away.
        skillParts.Add(new SkillPart_CreateFx(skillGroup1, new SkillPartCondition_Time(delayAttackTime, unit), true)
        {
            fxName = "20017_2",
            deadBreak = false,
            LiveTime = 1,
            goScale = Vector3.one * 1.15f,
            addMainGoFxGo = true,
            tarPos = tarunit.transform.position
        });
        // This collider shares the 0.4 s time condition, so the area appears as the user is killed
        // and lasts liveTime 1 s; Stay damage with itttime 999 and hitTimes 999 sets its hit
        // interval and hit count.
        var collider = new SkillPart_AddCollider(skillGroup1, new SkillPartCondition_Time(delayAttackTime, unit))
        {
            itttime = 999,
            hitTimes = 999,
            damageType = SkillDamageType.Stay,
            liveTime = 1
        };
        // damageTarget is set to SameSide after the initializer, so this area hurts units on the
        // user's own side rather than enemies.
        collider.damageTarget = SkillDamageTarget.SameSide;
        skillParts.Add(collider);


        skillGroup1.SetParts(skillParts);
        skillGroups.Add(skillGroup1);
        this.SetGroups(skillGroups);
    }
}
