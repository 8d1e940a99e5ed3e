using System;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Shows a gold or gem count and rolls it up to a new value, with no cost or progress bar.
/// </summary>
public class SliderGold : MonoBehaviour
{
    protected float fixedSliderTime = 2.5f;

    protected float sliderTime;
    protected float minSpeed = 30f;
    protected float animTime = 0.08f;

    public Animation Anim;

    public GameObject SliderRoot;
    public Image imgArrow;
    public TextMeshProUGUI txtFragment;

    public Coffee.UIEffects.UIShiny fxShiny;

    public TextMeshProUGUI txtYours;

    private long curValue;
    private RewardType rewardType;

    private bool setDataTo;
    private long nextCurValue;
    private float setDataToTiming;
    private Action completeCallback;
    private Tween tweener;
    private AudioSource source;
    /// <summary>
    /// The roll starts 0.3 s later; a second call within that delay keeps only the last target and
    /// callback.
    /// </summary>
    public void SetDataTo(long nextCurValue, Action callback)
    {
        fixedSliderTime = 2.3f;
        completeCallback = callback;
        this.nextCurValue = nextCurValue;
        Invoke("_setDataTo", 0.3f);
    }
    private void _setDataTo()
    {
        // Kills the running roll first so the count continues from its current value.
        if (tweener != null)
        {
            tweener.Kill();
        }
        setDataTo = true;
        setDataToTiming = 0;
        CheckSliderTime();
        if (source == null)
        {
            source = AudioManager.Instance.PlaySound("key_sound", true, null);
        }
        tweener = DOTween.To(() => curValue, x =>
                {
                    curValue = x;
                }, nextCurValue, sliderTime)
            .OnComplete(() =>
            {
                AudioManager.Instance.StopSound(source);
                source = null;
                setDataTo = false;
                SetData(rewardType, nextCurValue);
                if (completeCallback != null)
                {
                    completeCallback();
                }
            });

    }
    private void Update()
    {
        if (setDataTo)
        {
            setDataToTiming += Time.deltaTime;
            // Pulses about every 0.08 s while the count is rolling.
            if (setDataToTiming >= animTime)
            {
                Anim.Play();
                setDataToTiming = 0;
            }
            UpdateValueDisplay();
        }
    }
    public void SetData(RewardType rewardType,long curValue)
    {
        this.rewardType = rewardType;
        this.curValue = curValue;
        // 保险
        if (tweener != null)
        {
            tweener.Kill();
        }
        RefreshUI();
    }
    private void RefreshUI()
    {
        UpdateValueDisplay();
        // Any type other than Gold is shown with the gem icon and label.
        imgArrow.SetSprite("Main_Atlas", rewardType == RewardType.Gold ? "Icon_Gold" : "Icon_Diamond");
        txtYours.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Yours),
            rewardType == RewardType.Gold
                ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Gold)
                : BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Diamond));
    }
    private void UpdateValueDisplay() {
        txtFragment.text = curValue.ToString();
    }
    
    /// <summary>
    /// Duration is the change over fixedSliderTime, floored at minSpeed per second: 46 over 2.3 s
    /// is 20/s, raised to 30/s, giving about 1.53 s.
    /// </summary>
    public void CheckSliderTime() {
        var speed = Mathf.Abs(nextCurValue - curValue) / fixedSliderTime;
        if (speed < minSpeed) {
            speed = minSpeed;
        }
        // Without Mathf.Abs here, a target below the current count gives a negative duration.
        sliderTime = Mathf.Abs(nextCurValue - curValue) / speed;
    }

    public void ChangeDuration(float duration) {
        fixedSliderTime = duration;
        _setDataTo();
    }
}
