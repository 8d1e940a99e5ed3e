using Coffee.UIEffects;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndCardMono : BaseMono
{
    public GameObject Root;
    public RectTransform PreprareCardsRoot;
    public TextMeshProUGUI txtTitle;
    public GameObject btnSort;
    public TextMeshProUGUI txtSort;
    [Space]
    public RectTransform GoToTitleRoot;
    public WndItemCard itemCard;

    public ScrollRect scrollRect;
    public RectTransform ViewPort;
    public RectTransform Content;
    public Transform gridActive;
    public TextMeshProUGUI txtDeactive;
    public Transform gridDeactive;

    public ScrollViewOptimizer_V SVO_Active;
    public ScrollViewOptimizer_V SVO_Deactive;

    public RectTransform ActiveSliderRoot;
    public GoToWarCards GoToWarCards;

    private ClickCardPopPanel clickCardPopPanel;
    public ClickCardPopPanel ClickCardPopPanel
    { 
        get
        {
            if (clickCardPopPanel == null)
            {
                // The panel is created lazily on first access, parented under this window and
                // placed 300 units below its centre; later reads return the same instance.
                clickCardPopPanel = UnityEngine.Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/ClickCardPopPanel"), transform).GetComponent<ClickCardPopPanel>();
                clickCardPopPanel.transform.localPosition = new Vector3(0, -300, 0);
                clickCardPopPanel.Init();
            }
            return clickCardPopPanel;
        }
    }


    public override void OpenAsMdiWnd()
    {
        // The window's open logic runs before drag forwarding is registered on the scroll rect.
        WndCard.Instance.OnOpen();
        ScrollRepeater.RegistOnDrag(this, this.scrollRect, true);
    }

    public void OnDestroy()
    {
        // BaseWnd is null when this object is destroyed before a window was bound to it, so the
        // cast and call are skipped then.
        if (BaseWnd!=null)
        {
            (BaseWnd as WndCard).OnDestroy();
        }
       
    }
}
