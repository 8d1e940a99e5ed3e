namespace SuperScrollView
{
	/// <summary>
	/// Declared in the order a snap goes through, starting from NoTargetSet (0).
	/// </summary>
	public enum SnapStatus
	{
		NoTargetSet,
		TargetHasSet,
		SnapMoving,
		SnapMoveFinish
	}
}
