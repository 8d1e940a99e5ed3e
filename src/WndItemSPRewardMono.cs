using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using TMPro;

/// <summary>
/// One row of the season pass: a paid and a free reward for the level in Data.ID. All claimed, lock
/// and claimable markers are rebuilt from saved pass state on every SetData.
/// </summary>
public class WndItemSPRewardMono : MonoBehaviour
{
    public GameObject Root;

    public GameObject goPurchase;
    public GameObject itemPurchase;
    public Image ImgPurchaseIcon;
    public TextMeshProUGUI ImgPurchaseNum;
    public TextMeshProUGUI txtTitlePurchase;
    public GameObject goLockPurchase;//付费是否解锁
    public GameObject goRecvPurchase;//付费是否领取
    public GameObject goRedPointPurchase;//付费是否可以领取

    public GameObject goFx;

    [Space(10)]
    public GameObject goFree;
    public GameObject itemFree;
    public Image ImgFreeIcon;
    public TextMeshProUGUI ImgFreeNum;
    public TextMeshProUGUI txtTitleFree;
    public GameObject goRecvFree;//免费是否领取
    public GameObject goRedPointFree;//免费是否可以领取

    [Space(10)]
    public Image imgLevel;
    public TextMeshProUGUI txtLevel;

    [Space(10)]
    public GameObject goSplit;
    public GameObject goRecvTip;

    public SeasonPassData Data { get; private set; }
    /// <summary>
    /// 付费是否领取
    /// </summary>
    public bool IsPurchaseRecved { get { return BasePrefData<SeasonPass>.Instance.IsRewardRecved(Data.ID, true); } }
    /// <summary>
    /// 免费是否领取
    /// </summary>
    public bool IsFreeRecved { get { return BasePrefData<SeasonPass>.Instance.IsRewardRecved(Data.ID, false); } }

    private void Awake()
    {
        CommonFunction.SetButtonClick(goPurchase, PurchaseReward1OnClick);
        CommonFunction.SetButtonClick(goFree, FreeRewardOnClick);

    }

    public void SetData(SeasonPassData data)
    {
        Data = data;

        if (data.ID > 0)
        {
            // Groups levels into bands of Part levels for the level badge sprite. With Part 10,
            // levels 1-10 use SP_Level1 and level 11 uses SP_Level2.
            int index = Mathf.CeilToInt((float)data.ID / BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Part);
            CommonFunction.SetTxt(txtLevel, data.ID.ToString());

            // The split shows between the reached level and the next one. Because this runs only
            // when ID > 0, it is left as it was when the row is reused for an ID of 0 or less.
            goSplit.SetVisible(ShowSplit(data.ID));

            imgLevel.SetSprite("SeasonPass", string.Concat("SP_Level", index));
        }
        else
        {
            // Rows with ID of 0 or less show fixed column titles instead of a level badge.
            CommonFunction.SetTxt(txtTitlePurchase, 2124);
            CommonFunction.SetTxt(txtTitleFree, 2125);
        }

        var reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.Reward);
        if (reward != null)
        {
            // Chests have no count, so the number is hidden and the icon is moved to fill the
            // space. The offset must be put back to zero in the other branch, because rows are
            // refreshed in place.
            if (reward.RewardType == (int)RewardType.NewChest)
            {
                ImgPurchaseNum.gameObject.SetActive(false);
                ImgPurchaseIcon.transform.localPosition = new Vector3(13, 26, 0);
                if (IsPurchaseRecved)
                {
                    // Icon holds "atlas|sprite". A claimed chest uses the same pair with "_Open"
                    // added to both parts. A value without '|' makes v[1] throw.
                    string[] v = reward.Icon.Split('|');
                    ImgPurchaseIcon.SetSprite(v[0] + "_Open", v[1] + "_Open");
                }
                else
                {
                    string[] v = reward.Icon.Split('|');
                    ImgPurchaseIcon.SetSprite(v[0], v[1]);
                }
            }
            else
            {
                ImgPurchaseNum.gameObject.SetActive(true);
                ImgPurchaseNum.text = reward.RewardParam;
                ImgPurchaseIcon.transform.localPosition = new Vector3(0, 0, 0);

                string[] v = reward.Icon.Split('|');
                ImgPurchaseIcon.SetSprite(v[0], v[1]);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Reward Id " + Data.Reward + "不存在");
        }

        reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.FreeReward);
        if (reward != null)
        {
            if (reward.RewardType == (int)RewardType.NewChest)
            {
                ImgFreeNum.gameObject.SetActive(false);
                ImgFreeIcon.transform.localPosition = new Vector3(13, 26, 0);
                if (IsFreeRecved)
                {
                    string[] v = reward.Icon.Split('|');
                    ImgFreeIcon.SetSprite(v[0] + "_Open", v[1] + "_Open");
                }
                else
                {
                    string[] v = reward.Icon.Split('|');
                    ImgFreeIcon.SetSprite(v[0], v[1]);
                }
            }
            else
            {
                ImgFreeNum.gameObject.SetActive(true);
                ImgFreeNum.text = reward.RewardParam;
                ImgFreeIcon.transform.localPosition = new Vector3(0, 0, 0);

                string[] v = reward.Icon.Split('|');
                ImgFreeIcon.SetSprite(v[0], v[1]);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Reward Id " + Data.FreeReward + "不存在");
        }

        // Marker order matters: the red points read goRecv*.activeSelf. These must be set first,
        // or the red points would use the previous refresh's state.
        goLockPurchase.SetVisible(!BasePrefData<SeasonPass>.Instance.UnLock);
        goRecvPurchase.SetVisible(IsPurchaseRecved);
        goRecvFree.SetVisible(IsFreeRecved);
        goRedPointFree.SetVisible(!goRecvFree.activeSelf && BasePrefData<SeasonPass>.Instance.Lv >= Data.ID);
        // The paid reward can be claimed only when the level is reached, it is unclaimed and the
        // pass is unlocked.
        goRedPointPurchase.SetVisible(!goRecvPurchase.activeSelf && BasePrefData<SeasonPass>.Instance.Lv >= Data.ID && BasePrefData<SeasonPass>.Instance.UnLock);
        goRecvTip.SetVisible(goRedPointFree.activeSelf || goRedPointPurchase.activeSelf);

        goFx.SetVisible(!string.IsNullOrEmpty(data.Tip));
    }

