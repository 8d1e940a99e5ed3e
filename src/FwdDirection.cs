/// <summary>
/// 模型实用的向量方向
/// </summary>
public enum FwdDirection
{
    /// <summary>
    /// Positive and negative axes a model may treat as its forward direction.
    /// </summary>
    X_AXIS,
    Y_AXIS,
    Z_AXIS,
    MINUS_X_AXIS,
    MINUS_Y_AXIS,
    MINUS_Z_AXIS
};
