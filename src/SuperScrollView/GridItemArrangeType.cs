namespace SuperScrollView
{
	/// <summary>
	/// TopLeftToBottomRight is 0, the default value.
	/// </summary>
	public enum GridItemArrangeType
	{
		TopLeftToBottomRight,
		BottomLeftToTopRight,
		TopRightToBottomLeft,
		BottomRightToTopLeft
	}
}
