using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Valnotia.Timer;
using TMPro;

/// <summary>
/// 单位生命栏
/// </summary>
public class HpItem : MonoBehaviour
{
    #region 引用
    public static string ResName = "HpItemMono";
    /// <summary>
    /// 背景图
    /// </summary>
    public Image bgImage;
    /// <summary>
    /// 进度条
    /// </summary>
    public Image barImage;

    /// <summary>
    /// 进度条闪光
    /// </summary>
    public Image barImage_shining;

    /// <summary>
    /// 头像
    /// </summary>
    public Image iconImage;
    /// <summary>
    /// 头像2
    /// </summary>
    public Image icon2Image;
    //当前单位是否挂这一个血条
    private Unit belongUnit;

    #region 大小
    private RectTransform Rect;
    #endregion

    /// <summary>
    /// 标准单人挡血量
    /// </summary>
    public GameObject singleObjRoot;

    /// <summary>
    /// 标准双人挡血量
    /// </summary>
    public GameObject doubleObjRoot;

    public Color redHpBar;
    public Color redHpIcon;
    public Color blueHpBar;
    public Color blueHpIcon;
    /// <summary>
    /// 左等级值Txt
    /// </summary>
    public TextMeshProUGUI level1_Txt;
    /// <summary>
    /// 右等级值Txt
    /// </summary>
    public TextMeshProUGUI level2_Txt;
    #endregion

    #region 属性
    /// <summary>
    /// 血量变化时候,血条显示的时间
    /// </summary>
    float hpShowTime = 100f;/// <summary>
    /// 当前已经显示的时间
    /// </summary>
    float TimeCounter;

    #endregion

    #region 需要

    /// <summary>
    /// 动画效果
    /// </summary>
    Tweener shiningTweener;

    /// <summary>
    /// 进度漂移的目标比例
    /// </summary>
    float tarRate;

    #region 原始属性
    /// <summary>
    /// 是否获取过原始值
    /// </summary>
    bool getOriginal;
    /// <summary>
    /// 原始位置
    /// </summary>
    Vector3 originalLocalPos;

    float originalWidth, originalHeight;
    #endregion
    #endregion

