/*
 * Plain record of one placed group, handed to the running-data manager.
 */
using System.Collections.Generic;

/// <summary>
/// 记录放置了哪些布
/// </summary>
public class UnitGroupRecord
{
    public int groupID;

    public int placeX;

    public int placeY;

    public MonsterData monsterData;

    public int starNum;

    public List<UnityEngine.Vector3> posList;

    /// <summary>
    /// Example: monster ID 1001 with 3 stars gives "1001|3". Throws if monsterData is null.
    /// </summary>
    public string groupTypeID { get { return $"{monsterData.ID}|{starNum}"; }}
}
