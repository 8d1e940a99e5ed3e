using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Valnotia.Timer;
using TMPro;

/// <summary>
/// 单位生命栏(以前的老版本)
/// </summary>
public class HpItem2 : MonoBehaviour
{
    #region 引用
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
    private FightUnit belongUnit;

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

    public float curHp;
    public float maxHp;

    //这个方法只在使用persist时候才有用，因为角色身上有以前的老的血条，现在已经弃用
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (!getOriginal)
        {
            getOriginal = true;
            originalWidth = bgImage.rectTransform.sizeDelta.x;
            originalHeight = bgImage.rectTransform.sizeDelta.y;
            originalLocalPos = iconImage.transform.localPosition;
        }
        Rect = this.transform.GetComponent<RectTransform>();
        barImage_shining.color = new Color(1, 1, 1, 0);
        barImage.fillAmount = 1;
        barImage_shining.fillAmount = 1;
        tarRate = 1;
        singleObjRoot.SetActive(true);
        doubleObjRoot.SetActive(false);
    }

    //设置数据
    public void SetData(FightUnit unit)
    {
        this.belongUnit = unit;
        SetLevel(unit.Level);

        #region 2023/09/10后续如果再有问题可以看看是不是这里导致的
        MonsterData cData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        // Max HP is the per-member Hp for the unit's level and star, multiplied by GroupNum.
        var hp = (int)CommonFunction.GetPropertyValue(cData.Hp, unit.Level, unit.Star) * cData.GroupNum;
        #endregion
        SetHpbarLong(hp);
        SetValue(unit.AllHps/ hp,true);
        RefreshShow();
        curHp = unit.AllHps;
        maxHp = hp;
    }

    /// <summary>
    /// 设置值
    /// 0-1
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(float rate,bool needShining = true)
    {
        // Unlike HpItem, this version sets the fill immediately at the end of the method.
        tarRate = rate;

        TimeCounter = hpShowTime;
        singleObjRoot.SetActive(false);
        doubleObjRoot.SetActive(true);

        if (!needShining)
        {
            barImage.fillAmount = tarRate;
            return;
        }

        //如果动画正在播放则关闭正在播放的动画
        if (shiningTweener != null && shiningTweener.IsActive() && shiningTweener.IsPlaying())
        {
            shiningTweener.Kill();
        }

        // This uses the same shine as HpItem: 0.06 s fade in, then 0.24 s fade out, with any
        // running shine killed first.
        shiningTweener = barImage_shining.DOColor(new Color(1, 1, 1, 1), 0.06f).OnComplete(() =>
        {
            barImage_shining.DOColor(new Color(1, 1, 1, 0), 0.24f);
        });

        barImage.fillAmount = tarRate;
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
    /// 刷新展示
    /// </summary>
    private void RefreshShow()
    {
    }

}
