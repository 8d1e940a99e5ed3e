/*
 * Builds and manages a see-through preview of a squad before it is placed. Create pulls pooled
 * models under this object and fades them, and updateRotation turns them. unitsInRange checks
 * whether any of them overlaps an existing player unit. PlaceUnit spawns a separate set of pooled
 * models at the preview positions, records them under the current group id and returns them. Clear
 * destroys the preview models.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGroup_Normal : UnitGroupBase
{
    public void Create(int selectid,int star, Transform parent)
    {   

        var monsterData = this.MonsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(selectid);
        Vector3[] posList = CommonFunction.GetUnitGroupPos(monsterData.GroupNum, monsterData.NavRadius);
        // Loops GroupNum times, so GetUnitGroupPos must return at least GroupNum positions or
        // indexing posList fails.
        for (int i = 0; i < monsterData.GroupNum; i++)
        {
            GameObject go = GamePool.Ins.GetGO(monsterData.ResName, true, GamePool.PoolType.Model);

            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;
            // Local positions keep the squad's shape relative to this object wherever it moves.
            go.transform.localPosition = posList[i];
            go.transform.rotation = Quaternion.identity;

            ChangeColor(go);

            var unit = go.GetComponent<Unit>();
            unit.RefreshMaterial(UnitType.Player);
            unit.SetMonsData(monsterData);

            groups.Add(unit); ;
        }  
    }

    public void DisableAll()
    {
        for (int i = 0; i < groups.Count; i++)
        {
            CommonFunction.DisableUnit(groups[i]);
        }
    }

    public void RefreshPos()
    {
        
    }

    public bool CanPlace()
    {
        return false;
    }

    void ChangeColor(GameObject currentDemoCharacter)
    {
        foreach (var renderer in currentDemoCharacter.GetComponentsInChildren<UnityEngine.Renderer>())
        {
            // 更改材质的 Alpha
            foreach (var material in renderer.materials)
            {
                material.shader = Shader.Find("Unlit/UnlitAlphaWithFade");
                // Alpha is 0.6 times the average of red, green and blue, so darker materials turn
                // more see-through. Example: colour (0.9, 0.6, 0.3) averages 0.6 and gets alpha
                // 0.36.
                float a = (material.color.r + material.color.g + material.color.b) / 3;
                Color color = new Color(material.color.r, material.color.g, material.color.b,
                    DemoCharacterAlpha * a);
         
                material.color = color;
            }
        }
    }

    public void ChangeAllColor()
	{
        for (int i = 0; i < groups.Count; i++)
        {
            ChangeColor(groups[i].gameObject);
        }
    }

    public void Clear()
	{
        for (int i = 0; i < groups.Count; i++)
        {
            // The models are destroyed rather than returned to the pool.
            Object.Destroy(groups[i].gameObject);
        }
        groups.Clear();
    }

    void updateRotation(GameObject unit,float angle)
    {
        // Only the Y angle is replaced; the X and Z tilt are kept.
        Vector3 rotate = unit.transform.localEulerAngles;
        unit.transform.localEulerAngles = new Vector3(rotate.x, angle, rotate.z);
    }

    public void updateRotation(float _angle)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            updateRotation(groups[i].gameObject, _angle);
        }
    }

    public GameObject unitsInRange()
    {
        Unit[] monList = RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Player).ToArray();
        for (int j = 0; j < groups.Count; j++)
        {
            foreach (var item in monList)
            {
                // Two units overlap when their centres are closer than both radii plus 0.1; with
                // radii 0.5 and 0.5 the limit is 1.1. The first overlapping existing unit is
                // returned, or null if none overlaps.
                if (Vector3.Distance(item.gameObject.transform.position, groups[j].transform.position) < groups[j].MonsterData.NavRadius+item.MonsterData.NavRadius+0.1f)
                {
                    return item.gameObject;
                }
            }
        }
        return null;
    }

    public List<Unit> PlaceUnit(int qualityLevel)
    {
        this.GroupID = RoomDataManager.GroupIDNow;

        List<Unit> unitList = new List<Unit>();
        List<Vector3> targetPos = new List<Vector3>();
        for (int i = 0; i < groups.Count; i++)
        {
            GameObject go = GamePool.Ins.GetGO(MonsterData.ResName, true, GamePool.PoolType.Model);

            // The new models are unparented, so they stay put when the preview moves or is
            // cleared.
            go.transform.SetParent(null);
            go.transform.localScale = Vector3.one;

            go.transform.position = groups[i].transform.position;
            go.transform.rotation = Quaternion.identity;

            var unit = go.GetComponent<Unit>();
            CommonFunction.DisableUnit(go);
            updateRotation(go, -90);
            unitList.Add(unit);
            targetPos.Add(groups[i].transform.position);
        }

        // This record stores world positions in posList and the given quality level as the star.
        // The preview units themselves stay in groups.
        UnitGroupRecord groupRecord = new UnitGroupRecord()
        {
            groupID= this.GroupID,
            monsterData = MonsterData,
            starNum= qualityLevel,
            posList= targetPos
        };

        GlobalRunningDataManager.Ins.AddUnitRecord(groupRecord);

        for (int k = 0; k < unitList.Count; k++)
        {
            unitList[k].GroupID = this.GroupID;
        }

        return unitList;
    }
}
