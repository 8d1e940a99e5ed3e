using System.Collections.Generic;

/// <summary>
/// Raises gold rewards by Value1 percent.
/// </summary>
public class GameEventAddGold : BaseGameEvent
{
    int rate;
    public override void OnEnter()
    {
        base.OnEnter();
        // rate is only set in OnEnter; before that it is 0 and the rewards are left unchanged.
        this.rate = this.data.Value1;
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void OnInit(GameEventConfigData data, GameEventManager manager)
    {
        base.OnInit(data, manager);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void AddGameEventReward(List<RewardData> rewardDatas)
    {
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            if (rewardDatas[i].RewardType == (int)RewardType.Gold)
            {
                // The result is truncated: rate 15 on 7 gold gives (int)8.05 = 8. RewardParam must
                // parse as an int, or this throws.
                rewardDatas[i].RewardParam = ((int)((1 + rate * 0.01f) * int.Parse(rewardDatas[i].RewardParam))).ToString();
            }
        }
    }

    public override string GetTip()
    {
        return $"<color=#00ff00> +{rate}%</color>";
    }
}
