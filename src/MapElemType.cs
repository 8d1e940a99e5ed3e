/// <summary>
/// 地图格子类型
/// </summary>
public enum MapElemType
{
    /// <summary>
    /// Layers a map cell can hold, terrain, event, decoration, obstacle and building, with zero
    /// meaning none.
    /// </summary>
    MapElemNone = 0,          //无
    MapElemBaseData = 1,      //地形
    MapElemEventData = 2,     //事件
    MapElemDecorateData = 3,  //装饰品
    MapElemObstacleData = 4,  //障碍
    MapElemBuildData = 5,     //建筑
    MapElemGlaxyData = 6,     //星系
}
