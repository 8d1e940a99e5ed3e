/// <summary>
/// Animator parameter names; Unit.SetBool takes the name as a string.
/// </summary>
public static class AnimationHash
{
    public const string Move = "Move";
}
