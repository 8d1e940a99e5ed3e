/*
 * On each enable, forces an immediate layout rebuild of the target rect. It then repeats the
 * rebuild at the end of every frame for as long as the rect's width stays positive. Deactivating
 * the GameObject stops the coroutine, and enabling starts a fresh one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RebuildLayout : MonoBehaviour
{
    public RectTransform rectTransform;

    private void OnEnable()
    {
        if (rectTransform == null)
        {
            rectTransform = transform as RectTransform;
        }
        StartCoroutine(UpdateLayout(rectTransform));

    }
    IEnumerator UpdateLayout(RectTransform rect)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        yield return new WaitForEndOfFrame();

        while (rect.rect.width > 0)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            yield return new WaitForEndOfFrame();
        }
    }
}
