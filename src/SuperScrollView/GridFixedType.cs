namespace SuperScrollView
{
	/// <summary>
	/// ColumnCountFixed is 0, the default value.
	/// </summary>
	public enum GridFixedType
	{
		ColumnCountFixed,
		RowCountFixed
	}
}
