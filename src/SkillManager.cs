using UnityEngine;

/// <summary>
/// Maps a skill ID to its entity class. 1000s and 2000s are regular skills, 101–107 passive,
/// 10001–10012 Master. An ID with no case logs an error and returns null, so callers must handle
/// null.
/// </summary>
public class SkillManager:BaseSingleton<SkillManager>

{
    public  SkillEntityBase GetEntity(int tarSkillID)
    {
        SkillEntityBase skillEntity = null;
        switch (tarSkillID)
        {
            // Adding a skill class means adding its ID case here, or the lookup falls through to
            // the default.
            case 1001:
                skillEntity = new Skill_1001(tarSkillID);
                break;
            case 1002:
                skillEntity = new Skill_1002(tarSkillID);
                break;
            case 1003:
                skillEntity = new Skill_1003(tarSkillID);
                break;
            case 1004:
                skillEntity = new Skill_1004(tarSkillID);
                break;
            case 1005:
                skillEntity = new Skill_1005(tarSkillID);
                break;
            case 1006:
                skillEntity = new Skill_1006(tarSkillID);
                break;
            case 1007:
                skillEntity = new Skill_1007(tarSkillID);
                break;
            case 1008:
                skillEntity = new Skill_1008(tarSkillID);
                break;
            case 1009:
                skillEntity = new Skill_1009(tarSkillID);
                break;
            case 1010:
                skillEntity = new Skill_1010(tarSkillID);
                break;
            case 1011:
                skillEntity = new Skill_1011(tarSkillID);
                break;
            case 1012:
                skillEntity = new Skill_1012(tarSkillID);
                break;
            case 1013:
                skillEntity = new Skill_1013(tarSkillID);
                break;
            case 1014:
                skillEntity = new Skill_1014(tarSkillID);
                break;
            case 1015:
                skillEntity = new Skill_1015(tarSkillID);
                break;
            case 1016:
                skillEntity = new Skill_1016(tarSkillID);
                break;
            case 1017:
                skillEntity = new Skill_1017(tarSkillID);
                break;
            case 1018:
                skillEntity = new Skill_1018(tarSkillID);
                break;
            case 1019:
                skillEntity = new Skill_1019(tarSkillID);
                break;
            case 1020:
                skillEntity = new Skill_1020(tarSkillID);
                break;
            case 1021:
                skillEntity = new Skill_1021(tarSkillID);
                break;
            case 1022:
                skillEntity = new Skill_1022(tarSkillID);
                break;
            case 1023:
                skillEntity = new Skill_1023(tarSkillID);
                break;
            case 1024:
                skillEntity = new Skill_1024(tarSkillID);
                break;
            case 1025:
                skillEntity = new Skill_1025(tarSkillID);
                break;
            case 1026:
                skillEntity = new Skill_1026(tarSkillID);
                break;

            case 2001:
                skillEntity = new Skill_2001(tarSkillID);
                break;
            case 2002:
                skillEntity = new Skill_2002(tarSkillID);
                break;
            case 2003:
                skillEntity = new Skill_2003(tarSkillID);
                break;
            case 2004:
                skillEntity = new Skill_2004(tarSkillID);
                break;
            case 2005:
                skillEntity = new Skill_2005(tarSkillID);
                break;
            case 2006:
                skillEntity = new Skill_2006(tarSkillID);
                break;
            case 2007:
                skillEntity = new Skill_2007(tarSkillID);
                break;
            case 2008:
                skillEntity = new Skill_2008(tarSkillID);
                break;
            case 2009:
                skillEntity = new Skill_2009(tarSkillID);
                break;
            case 2010:
                skillEntity = new Skill_2010(tarSkillID);
                break;
            case 2011:
                skillEntity = new Skill_2011(tarSkillID);
                break;
            case 2012:
                skillEntity = new Skill_2012(tarSkillID);
                break;
            case 2013:
                skillEntity = new Skill_2013(tarSkillID);
                break;
            case 2014:
                skillEntity = new Skill_2014(tarSkillID);
                break;
            case 2015:
                skillEntity = new Skill_2015(tarSkillID);
                break;
            case 2016:
                skillEntity = new Skill_2016(tarSkillID);
                break;

            case 2017:
                skillEntity = new Skill_2017(tarSkillID);
                break;
      
            case 101:
                skillEntity = new Skill_Passive_101(tarSkillID);
                break;
            case 102:
                skillEntity = new Skill_Passive_102(tarSkillID);
                break;
            case 103:
                skillEntity = new Skill_Passive_103(tarSkillID);
                break;
            case 104:
                skillEntity = new Skill_Passive_104(tarSkillID);
                break;
            case 105:
                skillEntity = new Skill_Passive_105(tarSkillID);
                break;
            case 106:
                skillEntity = new Skill_Passive_106(tarSkillID);
                break;

            case 107:
                skillEntity = new Skill_Passive_107(tarSkillID);
                break;

            case 10001:
                skillEntity = new Skill_Master_10001(tarSkillID);
                break;
            case 10002:
                skillEntity = new Skill_Master_10002(tarSkillID);
                break;
            case 10003:
                skillEntity = new Skill_Master_10003(tarSkillID);
                break;
            case 10004:
                skillEntity = new Skill_Master_10004(tarSkillID);
                break;
            case 10005:
                skillEntity = new Skill_Master_10005(tarSkillID);
                break;
            case 10006:
                skillEntity = new Skill_Master_10006(tarSkillID);
                break;
            case 10007:
                skillEntity = new Skill_Master_10007(tarSkillID);
                break;
            case 10008:
                skillEntity = new Skill_Master_10008(tarSkillID);
                break;
            case 10009:
                skillEntity = new Skill_Master_10009(tarSkillID);
                break;
            case 10010:
                skillEntity = new Skill_Master_10010(tarSkillID);
                break;
            case 10011:
                skillEntity = new Skill_Master_10011(tarSkillID);
                break;
            case 10012:
                skillEntity = new Skill_Master_10012(tarSkillID);
                break;
            default:
                Debug.LogError("未找到对应技能实体，ID："+tarSkillID);
                break;

        }
        return skillEntity;
    }
}
