using UnityEngine;

//游戏模式基类
public abstract class GameMode_Base : MonoBehaviour
{
    public static GameMode_Base Ins;//游戏模式单例

    public static bool IsGrid;//是否处于选择格子状态

    public BattleState battleState { get; protected set; }//战斗状态

    public SkillComponent_Base MasterSkillComs { get; protected set; }//战斗模式技能组件

    private int locknum = 0;
    protected bool lockEndCheck { get { return locknum > 0; } }//是否锁定战斗结束状态
    #region 几个模式都相同的方法

    //模式初始化
    private void Awake()
    {
        // Only the first mode registers itself and adds the managers; a later instance still runs
        // ModeAwake.
        if(Ins == null)
        {
            Ins = this;
            gameObject.AddComponent<RoomDataManager>();              
            gameObject.AddComponent<SkillComponentManager>();
        }

        ModeAwake();
    }

    //模式初始化2
    void Start()
    {
        ModeStart();
    }

    //锁定/解锁战斗结束检查
    public void LockEnd(bool _lock = true)
    {
        if (_lock)
        {
            locknum++;
            return;
        }
        // Extra unlocks push the count below zero, so later single locks do not hold the check
        // back.
        locknum--;
        if (locknum <= 0)
        {
            EndCheck(false);
        }
    }
    #endregion

    #region 小游戏模块的方法（在编辑器检视窗口中赋值）
    //初始化
    public abstract void ModeAwake();
    public abstract void ModeStart();

    //选择单位
    public abstract void SelectTroop(UnitButton_Item _Item);

    //开始战斗
    public abstract void StartBattle();

    //清除战场
    public abstract void ClearData();

    //重新开始
    public abstract void RestartLevel();

    //进入下一关
    public abstract void NextLevel();

    //消除方式更改
    public abstract void ErasingMode();

    //设置战斗速度
    public abstract void SetSpeed();

    //结束检查
    public abstract void EndCheck(bool forceWin = false);

    //打开升变
    public abstract void ShowChoosePanel();

    //关闭升变
    public abstract void CloseChoosePanel(bool needClear = true);

    #region 录像模块
    //开始记录回放
    public abstract void StartRecordResume();

    #endregion

    #endregion

}
