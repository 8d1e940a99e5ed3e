using UnityEngine;
/// <summary>
/// Skill owner that can also be started at a world position; both InitSkill overloads only store
/// the level.
/// </summary>
public abstract class MasterSkillEntityBase: SkillEntityBase
{
	public MasterSkillEntityBase(int _id)
		: base(_id)
	{
	}
	public override void InitSkill(Unit unit, Unit tarunit, int lv)
	{
		CurLv = lv;
	}
	public virtual void InitSkill(Vector3 tarV3, int lv)
    {
		CurLv = lv;
    }
}
