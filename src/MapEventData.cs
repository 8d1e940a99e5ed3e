using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One row of the map event table; each text field has a Chinese column and an English column
/// picked at read time by GameSettings.SystemLanguage.
/// </summary>
[Serializable]
public class MapEventData
{
    public int ID;
    public int Type;
    public int UnLockChapter;
    public string IconName;
    public string EventItem1;
    public string EventItem2;
    public string EventItem3;
    public string Title;
    public string TitleEnglish;
    public string Desc;
    public string DescEnglish;
    public string Choice1;
    public string Choice1English;
    public string Choice1Desc;
    public string Choice1DescEnglish;
    public string Choice2;
    public string Choice2English;
    public string Choice2Desc;
    public string Choice2DescEnglish;
    public string Choice3;
    public string Choice3English;
    public string Choice3Desc;
    public string Choice3DescEnglish;
    /// <summary>
    /// Only "English" selects the English column; "Chinese", "Chinese2" and any other language fall
    /// back to the Chinese text. With no values the raw text is returned, so literal braces are
    /// kept; with values it goes through string.Format and must hold valid {n} placeholders.
    /// </summary>
    public string GetTitle(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Title;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.TitleEnglish;
        }
        else
        {
            value = this.Title;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetDesc(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Desc;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.DescEnglish;
        }
        else
        {
            value = this.Desc;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice1(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice1;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice1English;
        }
        else
        {
            value = this.Choice1;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice2(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice2;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice2English;
        }
        else
        {
            value = this.Choice2;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice3(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice3;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice3English;
        }
        else
        {
            value = this.Choice3;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice1Desc(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice1Desc;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice1DescEnglish;
        }
        else
        {
            value = this.Choice1Desc;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice2Desc(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice2Desc;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice2DescEnglish;
        }
        else
        {
            value = this.Choice2Desc;
        }
        if (values.Length == 0)
        {
            return value;
        }


        return string.Format(value, values);
    }

    public string GetChoice3Desc(params object[] values)
    {
        string value;
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            value = this.Choice3Desc;
        }
        else if (GameSettings.SystemLanguage == "English")
        {
            value = this.Choice3DescEnglish;
        }
        else
        {
            value = this.Choice3Desc;
        }
        if (values.Length == 0)
        {
            return value;
        }
        // The other getters follow the same language fallback and formatting rule as GetTitle.
        return string.Format(value, values);
    }

    /// <summary>
    /// Parses an action string such as "Gold|50;Hp|-10|3": entries split on ';', fields on '|'.
    /// Field 0 is the ActionType name, field 1 the base value, field 2 an optional extra value.
    /// Value, DescFormat and ChoiceFormat are parallel arrays indexed like Action.
    /// </summary>
    public class EventAction
    {
        public ActionType[] Action;
        public int[] Value;
        public object[] DescFormat;
        public object[] ChoiceFormat;
        public EventAction(string data)
        {
            string[] array = ValueParseTool.ToStrs(data, ';');
            Action = new ActionType[array.Length];
            Value = new int[array.Length];
            DescFormat = new object[array.Length];
            ChoiceFormat = new object[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                string[] array2 = ValueParseTool.ToStrs(array[i], '|');
                // Enum.Parse throws on a name that is not an ActionType, so a typo in the table
                // fails the whole event.
                Action[i] = (ActionType)System.Enum.Parse(typeof(ActionType), array2[0]);
                // With only a name, Value stays 0 and both format entries stay null.
                if (array2.Length > 1)
                {
                    Value[i] = ValueParseTool.ToInt(array2[1]);
                    if (Action[i] == ActionType.Weapon)
                    {
                        // The table value is overwritten by a random pick from these four fetter
                        // ids; a third field can replace it again below.
                        List<int> list = new List<int> { 2, 4, 7, 8 };
                        int id = list[UnityEngine.Random.Range(0, list.Count)];
                        FettersConfigData fettersConfigData = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(id);
                        Value[i] = id;
                        DescFormat[i] = ChoiceFormat[i] = string.Format("<color=#{1}>{0}</color>", BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(fettersConfigData.NameKey), CommonFunction.ColorToHex(CommonFunction.GetQualityColor(fettersConfigData.Quality)));
                    }
                    else if (Action[i] == ActionType.Armor)
                    {
                    }
                    else if (Action[i] == ActionType.Hp)
                    {
                        DescFormat[i] = Value[i];
                    }
                    else if (Action[i] == ActionType.Gold)
                    {

                        // Scales by progress: chapter 2 at row 3 with a table value of 50 gives
                        // (200 + 30) * 1 = 230. The result is floored at 1, so a negative table
                        // value also becomes 1.
                        int val = (int)((BasePrefData<MapRoleData>.Instance.RoleChapter * 100 + BasePrefData<MapRoleData>.Instance.RolePos.y * 10) * (Value[i] / 50f));
                        Value[i] = Mathf.FloorToInt(val);
                        if (Value[i] == 0)
                        {
                            Value[i] = 1;
                        }
                        DescFormat[i] = Value[i];
                    }
                    else if (Action[i] == ActionType.HpMax)
                    {
                        // Value * 0.01 * 1000 is Value * 10, so 5 becomes 50; the displayed amount
                        // drops the sign.
                        Value[i] = Mathf.FloorToInt(Value[i] * 0.01f * 1000);
                        DescFormat[i] = Mathf.Abs(Value[i]);
                    }
                    else if (Action[i] == ActionType.RandomGold)
                    {
                        // The sign of the table value picks gain or loss on the row term; a table
                        // value of 0 divides by zero here. Example: value 20, row 4, chapter 3
                        // gives 4*5 + 3*20 = 80, then a roll from 1 up to 80.
                        int value = (Value[i] / Mathf.Abs(Value[i])) * BasePrefData<MapRoleData>.Instance.RolePos.y * 5 + BasePrefData<MapRoleData>.Instance.RoleChapter * Mathf.Abs(Value[i]);
                        Value[i] = RandomTool.Range(1, value + 1);
                        DescFormat[i] = Value[i] = Mathf.Max(Value[i], 1);
                    }
                    else if (Action[i] == ActionType.Defense)
                    {
                        DescFormat[i] = Value[i] = Mathf.Max(Value[i], 1);
                    }
                    else if (Action[i] == ActionType.Equip)
                    {
                        // Value becomes the id of a random equip; a positive table value is a
                        // percent of its price shown in the choice text, otherwise the full price.
                        EquipData equipData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.RandomData(string.Empty, 0, 4);
                        if (Value[i] > 0)
                        {
                            ChoiceFormat[i] = Mathf.FloorToInt(Value[i] * 0.01f * equipData.Price);
                        }
                        else
                        {
                            ChoiceFormat[i] = equipData.Price;
                        }
                        Value[i] = equipData.Id;
                        DescFormat[i] = 1;
                    }
                    else if (Action[i] == ActionType.Material)
                    {
                        // Same as Equip, but the price figure goes into DescFormat, which the
                        // Material branch for field 2 reads back as an int.
                        EquipData equipData2 = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.RandomData(Action[i].ToString(), 0, 5);
                        if (Value[i] > 0)
                        {
                            DescFormat[i] = Mathf.FloorToInt(Value[i] * 0.01f * equipData2.Price);
                        }
                        else
                        {
                            DescFormat[i] = equipData2.Price;
                        }
                        Value[i] = equipData2.Id;
                    }
                    else if (Action[i] == ActionType.Skill || Action[i] == ActionType.RemoveSkill)
                    {
                    }
                    else if (Action[i] == ActionType.Atk)
                    {
                        DescFormat[i] = Mathf.Abs(Value[i]);
                    }
                    else if (Action[i] == ActionType.AddBlade1 || Action[i] == ActionType.AddBlade2)
                    {
                        DescFormat[i] = Mathf.Abs(Value[i]);
                    }
                }
                // The third field mostly fills ChoiceFormat; for Weapon it picks a fixed fetter
                // id, ignored if that id is not in the fetter table.
                if (array2.Length > 2)
                {
                    int num2 = ValueParseTool.ToInt(array2[2]);
                    if (Action[i] == ActionType.Weapon)
                    {
                        FettersConfigData fettersConfigData2 = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(num2);
                        if (fettersConfigData2 != null)
                        {
                            Value[i] = num2;
                            DescFormat[i] = ChoiceFormat[i] = string.Format("<color=#{1}>{0}</color>", BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(fettersConfigData2.NameKey), CommonFunction.ColorToHex(CommonFunction.GetQualityColor(fettersConfigData2.Quality)));
                        }
                    }
                    else if (Action[i] == ActionType.Armor)
                    {
                    }
                    else if (Action[i] == ActionType.Hp)
                    {
                        ChoiceFormat[i] = num2;
                    }
                    else if (Action[i] == ActionType.RandomGold || Action[i] == ActionType.Gold)
                    {

                        // Same progress formula as Gold, without the floor at 1, and the result
                        // only feeds the choice text.
                        int val = (int)((BasePrefData<MapRoleData>.Instance.RoleChapter * 100 + BasePrefData<MapRoleData>.Instance.RolePos.y * 10) * (num2 / 50f));
                        ChoiceFormat[i] = val;
                    }
                    else if (Action[i] == ActionType.Material)
                    {
                        // Needs the Material branch above to have set DescFormat to an int, so a
                        // material entry with a third field must also carry a second. Rolls a
                        // count of at least 50; the choice shows price times count.
                        int num3 = RandomTool.Range(50, num2 + 50);
                        ChoiceFormat[i] = ((int)DescFormat[i]) * num3;
                        DescFormat[i] = num3;
                    }
                    else
                    {
                        ChoiceFormat[i] = num2;
                    }
                }
            }
        }
    }
    public enum ActionType
    {
        Null,
        Weapon,
        Armor,
        Hp,
        HpMax,
        Defense,
        Gold,
        RandomGold,
        Skill,
        RemoveSkill,
        Equip,
        Material,
        Atk,
        AddBlade1,
        AddBlade2,
    }
}
