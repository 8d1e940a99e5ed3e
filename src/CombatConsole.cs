using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class CombatConsole : MonoBehaviour
{
    public GameObject goReturn;
    public Image imgLevel;
    public TextMeshProUGUI txtLevel;

    [Space]
    public GameObject goBottom;
    public List<GameObject> CheckActive;
    public List<GameObject> CheckHide;
    public RectTransform CheckActiveObj;
    public RectTransform CheckHideObj;
    public Transform gridSkill;
    public Toggle toggleSkill;
    public TextMeshProUGUI TxtDaoJiShi;

    private bool isOn = false;
    private bool enableSkill = false;
    private Vector3 orgVector3;

    /// <summary>
    /// Clicking the visible "on" button turns auto skill off, and the other button turns it on; the
    /// choice is saved each time.
    /// </summary>
    public void Invoke_AutoSkill(object obj)
    {
        BasePrefData<MapRoleData>.Instance.AutoSkill = false;
        CheckClick(BasePrefData<MapRoleData>.Instance.AutoSkill, true);
        BasePrefData<MapRoleData>.Instance.Save(false);
    }

    public void Invoke_StopAutoSkill(object obj)
    {
        BasePrefData<MapRoleData>.Instance.AutoSkill = true;
        CheckClick(BasePrefData<MapRoleData>.Instance.AutoSkill,true);
        BasePrefData<MapRoleData>.Instance.Save(false);
    }


    public void CheckClick(bool isOn,bool fade)
    {
        this.isOn = isOn;
        ChangeCheckAnim(isOn,fade);
    }

    private void ChangeCheckAnim(bool isOn,bool fade)
    {
        // Running tweens are killed first so fast toggling never leaves two tweens moving one
        // button.
        CheckActiveObj.DOKill();
        CheckHideObj.DOKill();
        if (!fade)
        {
            // The current button sits at x 0 and the other is pushed 150 to the right.
            CheckActiveObj.anchoredPosition3D = isOn ? new Vector3(0f,0f,0f) : new Vector3(150f,0f,0f);
            CheckHideObj.anchoredPosition3D = !isOn ? new Vector3(0f,0f,0f) :  new Vector3(150f,0f,0f);
            return;
        }
        Vector3 pos = isOn ? new Vector3(0f,0f,0f) : new Vector3(150f,0f,0f);
        CheckActiveObj.DOAnchorPos3D(pos,0.6f);

        pos = !isOn ? new Vector3(0f,0f,0f) : new Vector3(150f,0f,0f);
        CheckHideObj.DOAnchorPos3D(pos,0.6f);

        // The button sliding in is put last so it draws on top while the tweens run.
        if (isOn)
        {
            CheckHideObj.SetAsLastSibling();
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
        }
        else
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Cancle);
            CheckActiveObj.SetAsLastSibling();
        }
    }

    private void Awake()
    {
        goReturn.SetClickEvent(PauseOnClick);
        goReturn.gameObject.SetActive(false);

        RefreshGold();
        RefreshLevel();
        // Restores the saved auto-skill state with no animation or sound.
        CheckClick(BasePrefData<MapRoleData>.Instance.AutoSkill , false);
        CommonFunction.SetButtonClick(CheckActiveObj.gameObject, Invoke_AutoSkill);
        CommonFunction.SetButtonClick(CheckHideObj.gameObject, Invoke_StopAutoSkill);

        TxtDaoJiShi.gameObject.SetActive(false);
        Messenger.AddListener("START_DAOJISHI", OnStartDaoJiShi);
        Messenger.AddListener("END_DAOJISHI", OnEndDaoJiShi);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("START_DAOJISHI", OnStartDaoJiShi);
        Messenger.RemoveListener("END_DAOJISHI", OnEndDaoJiShi);
    }

    public void RefreshGold()
    {
    }

    public void RefreshLevel()
    {
        txtLevel.text = BasePrefData<FightData>.Instance.Level.ToString() + "-" + BasePrefData<FightData>.Instance.Day.ToString();
    }

    public void LevelTransition(bool toNight, TweenCallback OnComplete = null)
    {
        if (!toNight)
        {
            // The level text is rewritten once the image is below half alpha, so the change is
            // hidden by the fade.
            imgLevel.DOFade(toNight ? 1f : 0f, FightSceneUI.Ins.duration).OnUpdate(() =>
            {
                if (imgLevel.color.a < 0.5f)
                {
                    RefreshLevel();
                }
            }).OnComplete(OnComplete);
        }
    }

    public void PauseOnClick()
    {
        // Quitting is blocked while watching a stage.
        if (GameControl.Instance.WatchingStage) return;
        FightSceneUI.Ins.confirmPanel.Show(2084, () =>
        {
            SingletonManager.Ins.ExitGame(true);
            TapDBManager.Instance.OnEvent("战斗：战斗取消", new Dictionary<string, object>()
            {
                { "章节",BasePrefData<FightData>.Instance.Level.ToString()},
                { "层",BasePrefData<FightData>.Instance.Day.ToString()},
                { "取消位置","战斗中"},
            });
            TDGAMission.OnFailed(BasePrefData<FightData>.Instance.Level.ToString("D2") + "-" + BasePrefData<FightData>.Instance.Day.ToString("D2"), "主动退出");
        });
    }
    
    List<SkillButtonBase> skillButtons = new List<SkillButtonBase>();
    public void FillSkillGrid()
    {
        MasterSkillButton.Selected = null;
        var list = BasePrefData<FightData>.Instance.UnitBag.FindAll(i => i.CardType == CardType.Skill);
        // With this config switch on, every skill with ID above 10000 missing from the bag is
        // added at its initial level.
        if (GameConfig.Instance.战斗技能卡牌全开启)
        {
            var skillCount = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.FindAll(i => i.ID > 10000);
            for (int i = 0; i < skillCount.Count; i++)
            {
                if (list.Find(f => f.Id == skillCount[i].ID) == null)
                {
                    //存在未开启的技能，自动补充
                    FightUnit tempUnit = new FightUnit(skillCount[i].ID, 1, skillCount[i].InitialLevel, CardType.Skill); ;
                    list.Add(tempUnit);
                }
            }
        }
        // The skill IDs are collected in grid order and handed to the grid battle mode, which must
        // be the active mode.
        var skillIds = new int[list.Count];
        for (int i = 0; i < skillIds.Length; i++)
        {
            SkillButtonBase item = CommonFunction.GetNewItem(ref skillButtons, i, gridSkill);
            SkillConfigData data = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(list[i].Id);
            var cardLv = BasePrefData<CardData>.Instance.Get(data.ID).Lv;
            // Skills never levelled by the player use their config initial level.
            if (cardLv <= 0)
                cardLv = data.InitialLevel;
            item.Init(data, cardLv);
            item.gameObject.SetActive(true);
            skillIds[i] = data.ID;
        }
        var gridBattle = GameMode_Base.Ins as GameMode_GridBattle;
        gridBattle.InitSkillComponent(skillIds);
    }

    public void EnableSkill(bool value)
    {
        enableSkill = value;
        float h = (goBottom.transform as RectTransform).sizeDelta.y;
        if (value)
        {
            FillSkillGrid();
            goBottom.transform.GetChild(0).DOLocalMoveY(h * 0.5f, 0.5f, true);
            toggleSkill.transform.DOLocalMove(orgVector3, 0.5f);
        }
        else
        {
            // The toggle's first resting position is stored once, before the first shift right, so
            // enabling can move it back there.
            if (orgVector3 == Vector3.zero)
            {
                orgVector3 = toggleSkill.transform.localPosition;
            }
            goBottom.transform.GetChild(0).SetLocalPosition(Vector3.down * h);
            // Each disable shifts it another 140 right; enabling tweens it back to the stored
            // spot.
            toggleSkill.transform.localPosition += Vector3.right * 140f;
        }
        BasePrefData<FightData>.Instance.UnitBag.FindAll(i => i.CardType == CardType.Skill);
    }


    ScrollRect scroll;
    public void DisableSkillScroll(bool value)
    {
        if(scroll == null)
        {
            scroll = gameObject.GetComponentInChildren<ScrollRect>();
        }
        
        if(scroll)
        {
            scroll.enabled = !value;
        }
    }

    public void EnableChoices(bool value)
    {
        if (value)
        {
            RefreshLevel();
            WndEvent.Instance.OnOpen();
        }
        else
        {
            WndEvent.Instance.OnClose();
        }
    }

    public void DissolveChoice(Action cb)
    {
        WndEvent.Instance.Transition(cb);
    }

    public void RefreshChoice(bool all = false)
    {
        BasePrefData<FightData>.Instance.RefreshEvent(0);
        BasePrefData<FightData>.Instance.RefreshEvent(1);
        BasePrefData<FightData>.Instance.RefreshEvent(2);
    }

    public void Update()
    {
        if(isOn && enableSkill)
        {
            AutoUseSkill();
        }

        if(GameControl.Instance.daoJiShi)
        {
            UpdateDaoJiShi();
        }
    }

    protected float m_useTick = 0f;
    protected Collider[] m_results;
    protected List<Unit> m_targets;
    protected int m_count;
    protected Vector3 m_target;

    protected void AutoUseSkill(float tick = 0.5f)
    {
        // Outside a running battle the timer resets to 0.5 s, so the first auto cast waits that
        // long after the battle starts.
        if (GameMode_Base.Ins?.battleState != BattleState.Running)
        {
            m_useTick = 0.5f;
            return;
        }

        if (m_useTick > 0)
        {
            m_useTick -= Time.deltaTime;
        }else
        {
            m_count = 0;
            Vector3 result = Vector3.zero;
            foreach (var item in skillButtons)
            {
                if(!item.IsCD)
                {
                    // Only skills aimed at a whole side are auto-cast; any other target type stops
                    // the whole pass until next frame.
                    if (item.Data.DamageTarget == SkillDamageTarget.PlayerAll)
                    {
                        m_targets = RoomDataManager.Ins.GetAtkTargetUnitList(UnitType.Enemy);
                    }else if(item.Data.DamageTarget == SkillDamageTarget.ComputerAll)
                    {
                        m_targets = RoomDataManager.Ins.GetAtkTargetUnitList(UnitType.Player);
                    }
                    else
                    {
                        return;
                    }
                    foreach (var target in m_targets)
                    {
                        var result1 = GetNearestUnit(target, m_targets, item.Data.SkillRange, ref result);
                        // Keeps the target whose circle of SkillRange covers the most units, so
                        // area skills hit as many as they can.
                        if (result1 > m_count && item.Data.CanAutoUse(target))
                        {
                            m_target = result;
                            m_count = result1;
                        }
                    }

                    if (m_count != 0)
                    {
                        (item as MasterSkillButton).UseSkill(m_target);
                        // After a cast the next try waits tick seconds; only one skill fires per
                        // pass.
                        m_useTick = tick;
                        break;
                    }
                }
                
            }
        }
        
    }

    /// <summary>
    /// Counts other units within range of target and returns an aim point. Example: one neighbour
    /// at (4,0,0) near a target at (0,0,0) gives count 1 and aim (2,0,0).
    /// </summary>
    private int GetNearestUnit(Unit target, List<Unit> team, float range, ref Vector3 pos)
    {
        var count = 0;
        var dis = 0f;
        foreach(Unit other in team)
        {
            if(target != other)
            {
                dis = Vector3.Distance(target.transform.position, other.transform.position);
                if(dis <= range)
                {
                    count++;

                    // Units on the exact same spot count but don't move the aim point.
                    if (dis > 0f)
                    {
                        pos = other.transform.position;
                    }
                }
            }
        }

        if (count == 0)
        {
            // A lone target still counts as 1 so it can be hit, aiming at itself.
            ++count;
            pos = target.transform.position;
        }
        else
        {
            pos = (pos + target.transform.position) * 0.5f;
        }
        return count;
    }

    public void UpdateDaoJiShi()
    {
        // The countdown shows whole seconds, truncated: 3.9 shows as 3.
        TxtDaoJiShi.text = ((int)GameControl.Instance.DaoJiShiTiming).ToString();
    }

    private void OnStartDaoJiShi()
    {
        TxtDaoJiShi.gameObject.SetActive(true);
    }
    private void OnEndDaoJiShi()
    {
        TxtDaoJiShi.gameObject.SetActive(false);
    }
}
