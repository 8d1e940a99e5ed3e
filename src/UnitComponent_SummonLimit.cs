/*
 * Caps how many summons a unit may keep alive at LimitNum. SummonAdd and SummonDeath keep a list
 * of summon ids, and SkillCondition reads its count to block skill 2002 once the cap is reached.
 */
using System.Collections.Generic;

public class UnitComponent_SummonLimit : UnitComponentBase
{
	public const int ID = 3;

    public const int LimitNum = 10;
    /// <summary>
    /// 召唤物列表
    /// </summary>
	private List<int> summonList = new List<int>();

    public UnitComponent_SummonLimit(Unit unit):base(unit)
    {
        summonList.Clear();
    }

    public override void ComponentOnHit(int _damage, Unit fromU)
    {
       
    }

    public override void ComponentStart()
    {
       
    }

    public override void ComponentUpdate()
    {
       
    }

    public override bool SkillCondition(int skillid)
    {
        if(2002 == skillid)
		{
            // With 10 ids listed the skill is refused. After one SummonDeath the count is 9 and
            // the check falls through to the base condition.
            if (summonList.Count >= LimitNum)
            {
                return false;
            }  
        }
        return base.SkillCondition(skillid);
    }

    /// <summary>
    /// 添加一个新的召唤物
    /// </summary>
    /// <param name="id"></param>
    public void SummonAdd(int id)
	{
        // Duplicates are logged and ignored, so one summon cannot count twice.
        if (!summonList.Contains(id))
        {
            summonList.Add(id);
        }
        else
        {
            UnityEngine.Debug.LogError("重复添加召唤物");
        }
    }

    /// <summary>
    /// 召唤物死亡
    /// </summary>
    /// <param name="id"></param>
    public void SummonDeath(int id)
    {
        if (summonList.Contains(id))
        {
            summonList.Remove(id);
        }
    }
}
