using System;using System.Collections;using System.Collections.Generic;using UnityEngine;

/// <summary>
/// Scene-wide updater for every skill component; the static Ins points to the most recently awoken
/// instance.
/// </summary>
public class SkillComponentManager : MonoBehaviour
{
    public static SkillComponentManager Ins;
    List<SkillComponent_Base> skills = new List<SkillComponent_Base>();
    private void Awake()
    {
        Ins = this;

    }


    private void Update()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].UpdateSkill();
        }
    }
    private void OnDestroy()
    {
        Ins = null;
        // Running entities are ended before the list is cleared so their effects and state are
        // released.
        for(int i=0;i< skills.Count; i++)
        {
            for(int j= 0;j < skills[i].RunningEntityList.Count; j++)
            {
                skills[i].RunningEntityList[j].EneityEnd();
            }
        }
        skills.Clear();
    }
    /// <summary>
    /// Each call creates and registers a new component; nothing looks up an existing one for the
    /// unit.
    /// </summary>
    public SkillComponent_Unit GetSkillCom(Unit unit)
    {
        SkillComponent_Unit com = new SkillComponent_Unit(unit);

        skills.Add(com);
        return com;
    }
    public SkillComponent_Base GetSkillCom()
    {
        // A component with no owning unit falls back to unscaled time for cooldowns.
        SkillComponent_Base com = new SkillComponent_Base(null);
        skills.Add(com);
        return com;
    }

    public void ClearData()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            for (int j = 0; j < skills[i].RunningEntityList.Count; j++)
            {
                skills[i].RunningEntityList[j].EneityEnd();
            }
        }
        skills.Clear();
    }

}
