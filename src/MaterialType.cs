/// <summary>
/// 材质类型
/// </summary>
public enum MaterialType
{
    /// <summary>
    /// 普通
    /// </summary>
    Normal,

    /// <summary>
    /// 消融状态下用到的类型
    /// </summary>
    Fade,

    /// <summary>
    /// 冰冻
    /// </summary>
    Ice,

    /// <summary>
    /// 金色
    /// </summary>
    Gold,

    /// <summary>
    /// 银色
    /// </summary>
    Silvery,

    /// <summary>
    /// 金色描边
    /// </summary>
    Gold_Outline,

    /// <summary>
    /// 银色描边
    /// </summary>
    Silvery_Outline,

    /// <summary>
    /// 愤怒红边，效果shader为"XYZ/Character/CharacterBlinnPhong_MatCap_eSilhouetteRage"
    /// </summary>
    Rage,
}
