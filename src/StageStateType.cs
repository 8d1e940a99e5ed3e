/// <summary>
/// None is 0, so an unset value reads as None.
/// </summary>
public enum StageStateType
{
	None, //都不是
	CanPick, //可选
	Finished,	//完成
	Lock,	//锁定
	UnEffect, //不生效
}
