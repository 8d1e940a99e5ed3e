/*
 * Event element on a tile. SetData creates the event's behaviour object by reflection from the
 * event type's name, and the model path, model setup and mouse presses are all delegated to that
 * object. While the tile is unexplored, most event models are hidden under fog, but ports, chests,
 * gold, diamonds and bosses stay visible. Clicks on an unexplored tile show a hint instead of
 * reaching the event.
 */
using UnityEngine;

public class MapElemEventMono : MapElemMono
{
    MapElemEventData eventData;
    public MapElemEventData EventData
    {
        get
        {
            return eventData;
        }
    }
    MapElemEventBase eventScript;
    public MapElemEventBase EventScript
    {
        get
        {
            return eventScript;
        }
    }

    public override void SetData(MapElemData data, MapItem manager)
    {
        base.SetData(data, manager);
        eventData = data as MapElemEventData;
        string type = eventData.EType.ToString();
        // The enum name must match a MapElemEventBase class that Type.GetType can resolve;
        // otherwise GetType returns null and CreateInstance throws.
        eventScript = (MapElemEventBase)System.Activator.CreateInstance(System.Type.GetType(type));
        eventScript.SetData(this);
    }

    public override void Show()
    {
        base.Show();
    }

    public override string GetModelPath()
    {
        // A fogged event loads no model at all.
        if (CheckFogDisplay())
        {
            return "";
        }

        return eventScript.GetModelPath();
    }

    public override void CreateModel()
    {
        base.CreateModel();
    }

    public override void ModelOperate()
    {
        base.ModelOperate();

        if (eventScript != null)
        {
            eventScript.ModelOperate();
        }

        if (!manager.MapGridData.Base.Active)
        {
            SetColor(true);
        }
    }

    public override void ExcuteByMouseDown()
    {
        base.ExcuteByMouseDown();
        if (!manager.MapGridData.Base.Active)
        {
            Debug.LogWarning(Data.Index+"暂未探索到");
            // The path line is stopped only when the character is not moving, so an ongoing walk
            // keeps its line.
            if (!manager.Manager.MapRoleCtrl.Role.IsRunning())
            {
                manager.Manager.RoleWalkLineMono.Stop();
            }
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(700130);
            return;
        }

        if (eventScript != null)
        {
            eventScript.ExcuteByMouseDown();
        }
    }

    public override bool CheckFogDisplay()
    {
        // These five types are never fogged; every other type is hidden exactly while its base
        // tile is inactive.
        if (eventData.EType == MapElemEventType.MapElemEventPort || eventData.EType == MapElemEventType.MapElemEventChest
            || eventData.EType == MapElemEventType.MapElemEventGold || eventData.EType == MapElemEventType.MapElemEventDiamond
            || eventData.EType == MapElemEventType.MapElemEventBoss)
        {
            return false;
        }

        if (!manager.MapGridData.Base.Active)
        {
            return true;
        }
        return false;
    }

    public override void HandleFogDisplay()
    {
        base.HandleFogDisplay();
        // Ports and chests are left untouched, but gold, diamonds and bosses still go through the
        // toggle below.
        if (eventData.EType == MapElemEventType.MapElemEventPort || eventData.EType == MapElemEventType.MapElemEventChest)
        {
            return;
        }

        if (!manager.MapGridData.Base.Active)
        {
            // On an unexplored tile the model is shown while CanHandleFog is false and hidden once
            // it returns true; the activeSelf checks skip redundant SetActive calls.
            if (!CanHandleFog())
            {
                //没有达到可以取消迷雾的情况
                if (model != null && !model.activeSelf)
                {
                    model.SetActive(true);
                }
            }
            else
            {
                if (model != null && model.activeSelf)
                {
                    model.SetActive(false);
                }
            }
        }
        else
        {
            // An explored tile always shows its event model.
            if (model != null && !model.activeSelf)
            {
                model.SetActive(true);
            }
        }
    }
}
