/// <summary>
/// Values 2 and 4 are skipped, so the later members run 5 to 12.
/// </summary>
public enum TaskType
{
	None,
	KillTotal,
	AssistToTal = 3,
	ScoreOneGame = 5,
	UseRuneSkillOneGame,
	RankWinner,
	Match,
	GetSkillsOneGame,
	UseHookOneGame,
	DeadOneGame,
	GetItemTotal,
	CombineRuneSkillTotal
}
