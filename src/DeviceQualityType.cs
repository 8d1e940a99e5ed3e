/// <summary>
/// 硬件设备质量级别
/// </summary>
public enum DeviceQualityType
{
    /// <summary>
    /// Device quality tiers, rising from Worst at 0 to High at 3.
    /// </summary>
    Worst=0,
    Medium,
    Middle,
    High
}
