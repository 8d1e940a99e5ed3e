/*
 * Result screen for a map event choice, with a second OnOpen overload for fetter data. CreateEvent
 * uses the action's first type to decide what the item area shows and what _click will do.
 * BtnClick runs _click and then Close, which also closes the main window's MapEventPanel, while
 * AdsBtnOnClick closes after a rewarded video without running _click. Weapon adds the fetter's
 * game event item, Hp and Gold actions change health and gold, and Atk adds item 3 or 4 depending
 * on the value's sign.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Event1Result : MonoBehaviour
{
    public TextMeshProUGUI TitleTxt;
    public TextMeshProUGUI DescTxt;

    [Space]
    public GameObject ItemObj;
    public TextMeshProUGUI ItemNameTxt;
    public Image ItemIcon;
    public Image ItemType;
    public Image QualityBg;
    public TextMeshProUGUI TryTxt;

    [Space]
    public GameObject Btn;
    public TextMeshProUGUI BtnTxt;

    [Space]
    public GameObject Btn2;
    public TextMeshProUGUI Btn2Txt;

    private int _value;
    private FettersConfigData fetterData;
    /// <summary>
    /// The effect of the current result, rebuilt by every CreateEvent and run only by BtnClick.
    /// </summary>
    private Action _click;

    private void Start()
    {
        CommonFunction.SetButtonClick(Btn, BtnClick);
        CommonFunction.SetButtonClick(Btn2, AdsBtnOnClick);
        CommonFunction.SetTxt(Btn2Txt, 2194);
    }

    /// <summary>
    /// Fills only the text fields; _click and the item area keep whatever state they already had.
    /// </summary>
    public void OnOpen(FettersConfigData data, string title, string desc)
    {
        gameObject.SetActive(true);


        fetterData = data;
        TitleTxt.text = title;
        DescTxt.text = desc;
        ItemNameTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(data.NameKey);
        TryTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2127);
        BtnTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2118);
    }

    public void OnOpen(MapEventData.EventAction action, string title, string desc)
    {
        TitleTxt.text = title;
        DescTxt.text = desc;

        // The result is built before the object becomes active.
        CreateEvent(action);

        gameObject.SetActive(true);
    }

    public void BtnClick(object go)
    {
        if (_click != null) _click();
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        // Also closes the main window's MapEventPanel, which ends the whole event and not just
        // this result.
        WndNewMain.Instance.mono.MapEventPanel.Close();
    }

    private MapEventData.EventAction _eventAction;
    private void CreateEvent(MapEventData.EventAction _event)
    {
        // Clearing _click and hiding the item first stops a previous result's effect or icon from
        // carrying over.
        _click = null;
        CommonFunction.SetObjActive(ItemObj, false);
        CommonFunction.SetIcon(ItemType, string.Empty);
        if (_event.Action[0] == MapEventData.ActionType.Weapon)
        {
            // Value[0] is a fetter id; IconPath "a|b" gives SpriteLoader.Load("a", "b"), and a
            // path with no '|' throws IndexOutOfRangeException.
            fetterData = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(_event.Value[0]);
            string[] iconName = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.Get(fetterData.GameEventId).IconPath.Split('|');
            ItemIcon.sprite = SpriteLoader.Load(iconName[0], iconName[1]);
            ItemType.gameObject.SetActive(false);

            // The background sprite comes from Main_Atlas and is chosen by the fetter's quality.
            QualityBg.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(fetterData.Quality));
            // The delegate reads the fetterData field when it runs, so an OnOpen that replaces
            // fetterData before the click changes which item is added.
            _click = delegate ()
            {
            GameEventManager.Instance.AddItem(fetterData.GameEventId);
            };
            CommonFunction.SetTxt(TryTxt, 2127);
            CommonFunction.SetTxt(BtnTxt, 2118);
            CommonFunction.SetObjActive(ItemObj, true);
        }
        else if (_event.Action[0] == MapEventData.ActionType.Armor)
        {
            CommonFunction.SetIcon(ItemType, "");
            // Armor always uses the background for quality 5.
            QualityBg.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(5));
            _click = delegate ()
            {
            };
            CommonFunction.SetTxt(TryTxt, 2127);
            CommonFunction.SetTxt(BtnTxt, 2118);
            CommonFunction.SetObjActive(ItemObj, true);
        }
        else if (_event.Action[0] == MapEventData.ActionType.Material
            || _event.Action[0] == MapEventData.ActionType.Skill
            || _event.Action[0] == MapEventData.ActionType.RemoveSkill)
        {
        }
        else if (_event.Action[0] == MapEventData.ActionType.AddBlade1)
        {
            _click = delegate ()
            {
                SkillEffect buffData = new SkillEffect();
                buffData.buffTarget = SkillEffect.BuffTargetType.Atker;
                buffData.FxName = string.Empty;
                buffData.effectType = SkillEffectType.AddWeapon_1;
                buffData.effectTime = -1;
                buffData.effectInterval = -1;
                buffData.effectValue = _event.Value[0];
                buffData.buffProbability = 100;
                buffData.SuperpositionMax = 999;
            };
            CommonFunction.SetTxt(TryTxt, string.Empty);
            CommonFunction.SetTxt(BtnTxt, 1201);
        }
        else if (_event.Action[0] == MapEventData.ActionType.AddBlade2)
        {
            _click = delegate ()
            {
                SkillEffect buffData = new SkillEffect();
                buffData.buffTarget = SkillEffect.BuffTargetType.Atker;
                buffData.FxName = string.Empty;
                buffData.effectType = SkillEffectType.AddWeapon_2;
                buffData.effectTime = -1;
                buffData.effectInterval = -1;
                buffData.effectValue = _event.Value[0];
                buffData.buffProbability = 100;
                buffData.SuperpositionMax = 999;
            };
            CommonFunction.SetTxt(TryTxt, string.Empty);
            CommonFunction.SetTxt(BtnTxt, 1201);
        }
        else
        {
            CommonFunction.SetTxt(BtnTxt, 1201);
            // Stored in a field because the delegate reads _eventAction when it runs, not when it
            // is built.
            _eventAction = _event;
            _click = delegate ()
            {
                // Each Action[i] is paired with Value[i], so Value needs at least as many entries
                // as Action.
                for (int i = 0; i < _eventAction.Action.Length; i++)
                {
                    var type = _eventAction.Action[i];
                    if (type == MapEventData.ActionType.Hp)
                    {
                        if (_eventAction.Value[i] > 0)
                        {
                            // Hp values are scaled by 0.01, e.g. 20 adds 0.2 and -15 adds -0.15,
                            // and each change is saved straight away.
                            BasePrefData<FightData>.Instance.AddHealth(_eventAction.Value[i] * 0.01f);
                            BasePrefData<FightData>.Instance.Save(false);
                        }
                        else
                        {
                            BasePrefData<FightData>.Instance.AddHealth(_eventAction.Value[i] * 0.01f);
                            BasePrefData<FightData>.Instance.Save(false);
                        }
                    }
                    else if (type == MapEventData.ActionType.Gold || type == MapEventData.ActionType.RandomGold)
                    {
                        // The sign selects ProcessingPlayerGold's flag and the magnitude is
                        // passed: 50 gives (50, true), -30 gives (30, false, ...), and 0 takes the
                        // second branch.
                        if (_eventAction.Value[i] > 0)
                        {
                            CommonFunction.ProcessingPlayerGold(Mathf.Abs(_eventAction.Value[i]), true);
                        }
                        else
                        {
                            CommonFunction.ProcessingPlayerGold(Mathf.Abs(_eventAction.Value[i]), false, Vector3.zero, null, "", true);
                        }
                    }
                    else if (type == MapEventData.ActionType.HpMax)
                    {
                    }
                    else if (type == MapEventData.ActionType.Defense)
                    {
                    }
                    else if (type == MapEventData.ActionType.Atk)
                    {
                        // Positive values add item 3; zero or negative values add item 4.
                        if (_eventAction.Value[i] > 0)
                        {
                            GameEventManager.Instance.AddItem(3);
                        }
                        else
                        {
                            GameEventManager.Instance.AddItem(4);
                        }
                    }
                }
            };
        }
        // The ad button is hidden for every event result.
        CommonFunction.SetObjActive(Btn2, false);
    }

    private void AdsBtnOnClick(object obj)
    {
        // Close runs from the rewarded-video callback; _click is not run on this path.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_GameEvent, new Callback(Close));

    }
}
