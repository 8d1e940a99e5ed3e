/// <summary>
/// 地图格子类型
/// </summary>
public enum MapType
{
    /// <summary>
    /// Map cell roles with explicit values; 2 names no member.
    /// </summary>
    Ground = 0,
    Start = 1,
    Normal = 3,
    Angel = 4,
    Boss = 5,
    SmallBoss = 6,
}
