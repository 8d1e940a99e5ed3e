using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Batches task row redraws. Calling Refresh many times in one frame causes one pass in the next
/// Update.
/// </summary>
public class WndItemSPTaskMonoRefresh : MonoBehaviour
{
    private bool refreshFlag;

    private void Update()
    {
        if (refreshFlag)
        {
            WndItemSPTaskMono[] monos = GetComponentsInChildren<WndItemSPTaskMono>();
            if (monos == null)
                return;
            for (int i = 0; i < monos.Length; i++)
            {
                // Inactive rows are skipped and keep their old state until a later refresh while
                // they are active.
                if (monos[i].gameObject.activeSelf)
                    monos[i].SetData(monos[i].Info);
            }
            refreshFlag = false;
        }
    }

    public void Refresh()
    {
        refreshFlag = true;
    }
}
