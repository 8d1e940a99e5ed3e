using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base card widget. It keeps the FightUnit, applies the root scale, routes clicks to the callback
/// and plays a reusable effect.
/// </summary>
public class BaseEasyCardItem : MonoBehaviour
{
    public FightUnit Unit { get; private set; }

    public GameObject Root;
    public GameObject root1, Offset;
    public GameObject click;
    public Image imgQuality, imgQuality2, imgIcon;
    public TextMeshProUGUI txtName, txtLv, txtDesc;

    protected Action<object> clickCallback;
    protected Transform panelTrans;

    public virtual void SetData(FightUnit unit, Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        Unit = unit;
        Root.transform.localScale = new Vector3(rootScale, rootScale, rootScale);

        this.clickCallback = clickCallback;
        click.SetClickEvent(OnClick, clickParam);
        this.panelTrans = panelTrans;
        SetModel();

        if (fireFx != null)
        {
            fireFx.SetActive(false);
        }
    }

    public virtual void OnClick(object obj)
    {
        if (clickCallback != null)
        {
            clickCallback.Invoke(obj);
            // The OK sound plays only when a callback is set.
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
        }
    }

    public virtual void SetModel()
    {

    }

    /// <summary>
    /// Colors for qualities 2 to 5. Any other quality, including 0 and 1, gets white.
    /// </summary>
    public static Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 2:
                return new Color(67f / 255f, 255f / 255f, 0);
            case 3:
                return new Color(52 / 255f, 186 / 255f, 1);
            case 4:
                return new Color(253 / 255f, 0, 1);
            case 5:
                return new Color(1, 168 / 255f, 16 / 255f);
            default:
                return new Color(1, 1, 1);
        }
    }

    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }

    GameObject fireFx;
    string fireFxPath;
    public void PlayFx(string fxName)
    {
        // The effect object is rebuilt only when the requested path changes. Otherwise the
        // existing instance is reused.
        if (fireFx == null || !fxName.Equals(fireFxPath))
        {
            if (fireFx != null)
            {
                Destroy(fireFx.gameObject);
                fireFx = null;
            }
            fireFx = CreateFireFx(fxName);


            fireFx.transform.SetParent(transform);
            fireFx.transform.localPosition = Vector3.zero;
            fireFx.transform.localScale = Vector3.one;
        }
        // Toggling off and on restarts the effect even when it is already active.
        fireFx.gameObject.SetActive(false);
        fireFx.gameObject.SetActive(true);
        fireFxPath = fxName;
    }

    public GameObject CreateFireFx(string fxName)
    {
        GameObject go = GameObject.Instantiate(Loader.Get<GameObject>(fxName));
        go.SetActive(false);
        return go;
    }

    public virtual void RefreshLocalText()
    {

    }

}
