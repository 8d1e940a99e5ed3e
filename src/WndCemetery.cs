using System.Collections.Generic;
using UnityEngine;

// 公共墓场ui
public class WndCemetery : BaseWndSingleton<WndCemetery, WndCemeteryMono>
{
    /// <summary>
    /// Set through SetData; in select mode closing the window advances the day.
    /// </summary>
    public bool selectToAlive; // 是否用于选择【 是，可选中复活 否，仅可查看 】

    GameobjectPool pool;
    protected List<BaseCardItem> items = new List<BaseCardItem>();

    // 数据来源
    protected List<FightUnit> fightUnits = new List<FightUnit>();

    bool inited;
    BaseCardItemGlobal curItem;

    public override void OnInit(WndCemeteryMono _T2)
    {
        base.OnInit(_T2);

        CommonFunction.SetButtonClick(mono.Btn_Close, Invoke_Close);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        Init();

        // Takes the list of fallen units by reference, so later removals from UnitCemeterys show
        // up here.
        fightUnits = BasePrefData<FightData>.Instance.UnitCemeterys;

        Messenger.Broadcast("ON_OPEN_WNDCEMETERY");
    }
    // 可选择模式
    public void SetData(bool selectToAlive)
    {
        // Init is guarded, so the item pool is made only once even if OnOpen already ran it.
        Init();

        this.selectToAlive = selectToAlive;
        if (this.selectToAlive)
        {
            // In select mode the mask's click handler is removed, so clicking outside cannot
            // dismiss the window without choosing.
            GameObject.Destroy(mono.mask.GetComponent<MaskWndClick>());
        }
        FillGridData();
        UpdateUI();
    }

    public void UpdateUI()
    {       
        CommonFunction.SetTxt(mono.Text_Title, 10001);

        if (selectToAlive)
        {
            CommonFunction.SetTxt(mono.Text_Desc, 10006);
        }
        else
        {
            mono.Text_Desc.text = "";
        }
    }

    #region Close Invoke

    public void Invoke_Close(object obj)
    {
        if (selectToAlive)
        {
            // Closing in select mode first asks for confirmation, because it advances the day
            // without a revival.
            FightSceneUI.Ins.confirmPanel.Show(2200, CloseFinish);
        }
        else
        {
            OnClose();
        }
    }
    public void CloseFinish()
    {
        if (selectToAlive)
        {
            // The day advances and the stage window opens before this window is closed.
            BasePrefData<FightData>.Instance.NextDay();
            WndUtil.OpenWnd("WndStage", FightSceneUI.Ins.transform);
            WndStage.Instance.SetData(false, null);
        }
        OnClose();
    }
    //复活 
    private void Invoke_Alive()
    {
        // The unit is matched by UId against the live cemetery list and removed before it is
        // granted back.
        FightUnit unit = BasePrefData<FightData>.Instance.UnitCemeterys.Find((i) => i.UId == curItem.Unit.UId);
        BasePrefData<FightData>.Instance.UnitCemeterys.Remove(unit);

        FightSceneUI.Ins.GetNewCard(unit, CloseFinish);
    }
    #endregion

    public override void OnClose()
    {
        base.OnClose();

        Messenger.Broadcast("ON_CLOSE_WNDCEMETERY");

        // The window object is destroyed on every close, so the stored mono reference is cleared.
        GameObject.Destroy(mono.gameObject);
        mono = default(WndCemeteryMono);
        inited = false;
        items.Clear();
    }

    public void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        // Template for the pool; kept inactive under this window so it never shows itself.
        GameObject go = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/BaseCardItemGlobal"));
        go.transform.SetParent(mono.transform);
        go.SetActive(false);
        pool = new GameobjectPool(go);
        CommonFunction.SetButtonClick(mono.Btn_Close, Invoke_Close);
    }


    void FillGridData()
    {
        PoolClear();

        for (int i = 0; i < fightUnits.Count; i++)
        {
            BaseCardItemGlobal item = pool.GetObject().GetComponent<BaseCardItemGlobal>();
            item.SetData(fightUnits[i], ItemOnClick, item, mono.transform.parent, 0.7f);
            item.transform.SetParent(mono.Content);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            items.Add(item);
        }
    }

    void PoolClear()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                // Items go back to the pool before their own close runs; null entries are skipped.
                pool.AddPool(items[i].gameObject);
                items[i].OnClose();
            }
        }
        items.Clear();
    }


    void ItemOnClick(object obj)
    {
        if (!selectToAlive)
        {
            return;
        }
        curItem = obj as BaseCardItemGlobal;
        // The confirmation text takes the tapped card's name, and revival runs only on confirm.
        FightSceneUI.Ins.confirmPanel.Show(RefLanguageList.Instance.Get(10007, curItem.txtName.text), Invoke_Alive);
    }

}
