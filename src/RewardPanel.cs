using System.Collections.Generic;
using UnityEngine;

public class RewardPanel : MonoBehaviour
{
    public Transform tranRewards;

    List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();
    List<RewardData> lstData = new List<RewardData>();
    /// <summary>
    /// Reuses pooled tiles by index and hides any left over, so a shorter reward list leaves no
    /// stale tiles.
    /// </summary>
    public void SetData(string rewards)
    {
        lstData.Clear();
        var list = ValueParseTool.ToInts(rewards, ';');
        foreach (var id in list)
        {
            var data = RefRewardList.Instance.Get(id);
            if (data != null)
            {
                lstData.Add(data);
            }
        }
        for (int i = 0; i < lstData.Count; i++)
        {
            WndItemRewardMono big = CommonFunction.GetNewItem(ref lstReward, i, tranRewards);
            big.SetData(lstData[i], true);
            big.gameObject.SetActive(true);
        }

        for (int i = lstData.Count; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }
}
