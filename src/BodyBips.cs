/// <summary>
/// 身体挂点
/// </summary>
public enum BodyBips
{
    /// <summary>
    /// Body attachment points for effects, with None as the zero default.
    /// </summary>
    None = 0,
    Hand = 1,
    BodyEffectRoot = 2,
    BodySurroundRoot = 3,
    Foot = 4,
    Head = 5,
}
