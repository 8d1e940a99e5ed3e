using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISceneFadeMono : MonoBehaviour {

    public Image Image;
    private float duration=0.8f;
    private System.Action action1;
    private System.Action action2;
    private void Awake()
    {
        Reset();
    }
    void Reset()
    {
        // Reset is called on Awake and on every Play, so the Image must be assigned before this
        // object wakes.
        Image.gameObject.SetActive(false);
        // Kills any fade still running, so a new Play takes over from one in progress.
        Image.DOKill();
        Image.color = new Color(0, 0, 0, 0);
    }
    /// <summary>
    /// 开启过场转换
    /// </summary>
    /// <param name="duration"></param>
    /// <param name="action1">屏幕变黑后执行</param>
    /// <param name="action2">完成时执行</param>
    public void Play(float duration,System.Action action1,System.Action action2)
    {
        Reset();
        this.duration = duration;
        this.action1 = action1;
        this.action2 = action2;
        Image.gameObject.SetActive(true);
        // Fades in and fades out each last the full duration, so the whole transition takes twice
        // the duration.
        Image.DOColor(new Color(0, 0, 0, 1), duration).OnComplete(() =>
        {
            if(action1!=null)
            {
                action1();
            }
            // The fade out starts only after action1 returns, so whatever action1 sets up is
            // already in place while the screen is black.
            Image.DOColor(new Color(0, 0, 0, 0), duration).OnComplete(() =>
            {
                Image.gameObject.SetActive(false);
                if (action2 != null)
                {
                    action2();
                }
            });
        });
    }
}
