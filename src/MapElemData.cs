/*
 * Defines a tile's saved element data: a base class with four integer parameters and a DFlag, and
 * subclasses that read those parameters into typed fields. SetParam applies SetParam1 through
 * SetParam4 in order and then UnitSetting, so later steps can overwrite fields set by earlier
 * ones.
 */
using System;
using UnityEngine;

[Serializable]
public class MapElemData
{
    public MapElemType Type;
    public Vector2Int Index;
    public int P1;
    public int P2;
    public int P3;
    public int P4;
    /// <summary>
    /// Variant flag that each subclass sets in its own way; a later parameter step may replace it.
    /// </summary>
    public int DFlag;

    public virtual void Init(Vector2Int index)
    {
        this.Index = index;
    }

    public virtual void SetParam(int param1, int param2, int param3, int param4)
    {
        SetParam1(param1);
        SetParam2(param2);
        SetParam3(param3);
        SetParam4(param4);
        UnitSetting();
    }

    public virtual void SetParam1(int param)
    {
        this.P1 = param;
    }

    public virtual void SetParam2(int param)
    {
        this.P2 = param;
    }

    public virtual void SetParam3(int param)
    {
        this.P3 = param;
    }

    public virtual void SetParam4(int param)
    {
        this.P4 = param;
    }

    public virtual void UnitSetting()
    { 
        
    }
}

[Serializable]
public class MapElemBaseData : MapElemData
{
    public bool Active;
    public MapElemBaseType BType;
    public bool Home;
    public int LandDFlag;
    /// <summary>
    /// Init sets Active from the GameConfig flag, but SetParam1 sets it again. After SetParam,
    /// Active is true when either that flag is set or P1 equals 1.
    /// </summary>
    public override void Init(Vector2Int index)
    {
        base.Init(index);
        this.Type = MapElemType.MapElemBaseData;
        if(GameConfig.Instance.所在地图全亮)
        {
            Active = true;
        }
        else
        {
            Active = false;
        }
        this.BType = MapElemBaseType.Land;
        this.Home = false;
    }

    public override void SetParam1(int param)
    {
        base.SetParam1(param);
        if(GameConfig.Instance.所在地图全亮)
        {
            Active = true;
        }
        else
        {
            this.Active = this.P1 == 1;
        }
    }

    /// <summary>
    /// 类型
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam2(int param)
    {
        base.SetParam2(param);
        // P2 is cast straight to MapElemBaseType. Desert rolls DFlag 1 or 2, because Range's int
        // maximum is exclusive, and Swamp fixes it to 1.
        this.BType = (MapElemBaseType)P2;
        if(BType == MapElemBaseType.Desert)
        {
            DFlag = UnityEngine.Random.Range(1, 3);
        }
        else if(BType == MapElemBaseType.Swamp)
        {
            DFlag = 1;
        }
    }

    /// <summary>
    ///是否是家 
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam3(int param)
    {
        base.SetParam3(param);
        this.Home = this.P3 == 1 ? true : false;
    }

    /// <summary>
    /// Runs after SetParam4, so for Land tiles it replaces the P4 value. DFlag becomes 1 to 3
    /// whether or not the tile is home. LandDFlag then has a 50% chance of a roll, 1 to 12 for
    /// DFlag 1 or 2 and 1 to 3 for DFlag 3, and otherwise stays 0.
    /// </summary>
    public override void UnitSetting()
    {
        base.UnitSetting();
        if(BType == MapElemBaseType.Land)
        {
            DFlag = 0;
            if (Home)
            {
                DFlag = UnityEngine.Random.Range(1, 4);
            }
            else
            {
                DFlag = UnityEngine.Random.Range(1, 4);
            }
            LandDFlag = 0;
            if (DFlag == 1)
            {
                int r = UnityEngine.Random.Range(1, 3);
                if (r == 1)
                    LandDFlag = UnityEngine.Random.Range(1, 13);
            }
            else if (DFlag == 2)
            {
                int r = UnityEngine.Random.Range(1, 3);
                if (r == 1)
                    LandDFlag = UnityEngine.Random.Range(1, 13);
            }
            else if (DFlag == 3)
            {
                int r = UnityEngine.Random.Range(1, 3);
                if (r == 1)
                    LandDFlag = UnityEngine.Random.Range(1, 4);
            }
        }
    }

    /// <summary>
    /// 类型2
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam4(int param)
    {
        // For non-Land tiles this gives the final DFlag. It replaces the Desert or Swamp roll from
        // SetParam2, and is 0 when P4 is left at its default.
        base.SetParam4(param);
        this.DFlag = P4;
    }
}

[Serializable]
public class MapElemEventData : MapElemData
{
    public MapElemEventType EType;
    public override void Init(Vector2Int index)
    {
        base.Init(index);
        this.Type = MapElemType.MapElemEventData;
    }

    /// <summary>
    /// 类型
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam1(int param)
    {
        base.SetParam1(param);
        this.EType = (MapElemEventType)P1;
    }

    public override void SetParam2(int param)
    {
        base.SetParam2(param);
        // Runs after SetParam1, so P1 already holds the event kind. For kind 11, DFlag gets the ID
        // of a random fetters config entry when P2 is -1, and otherwise P2 itself.
        if(P1 == 11)
        {
            if(P2 == -1)
            {
                DFlag = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.refList[UnityEngine.Random.RandomRange(0, BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.refList.Count)].ID;
            }
            else
            {
                DFlag = P2;
            }
        }
    }
}

[Serializable]
public class MapElemDecorateData : MapElemData
{
    public override void Init(Vector2Int index)
    {
        base.Init(index);
        this.Type = MapElemType.MapElemDecorateData;
    }

    public override void SetParam1(int param)
    {
        base.SetParam1(param);
    }
}

[Serializable]
public class MapElemObstacleData : MapElemData
{
    public override void Init(Vector2Int index)
    {
        base.Init(index);
        this.Type = MapElemType.MapElemObstacleData;
    }

}
