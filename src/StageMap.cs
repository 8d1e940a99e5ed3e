using System.Collections.Generic;
using UnityEngine;

public class StageMap
{
    public List<StageElem> StageElems = new List<StageElem>();

}

/// <summary>
/// A node in the stage graph. NextIds lists the Ids of the nodes reachable from it.
/// </summary>
public class StageElem
{
    public int Id;
    public StageType StageType;
    public int StageId;
    public List<int> NextIds;
}
public class StageUtil
{
    
}
