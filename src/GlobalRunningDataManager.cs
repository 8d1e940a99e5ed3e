using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps unit placement records by group id and card records by card id; duplicate adds and missing
/// ids only log an error.
/// </summary>
public class GlobalRunningDataManager : MonoBehaviour
{
    public static GlobalRunningDataManager Ins;
    [HideInInspector]
    public Dictionary<int, UnitGroupRecord> unitGroupRecords = new Dictionary<int, UnitGroupRecord>();
    [HideInInspector]
    public Dictionary<int, UnitCardRecord> unitCardRecords = new Dictionary<int, UnitCardRecord>();

    private void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }
    public void AddUnitRecord(UnitGroupRecord ugr)
    {
        if (!unitGroupRecords.ContainsKey(ugr.groupID))
        {
            unitGroupRecords.Add(ugr.groupID, ugr);
        }
        else
        {
            Debug.LogError("重复添加组记录，请检查！");
        }
    }
    /// <summary>
    /// Updates the stored record in place, so anyone holding the same record sees the new
    /// coordinates.
    /// </summary>
    public void UpdateRecordAxis(int gid, int newx, int newy)
    {
        if (unitGroupRecords.ContainsKey(gid))
        {
            unitGroupRecords[gid].placeX = newx;
            unitGroupRecords[gid].placeY = newy;
        }
        else
        {
            Debug.LogError("修改空记录，请检查！");
        }
    }

    public void RemoveUnitRecord(int gid)
    {
        if (unitGroupRecords.ContainsKey(gid))
        {
            unitGroupRecords.Remove(gid);
        }
        else
        {
            Debug.LogError("删除组记录为空，请检查！");
        }
    }

    public void AddUnitCardRecord(UnitCardRecord ucr)
    {
        if (!unitCardRecords.ContainsKey(ucr.cardID))
        {
            unitCardRecords.Add(ucr.cardID, ucr);
        }
        else
        {
            Debug.LogError("重复添加卡记录，请检查！");
        }
    }
    
    public void RemoveUnitCardRecord(int cid)
    {
        if (unitCardRecords.ContainsKey(cid))
        {
            unitCardRecords.Remove(cid);
        }
        else
        {
            Debug.LogError("删除卡记录为空，请检查！");
        }
    }

    public void ClearData()
    {
        unitGroupRecords.Clear();
        unitCardRecords.Clear();
    }
}
