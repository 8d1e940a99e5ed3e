/// <summary>
/// 被动技能释放时机
/// </summary>
public enum PassiveSkillType
{
    /// <summary>
    /// Trigger moments for passive skills, from OnSpawn at 0 to OnAttack at 4.
    /// </summary>
    OnSpawn=0,
    OnHit=1,
    OnDeath=2,
    OnUnFight = 3,
    OnAttack=4
}
