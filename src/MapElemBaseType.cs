/// <summary>
/// 格子基础类型
/// </summary>
public enum MapElemBaseType
{
    /// <summary>
    /// Terrain bases for a map cell, Land being the zero default.
    /// </summary>
    Land,
    Desert,
    Sea,
    Swamp,
    Port,
    /// <summary>
    /// 山地
    /// </summary>
    Mountain
}
