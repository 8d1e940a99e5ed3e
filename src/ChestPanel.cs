using System;
using System.Collections.Generic;
using UnityEngine;

//这个类：是用来展示宝箱的类
public class ChestPanel : MonoBehaviour
{
    public Transform ContentRoot;
    //这个方法：打开window窗口时会更新自己
    public void SetData()
    {
        RefreshUI();
    }
    
    /// <summary>
    /// Rebuilds the list from scratch. Guide flag 104 is indexed by position.
    /// </summary>
    private void RefreshUI()
    {
        Clear();
        var cellDatas = GetConfigDatas();
        for (int i = 0; i < cellDatas.Count; i++)
        {
            //设置完后加引导
            GuideFlag.AddGuideFlag(AddItem(cellDatas[i]).gameObject, 104, i);
        }
    }
    //从数据表里筛选出chapter==本章&& type==1的item对象
    private List<ShopChestConfigData> GetConfigDatas()
    {
        List<ShopChestConfigData> rst = new List<ShopChestConfigData>();
        var list = BaseRefDataSingleton<RefShopChestConfigList, ShopChestConfigData>.Instance.refList;
        for (int i = 0; i < list.Count; i++)
        {
            // Lists only type-1 chests whose chapter equals the player's CurrentLevel.
            if (list[i].Chapter == BasePrefData<PlayerData>.Instance.CurrentLevel && list[i].Type == 1)
            {
                rst.Add(list[i]);
            }
        }
        return rst;
    }
    
    //加载 + 关联：Item对象到panel的Content上
    private ChestItem AddItem(ShopChestConfigData data)
    {
        // The prefab must carry a ChestItem component, or the SetParent call below fails.
        ChestItem item = UnityEngine.Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/ChestItem")).GetComponent<ChestItem>();
        item.transform.SetParent(ContentRoot);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.SetData(data);
        items.Add(item);
        return item;
    }

    protected List<ChestItem> items = new List<ChestItem>();
    //这个方法：清除ContentRoot下的所有物品
    private void Clear()
    {
        for (int i = 0; i < items.Count; i++)
        {
            GameObject.Destroy(items[i].gameObject);
        }
        items.Clear();
    }
}
