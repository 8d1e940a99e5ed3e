using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System;

public class RoomDataManager : MonoBehaviour
{
    public static RoomDataManager Ins;
    /// <summary>
    /// Each counter is pre-incremented on read, so the first unit ID handed out is 1000001, the
    /// first group ID 10001 and the first card ID 8000001; every read consumes an ID.
    /// </summary>
    private static int unitidnow = 1000_000;
    public static int UnitIDNow
    {
        get
        {
            return ++unitidnow;
        }
    }
    private static int groupidnow = 10_000;
    public static int GroupIDNow
    {
        get
        {
            return ++groupidnow;
        }
    }
    private static int cardidnow = 8_000_000;
    public static int CardIDNow
    {
        get
        {
            return ++cardidnow;
        }
    }

    private void Awake()
    {
        // Only the first instance becomes Ins; a later duplicate component is destroyed, yet it
        // still fills its own unitDic below.
        if (Ins == null)
        {
            Ins = this;
        }
        else
        {
            DestroyImmediate(this);
        }

        // All three sides get a list here, so unitDic indexing by UnitType assumes Awake has
        // already run.
        unitDic.Add(UnitType.Enemy, new List<Unit>());
        unitDic.Add(UnitType.Player, new List<Unit>());
        unitDic.Add(UnitType.ThirdSide, new List<Unit>());
    }

    public Dictionary<UnitType, List<Unit>> unitDic = new Dictionary<UnitType, List<Unit>>();
    /// <summary>
    /// A unit already in its side's list is logged as an error and not added again, so each list
    /// holds each unit at most once.
    /// </summary>
    public void AddUnit(Unit unit)
    {
        if (!unitDic[unit.UnitType].Contains(unit))
        {
            unitDic[unit.UnitType].Add(unit);
        }
        else
        {
            Debug.LogError("重复添加" + unit.name + ",请检查");
        }
    }

    //删除Unit
    public void DeleteUnit(Unit unit)
    {
        if (unitDic[unit.UnitType].Contains(unit))
        {
            unitDic[unit.UnitType].Remove(unit);
        }
    }

    //获取攻击对象
    public List<Unit> GetAtkTargetUnitList(UnitType selfType)
    {
        List<Unit> temp = new List<Unit>();

        foreach (UnitType item in unitDic.Keys)
        {
            if (item != selfType)
                temp.AddRange(unitDic[item]);
        }
        return temp;
    }

    /// <summary>
    /// ComputerAll and PlayerAll return the live dictionary lists, not copies; any other value
    /// returns null.
    /// </summary>
    public List<Unit> GetUnitsByDamageTarget(UnitType selfType, SkillDamageTarget damageTarget)
    {
        List<Unit> unitGet = null;
        if (damageTarget == SkillDamageTarget.All)
        {
            unitGet = Ins.GetAllUnitList();
        }
        else if (damageTarget == SkillDamageTarget.Enemy)
        {
            unitGet = Ins.GetAtkTargetUnitList(selfType);
        }
        else if (damageTarget == SkillDamageTarget.ComputerAll)
        {
            unitGet = Ins.unitDic[UnitType.Enemy];
        }
        else if (damageTarget == SkillDamageTarget.PlayerAll)
        {
            unitGet = Ins.unitDic[UnitType.Player];
        }
        else if (damageTarget == SkillDamageTarget.SameSide)
        {
            unitGet = Ins.GetSameTypeUnitList(selfType);
        }
        return unitGet;
    }

    //获取同类的对象
    public List<Unit> GetSameTypeUnitList(UnitType selfType)
    {
        List<Unit> temp = new List<Unit>();
        temp.AddRange(unitDic[selfType]);
        return temp;
    }

