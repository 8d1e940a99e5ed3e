/// <summary>
/// Basically inside bag or on the map board.
/// </summary>
public enum AliveUnitType
{
    /// <summary>
    /// Where a live unit sits, on the grid or in the bag; zero matches neither.
    /// </summary>
    InGrid = 1,
    InBag = 2
}
