using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>		
/// 给释放者添加Buff
/// </summary>
public class SkillPart_AddBuff : SkillPartBase
{
    List<BuffData> buffDatas;
    List<BuffBase> bases = new List<BuffBase>();
    public SkillPart_AddBuff(SkillGroupBase _belongGroup, SkillPartConditionBase condition, List<BuffData> buffs)
        : base(_belongGroup, condition)
    {
        buffDatas = buffs;
    }

    public override void Start()
    {
        // Built with the caster as the buff's owner at the group's current level.
        bases = BuffManager.Ins.GetBuffEntitys(tv.BelongUnit, buffDatas, null, tv.CurLv);
        if (tv.BelongUnit != null && tv.BelongUnit.buffSystem != null)
        {
            tv.BelongUnit.buffSystem.Add(bases);
        }
    }

    public override void Action()
    {

    }
    public override void End()
    {
        base.End();
        for (int i = 0; i < bases.Count; i++)
        {
            if (bases[i] != null)
            {
                bases[i].BuffEnd();
            }
        }
    }

}
