using System.Collections.Generic;
using UnityEngine;

public class RecruitPanel : MonoBehaviour
{
    public GameObject btnClose;
    private List<FightUnit> units = new List<FightUnit>();

    public static RecruitPanel Instance;

    public PreBattlePanel PreBattlePanel;
    public SelectCardPanel SelectCardPanel;
    public AllAliveCardPanel AllAliveCardPanel;
    public BottomExtPanel BottomExtPanel;

    public int Cost_Refresh { get; private set; }
    public int Cost_FreeCount { get; private set; }

    void Awake()
    {
        // The static Instance is overwritten by the most recent Awake, so only one live panel is
        // expected.
        Instance = this;
        btnClose.SetClickEvent(CloseOnClick);
        AllAliveCardPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/AllAliveCardPanel"), transform).GetComponent<AllAliveCardPanel>();
        AllAliveCardPanel.transform.localPosition = Vector3.zero;
        AllAliveCardPanel.Init(0.7f, 127f);

        BottomExtPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/BottomExtPanel"), transform).GetComponent<BottomExtPanel>();
        (BottomExtPanel.transform as RectTransform).anchoredPosition = Vector3.zero;
        BottomExtPanel.Init("EventUIItem");

        SelectCardPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/SelectCardPanel"), transform).GetComponent<SelectCardPanel>();
        SelectCardPanel.transform.localPosition = Vector3.zero;

        GameConfig.Instance.TestFightCard();
        AllAliveCardPanel.Refresh();
        BottomExtPanel.RefreshItems();

        TapDBManager.Instance.OnEvent("战斗：进入章节地图", new Dictionary<string, object>()
                {
                    { "章节", BasePrefData<FightData>.Instance.Level.ToString() } });
    }
    void CloseOnClick()
    {
        if (GameControl.Instance.WatchingStage) return;
        FightSceneUI.Ins.confirmPanel.Show(2084, () =>
        {
            SingletonManager.Ins.ExitGame(true);
            TapDBManager.Instance.OnEvent("战斗：战斗取消", new Dictionary<string, object>()
                {
                    { "章节", BasePrefData<FightData>.Instance.Level.ToString() },
                    { "层", BasePrefData<FightData>.Instance.Day.ToString() },
                    { "取消位置", "地图中" },
                });
        });
    }

    public void OnOpen()
    {
        Cost_Refresh = 0;
        // 999 acts as an effectively unlimited number of free refreshes.
        Cost_FreeCount = 999;
        gameObject.SetVisible(true);
    }

    public void OnEnterStage()
    {
        gameObject.SetActive(true);
        btnClose.SetActive(true);
        PreBattlePanel.OnClose();
        SelectCardPanel.OnClose();
        AllAliveCardPanel.OnOpen();
        AllAliveCardPanel.OnClose();
        // Entering battle is deferred by 0.01 s, so it runs after the panel toggles above have
        // taken effect.
        Valnotia.Timer.TimerManager.Instance.Excute(0.01f, () =>
        {
            this.OnStageToEnterBattle();
            AudioManager.Instance.PlaySound("fx_SCastEffB_dingshenshu");
            Debug.LogError("TODO直接战斗");
        });
        GuideManager.Instance.TriggerLargeGuide(401);
    }

    // 主角 node 进入到战斗界面 - 会直接调用到 
    public void OnStageToEnterBattle()
    {
        Debug.LogError("从选关进入到战斗的调用");
        gameObject.SetActive(true);
        btnClose.SetActive(false);
        PreBattlePanel.OnOpen();
        SelectCardPanel.OnClose();
        AllAliveCardPanel.OnClose();
        var mode = ((GameMode_GridBattle)GameMode_Base.Ins);
        mode.AllowMoveUnit(true);

        GameEventManager.Instance.OnStageToEnterBattle();
        mode.StartRecordResume();
        // Fighting is set only after move permission and resume recording are in place.
        GameModel.Instance.Fighting = true;

        // The mission name is the level and day, each zero-padded to two digits. Level 3, day 7
        // gives "03-07".
        TDGAMission.OnBegin(BasePrefData<FightData>.Instance.Level.ToString("D2") + "-" + BasePrefData<FightData>.Instance.Day.ToString("D2"));
    }
}