    //获取所有对象
    public List<Unit> GetAllUnitList()
    {
        List<Unit> temp = new List<Unit>();
        foreach (UnitType item in unitDic.Keys)
        {
            temp.AddRange(unitDic[item]);
        }
        return temp;
    }
    //获取相同品级，相同怪物的单位
    public List<Unit> GetSameParamUnitList(int star, int monsid)
    {
        List<Unit> units = new List<Unit>();
        for (int i = 0; i < unitDic[UnitType.Player].Count; i++)
        {
            if (unitDic[UnitType.Player][i].FightUnit.Star == star && unitDic[UnitType.Player][i].MonsterData.ID == monsid)
            {
                units.Add(unitDic[UnitType.Player][i]);
            }
        }
        return units;
    }
    /// <summary>
    /// 所有在场的单位的中心点，输出转换平面坐标
    /// </summary>
    public Vector3 GetUnitsCenterPoint()
    {
        Vector3 centerPos = Vector3.zero;
        Vector3 _centerPos = Vector3.zero;
        List<Renderer> posList = new List<Renderer>();
        List<Unit> units = Ins.GetAllUnitList();
        for (int i = 0; i < units.Count; i++)
        {
            posList.Add(units[i].meshRenderers[0]);
        }
        foreach (var item in posList)
        {
            _centerPos += item.bounds.center;
        }
        // With no units this divides by zero; every unit must have at least one entry in
        // meshRenderers.
        _centerPos = _centerPos / units.Count;
        Bounds bounds = new Bounds(_centerPos, Vector3.zero);
        foreach (var item in posList)
        {
            bounds.Encapsulate(item.bounds);
        }
        centerPos = bounds.center + centerPos;
        return new Vector3(centerPos.x, 0, centerPos.z);
    }

    /// <summary>
    /// 场上单位的中心点,根据场上的unit输入值
    /// </summary>
    public Vector3 GetUnitsCenterPoint(List<Unit> _tarUnitList)
    {
        Vector3 centerPos = Vector3.zero;
        Vector3 _centerPos = Vector3.zero;
        List<Renderer> posList = new List<Renderer>();

        for (int i = 0; i < _tarUnitList.Count; i++)
        {
            posList.Add(_tarUnitList[i].meshRenderers[0]);
        }
        foreach (var item in posList)
        {
            _centerPos += item.bounds.center;
        }
        _centerPos = _centerPos / _tarUnitList.Count;
        Bounds bounds = new Bounds(_centerPos, Vector3.zero);
        foreach (var item in posList)
        {
            bounds.Encapsulate(item.bounds);
        }
        centerPos = bounds.center + centerPos;
        return new Vector3(centerPos.x, 0, centerPos.z);
    }

    /// <summary>
    /// 获取相机应用的距离状态
    /// </summary>
    public int GetCameraFarState()
    {
        float maxDitance = 0;
        foreach (UnitType item in unitDic.Keys)
        {
            for (int i = 0; i < unitDic[item].Count; i++)
            {
                // Only x and y are kept, so a point behind the camera is tested as if in front.
                Vector2 viewportPoint = Camera.main.WorldToViewportPoint(unitDic[item][i].transform.position);
                //in viewport space this value will be between 0-1
                if (viewportPoint.x < 0.05f || viewportPoint.y < 0.05f || viewportPoint.x > 0.95f || viewportPoint.y > 0.95f)
                    return -1;
                float offsetX = Mathf.Abs(viewportPoint.x - 0.5f);
                if (offsetX > maxDitance)
                {
                    maxDitance = offsetX;
                }
            }
        }
        if (maxDitance < 0.25f) return 1;
        else return 0;
    }

    public void ClearData()
    {
        List<Unit> unitList = GetAllUnitList();
        for (int i = 0; i < unitList.Count; i++)
        {
            unitList[i].UnitDestroy(true);
        }
    }
    /// <summary>
    /// 获取相关阵营在半径范围内的最近的几个单位
    /// </summary>
    public List<Unit> GetNearlyUnits(UnitType selfType, Vector3 centerPos, int getCount = 1, float distance = 10)
    {
        List<Unit> units = new List<Unit>();
        Vector2 center = new Vector2(centerPos.x, centerPos.z);
        if (selfType == UnitType.Enemy)
        {
            for (int i = 0; i < unitDic[UnitType.Player].Count; i++)
            {
                if (!unitDic[UnitType.Player][i].Dead && Vector3.Distance(centerPos, unitDic[UnitType.Player][i].transform.position) < distance)
                {
                    units.Add(unitDic[UnitType.Player][i]);
                }
            }
        }
        else if (selfType == UnitType.Player)
        {
            for (int i = 0; i < unitDic[UnitType.Enemy].Count; i++)
            {
                if (!unitDic[UnitType.Enemy][i].Dead && Vector3.Distance(centerPos, unitDic[UnitType.Enemy][i].transform.position) < distance)
                {
                    units.Add(unitDic[UnitType.Enemy][i]);
                }
            }
        }
        if (units.Count >= 2)
        {
            units.Sort((Unit a, Unit b) =>
            {
                float distance1 = Vector2.Distance(a.PosV2, center);
                float distance2 = Vector2.Distance(b.PosV2, center);
                if (distance1 > distance2) return 1;
                else if (distance1 == distance2) return 0;
                else return -1;
            });
        }
        List<Unit> unitsRes = new List<Unit>();
        if (units.Count > 0)
        {
            // When fewer units are in range than getCount, the extra slots are random picks, so
            // the result can repeat units; with none in range it is empty.
            for (int i = 0; i < getCount; i++)
            {
                if (i >= units.Count)
                {
                    unitsRes.Add(units[UnityEngine.Random.Range(0, units.Count)]);
                }
                else
                {
                    unitsRes.Add(units[i]);
                }
            }
        }
        return unitsRes;
    }

