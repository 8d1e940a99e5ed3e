using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales each shown level entry by its distance from the viewport snap centre, every frame after
/// scrolling has moved.
/// </summary>
public class WndSelectLevelMono : BaseMono
{
    public GameObject btnClose;
    public TMPro.TextMeshProUGUI txtClose;

    public ScrollRect scrollRect;
    public LoopListView2 LoopListView;
    public WndItemCharpterMono wndItemLevel;

    private void LateUpdate()
    {
        // The snap distances must be refreshed before they are read, or the scales lag a frame
        // behind the scroll.
        LoopListView.UpdateAllShownItemSnapData();
        int count = LoopListView.ShownItemCount;
        for (int i = 0; i < count; ++i)
        {
            var item = LoopListView.GetShownItemByIndex(i);
            var wndItem = item.GetComponent<WndItemCharpterMono>();

            // Scale falls off linearly with distance from the snap centre over 1080 units: 540
            // away gives 0.5, which the clamp raises to the 0.7 floor. An entry at the centre gets
            // 1.
            float val = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1080;
            val = Mathf.Clamp(val, 0.7f, 1);
            var contentObj = wndItem.goContent;
            // Entries with no content object are skipped and keep their current scale.
            if (contentObj is null)
                continue;
            contentObj.transform.SetLocalScale(Vector3.one * val);
        }
    }
}
