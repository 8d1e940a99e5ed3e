/// <summary>
/// Names the battle code shares.
/// </summary>
public static class FightConstData
{
    /// <summary>
    /// Layer of the battle map's walls, which a stuck unit backs off from.
    /// </summary>
    public const string WallLayerName = "Wall";
}
