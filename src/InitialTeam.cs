using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class InitialTeam : MonoBehaviour
{
    public GameObject btnClose;
    public TextMeshProUGUI txtClose;

    public Transform transGrid;

    void Awake()
    {
        CommonFunction.SetTxt(txtClose, 1023);
        btnClose.SetClickEvent(OnClose);
    }

    public void OnOpen()
    {
        FillData();
        btnClose.SetVisible(false);
        gameObject.SetActive(true);
    }

    RecruitItem[] items;

    void FillData()
    {
        if (items == null)
            items = transGrid.GetComponentsInChildren<RecruitItem>();

        // Only monsters costing 1 or 2 coins can appear in the starting team. If none qualify, the
        // Range call below gets an empty list.
        var list = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.FindAll(i => i.CastCoin < 3 && i.CastCoin > 0);

        var seq = DOTween.Sequence();
        for (int i = 0; i < items.Length; i++)
        {
            // Picks with replacement, so the same monster can fill more than one slot.
            var id = list[RandomTool.Range(0, list.Count)].ID;
            items[i].SetData(new FightUnit(id,1, BasePrefData<CardData>.Instance.Get(id).Lv, CardType.Monster));
        }

        // The grid pops in from zero scale after a 0.5 s delay. The close button stays hidden
        // until the tween completes, so the team cannot be confirmed mid-animation.
        transGrid.SetLocalScale(Vector3.zero);
        transGrid.DOScale(1, .3f).SetEase(Ease.OutBack).SetDelay(.5f).OnComplete(() =>
        {
            btnClose.SetVisible(true);
        });
    }

    // 角色已加入战斗，直接关闭 
    public void OnClose()
    {
        // Each drawn unit goes to the next free place. When no place is left, the unit is skipped
        // instead of failing.
        for (int i = 0; i < items.Length; i++)
        {
            var place = ((GameMode_GridBattle)GameMode_Base.Ins).GetAutoNextPlace(items[i].Data);
            if (place == null)
                continue;

            FightSceneUI.Ins.AddUnit(items[i].Unit, place.groupID);
        }
        
        gameObject.SetActive(false);
        FightSceneUI.Ins.EnterLevelStatus2(true);
    }
}
