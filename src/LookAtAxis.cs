/// <summary>
/// 模型的轴
/// </summary>
public enum LookAtAxis
{
    /// <summary>
    /// Axes, positive and reversed, along which a model can face a target.
    /// </summary>
    X,
    Y,
    Z,
    X_against,
    Y_against,
    Z_against
}
