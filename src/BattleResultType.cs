/// <summary>
/// Battle outcomes: victory scopes, defeats with or without revive, None at zero.
/// </summary>
public enum BattleResultType
{
	None = 0,
	VictoryLevelClear = 1,
	VictoryStage = 2,
	DefeatGlobal = 3,
	DefeatCanRevive = 4,
    VictoryAllClear = 5,
}
