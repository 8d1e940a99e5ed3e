using System;
using System.Collections.Generic;

[Serializable]
public class UnitProperty
{
    public float curHp;
    public float maxHp;
    public MonsterData monsterData;
    public bool isConfuse;
    public bool HideSelected;  

    public float rate = 1;

    public Dictionary<UnitAdvancePropertyType, float> advancePropertys = new Dictionary<UnitAdvancePropertyType, float>();

    protected FightUnit fightUnit;
    public FightUnit FightUnit { get => fightUnit;  }

    public void Init(FightUnit fightUnit, MonsterData monsterData, float rate,int groupIndex)
    {
        this.HideSelected = false;
        this.fightUnit = fightUnit;

        this.monsterData = monsterData;

        this.rate = rate;

        this.maxHp = this.GetBaseMaxHp();
        if (!this.fightUnit.savedHpByOver)
        {
            this.curHp = this.maxHp;
        }
        else
        {
            // Health carried over from an earlier fight is restored per group; groupIndex must be
            // a valid index into HPs.
            this.curHp = this.fightUnit.HPs[groupIndex];
        }

        // Bonuses are cleared and re-applied only after maxHp is set, so each Hp bonus scales the
        // fresh base value.
        this.advancePropertys.Clear();

        foreach (var item in this.fightUnit.AdvancePropertys)
        {
            this.SetAdvancePropertyValue(item.Type, item.Value);
        }

    }

    // Max health from base stats, level, star and rate, before any Hp bonus.
    private float GetBaseMaxHp()
    {
        return CommonFunction.GetPropertyValue(monsterData.Hp, fightUnit.Level, fightUnit.Star, 0.1f) * rate;
    }

    public void SetHpMax()
    {
        // This recomputes from base stats and re-applies the current Hp bonus.
        maxHp = GetBaseMaxHp() * (1f + GetAdvancePropertyValue(UnitAdvancePropertyType.MaxHp));
        curHp = maxHp;
    }

    //设置固定血量
    public void SetFixedHp(float hp, bool advance = false)
    {
        if (hp > maxHp)
        {
	        // With advance set, maxHp is left unchanged, so curHp can end above maxHp.
	        if (!advance)
	        {
		        maxHp = hp;
	        }
        }
        curHp = hp;
    }

    //设置
    public void SetAdvancePropertyValue(UnitAdvancePropertyType type, float value)
    {
        if(!this.advancePropertys.ContainsKey(type))
        {
            this.advancePropertys.Add(type, 0);
        }

        this.advancePropertys[type] = value;

        this.RefreshByAdvancePropertyType(type);
    }

    public float GetAdvancePropertyValue(UnitAdvancePropertyType type)
    {
        if (!this.advancePropertys.ContainsKey(type))
        {
            return 0;
        }

        return this.advancePropertys[type];
    }

    public void RefreshByAdvancePropertyType(UnitAdvancePropertyType type)
    {
        if (type == UnitAdvancePropertyType.MaxHp)
        {
            var old = this.maxHp;

            // Each call scales the base maxHp, so bonuses do not compound: base 100 with Hp 0.2 gives
            // 120, and setting 0.2 again still gives 120. A unit at full health stays full; a wounded
            // one keeps its curHp unless it now exceeds maxHp.
            this.maxHp = (1f + this.GetAdvancePropertyValue(type)) * this.GetBaseMaxHp();

            if(this.curHp > this.maxHp)
            {
                this.curHp = this.maxHp;
            }
            else if(this.curHp == old)
            {
                this.curHp = this.maxHp;
            }
        }
    }
}
