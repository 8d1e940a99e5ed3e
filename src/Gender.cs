/// <summary>
/// Player gender, with UNKNOW as the zero default.
/// </summary>
public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE,
}
