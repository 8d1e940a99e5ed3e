/*
 * Shows the level reached, then plays that level's rewards one at a time through
 * GameControl.ShowLevelUpRewardPanel, with each reward's completion callback starting the next.
 * When none remain, the panel closes itself, runs the caller's callback and then
 * GameControl.TriggerLevelUpLogic. The static OpeningLevelUpPanel flag stays raised for the whole
 * sequence.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LevelUpPanel : MonoBehaviour
{
    public GameObject CloseBtn;
    public TextMeshProUGUI TxtLv;

    private List<int> remindRewards = new List<int>();

    private bool canClick = false;
    private bool overing = false;
    /// <summary>
    /// After each reward finishes, overing starts a timer in Update that raises canClick once 0.4
    /// seconds have passed.
    /// </summary>
    private float overTiming = 0;

    private void Awake()
    {
        CommonFunction.SetButtonClick(CloseBtn, Invoke_Close);
    }

    public static bool OpeningLevelUpPanel = false;

    private Action closeCallback;
    public void Open(int lv, Action closeCallback)
    {
        TxtLv.text = lv.ToString();
        OpeningLevelUpPanel = true;
        this.closeCallback = closeCallback;
        gameObject.SetActive(true);

        // RewardIds is a '|'-separated id list, e.g. "12|7" gives [12, 7]; int.Parse throws on any
        // part that is not a number.
        var levelData = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.refList.Find(o => o.Id == lv);
        string[] split = (levelData == null || string.IsNullOrEmpty(levelData.RewardIds)) ? new string[0] : levelData.RewardIds.Split('|');
        remindRewards.Clear();
        for (int i = 0; i < split.Length; i++)
        {
            remindRewards.Add(int.Parse(split[i]));
        }
        canClick = false;
        overing = false;
        overTiming = 0;
        CloseBtn.gameObject.SetActive(false);
        PlayNextReward();
    }

    private void PlayNextReward()
    {
        if (remindRewards.Count <= 0)
        {
            canClick = true;
            Invoke_Close(null);
            return;
        }

        canClick = false;
        overing = false;
        overTiming = 0;
        // Rewards are taken from the end of the list, so for "12|7" reward 7 plays before reward
        // 12.
        int r = remindRewards[remindRewards.Count - 1];
        remindRewards.RemoveAt(remindRewards.Count - 1);
        GameControl.Instance.ShowLevelUpRewardPanel(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(r), delegate
        {
            overing = true;
            overTiming = 0;
            PlayNextReward();
        });
    }

    private void Update()
    {
        if (overing)
        {
            overTiming += Time.deltaTime;
            if (overTiming >= 0.4f)
            {
                canClick = true;
                overing = false;
            }
        }
    }

    /// <summary>
    /// Runs whether the list ran out or the close button was pressed, and GameControl's level-up
    /// logic always runs after the caller's callback.
    /// </summary>
    private void Invoke_Close(object obj)
    {
        gameObject.SetActive(false);
        OpeningLevelUpPanel = false;

        if (closeCallback != null)
        {
            closeCallback();
        }

        GameControl.Instance.TriggerLevelUpLogic();
    }
}
