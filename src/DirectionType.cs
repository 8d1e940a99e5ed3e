/// <summary>
/// Four cardinal directions, with None as the zero default.
/// </summary>
public enum DirectionType
{
    None = 0,
    Up = 1,
    Down = 2,
    Left = 3,
    Right = 4,
}
