/// <summary>
/// Guide flag large ids set on sub-step targets; the Guide table's button steps name them.
/// </summary>
public static class GuideSubStep
{
    /// <summary>
    /// 卡牌升级按钮, the flag id is the card's data id
    /// </summary>
    public const int BasicCardLevelUpgradeButton = 105;
}