    private Canvas canvas;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Unit unit,Canvas canvas)
    {
        this.canvas = canvas;
        // Base sizes are captured only on the first Init. Pooled reuse then scales from the prefab
        // size, not from a size already stretched.
        if (!getOriginal)
        {
            getOriginal = true;
            originalWidth = bgImage.rectTransform.sizeDelta.x;
            originalHeight = bgImage.rectTransform.sizeDelta.y;
            originalLocalPos = iconImage.transform.localPosition;
        }

        this.belongUnit = unit;
        Rect = this.transform.GetComponent<RectTransform>();
        // The shine overlay starts fully transparent and the bar full (rate 1).
        barImage_shining.color = new Color(1,1,1,0);
        barImage.fillAmount = 1;
        barImage_shining.fillAmount = 1;
        tarRate = 1;

        singleObjRoot.SetActive(true);
        doubleObjRoot.SetActive(false);

        SetLevel(unit.FightUnit.Level);

        // Player bars use the blue colours, while Enemy and ThirdSide use red. Other types keep
        // the colours they already have.
        switch (belongUnit.UnitType)
        {
            case UnitType.Player:
                barImage.color = blueHpBar;
                iconImage.color = blueHpIcon;
                icon2Image.color = blueHpIcon;
                break;
            case UnitType.Enemy:
            case UnitType.ThirdSide:
                barImage.color = redHpBar;
                iconImage.color = redHpIcon;
                icon2Image.color = redHpIcon;
                break;
            default:
                break;
        }

        SetHpbarLong((int)unit.UnitProperty.maxHp);
    }

    /// <summary>
    /// 设置值
    /// 0-1
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(float rate, bool needShining = true)
    {
        // The fill amount is not set here. RefreshShow moves it toward tarRate each frame.
        tarRate = rate;

        // This switches to the double view for hpShowTime seconds (100); RefreshShow then switches
        // back.
        TimeCounter = hpShowTime;
        singleObjRoot.SetActive(false);
        doubleObjRoot.SetActive(true);

        if (!needShining)
        {
            return;
        }

        //如果动画正在播放则关闭正在播放的动画
        if (shiningTweener!=null&&shiningTweener.IsActive()&&shiningTweener.IsPlaying())
        {
            shiningTweener.Kill();
        }
        
        // The shine fades in over 0.06 s and then out over 0.24 s. A running shine is killed first
        // so flashes do not overlap.
        shiningTweener = barImage_shining.DOColor(new Color(1, 1, 1, 1), 0.06f).OnComplete(() =>
        {
            barImage_shining.DOColor(new Color(1, 1, 1, 0), 0.24f);
        });
    }

    /// <summary>
    /// 设置等级
    /// </summary>
    /// <param name="level"></param>
    private void SetLevel(int level)
    {
        level1_Txt.text = level.ToString();
        level2_Txt.text = level.ToString();
    }

    /// <summary>
    /// 变长度
    /// </summary>
    /// <param name="hp"></param>
    private void SetHpbarLong(int hp)
    {
        // Width changes with max HP around 1000, clamped to ±80. For example, hp 1250 gives a
        // clamped value of 250, so 250/500*80 = +40 width, and the icon moves -20 to stay at the
        // left edge. Any hp of 500 or less gives -80.
        float offset = Mathf.Clamp(hp - 1000, -500, 500) / 500f * 80;
        bgImage.rectTransform.sizeDelta = new Vector2(originalWidth + offset, originalHeight);
        barImage.rectTransform.sizeDelta = new Vector2(originalWidth + offset, originalHeight);
        barImage_shining.rectTransform.sizeDelta = new Vector2(originalWidth + offset, originalHeight);
        iconImage.transform.localPosition = originalLocalPos + new Vector3(-offset * 0.5f, 0, 0);
    }

    /// <summary>
    /// 设置是否显示
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Recycle()
    {
        //如果动画正在播放则关闭正在播放的动画
        if (shiningTweener != null && shiningTweener.IsActive() && shiningTweener.IsPlaying())
        {
            shiningTweener.Kill();
        }
        this.SetActive(false);
        // The bar is deactivated before it goes back to the pool under ResName.
        GamePool.Ins.RecycleGO(ResName, this.transform, false);
    }

    /// <summary>
    /// 刷新展示
    /// </summary>
    private void RefreshShow()
    {
        if (barImage.fillAmount != tarRate)
        {
            //需要漂移
            float finalAmount = tarRate;
            // Gaps above 0.02 are eased at 40*deltaTime per frame. Smaller gaps snap straight to
            // the target so the bar settles exactly.
            if (Mathf.Abs(barImage.fillAmount - tarRate) > 0.02f)
            {
                finalAmount = Mathf.Lerp(barImage.fillAmount, tarRate, 40f * Time.deltaTime);
            }
            barImage.fillAmount = finalAmount;
            barImage_shining.fillAmount = finalAmount;
        }

        if (TimeCounter > 0)
        {
            TimeCounter -= Time.deltaTime;
            if (TimeCounter <= 0)
            {
                TimeCounter = 0;
                singleObjRoot.SetActive(true);
                doubleObjRoot.SetActive(false);
            }
        }
    }

    private void Update()
    {
        // The bar follows its unit's hpPoint every frame. Once the unit is dead, neither position
        // nor fill is updated.
        if (belongUnit != null&&!belongUnit.Dead)
        {
            //适配屏幕比例的伤害血量
            this.transform.localPosition = CommonFunction.WorldPointToUIPoint(canvas, belongUnit.hpPoint.transform.position);
            RefreshShow();
        }
    }
}
