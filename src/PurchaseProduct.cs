/// <summary>
/// Store product ids for six gem packs, one gift and the season pass; as consts they are copied
/// into callers at build time.
/// </summary>
public static class PurchaseProduct
{
    public const string Gem01 = "gem01";
    public const string Gem02 = "gem02";
    public const string Gem03 = "gem03";
    public const string Gem04 = "gem04";
    public const string Gem05 = "gem05";
    public const string Gem06 = "gem06";
    public const string Gift01 = "gift01";
    public const string SeasonPass = "seasonPass";
}
