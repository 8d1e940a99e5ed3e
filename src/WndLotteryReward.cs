using TMPro;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward popup; the close callback fires once and is then cleared.
/// </summary>
public class WndLotteryReward : MonoBehaviour
{
    public GameObject BtnOk;
    public TextMeshProUGUI TxtTitle;
    public TextMeshProUGUI TxtBtnOk;
    public WndItemRewardMono wndItem;
    public Callback _closeCallBack;

    RewardData _reward;
    int _rewardParamAdd;
    void Start()
    {
        // Listener is set in Start, so a click before the first frame has no effect.
        CommonFunction.SetButtonClick(BtnOk, ClickOk);
    }
    public void OnOpen(RewardData reward, int addCount, Callback closeCallBack)
    {
        _reward = reward;
        _rewardParamAdd = addCount;
        this.gameObject.SetActive(true);
        CommonFunction.SetTxt(TxtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2085));
        CommonFunction.SetTxt(TxtBtnOk, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1108));
        wndItem.SetData(reward, true, addCount, "");
        _closeCallBack = closeCallBack;
    }
    void ClickOk(object go)
    {
        // The popup is hidden before the callback runs, so the callback may open it again.
        this.gameObject.SetActive(false);

        if (_closeCallBack != null)
        {
            Callback cb = _closeCallBack;
            _closeCallBack = null;
            cb();
        }
    }
}
