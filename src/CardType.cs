/// <summary>
/// Card categories numbered 0–2: none, monster placement, combat skill.
/// </summary>
public enum CardType
{
    /// <summary>
    /// 啥也没有
    /// </summary>
    None = 0,
    /// <summary>
    /// 卡牌类型，放置怪物
    /// </summary>
    Monster = 1,
    /// <summary>
    /// 技能类型，作战技能
    /// </summary>
    Skill = 2,
}
