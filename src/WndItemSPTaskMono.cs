using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class WndItemSPTaskMono : MonoBehaviour
{
    public Image imgBg;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtDesc;

    public Slider slider;
    public TextMeshProUGUI txtProgress;

    [Space(10)]
    public GameObject goGet;
    public GameObject goMask;
    public TextMeshProUGUI txtReward;
    public TextMeshProUGUI txtNumber;
    public TextMeshProUGUI txtState;
    public GameObject goGetTip;//激励特效

    [Space(10)]
    public GameObject goRecved;
    public TextMeshProUGUI txtRecved;

    SeasonPass.SeasonTask info;

    public SeasonPass.SeasonTask Info { get { return info; } }

    private int taskId;

    public GameObject mask;

    private void Awake()
    {
        CommonFunction.SetButtonClick(goGet, RecvOnClick);
        goGetTip.SetVisible(false);

    }

    /// <summary>
    /// A null task or task without Data is ignored, and the previous display stays. taskId is reset
    /// so only a claimable task arms the button.
    /// </summary>
    public void SetData(SeasonPass.SeasonTask info)
    {
        if (info == null || info.Data == null)
            return;
        this.info = info;
        taskId = 0;
        CommonFunction.SetTxt(txtName, info.Data.GetName());
        CommonFunction.SetTxt(txtDesc, info.Data.GetDesc());

        CommonFunction.SetTxt(txtProgress, string.Format("{0}/{1}", info.Num, info.Data.Num));
        // Fraction of the target reached. A target of 0 divides as float, which gives NaN or
        // infinity, not an exception.
        slider.value = (float)info.Num / info.Data.Num;

        // Status 2 means claimed, 1 means ready to claim, and any other value means in progress.
        if (info.Status == 2)//已领取
        {
            goRecved.SetVisible(true);
            CommonFunction.SetTxt(txtRecved, 2120);

            goGet.SetVisible(false);
            goRecved.SetGray(true);
            mask.SetVisible(true);
        }
        else
        {
            goRecved.SetVisible(false);
            CommonFunction.SetTxt(txtReward, 2119);
            CommonFunction.SetTxt(txtNumber, string.Concat("x", info.Data.RewardPoints));
            if (info.Status == 1)
            {
                CommonFunction.SetTxt(txtState, 2121);
                goMask.SetVisible(false);
                // Only here does taskId become nonzero, which is what lets RecvOnClick claim.
                taskId = info.Id;
                goGet.SetGray(false);
            }
            else
            {
                CommonFunction.SetTxt(txtState, 2122);
                goMask.SetVisible(true);
                goGet.SetGray(true);
            }
            goGet.SetVisible(true);
            mask.SetVisible(false);
        }
    }

    private void RecvOnClick(object obj)
    {
        // An unfinished task only plays the fail sound. Data is not redrawn here, so taskId stays
        // set until a SetData runs.
        if (taskId > 0)
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
            BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.PlayTaskRewardAni(goGet.transform);
            BasePrefData<SeasonPass>.Instance.GetTaskReward(taskId);
        }
        else
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
        }
    }
}
