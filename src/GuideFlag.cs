using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuideFlag : MonoBehaviour
{
    public static List<GuideFlag> GuideFlags = new List<GuideFlag>();
    public int FlagLargeId = 0;
    public int FlagId = 0;
    void OnEnable()
    {
        // Every enabled flag is retagged "GuideFlag", overwriting any tag it had.
        this.gameObject.tag = "GuideFlag";
        if (!GuideFlags.Contains(this))
        {
            GuideFlags.Add(this);
        }
    }

    /// <summary>
    /// Flags stay registered while disabled and leave only on destroy, so FindGuideFlag can return
    /// inactive ones.
    /// </summary>
    void OnDestroy()
    {
        if (GuideFlags.Contains(this))
        {
            GuideFlags.Remove(this);
        }
    }

    public static List<GuideFlag> FindGuideFlag(int flagLargeId, int flagId)
    {
        List<GuideFlag> result = new List<GuideFlag>();

        List<GuideFlag> guideFlags = GuideFlags;

        for (int i = 0; i < guideFlags.Count; i++)
        {
            GuideFlag gFlag = guideFlags[i].GetComponent<GuideFlag>();
            // -1 in either id acts as a wildcard for that field.
            if (gFlag.FlagLargeId == flagLargeId || flagLargeId == -1)
            {
                if (gFlag.FlagId == flagId || flagId == -1)
                {
                    result.Add(gFlag);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reuses an existing component and re-registers it, so repeat calls do not duplicate list
    /// entries.
    /// </summary>
    public static GuideFlag AddGuideFlag(GameObject gameObj, int flagLargeId, int flagId = 0)
    {
        GuideFlag flag = gameObj.GetComponent<GuideFlag>();

        if (flag == null)
        {
            flag = gameObj.AddComponent<GuideFlag>();
        }

        flag.FlagLargeId = flagLargeId;
        flag.FlagId = flagId;

        if (!GuideFlags.Contains(flag))
        {
            GuideFlags.Add(flag);
        }
        return flag;
    }

}
