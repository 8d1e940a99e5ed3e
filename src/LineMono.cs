using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LineMono : MonoBehaviour
{
    // 线段列表。需要在 Inspector 面板内设置。
    // 累进到这个列表里的item会被输出
    public List<GameObject> lines;

    public Vector3 startPoint;
    public Vector3 controlPoint;
    public Vector3 endPoint;

    /// <summary>
    /// Places the first count items along a quadratic Bezier and hides the rest; lines must hold at
    /// least count entries.
    /// </summary>
    public void Excute()
    {
        int count = GetCount();
        // Walking the returned points assumes the helper returns count of them, one per line item.
        Vector3[] allPos = BezierUtils.GetBeizerList(startPoint, controlPoint, endPoint, count);
        List<Vector3> poss = new List<Vector3>();
        for (int i = 0; i < allPos.Length; i++)
        {
            poss.Add(allPos[i]);
        }

        for (int i = 0; i < poss.Count; i++)
        {
            // 根据轨迹点和要移动显示的物体个数，设置每个物体的位置
            lines[i].transform.localPosition = poss[i];

            // 材质是像一条条线的形状拉伸的，所以每一段的线段方向需要指向目标方向
            Vector3 startPos;
            if (i > 0)
            {
                startPos = poss[i - 1];
            }
            else
            {
                startPos = startPoint;
            }
            // Each segment points from the previous point (the start point for the first), because
            // its sprite is stretched along local up.
            lines[i].transform.localEulerAngles = Quaternion.FromToRotation(Vector3.up, Vector3.Normalize(poss[i] - startPos)).eulerAngles;
        }

        for (int i = 0; i < lines.Count; i++)
        {
            if (i < count)
            {
                lines[i].SetActive(true);
            }
            else
            {
                lines[i].SetActive(false);
            }
        }
    }

    public int GetCount()
    {
        // One segment per 60 units of curve length, clamped to 1..8, e.g. 250 units gives 4
        // segments.
        return Mathf.Clamp((int)(BezierUtils.GetCurveLenght(startPoint, controlPoint, endPoint) / 60), 1, 8);
    }

    /// <summary>
    /// When true, hides the first count lines; otherwise it hides the last count lines.
    /// </summary>
    public void HideSomeLines(int count, bool zhengxu)
    {
        if (zhengxu)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (i < count)
                {
                    if (lines[i].activeSelf)
                    {
                        lines[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            int tempCount = 0;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                if (tempCount < count)
                {
                    if (lines[i].activeSelf)
                    {
                        lines[i].SetActive(false);
                    }
                }
                tempCount++;
            }
        }
    }

    public void ChangeColor(Color color, float duration)
    {
        Image[] images = GetComponentsInChildren<Image>(true);
        // A zero duration sets colors immediately, so no tween is left running.
        if (duration == 0)
        {
            for (int i = 0; i < images.Length; i++)
            {
                images[i].DOKill();
                images[i].color = color;
            }
            return;
        }

        for (int i = 0; i < images.Length; i++)
        {
            // Running color tweens are killed first, so repeated calls do not fight over the
            // color.
            images[i].DOKill();
            images[i].DOColor(color, duration);
        }
    }
}
