using System;
using System.Collections.Generic;
using UnityEngine;

public class MgrRefData : BaseSingleton<MgrRefData>
{
    private List<RefBase>  loadingList;
    private Action         onLoaded;
    /// <summary>
    /// Loads every table in list order, each only after the one before reports IsLoaded, then
    /// clears the list and runs both callbacks.
    /// </summary>
    public void StartLoad2(Action _ac)
    {
        int cur = 0;
        // Init must run first, or loadingList is null; an empty list throws here.
        RefBase curRef = loadingList[cur];
        LoadTable(curRef);
        // Busy-waits on this thread, so a table whose IsLoaded never turns true hangs the caller.
        while (cur < loadingList.Count - 1)
        {
            if (curRef.IsLoaded)
            {
                cur++;
                curRef = loadingList[cur];
                LoadTable(curRef);
            }
        }
        // Clearing the list without nulling it makes later SetOnLoaded calls run their action at
        // once.
        loadingList.Clear();
        _ac?.Invoke();
        // onLoaded is not reset, so calling this again runs the same callback a second time.
        onLoaded?.Invoke();
    }

    private void LoadTable(RefBase _curRef)
    {
        _curRef.Init();
    }


    /// <summary>
    /// Once Init has built loadingList, the action runs at once rather than being kept; a null
    /// action only clears the stored callback.
    /// </summary>
    public void SetOnLoaded(Action action)
    {
        if (loadingList != null && action != null)
        {
            action();
        }
        else
        {
            onLoaded = action;
        }
    }
    #region 配置表

    public void Init()
    {
        // Tables load in the order added below, and StartLoad2 starts each one only after the one
        // before is loaded.
        loadingList = new List<RefBase>();

        loadingList.Add(RefAIConfigList.Instance);
        loadingList.Add(RefBattleConfigList.Instance);
        loadingList.Add(RefDropList.Instance);
        loadingList.Add(RefEquipEffectList.Instance);
        loadingList.Add(RefEquipLevelList.Instance);
        loadingList.Add(RefEquipList.Instance);
        loadingList.Add(RefLanguageList.Instance);
        loadingList.Add(RefLevelConfigList.Instance);
        loadingList.Add(RefLevelEventList.Instance);
        loadingList.Add(RefLevelUpList.Instance);
        loadingList.Add(RefMonsterList.Instance);
        loadingList.Add(RefRewardList.Instance);
        loadingList.Add(RefSeasonPassList.Instance);
        loadingList.Add(RefSkillConfigList.Instance);
        loadingList.Add(RefTalentEffectList.Instance);
        loadingList.Add(RefTaskList.Instance);
        loadingList.Add(RefUnitLevelConfigList.Instance);
        loadingList.Add(RefUnitQualityConfigList.Instance);
        loadingList.Add(RefUpgradeConfigList.Instance);
        loadingList.Add(RefStageConfigList.Instance);
        loadingList.Add(RefGameEventConfigList.Instance);
        loadingList.Add(RefFettersConfigList.Instance);
        loadingList.Add(RefDailyShopConfigList.Instance);
        loadingList.Add(RefShopChestConfigList.Instance); 
        loadingList.Add(RefDiamondCostConfigList.Instance);
        loadingList.Add(RefGuideConfigList.Instance);
        loadingList.Add(RefMapConfigList.Instance);
        loadingList.Add(RefMapEventList.Instance);
    }

    /// <summary>
    /// Calls InitLogout on the same tables Init adds, in the same order; a new table needs adding
    /// in both places.
    /// </summary>
    public void InitLogout()
    {
        RefAIConfigList.Instance.InitLogout();
        RefBattleConfigList.Instance.InitLogout();
        RefDropList.Instance.InitLogout();
        RefEquipEffectList.Instance.InitLogout();
        RefEquipLevelList.Instance.InitLogout();
        RefEquipList.Instance.InitLogout();
        RefLanguageList.Instance.InitLogout();
        RefLevelConfigList.Instance.InitLogout();
        RefLevelEventList.Instance.InitLogout();
        RefLevelUpList.Instance.InitLogout();
        RefMonsterList.Instance.InitLogout();
        RefRewardList.Instance.InitLogout();
        RefSeasonPassList.Instance.InitLogout();
        RefSkillConfigList.Instance.InitLogout();
        RefTalentEffectList.Instance.InitLogout();
        RefTaskList.Instance.InitLogout();
        RefUnitLevelConfigList.Instance.InitLogout();
        RefUnitQualityConfigList.Instance.InitLogout();
        RefUpgradeConfigList.Instance.InitLogout();
        RefStageConfigList.Instance.InitLogout();
        RefGameEventConfigList.Instance.InitLogout();
        RefFettersConfigList.Instance.InitLogout();
        RefDailyShopConfigList.Instance.InitLogout();
        RefShopChestConfigList.Instance.InitLogout();
        RefDiamondCostConfigList.Instance.InitLogout();
        RefGuideConfigList.Instance.InitLogout();
        RefMapConfigList.Instance.InitLogout();
        RefMapEventList.Instance.InitLogout();
    }

    #endregion
}
