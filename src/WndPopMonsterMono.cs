using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View references for the encounter popup. Rewards tracks the spawned reward items so they can be
/// destroyed on refresh.
/// </summary>
public class WndPopMonsterMono : BaseMono
{
    public GameObject BossBac;
    public GameObject MonsterBac;
    public GameObject FightBtn;
    public TextMeshProUGUI TitleTxt;
    public GameObject ModelRoot;
    public GridLayoutGroup Grid;
    public GameObject RewardPref;
    public List<WndItemRewardMono> Rewards = new List<WndItemRewardMono>();
}
