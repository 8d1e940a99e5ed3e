namespace RPGCharacterAnims
{
	/// <summary>
	/// Idle is 0, the default value.
	/// </summary>
	public enum RPGCharacterState
	{
		Idle,
		Move,
		Jump,
		DoubleJump,
		Fall,
		Swim,
		Block,
		ClimbLadder,
		Roll
	}
}
