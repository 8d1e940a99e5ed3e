using System;
using UnityEngine;

using TMPro;

public class ConfirmPanel : MonoBehaviour
{
    public GameObject BtnCancel;
    public TextMeshProUGUI txtCancel;
    public GameObject BtnOk;
    public TextMeshProUGUI txtOk;
    public TextMeshProUGUI TipsText;
    private Action callback;
    private Action cancleCallback;

    /// <summary>
    /// The time scale from before the dialog opened, restored on close.
    /// </summary>
    private float timescale;

    private void Awake()
    {
        CommonFunction.SetButtonClick(BtnOk, ClickOK);
        CommonFunction.SetButtonClick(BtnCancel, ClickCancel);
    }


    public void Active(bool active)
    {
        if (active)
        {
            if (!gameObject.activeSelf)
            {
                timescale = Time.timeScale;
            }
            // The game pauses while the dialog is shown.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = timescale;
        }
        gameObject.SetActive(active);
    }


    public void ClickOK(object go)
    {
        if (callback != null)
        {
            callback();
        }
        // Each callback fires at most once per Show.
        callback = null;
        Active(false);
    }

    public void ClickCancel(object go)
    {
        if (cancleCallback != null)
        {
            cancleCallback();
        }
        cancleCallback = null;
        Active(false);
    }

    public void Show(int tip, Action cb,Action cancleCallback = null)
    {
        // This overload takes a localisation key; the one below takes a string.
        CommonFunction.SetTxt(TipsText, tip);
        CommonFunction.SetTxt(txtCancel, 1202);
        CommonFunction.SetTxt(txtOk, 1201);
        callback = cb;
        this.cancleCallback = cancleCallback;
        Active(true);
    }

    public void Show(string tip, Action cb, Action cancleCallback = null)
    {
        CommonFunction.SetTxt(TipsText, tip);
        CommonFunction.SetTxt(txtCancel, 1202);
        CommonFunction.SetTxt(txtOk, 1201);
        callback = cb;
        this.cancleCallback = cancleCallback;
        Active(true);
    }
}
