using System;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Shows a card's fragment count against its upgrade cost and can roll the count up to a new value
/// with a looping sound and a pulse animation.
/// </summary>
public class SliderCard : MonoBehaviour
{
    protected float fixedSliderTime = 2.5f;

    protected float sliderTime;
    protected float minSpeed = 30f;
    protected float animTime = 0.08f;

    public Animation Anim;

    public GameObject SliderRoot;
    public Image imgArrow;
    public Slider sliderFragment;
    public TextMeshProUGUI txtFragment;

    public Coffee.UIEffects.UIShiny fxShiny;

    public GameObject CanUpgrade;
    public TextMeshProUGUI Lv;

    private MonsterData monsterData;
    private SkillConfigData skillConfigData;
    private int id;
    private int lv;
    private long curValue;
    private int quality;
    private int cost;

    private bool setDataTo;
    private long nextCurValue;
    private float setDataToTiming;
    private Action completeCallback;
    private Tween tweener;
    private AudioSource source;
    /// <summary>
    /// The roll starts 0.3 s after the call; calling again within that delay replaces the target
    /// and callback, so only the last ones are used.
    /// </summary>
    public void SetDataTo(long nextCurValue, Action callback)
    {
        completeCallback = callback;
        this.nextCurValue = nextCurValue;
        fixedSliderTime = 2.3f;
        Invoke("_setDataTo", 0.3f);
    }
    /// <summary>
    /// Any running roll is killed first, so the count continues from wherever it had reached
    /// instead of jumping back.
    /// </summary>
    private void _setDataTo()
    {
        setDataTo = true;
        setDataToTiming = 0;
        // Runs before the tween is built because the tween reads sliderTime.
        CheckSliderTime();
        if (tweener != null)
        {
            tweener.Kill();
        }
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
                SetData(id, lv, nextCurValue);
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
            // Pulses about every 0.08 s while rolling, and re-checks the colour as the count
            // crosses the cost.
            if (setDataToTiming >= animTime)
            {
                Anim.Play();
                SetSliderImage(curValue < cost ? false : true);
                setDataToTiming = 0;
                CanUpgrade.SetActive(curValue < cost ? false : true);
            }
            UpdateValueDisplay();
        }
    }
    public void SetData(int id, int lv, long curValue)
    {
        // An id of 0 leaves the slider unchanged.
        if (id == 0)
        {
            return;
        }
        this.id = id;
        this.lv = lv;
        this.curValue = curValue;
        // Ids above 10000 are read from the skill table, all others from the monster table.
        if (id > 10000)
        {
            skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id);
            monsterData = null;
            quality = skillConfigData.Quality;
        }
        else
        {
            monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(id);
            skillConfigData = null;
            quality = monsterData.Quality;
        }
        // A level of 0 falls back to the table's initial level, so the cost is read for a real
        // level.
        if (this.lv == 0)
        {
            if (skillConfigData != null)
            {
                this.lv = skillConfigData.InitialLevel;
            }
            else
            {
                this.lv = monsterData.InitialLevel;
            }
        }
        cost = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(this.lv, quality, UpgradeParms.Card);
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
        Lv.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Level), lv.ToString());
        Lv.color = CommonFunction.GetQualityColor(quality);
        CanUpgrade.SetActive(curValue < cost ? false : true);
        SetSliderImage(curValue < cost ? false : true);
    }
    private void UpdateValueDisplay() {
        CommonFunction.SetTxt(txtFragment, curValue + "/" + cost);
        // Cost is assumed above zero; the float division would give a non-finite fill otherwise.
        sliderFragment.value = (float)curValue / cost;
    }
    private void SetSliderImage(bool canUpgrade) {
        sliderFragment.image.SetSprite("Main_Atlas", canUpgrade ? "Progress_FillGreen" : "Progress_FillBlue");
        imgArrow.SetSprite("Main_Atlas", canUpgrade ? "ArrowUp_Green" : "ArrowUp_Blue");
        if (canUpgrade) {
            fxShiny?.Play(true);
        } else {
            fxShiny?.Stop(true);
        }
    }

    /// <summary>
    /// Spreads the change over fixedSliderTime, but never slower than minSpeed units per second.
    /// Example: 23 to go over 2.3 s is 10/s, raised to 30/s, so the roll lasts about 0.77 s; 690 to
    /// go runs at 300/s and takes 2.3 s.
    /// </summary>
    public void CheckSliderTime() {
        var speed = Mathf.Abs(nextCurValue - curValue) / fixedSliderTime;
        if (speed < minSpeed) {
            speed = minSpeed;
        }
        sliderTime = Mathf.Abs(nextCurValue - curValue) / speed;
    }

    /// <summary>
    /// Restarts the roll at once with the new duration, skipping the 0.3 s delay.
    /// </summary>
    public void ChangeDuration(float duration) {
        fixedSliderTime = duration;
        _setDataTo();
    }
}
