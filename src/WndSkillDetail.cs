using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Detail window for one skill card: shows level, quality, damage, range and cooldown, and lets the
/// player spend gold to upgrade an owned card.
/// </summary>
public class WndSkillDetail : BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>
{
	protected bool exist;

	private bool upgradeInfo;

	private StringBuilder strStatus = new StringBuilder();

	public SkillConfigData Data { get; private set; }

	public override void OnInit(WndSkillDetailMono _T2)
	{
		base.OnInit(_T2);
		mono.btnClose.SetClickEvent((Action)OnClose);
		mono.btnUpgrade.SetClickEvent((Action)UpgradeOnClick);
	}

	protected override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener("RefreshLocalText", (Action)RefreshLocalText);
	}

	protected override void RemoveListener()
	{
		base.RemoveListener();
		Messenger.RemoveListener("RefreshLocalText", (Action)RefreshLocalText);
	}

	private void RefreshLocalText()
	{
		mono.txtTitle_Damage.SetTxt(2065, new object[0]);
		mono.txtTitle_Range.SetTxt(2069, new object[0]);
		mono.txtTitle_CoolDown.SetTxt(2184, new object[0]);
		mono.txtDesc.SetTxt(string.Empty);
		mono.txtUpgrade.SetTxt(2071, new object[0]);
	}

	public void SetData(SkillConfigData data, bool upgradeInfo = true)
	{
		if (data == null)
		{
			return;
		}
		this.upgradeInfo = upgradeInfo;
		Data = data;
		mono.itemSkill.SetData(data);
		mono.imgTopicQuality.SetQuality(data.Quality, 1);
		Info info = BasePrefData<CardData>.Instance.Get(data.ID);
		// Level 0 means the card is not owned; the preview then shows level 9 with one copy, and
		// the upgrade button stays hidden.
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
		strStatus.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2060));
		strStatus.AppendLine(info.Lv.ToString());
		strStatus.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2061));
		strStatus.AppendLine(CommonFunction.GetQualityStr(data.Quality));
		mono.txtStatus.SetTxt(strStatus.ToString());
		mono.txtTitle.SetTxt(data.NameKey);
		mono.txtValue_Damage.SetTxt(GetValue(info, data.Damage));
		mono.txtValue_Range.SetTxt(data.SkillRange.ToString());
		mono.txtValue_CoolDown.SetTxt(data.CD.ToString());
		// Cost is looked up from the displayed level and quality, so for an unowned card it is the
		// level-9 cost and is never shown.
		int cost = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(info.Lv, data.Quality, UpgradeParms.Gold);
		if (!exist || !upgradeInfo)
		{
			mono.btnUpgrade.gameObject.SetVisible(false);
			return;
		}
		mono.btnUpgrade.gameObject.SetVisible(true);
		mono.txtCost.SetTxt(cost.ToString());
		// Greyed, not hidden, when gold is short or the fragment slider is below full, so the
		// player can see what is missing.
		mono.btnUpgrade.gameObject.SetGray((BasePrefData<PlayerData>.Instance.Gold < cost || mono.itemSkill.sliderFragment.value < 1f) ? true : false, true, false, true);
	}

	private void UpgradeOnClick()
	{
		if (BasePrefData<CardData>.Instance.Upgrade(Data.ID))
		{
			AudioManager.Instance.PlaySound(AudioManager.Sound_Ok, false);
			AudioManager.Instance.PlaySound("UISfx_zhaohuan2", false);
			// Redraw from the stored card so the new level, damage and cost appear; upgradeInfo
			// falls back to true here.
			SetData(Data);
			Messenger<int>.Broadcast("ON_UPGRADE_CARD", Data.ID);
			for (int i = 0; i < mono.UpgradeFxs.Count; i++)
			{
				// Turning each effect off before on restarts it even if it is still playing from
				// an earlier upgrade.
				mono.UpgradeFxs[i].SetActive(false);
				mono.UpgradeFxs[i].SetActive(true);
			}
			TapDBManager.Instance.OnEvent("升级卡牌", new Dictionary<string, object>
			{
				{
					"卡牌名",
					Data.Mark
				},
				{
					"升到等级",
					BasePrefData<CardData>.Instance.Get(Data.ID).Lv.ToString()
				}
			});
			GameControl.Instance.CheckCardPanelRedPoint();
		}
		else
		{
			AudioManager.Instance.PlaySound(AudioManager.Sound_Fail, false);
		}
	}

	public string GetValue(Info info, int value)
	{
		if (upgradeInfo)
		{
			return info.GetUpgradeValue(value);
		}
		// Without upgrade info the value is computed straight from the current level instead of
		// the upgrade preview.
		return CommonFunction.GetPropertyValue(value, info.Lv, 1, 0.1f).ToString();
	}

	public override void OnOpen()
	{
		base.OnOpen();
		Messenger.Broadcast("ON_OPEN_WNDSKILLDETAIL");
		// Effects start hidden so that leftovers from a previous opening do not replay.
		for (int i = 0; i < mono.UpgradeFxs.Count; i++)
		{
			mono.UpgradeFxs[i].SetActive(false);
		}
		RefreshLocalText();
	}

	public override void OnClose()
	{
		base.OnClose();
		AudioManager.Instance.PlaySound(AudioManager.Sound_Cancle, false);
		Messenger.Broadcast("ON_CLOSE_WNDSKILLDETAIL");
	}
}
