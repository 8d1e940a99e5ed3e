/*
 * Base behaviour for a squad of units shown on a placement square, holding the group id, star,
 * monster data, owning place, unit list and star display. GatherUnits moves the units under this
 * object and SeparateUnits moves them back under the game mode. Visibility changes and
 * star-display teardown apply to the whole group.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGroupBase : MonoBehaviour
{
    protected const float DemoCharacterAlpha = 0.6f;

    public int GroupID { get; protected set; }

    public int Star { get; set; }

    public MonsterData MonsterData { get; protected set; }

    public SinglePlace belongPlace { get; protected set; }

    public List<Unit> groups = new List<Unit>();

    public StarShowMono2 starMono { get; protected set; }

    /// <summary>
    /// 整合角色到放置布
    /// </summary>
    public void GatherUnits()
	{
		for (int i = 0; i < groups.Count; i++)
		{
			// Parenting makes the units follow when this object moves.
			groups[i].transform.SetParent(this.transform);
		}
	}

    /// <summary>
    /// 分离角色与放置布
    /// </summary>
    public void SeparateUnits()
    {
        for (int i = 0; i < groups.Count; i++)
        {
            groups[i].transform.SetParent(GameMode_Base.Ins.transform);
        }
    }

    public void SetPlace(SinglePlace place)
	{
        this.belongPlace = place;
	}

    /// <summary>
    /// 设置可见性
    /// </summary>
    /// <param name="value"></param>
    public void SetUnitVisable(bool value)
    {
        starMono?.SetVisible(value);

        for (int i = 0; i < groups.Count; i++)
        {
            groups[i].SetVisible(value);
        }
    }

    public void DestoryStarMono()
	{
        starMono?.Destory();

        starMono = null;
	}
}
