/*
 * Builds a placed player squad on a grid square. It reads the monster data and spawns units at
 * offsets around the square. It can record the placement by grid coordinates, and it then binds
 * itself to the square and adds a star display.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGroup_Grid : UnitGroupBase
{
    public void Create(SinglePlace place, FightUnit fightUnit, bool needRecord = true,int group = -1)
    {
        // A negative group takes the current GroupIDNow.
        this.GroupID = group< 0? RoomDataManager.GroupIDNow : group;
        this.Star = fightUnit.Star;
		this.MonsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(fightUnit.Id);

        List<Vector3> targetPos = new List<Vector3>();
        Vector3[] pos = CommonFunction.GetUnitGroupPos(this.MonsterData.GroupNum, this.MonsterData.NavRadius);
        for (int i = 0; i < pos.Length; i++)
        {
            // Offsets from GetUnitGroupPos are relative, so the square's world position is added
            // to each.
            targetPos.Add(pos[i] + place.transform.position);
        }

        groups = CommonFunction.PlaceUnit(this.GroupID, fightUnit, targetPos, UnitType.Player, -90);

        if (needRecord)
        {
            // Only grid coordinates are stored here; posList is left unset.
            UnitGroupRecord groupRecord = new UnitGroupRecord()
            {
                groupID = this.GroupID,
                placeX = place.Axis_X,
                placeY = place.Axis_Y,
                monsterData = MonsterData,
                starNum = Star
            };

            GlobalRunningDataManager.Ins.AddUnitRecord(groupRecord);
        }

        this.transform.position = place.transform.position;
        // place.GroupBase must be set before the next line reads it.
        place.GroupBase = this;
       
        this.starMono = StarShowMono2.Create(place.GroupBase.transform, this.MonsterData.ID, fightUnit.Star,Vector3.zero,this.MonsterData.NavHeight);
	}   
}