    /// <summary>
    /// True when index is the first level not yet reached. It is also true on the player's own
    /// level when lv equals the list count minus one.
    /// </summary>
    private bool ShowSplit(int index)
    {
        int lv = BasePrefData<SeasonPass>.Instance.Lv;
        if (lv == index - 1)
        {
            return true;
        }
        if (lv == BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.refList.Count - 1 && lv == index)
            return true;
        return false;
    }

    /// <summary>
    /// The click order is: locked pass opens the unlock window, claimed does nothing, reached level
    /// claims, and an unreached chest opens a preview.
    /// </summary>
    private void PurchaseReward1OnClick(object obj)
    {
        if (!BasePrefData<SeasonPass>.Instance.UnLock)
        {
            BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>.Instance.OnOpen();
            return;
        }
        if (IsPurchaseRecved)
            return;
        if (BasePrefData<SeasonPass>.Instance.Lv >= Data.ID)
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(goPurchase.transform.position, false);
            BasePrefData<SeasonPass>.Instance.GetSeasonReward(Data.ID, true, "付费通行证");

            // Redraws this row at once so the claimed marker and open chest icon show.
            SetData(Data);
        }
        else
        {
            // Unlike SetData, this has no null check, so a missing reward id throws here.
            var rewardData = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.Reward);
            if (rewardData.RewardType == (int)RewardType.NewChest)
            {
                BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.NewChestPanel.Open(rewardData, itemPurchase.transform.position);
            }
        }
    }

    /// <summary>
    /// Same flow as the paid click, without the unlock gate.
    /// </summary>
    private void FreeRewardOnClick(object obj)
    {
        if (IsFreeRecved)
            return;

        if (BasePrefData<SeasonPass>.Instance.Lv >= Data.ID)
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(goFree.transform.position, false);
            BasePrefData<SeasonPass>.Instance.GetSeasonReward(Data.ID, false, "免费通行证");

            SetData(Data);
        }
        else
        {
            var rewardData = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.FreeReward);
            if (rewardData.RewardType == (int)RewardType.NewChest)
            {
                BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.NewChestPanel.Open(rewardData, itemFree.transform.position);
            }
        }
    }

    public void Refresh()
    {
        if (Data != null)
            SetData(Data);
    }
}
