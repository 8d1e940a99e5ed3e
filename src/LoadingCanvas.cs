/*
 * Loading screen kept as one persistent instance across scene loads. Open shows the panel with a
 * title and a random tip, and the separate Image overlay is shown, faded by alpha and hidden
 * independently of the panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCanvas : MonoBehaviour
{
    protected static LoadingCanvas instance;

    public GameObject Panel;
    public Image Image;
    public TextMeshProUGUI TxtTitle;
    public TextMeshProUGUI TxtTip;

    public static LoadingCanvas Instance
    {
        get
        {
            if (instance == null)
            {
                // Falls back to a scene search when Awake has not yet stored an instance.
                instance = FindObjectOfType<LoadingCanvas>();
            }

            return instance;
        }
    }

    /// <summary>
    /// The first copy survives scene loads; any later copy, such as one in a newly loaded scene,
    /// destroys itself.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Open()
    {
        Panel.SetActive(true);

        //英雄笔记文本更新为随机的“灵光一闪”
        CommonFunction.SetTxt(TxtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40042));
        List<int> l = new List<int>();
        List<LanguageData> list = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.refList;
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Keeps ids whose remainder by 500100 is at most 99, e.g. 500105 gives 5 and is
                // kept, while 500300 gives 200 and is dropped.
                if (list[i].ItemId % 500100 <= 99)
                {
                    l.Add(list[i].ItemId);
                }
            }
        }
       string r = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(l[UnityEngine.Random.Range(0, l.Count)]);
        // The tip shown is entry 600101 followed directly by the chosen entry, with no separator.
        TxtTip.text=BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(600101)+r;
    }

    public void Close()
    {
        Panel.SetActive(false);
    }

    public void OpenLoading(float alpha)
    {
        SetLoadingAlpha(alpha);
        Image.gameObject.SetActive(true);
    }

    public void HideLoading()
    {
        Image.gameObject.SetActive(false);
    }

    public void SetLoadingAlpha(float alpha)
    {
        // The tint stays white and only alpha changes, from 0 (invisible) to 1 (opaque).
        Image.color = new Color(1, 1, 1, alpha);
    }
}
