/*
 * Runs tutorial sequences, each made of every config row that shares one large id.
 * TriggerLargeGuide checks the global switch, HandleGuide and saved progress, then waits 0.02 s
 * before triggerLargeGuide checks them again and queues one BaseGuide per row. NextGuide starts
 * the queued steps one at a time. Each step reports back through OnEndOneGuide, which can save
 * progress and then advances the queue. When the queue is empty, OnEndGuide saves the large id,
 * broadcasts ON_END_GUIDE and can chain to the first pending id from GetNextLargeId.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Valnotia;
using Valnotia.Timer;
using UnityEngine;

public class GuideManager : MonoBehaviour
{
    public GuideMask GuideMask;
    public PaoPaoTalk PaoPaoTalk;    
    /// <summary>
    /// Set by the first instance in Awake; later copies destroy themselves.
    /// </summary>
    public static  GuideManager Instance;
    /// <summary>
    /// Non-null while a sequence runs; triggerLargeGuide refuses to start another until OnEndGuide
    /// clears it.
    /// </summary>
    protected BaseGuide curGuide;          //当前进行的引导
    /// <summary>
    /// Steps not yet started, in config order; NextGuide takes them from the front.
    /// </summary>
    private List<BaseGuide> curGuides = new List<BaseGuide>();
    
    public RectTransform TestTarget;
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;        
        DontDestroyOnLoad(gameObject);        
        GuideMask.Init();
    }

    /// <summary>
    /// 触发大引导
    /// </summary>
    /// <param name="largeId"></param>
    public void TriggerLargeGuide(int largeId,bool forceTrigger = false)
    {
        if (!GameConfig.Instance.引导开关)
        {
            return;
        }

        if (!HandleGuide(largeId)) return;
            
        if (PassedLargeGuide(largeId)&&!forceTrigger) return;
        // The conditions can change during the delay, so triggerLargeGuide checks them again.
        TimerManager.Instance.Excute(0.02f,()=>
        {
            triggerLargeGuide(largeId,forceTrigger);
        },"");
    }

    private void triggerLargeGuide(int largeId,bool forceTrigger)
    {
        // Zero is what GetNextLargeId returns when nothing is pending, so a chain stops here.
        if (largeId == 0) return;

        if (PassedLargeGuide(largeId)&&!forceTrigger) return;
         if (curGuide != null) return;
        var guideDatas = BaseRefDataSingleton<RefGuideConfigList, GuideConfigData>.Instance.refList.FindAll(o=>o.LargeId  == largeId);
        if (guideDatas.Count==0)
        {
            return;
        }

        // Only the first row's PassCondition counts; a nonzero value names a large id that must be
        // passed first.
        if (guideDatas[0].PassCondition!=0)
        {
            if (!PassedLargeGuide(guideDatas[0].PassCondition)) //上个引导还没结束不能进入下个引导
            {
                Debug.LogWarning("上个引导还没结束不能进入下个引导");
                return;
            }
        }        
        // Rebuilt from scratch so that no leftover steps from an earlier sequence remain.
        curGuides.Clear();
        for (int i = 0; i < guideDatas.Count; i++)         
        {
            var guide = CreateGuide(guideDatas[i].Id);
            curGuides.Add(guide);
        }
        Messenger.Broadcast("ON_START_GUIDE");
        NextGuide();
        
    }

    /// <summary>
    /// 引导中不执行触屏跳转
    /// </summary>
    /// <returns></returns>
    public bool IsGuiding()
    {
        return curGuide != null;
    }

    public void OnEndGuide()
    {
        // Read from the last step's row before curGuide is cleared.
        var triggerNextGuide = curGuide.ConfigData.TriggerNextGuide == 1;
        var savedId = curGuide.ConfigData.LargeId;
        curGuide = null;
        curGuides.Clear();
        // Saved before chaining, so GetNextLargeId skips this id instead of returning it again.
        SaveLargeGuide(savedId);
        Messenger.Broadcast("ON_END_GUIDE");                                                                                 
        if (triggerNextGuide)
        {
            Instance.TriggerLargeGuide(Instance.GetNextLargeId());
        }
    }
    
    /// <summary>
    /// 通过大引导的ID判断该引导是否已进行过
    /// </summary>
    /// <param name="guideLargeId"></param>
    /// <returns></returns>
    public bool PassedLargeGuide(int guideLargeId)
    {
        if (!GameConfig.Instance.引导开关)
        {
            return true;
        }

        // Progress is persisted in GuideData, so passed ids survive restarts.
        if (BasePrefData<GuideData>.Instance.PassGuideIds.Contains(guideLargeId))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// 处理一些引导过程中出现变化的条件，比如可以进行30次战斗才能触发
    /// </summary>
    /// <param name="guideLargeId"></param>
    /// <returns></returns>
    public bool HandleGuide(int guideLargeId)
    {
        // For this id, both conditions must hold: at least 250 diamonds and HasPopGoToWarPanel
        // set. Every other id passes.
        if (guideLargeId == 601)//无限行军引导
        {
            if (BasePrefData<PlayerData>.Instance.Diamond<250)
            {
                return false;
            }

            if (!BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 保存引导
    /// </summary>
    /// <param name="guideLargeId"></param>
    public void SaveLargeGuide(int guideLargeId)
    {
        // Keeps ids unique in the saved list. It saves nothing while the switch is off, because
        // PassedLargeGuide then returns true.
        if (!PassedLargeGuide(guideLargeId))
        {
            BasePrefData<GuideData>.Instance.PassGuideIds.Add(guideLargeId);
            BasePrefData<GuideData>.Instance.Save();
        }
    }

    private void NextGuide()
    {
        // Reached after the last step finishes, and ends the whole sequence.
        if (curGuides.Count <= 0)
        {
            OnEndGuide();
            return;
        }
        curGuide = curGuides[0];
        curGuides.RemoveAt(0);
        curGuide.Start();
    }

    public BaseGuide CreateGuide(int guideId)
    {
        var guideData = BaseRefDataSingleton<RefGuideConfigList, GuideConfigData>.Instance.Get(guideId);
        // The GuideType enum member's name is resolved as a class name, so a BaseGuide subclass
        // with that exact name and a parameterless constructor must exist.
        var guide = Activator.CreateInstance(Type.GetType(((GuideType) guideData.GuideType).ToString())) as BaseGuide;
        guide.Init(this, guideData);        
        return guide;
    }

    public void Update()
    {
    }

    public void OnEndOneGuide(BaseGuide guide)
    {
        // A step that is not the current one is only logged and does not advance the queue.
        if (guide == curGuide)
        {
            // A Save of 1 records the large id partway through the sequence, so it counts as
            // passed even if later steps never finish.
            if (curGuide!=null && curGuide.ConfigData.Save == 1)
            {
                SaveLargeGuide(curGuide.ConfigData.LargeId);
            }
            NextGuide();
        }
        else
        {
            Debug.LogError("出错，结束的引导与当前引导不匹配");
        }
    }

    /// <summary>
    /// 获取下一个大引导ID
    /// </summary>
    /// <returns></returns>
    public int GetNextLargeId()
    {
        // List order sets priority: the first id that is unpassed, has BattleGuide 0 and has
        // IsCodeTrigger not 1 wins.
        var lst = BaseRefDataSingleton<RefGuideConfigList, GuideConfigData>.Instance.GetAllGuideLargeIds();
        for (int i = 0; i < lst.Count; i++)
        {
            var guideDatas = BaseRefDataSingleton<RefGuideConfigList, GuideConfigData>.Instance.refList.FindAll(o=>o.LargeId == lst[i]);
            if (guideDatas == null || guideDatas.Count <= 0)
            {
                continue;
            }
            if (guideDatas[0].BattleGuide == 0)  
            {
                if (!PassedLargeGuide(lst[i])&&guideDatas[0].IsCodeTrigger!=1) //当前配置表可触发的引导
                {
                    return lst[i];
                }
            }
        }
        return 0;
    }
    
    /// <summary>
    /// 泡泡正在使用，此时不会触发引导
    /// </summary>
    /// <returns></returns>
    public bool PaoPaoTalkUsing()
    {   
        if (PaoPaoTalk.StateCtrl.CurState.StateType == StateType.PaoPaoTalkStateUsing)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 创建手指特效
    /// </summary>
    /// <param name="fxName">特效名字</param>
    /// <param name="parent">父节点</param>
    /// <returns></returns>
    public GameObject CreateFinger(string fxName,Transform parent)
    {
        // The prefab root must carry a RectTransform for the cast below. Zeroing both positions
        // puts the finger on its parent's anchor point at unit scale.
        var finger = Instantiate(Loader.Get<GameObject>("Prefab/Fx/"+fxName),parent);
        finger.transform.localPosition = Vector3.zero;
        finger.transform.localScale = Vector3.one;
        (finger.transform as RectTransform).anchoredPosition = Vector2.zero;
        return finger;
    }
}
