public abstract class PassSkillEntityBase: SkillEntityBase
{
    public PassiveSkillType PassiveType { get; protected set; }
    public PassSkillEntityBase (int _id): base (_id)
	{
		IsPassive = true;
		// Enum.Parse throws if the configured PassiveType is not a PassiveSkillType name.
		PassiveType = (PassiveSkillType)System.Enum.Parse(typeof(PassiveSkillType), ConfigData.PassiveType);
	}
}
