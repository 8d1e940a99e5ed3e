namespace SuperScrollView
{
	/// <summary>
	/// Members are declared counter-clockwise, starting from the bottom left.
	/// </summary>
	public enum ItemCornerEnum
	{
		LeftBottom,
		LeftTop,
		RightTop,
		RightBottom
	}
}
