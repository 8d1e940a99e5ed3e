/*
 * Chooses the decoration model drawn on a tile from its terrain, LandDFlag and DFlag, and from
 * whether the grid holds an event. It switches to a grey variant while the tile is unexplored.
 * ModelOperate then zeroes the model's local rotation and applies the grey colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapElemDecorateMono : MapElemMono
{
    protected List<GameObject> models = new List<GameObject>();

    public override string GetModelPath()
    {
        string res = "";

        var eventData = manager.MapGridData.GetData(MapElemType.MapElemEventData);
        MapElemBaseData baseData = manager.MapGridData.Base;
        switch (manager.MapGridData.Base.BType)
        {
            case MapElemBaseType.Land:
                {
                    // LandDFlag 0 means grass gets no decoration.
                    if (baseData.LandDFlag == 0)
                    {
                        return "";
                    }
                    if (eventData != null)
                    {
                        // Event tiles alternate between two variants by parity: LandDFlag 3 gives
                        // "02", and 4 gives "01".
                        res = "MapElem/Decorate_ExistEvent_" + ((baseData.LandDFlag % 2) + 1).ToString("D2");
                    }
                    else
                    {
                        if (baseData.DFlag == 3)
                        {
                            // DFlag 3 selects forest; LandDFlag is padded to two digits, so 7
                            // becomes "07".
                            res = "MapElem/Decorate_Forest_" + baseData.LandDFlag.ToString("D2");
                        }
                        else
                        {
                            res = "MapElem/Decorate_Green_" + baseData.LandDFlag.ToString("D2");
                        }
                    }
                    break;
                }
            default:
                {
                    if (eventData != null)
                    {
                        if (baseData.LandDFlag == 0)
                        {
                            return "";
                        }
                        res = "MapElem/Decorate_DesertSwamp_ExistEvent_" + ((baseData.LandDFlag % 2) + 1).ToString("D2");
                    }
                    else
                    {
                        // Non-grass tiles without an event are decorated even when LandDFlag is 0,
                        // which gives the suffix "00".
                        res = "MapElem/Decorate_DesertSwamp_" + baseData.LandDFlag.ToString("D2");
                    }
                    break;
                }
        }

        if (!manager.MapGridData.Base.Active)
        {
            // Appended to a path that is never empty here, so an unexplored tile loads a separate
            // model path.
            res += MapUtil.GrayStr;
        }

        return res;
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
        if (model != null)
        {
            // Zeroes the local rotation so the model sits aligned with its parent.
            model.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (!manager.MapGridData.Base.Active)
        {
            SetColor(true);
        }
    }
}
