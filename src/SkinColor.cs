using UnityEngine;

/// <summary>
/// Tint colours for unit hit and status effects; each getter builds a new Color, so callers can
/// modify the result freely.
/// </summary>
public class SkinColor
{
    //我方受击
    public static Color PlayerSideHit { get => new Color(150 / 255f, 190 / 255f, 1, 1); }
    //敌方受击
    public static Color EnemySideHit { get => new Color(1, 160 / 255f, 160 / 255f, 1); }
    //冰冻
    public static Color Freeze { get => new Color(0 / 255f, 75 / 255f, 1, 1); }
    //减速
    public static Color SlowDown { get => new Color(143 / 255f, 175 / 255f, 1, 1); }
    //激怒
    public static Color Rage { get => new Color(241 / 255f, 127 / 255f, 1, 1); }
    //回血
    public static Color Recover { get => new Color(150 / 255f, 1, 50 / 255f, 1); }

    /// <summary>
    /// Same values as Recover, so poison and healing tints look identical.
    /// </summary>
    public static Color Poison { get => new Color(150 / 255f, 1, 50 / 255f, 1); }



}
