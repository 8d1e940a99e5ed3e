/// <summary>
/// None is 0 and is only a placeholder, not a playable stage.
/// </summary>
public enum StageType
{
	None,//占位用
	Fight,//战斗关卡
	Fire,//篝火
	Cemetery,//墓地
	Chest,//宝箱
	Business//商队
}
