using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug panel for one side of the grid battle; UnitType picks which side its buttons act on, and
/// curStar cycles 1..3 for units it creates.
/// </summary>
public class FightTestBtnPanel : MonoBehaviour
{
    public Text TxtStar;
    protected int curStar = 1;
    public GameObject ClearBtn;
    public GameObject CreateBtn;
    public GameObject RemoveBtn;

    public GameObject ShowHpBtn;
    public GameObject HideHpBtn;

    public GameObject SetStarBtn;
    public UnitType UnitType;

    public Toggle FloatBloodToggle;

    protected WndFightTest manager;
    public void Init(WndFightTest manager)
    {
        this.manager = manager;
        RefreshStarBtn();

        // Assumes FloatingBloodFlag already holds an entry for this UnitType; the indexer throws
        // otherwise.
        FloatBloodToggle.isOn = FloatingBloodManager.Instance.FloatingBloodFlag[UnitType];
        // Init runs on every OnOpen of the window, so each open adds another listener to the
        // toggle.
        FloatBloodToggle.onValueChanged.AddListener(Invoke_Toggle);
    }
    void Awake()
    {
        CommonFunction.SetButtonClick(this.ClearBtn, OnClearBtn);
        CommonFunction.SetButtonClick(this.CreateBtn, OnCreateBtn);
        CommonFunction.SetButtonClick(this.RemoveBtn, OnRemoveBtn);

        CommonFunction.SetButtonClick(this.ShowHpBtn, OnShowHpBtn);
        CommonFunction.SetButtonClick(this.HideHpBtn, OnHideHpBtn);

        CommonFunction.SetButtonClick(this.SetStarBtn, OnSetStarBtn);

    }

    /// <summary>
    /// Own units are cleared by emptying their grid cells; enemies are removed from their placement
    /// and then killed.
    /// </summary>
    public virtual void OnClearBtn(object obj)
    {
        if (this.UnitType == UnitType.Player)
        {
            List<Unit> units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType);
            for (int i = 0; i < units.Count; i++)
            {
                (GameMode_Base.Ins as GameMode_GridBattle).RefreshUnitGrid(null, units[i].FightUnit.Pos);
            }
        }
        else
        {
            List<Unit> units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType);
            for (int i = 0; i < units.Count; i++)
            {
                (GameMode_Base.Ins as GameMode_GridBattle).RemoveEnemyPlace(units[i].UnitProperty.FightUnit.Pos);
                // Which list NewDie affects is not shown here; if it removes the unit from this
                // same list, the forward loop skips entries.
                units[i].NewDie();
            }
        }
    }

    /// <summary>
    /// The picker is shared by both panels; the callback routes the chosen card back to this
    /// panel's side.
    /// </summary>
    public virtual void OnCreateBtn(object obj)
    {
        manager.mono.SelectCardPanel.Open(UnitType, curStar, OnCreate);
    }
    public void OnCreate(BaseCardItem item)
    {
        if (UnitType == UnitType.Player)
        {
            // AddUnit can refuse, and the hint only shows on success.
            if (FightSceneUI.Ins.AddUnit(item.Unit, 2301, true))
            {
                BaseWndSingleton<WndHint, WndHintMono>.Instance.Show("创建成功！");
            }
        }
        else
        {
            GameMode_GridBattle gameMode_GridBattle = GameMode_Base.Ins as GameMode_GridBattle;
            // Enemies are reset to the level from the monster table before spawning, whatever
            // level the card showed.
            MonsterData mosterdata = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(item.Unit.Id);
            item.Unit.Level = mosterdata.InitialLevel;
            gameMode_GridBattle.SpawnOneEnemy(item.Unit, true);
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show("创建成功！");
        }
    }

    /// <summary>
    /// Removes only the last unit in the list, and does nothing when the list is empty.
    /// </summary>
    public virtual void OnRemoveBtn(object obj)
    {
        List<Unit> units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType);
        if (units.Count <= 0)
            return;

        if (this.UnitType == UnitType.Player)
        {
            (GameMode_Base.Ins as GameMode_GridBattle).RefreshUnitGrid(null, units[units.Count - 1].FightUnit.Pos);
        }
        else
        {
            (GameMode_Base.Ins as GameMode_GridBattle).RemoveEnemyPlace(units[units.Count - 1].UnitProperty.FightUnit.Pos);
            units[units.Count - 1].NewDie();
        }
    }

    public virtual void Invoke_Toggle(bool isOn)
    {
        FloatingBloodManager.Instance.FloatingBloodFlag[UnitType] = isOn;
    }

    public virtual void OnShowHpBtn(object obj)
    {
    }

    public virtual void OnHideHpBtn(object obj)
    {
    }

    public virtual void OnSetStarBtn(object obj)
    {
        // Cycles 1 -> 2 -> 3 -> 1: 3 % 3 + 1 = 1.
        this.curStar = this.curStar % 3 + 1;
        this.RefreshStarBtn();
    }
    public void RefreshStarBtn()
    {
        this.TxtStar.text = "*" + this.curStar;
    }
}
