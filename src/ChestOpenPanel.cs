using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//奖励数值结构体
//记录【开宝箱弹出多少奖励】
public struct ChestPopValue
{
    public RewardType RewardType;
    public int Id;
    public int AddNum;
    public string RewardParam;

    /// <summary>
    /// Cards store "id_count" and other types store just the count, the format AddNewReward is
    /// given.
    /// </summary>
    public ChestPopValue(RewardType rewardType, int id, int addNum)
    {
        this.RewardType = rewardType;
        Id = id;
        AddNum = addNum;
        if (this.RewardType==RewardType.Card)
        {
            RewardParam = id.ToString() + "_" + addNum;
        }
        else
        {
            RewardParam = AddNum.ToString();
        }
    }
}

//这个类：开宝箱的界面
//依赖：ChestRewardPanel类
public class ChestOpenPanel : MonoBehaviour
{
    private ShopChestConfigData data;
    //【一、该类组成】
    //宝箱打开Root
    public Transform ChestOpenRoot; 
    private GameObject ChestOpenObj; 
    //奖品界面
    public ChestRewardPanel ChestRewardPanel;  
    //多宝箱角标
    public GameObject SmallCardRoot;        
    public Animation SmallCardAnim;         
    public TextMeshProUGUI TxtSmallCard;          

    private string chestPrefabPath;
    //弹出的所有物品集合
    private List<ChestPopValue> chestPopValue;   
    //当前物品索引
    private int popValueIndex;           
    //花费的钻石
    private int costDiamond;        
    //打点需要
    private string mark;

    private Action completeCallback;

    protected bool oldCameraEnable;
    /// <summary>
    /// Rewards are rolled and granted right away, while the animation plays. Closing early does not
    /// lose them.
    /// </summary>
    public void Open(ShopChestConfigData data,string mark,Action completeCallback = null)
    {
        //开的时候让地图的相机停下来
        oldCameraEnable = MapManager.Instance.Camera.enabled;
        MapManager.Instance.Camera.enabled = false;
        this.mark = mark;
        this.data = data;
        this.completeCallback = completeCallback;
        chestPrefabPath = "Prefab/UI/Chest" + this.data.ChestId + "_Open";
        costDiamond = this.data.CostDiamond;
        chestPopValue = GameControl.Instance.RandomShopChestPopValues(this.data, !GuideManager.Instance.PassedLargeGuide(3));
        
        Excute();
        
        //奖励领取
        SaveData();
    }
    /// <summary>
    /// This overload stops the map camera like the other one and runs no completion callback.
    /// </summary>
    public void Open(List<ChestPopValue> chestPopValue,string rewardPrefabPath,string mark)
    {
        oldCameraEnable = MapManager.Instance.Camera.enabled;
        MapManager.Instance.Camera.enabled = false;
        this.completeCallback = null;
        this.mark = mark;
        chestPrefabPath = rewardPrefabPath;
        costDiamond = 0;
        this.chestPopValue = chestPopValue;

        Excute();
        
        //奖励领取
        SaveData();
    }

    public void Excute()
    {
        gameObject.SetActive(true);     
        SmallCardRoot.SetActive(false); 
        
        Clear();
        Step1();
        //开1个宝箱动画，都差不多时间。保证调Open前的协调就行
        this.Invoke("Step2", 1.1f);
    }

    public void Clear()
    {
        popValueIndex = 0;
        if (ChestOpenObj)
        {
            GameObject.Destroy(ChestOpenObj.gameObject);
            ChestOpenObj = null;
        }
        ChestRewardPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Costs nothing for the list overload. Rewards are added only in the spend callback.
    /// </summary>
    public void SaveData()
    {
        //扣除钻石
        //获得商品
        CommonFunction.ProcessingPlayerCT(costDiamond, false, Vector3.zero, () =>
        {
            for (int i = 0; i < chestPopValue.Count; i++)
            {
                CommonFunction.AddNewReward(new RewardData()
                {
                    RewardType = (int)chestPopValue[i].RewardType,
                    RewardParam = chestPopValue[i].RewardParam,
                }, 1, null, mark);
            }
        }, true, mark);
        SeasonPass.Broadcast(SeasonPass.TaskType.OpenChest_Total, null);
    }

    public void Step1()
    {
        if (ChestOpenObj == null)
        {
            ChestOpenObj = UnityEngine.Object.Instantiate(Loader.Get<GameObject>(chestPrefabPath));
        }
        ChestOpenObj.transform.SetParent(ChestOpenRoot);
        ChestOpenObj.transform.localScale = Vector3.one;
        ChestOpenObj.transform.localPosition = Vector3.zero;
        
        AudioManager.Instance.PlaySound("UISfx_kapaiduanzao");
    }

    /// <summary>
    /// Each reward panel calls Step2 when it closes, which walks the list. After the last one it
    /// hides, restores the camera and continues the guide.
    /// </summary>
    public void Step2()
    {
        if (popValueIndex < chestPopValue.Count)
        {
            OpenRewardPanel(chestPopValue[popValueIndex], Step2);
            popValueIndex ++;
            
            // The badge first appears after reward one and then animates on each later reward,
            // showing how many are left.
            if (popValueIndex > 1)
            {
                ChangeSmallCard();
            }
        }
        else
        {
            //结束了
            gameObject.SetActive(false);
            MapManager.Instance.Camera.enabled = oldCameraEnable;
            //获取下一个引导id，并执行
            GuideManager.Instance.TriggerLargeGuide(
                GuideManager.Instance.GetNextLargeId(),
                false);
            if (completeCallback != null)
            {
                completeCallback();
            }
        }
        
        if (popValueIndex == 1)
        {
            ShowSmallCard();
        }
    }
    
    public void ShowSmallCard()
    {
        SmallCardRoot.gameObject.SetActive(true);
        SmallCardAnim.Play("smallcardanim_appear");
        TxtSmallCard.text = (chestPopValue.Count - popValueIndex).ToString();
    }

    public void ChangeSmallCard()
    {
        SmallCardAnim.Play("smallcardanim");
        TxtSmallCard.text = (chestPopValue.Count - popValueIndex).ToString();
    }
    
    public void OpenRewardPanel(ChestPopValue value, Action openOverCallback)
    {
        this.ChestRewardPanel.Open(value.RewardType,value.Id,value.AddNum,openOverCallback,Vector3.zero);
    }
}
