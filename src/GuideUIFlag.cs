/// <summary>
/// Guide flag large ids set on UI targets; the Guide table's button steps name them.
/// </summary>
public static class GuideUIFlag
{
    /// <summary>
    /// 主界面子页面按钮, the flag id is the button's order
    /// </summary>
    public const int MainSubUI = 103;
}
