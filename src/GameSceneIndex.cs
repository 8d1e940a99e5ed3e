/// <summary>
/// 游戏场景统一枚举
/// </summary>
public enum GameSceneIndex
{
	/// <summary>
	/// Only one scene is listed: the UI scene at 0.
	/// </summary>
	Scene_Ui = 0
}
