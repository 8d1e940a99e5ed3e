/// <summary>
/// Language table ids of texts the code names; cast to int for RefLanguageList.Get.
/// </summary>
public enum TextId
{
    /// <summary>
    /// 你的{0}: a format taking the currency name
    /// </summary>
    Yours = 2301,
    /// <summary>
    /// 金币
    /// </summary>
    Gold = 2013,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 1054,
    /// <summary>
    /// 暂无广告
    /// </summary>
    NoAD = 2305,
    /// <summary>
    /// 普通宝箱
    /// </summary>
    NormalChest = 2303,
    /// <summary>
    /// 等级{0}: a format taking the level
    /// </summary>
    Level = 2304
}
