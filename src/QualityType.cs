/// <summary>
/// Qualities as CommonFunction.GetQualityColor takes them.
/// </summary>
public enum QualityType
{
    /// <summary>
    /// 紫色
    /// </summary>
    quality_purple = 4
}
