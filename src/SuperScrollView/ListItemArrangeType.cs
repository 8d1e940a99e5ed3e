namespace SuperScrollView
{
	/// <summary>
	/// TopToBottom is 0, the default value.
	/// </summary>
	public enum ListItemArrangeType
	{
		TopToBottom,
		BottomToTop,
		LeftToRight,
		RightToLeft
	}
}
