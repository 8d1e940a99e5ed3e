/// <summary>
/// 材质的渲染模式
/// </summary>
public enum RenderingMode
{
    /// <summary>
    /// Material render modes, from Opaque at zero to Transparent at three.
    /// </summary>
    Opaque,
    Cutout,
    Fade,
    Transparent,
}
