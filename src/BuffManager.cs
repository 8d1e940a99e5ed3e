using UnityEngine;
using System.Collections.Generic;

public class BuffManager : BaseSingleton<BuffManager>
{
    /// <summary>
    /// Format is entries split by '|', each made of fields split by ':'. Field 0 is the BuffType
    /// number and the rest depend on the type. For example, "3:2:0.5" is a 2-second slow of 0.5 if
    /// 3 is SlowDown. Missing fields throw IndexOutOfRange, and bad numbers throw FormatException.
    /// </summary>
    public List<BuffData> GetBuffDatas(Unit fromU, Unit targetU, string buffdatas)
    {
        List<BuffData> res = new List<BuffData>();
        string[] strdatas = buffdatas.Split('|');
        for (int i = 0; i < strdatas.Length; i++)
        {
            string[] strs = strdatas[i].Split(':');
            BuffType bt = (BuffType)int.Parse(strs[0]);
            BuffData bd = new BuffData { fromUnit = fromU, buffType= bt };
            // Types without a case, such as Invincible, keep buffTime 0. They end on their first
            // update unless something else sets buffTime.
            switch (bd.buffType)
            {
                case BuffType.Push: //  推动 持续时间，移动距离
                    bd.buffTime = strs[1].ToFloat();
                    // buffMainValue is the push speed in units per second.
                    bd.buffMainValue = strs[2].ToFloat();
                    break;
                case BuffType.Recover: //持续治疗 持续时间，间隔时间，治疗类型（0是百分比，1是固定值），治疗数值
                    bd.buffTime = strs[1].ToFloat();
                    bd.buffIttTime = strs[2].ToFloat();
                    bd.damageType = (DamageType)ValueParseTool.ToInt(strs[3]);
                    bd.buffMainValue = strs[4].ToFloat();
                    break;
                case BuffType.SlowDown: //  减速 持续时间，减速值
                    bd.buffTime = strs[1].ToFloat();
                    bd.buffMainValue = strs[2].ToFloat();
                    break;
                case BuffType.Freeze: //  冻结 持续时间
                    bd.buffTime = strs[1].ToFloat();
                    break;
                case BuffType.Unstoppable://强制移动 持续时间
                    bd.buffTime = strs[1].ToFloat();
                    break;
                case BuffType.Numbness://沉默   持续时间
                    bd.buffTime = strs[1].ToFloat();
                    break;
                case BuffType.Rage://加速 持续时间     加速值     特效名字（未使用）
                    bd.buffTime = strs[1].ToFloat();
                    bd.buffMainValue = strs[2].ToFloat();
                    break;
                case BuffType.Tornado:// 持续时间
                    bd.buffTime = strs[1].ToFloat();
                    bd.buffMainValue = strs[2].ToFloat();
                    break;
                case BuffType.Poison://中毒 持续时间，间隔时间，伤害类型（0是百分比，1是固定值），伤害数值
                    bd.buffTime = strs[1].ToFloat();
                    bd.buffIttTime = strs[2].ToFloat();
                    bd.damageType = (DamageType)ValueParseTool.ToInt(strs[3]);
                    bd.buffMainValue = strs[4].ToFloat();
                    break;
            }
            res.Add(bd);
        }
        return res;
    }

    /// <summary>
    /// Stores attackGo on every data object, overwriting any earlier value, because the BuffData
    /// instances are shared with the caller. Unknown types are skipped.
    /// </summary>
    public List<BuffBase> GetBuffEntitys(Unit targetU, List<BuffData> datas,GameObject attackGo=null, int curLv = 1)
	{
        List<BuffBase> res = new List<BuffBase>();
        for (int i = 0; i < datas.Count; i++)
        {
            BuffBase bb = null;
            datas[i].attackGo = attackGo;
            switch (datas[i].buffType)
            {
                case BuffType.Push:
                    bb = new Buff_Push(targetU, datas[i]);
                    break;
                case BuffType.SlowDown:
                    bb = new Buff_SlowDown(targetU, datas[i]);
                    break;
                case BuffType.Freeze:
                    bb = new Buff_Freeze(targetU, datas[i]);
                    break;
                case BuffType.Unstoppable:
                    bb = new Buff_Unstoppable(targetU, datas[i]);
                    break;
                case BuffType.Numbness:
                    bb = new Buff_Numbness(targetU, datas[i]);
                    break;
                case BuffType.Recover:
                    bb = new Buff_Recover(targetU, datas[i]);
                    break;
                case BuffType.Invincible:
                    bb = new Buff_Invincible(targetU, datas[i]);
                    break;
                case BuffType.Rage:
                    bb = new Buff_Rage(targetU, datas[i]);
                    break;
                case BuffType.Tornado:
                    bb = new Buff_Tornado(targetU, datas[i]);
                    break;
                case BuffType.Poison:
                    Buff_Poison p = new Buff_Poison(targetU, datas[i]);
                    // The level scales poison damage through CommonFunction.GetPropertyValue.
                    p.SetLv(curLv);
                    bb = p;
                    break;

            }
            if (bb != null)
                res.Add(bb);
        }
        return res;
    }
}