    /// <summary>
    /// 获取一个单位最远的单位
    /// </summary>
    public Unit GetFurthestUnits(UnitType selfType, Vector3 centerPos)
    {
        List<Unit> units = new List<Unit>();
        Vector2 center = new Vector2(centerPos.x, centerPos.z);
        if (selfType == UnitType.Enemy)
        {
            for (int i = 0; i < unitDic[UnitType.Player].Count; i++)
            {
                if (!unitDic[UnitType.Player][i].Dead)
                {
                    units.Add(unitDic[UnitType.Player][i]);
                }
            }
        }
        else if (selfType == UnitType.Player)
        {
            for (int i = 0; i < unitDic[UnitType.Enemy].Count; i++)
            {
                if (!unitDic[UnitType.Enemy][i].Dead)
                {
                    units.Add(unitDic[UnitType.Enemy][i]);
                }
            }
        }
        if (units.Count >= 2)
        {
            units.Sort((Unit a, Unit b) =>
            {
                float distance1 = Vector2.Distance(a.PosV2, center);
                float distance2 = Vector2.Distance(b.PosV2, center);
                if (distance1 > distance2) return 1;
                else if (distance1 == distance2) return 0;
                else return -1;
            });
        }

        // After ascending sort the last element is the farthest living foe; null when there is
        // none.
        if (units.Count == 0) return null;
        else return units[units.Count - 1];
    }

    /// <summary>
    /// 获取一个特定范围内的近的敌人单位，但是排除一部分
    /// </summary>
    public Unit GetNearlyUnits(UnitType selfType, Vector3 centerPos, float distance, List<Unit> exceptList)
    {
        List<Unit> units = new List<Unit>();
        Vector2 center = new Vector2(centerPos.x, centerPos.z);
        if (selfType == UnitType.Enemy)
        {
            for (int i = 0; i < unitDic[UnitType.Player].Count; i++)
            {
                // This overload measures range on the XZ plane via PosV2, unlike the list version,
                // and skips any unit in exceptList, which must not be null.
                if (!unitDic[UnitType.Player][i].Dead && Vector2.Distance(center, unitDic[UnitType.Player][i].PosV2) < distance && !exceptList.Contains(unitDic[UnitType.Player][i]))
                {
                    units.Add(unitDic[UnitType.Player][i]);
                }
            }
        }
        else if (selfType == UnitType.Player)
        {
            for (int i = 0; i < unitDic[UnitType.Enemy].Count; i++)
            {
                if (!unitDic[UnitType.Enemy][i].Dead && Vector2.Distance(center, unitDic[UnitType.Enemy][i].PosV2) < distance && !exceptList.Contains(unitDic[UnitType.Enemy][i]))
                {
                    units.Add(unitDic[UnitType.Enemy][i]);
                }
            }
        }
        if (units.Count >= 2)
        {
            units.Sort((Unit a, Unit b) =>
            {
                float distance1 = Vector2.Distance(a.PosV2, center);
                float distance2 = Vector2.Distance(b.PosV2, center);
                if (distance1 > distance2) return 1;
                else if (distance1 == distance2) return 0;
                else return -1;
            });
        }

        Unit _unit = null;
        if (units.Count > 0)
        {
            _unit = units[0];
        }
        return _unit;
    }
}
