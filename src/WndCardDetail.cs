using System.Text;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail window for one card: stats, description and the gold upgrade button.
/// </summary>
public class WndCardDetail : BaseWndSingleton<WndCardDetail, WndCardDetailMono>
{
    private StringBuilder strStatus = new StringBuilder();

    private Info info;
    public MonsterData Data { get; private set; }
    /// <summary>
    /// False when the card's stored level is 0, i.e. the card is not owned; the upgrade button is
    /// then hidden.
    /// </summary>
    protected bool exist;
    /// <summary>
    /// When true, values use the card's upgrade view; when false, CommonFunction.GetPropertyValue
    /// at the current level.
    /// </summary>
    private bool upgradeInfo;

    public override void OnInit(WndCardDetailMono _T2)
    {
        base.OnInit(_T2);
        mono.btnClose.SetClickEvent(OnClose);
        mono.btnUpgrade.SetClickEvent(UpgradeOnClick);
        mono.btnUpgrade.gameObject.SetActive(true);
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }

    void RefreshLocalText()
    {
        mono.txtTitle_Hp.SetTxt(2064);
        mono.txtTitle_Damage.SetTxt(2065);
        mono.txtTitle_Skill.SetTxt(2066);
        mono.txtTitle_AtkSpd.SetTxt(2067);
        mono.txtTitle_MoveSpd.SetTxt(2068);
        mono.txtTitle_AtkRange.SetTxt(2069);
        mono.txtTitle_UnitNum.SetTxt(2070);
        mono.txtUpgrade.SetTxt(2071);
    }
    /// <summary>
    /// The tile is filled first because the upgrade button later reads its fragment slider value.
    /// </summary>
    public void SetData(MonsterData data, bool upgradeInfo = true)
    {
        this.upgradeInfo = upgradeInfo;
        Data = data;
        mono.itemCard.SetData(data);
        mono.imgTopicQuality.SetQuality(data.Quality);

        info = CardData.Instance.Get(data.ID);
        // Same not-owned rule as the tile: the card is shown at level 9 with one fragment.
        if (info.Lv == 0)
        {
            exist = false;
            info.Lv = 9;
            info.Num = 1;
        }
        else
        {
            exist = true;
        }

        strStatus.Clear();
        strStatus.Append(RefLanguageList.Instance.Get(2060));
        strStatus.AppendLine(info.Lv.ToString());
        strStatus.Append(RefLanguageList.Instance.Get(2061));
        strStatus.AppendLine(CommonFunction.GetQualityStr(data.Quality));
        strStatus.Append(RefLanguageList.Instance.Get(2062));
        strStatus.AppendLine(data.LocalRace);
        strStatus.Append(RefLanguageList.Instance.Get(2063));
        strStatus.AppendLine(data.LocalClass);
        mono.txtStatus.SetTxt(strStatus.ToString());

        mono.txtValue_Hp.SetTxt(GetValue(info, data.Hp));
        // Both rows start hidden and are shown only if a skill with non-zero damage fills them.
        mono.txtValue_Damage.transform.parent.SetVisible(false);
        mono.txtValue_Skill.transform.parent.SetVisible(false);

        foreach (int id in ValueParseTool.ToInts(data.Skills))
        {
            SkillConfigData skill = RefSkillConfigList.Instance.Get(id);
            if(skill.Damage != 0)
            {
                // Skill IDs strictly between 1000 and 2000 fill the damage row; any other damaging
                // skill fills the skill row. With several matches the last one wins.
                if (skill.ID < 2000 && skill.ID > 1000)
                {
                    mono.txtValue_Damage.SetTxt(GetValue(info, skill.Damage));
                    mono.txtValue_Damage.transform.parent.SetVisible(true);
                }
                else
                {
                    mono.txtValue_Skill.SetTxt(GetValue(info, skill.Damage));
                    mono.txtValue_Skill.transform.parent.SetVisible(true);
                }
            }
        }
        mono.txtTitle.text = data.LocalName;
        mono.txtValue_AtkSpd.SetTxt(data.AtkSpd.ToString());
        mono.txtValue_MoveSpd.SetTxt(data.NavSpeed.ToString());
        mono.txtValue_AtkRange.SetTxt(data.Range.ToString());
        mono.txtValue_UnitNum.SetTxt(data.GroupNum.ToString());

        int cost = RefUpgradeConfigList.Instance.GetCost(info.Lv, data.Quality, UpgradeParms.Gold);
        // Upgrade is offered only for owned cards and only when upgrade info is requested.
        if (!exist || !upgradeInfo)
        {
            mono.btnUpgrade.SetVisible(false);
        }
        else
        {
            mono.btnUpgrade.SetVisible(true);
            mono.txtCost.SetTxt(cost.ToString());
            // The button is grayed, not hidden, when gold is short or fragments are below the
            // tile's required count.
            mono.btnUpgrade.SetGray(PlayerData.Instance.Gold < cost || mono.itemCard.sliderFragment.value < 1f);
        }

        mono.txtDesc.SetTxt(data.SpeedDes);
    }

    void UpgradeOnClick()
    {
        if (CardData.Instance.Upgrade(Data.ID))
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);

            AudioManager.Instance.PlaySound("UISfx_zhaohuan2");
            // Redraws with the new level before broadcasting, so listeners see the updated card;
            // upgradeInfo resets to its default true here.
            SetData(Data);
            Messenger<int>.Broadcast("ON_UPGRADE_CARD", Data.ID);
            for (int i = 0; i < mono.UpgradeFxs.Count; i++)
            {
                // Deactivating then activating restarts each effect even if it is already playing.
                mono.UpgradeFxs[i].SetActive(false);
                mono.UpgradeFxs[i].SetActive(true);
            }

            // 升级卡牌  卡牌名  升到等级
            TapDBManager.Instance.OnEvent("升级卡牌", new Dictionary<string, object>()
            {
                { "卡牌名",Data.Mark },
                { "升到等级",CardData.Instance.Get(Data.ID).Lv.ToString() }
            });
            GameControl.Instance.CheckCardPanelRedPoint();
        }
        else
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
        }
            
    }

    public string GetValue(Info info, int value)
    {
        if (upgradeInfo)
            return info.GetUpgradeValue(value);
        else
            return CommonFunction.GetPropertyValue(value, info.Lv).ToString();
    }

    //打开窗口
    public override void OnOpen()
    {
        base.OnOpen();
        RefreshLocalText();
        Messenger.Broadcast("ON_OPEN_WNDCARDDETAIL");
        // Effects left active by an earlier upgrade are turned off each time the window opens.
        for (int i = 0; i < mono.UpgradeFxs.Count; i++)
        {
            mono.UpgradeFxs[i].SetActive(false);
        }
    }

    //关闭窗口
    public override void OnClose()
    {
        base.OnClose();
        AudioManager.Instance.PlaySound(AudioManager.Sound_Cancle);

        Messenger.Broadcast("ON_CLOSE_WNDCARDDETAIL");
    }
}
