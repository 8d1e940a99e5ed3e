using System;
using System.Collections.Generic;

[Serializable]
public class StageConfigData
{
    /// <summary>
    /// One stage row; PreIds and NextIds hold the linked ids as text.
    /// </summary>
    public int Id;
    public int Day;
    public int ChapterId;
    public string NamezhCN;
    public string Name;
    public string Res;
    public int StageType;
    public string StageParam;
    public int IndexX;
    public string PreIds;
    public string NextIds;
    public float Rate;
    /// <summary>
    /// Starts empty and is not filled by anything in this class.
    /// </summary>
    public List<int> NextIdList = new List<int>();
}
