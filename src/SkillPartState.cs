/// <summary>
/// Default(SkillPartState) is Waitting, the first member.
/// </summary>
public enum SkillPartState
{
	Waitting,
	Running,
	End
}
