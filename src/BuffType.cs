/// <summary>
///Buff类型
/// </summary>
public enum BuffType
{
    /// <summary>
    /// Buff kinds with explicit values 0–10, NONE being the zero default.
    /// </summary>
    NONE = 0, 
    Push = 1,
    SlowDown = 2,
    Freeze = 3,
    Unstoppable = 4,
    Numbness = 5,
    Recover = 6,
    Invincible = 7,
    Rage = 8,
    Tornado = 9,
    Poison = 10
}
