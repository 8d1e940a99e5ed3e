using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飘蓝管理
/// </summary>
public class FloatingBloodManager : MonoBehaviour
{
    public static FloatingBloodManager Instance;

    private GameobjectPool pool;

    List<FloatingBlood> items = new List<FloatingBlood>();
    private Canvas canvas;
    /// <summary>
    /// 按阵营设置是否显示飘蓝
    /// </summary>
    public Dictionary<UnitType,bool> FloatingBloodFlag=new Dictionary<UnitType, bool>();
    //是否初始化
    bool inited;

    private void Awake()
    {
        Instance = this;

        FloatingBloodFlag.Add(UnitType.Player,true);
        FloatingBloodFlag.Add(UnitType.Enemy,true);
        FloatingBloodFlag.Add(UnitType.ThirdSide,false);
        FloatingBloodFlag.Add(UnitType.None,false);

        Init();
    }

    private void OnDestroy()
    {
    }

    private void PoolClear()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                pool.AddPool(items[i].gameObject);
                items[i].gameObject.SetActive(false);
            }
        }
        items.Clear();
    }

    public void Init()
    {
        // The inited flag makes Init run once. The template is created once and the canvas looked
        // up once.
        if (inited)
        {
            return;
        }
        inited = true;
        //初始化对象池
        GameObject clone = GameObject.Instantiate<GameObject>(Loader.Get< GameObject>("Prefab/FloatingBloodMono"));
        clone.transform.SetParent(transform);
        clone.SetActive(false);
        pool = new GameobjectPool(clone);
        // A GameObject tagged "FightHpCanvas" must exist when Init runs, or this line throws.
        canvas = GameObject.FindGameObjectWithTag("FightHpCanvas").GetComponent<Canvas>();
    }

    public void Clear()
    {
    }

    /// <summary>
    /// 飘蓝
    /// </summary>
    /// <param name="target"></param>
    public void Show(GameObject target,bool role,int value)
    {

        FloatingBlood floating =pool.GetObject().GetComponent<FloatingBlood>();
        floating.SetData(value, role, OnItemOver);
        // Parenting happens after SetData. Scale and position are then set in this manager's
        // space, mapped from the target's world position.
        floating.transform.SetParent(transform);
        floating.transform.localScale = Vector3.one;
        floating.transform.localPosition = CommonFunction.WorldPointToUIPoint(canvas, target.transform.position);
        items.Add(floating);
    }

    /// <summary>
    /// The item is removed from the active list before pooling, so PoolClear never returns it
    /// twice.
    /// </summary>
    public void OnItemOver(FloatingBlood item)
    {
        items.Remove(item);
        pool.AddPool(item.gameObject);
    }
}
