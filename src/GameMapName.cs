/// <summary>
///地图名枚举（与ModeType有一定的关系）
/// </summary>
public enum GameMapName
{
    //随机地图
    Random = 0,

    //Punbasics_Room_5地图
    PunBasics_Room_5 = 1,

    //Punbasics_Room_6地图
    PunBasics_Room_6 = 2,

    //Punbasics_Room_TeamRank地图
    PunBasics_Room_TeamRank = 3,

    //Punbasics_Room_10001地图
    PunBasics_Room_10001 = 4,

    //Punbasics_Room_20001地图
    PunBasics_Room_20001 = 5,

    //Punbasics_Room_SoloRank地图
    PunBasics_Room_SoloRank = 6,

    //Punbasics_Room_Training地图
    PunBasics_Room_Training = 7,

    //Punbasics_Room_Guide地图
    PunBasics_Room_Guide = 8
}
