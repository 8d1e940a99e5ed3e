/// <summary>
/// Battle phases, declared in order: Ready, Running, Over.
/// </summary>
public enum BattleState
{
	Ready,
	Running,
	Over
}
