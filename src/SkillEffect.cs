using System;
using UnityEngine;

/// <summary>
/// Serializable so the values can be set in the Inspector and copied per cast with CopyFrom.
/// </summary>
[Serializable]
public class SkillEffect
{
    [Tooltip("技能附加效果类型，选择对应类型时其他类型参数不生效")]
    public SkillEffectType effectType;
    public float effectValue;
    public int effectDis;
    public float effectInterval;
    public float effectTime;
    public BuffTargetType buffTarget;
    public DamageType damageType;
    public GameObject SourceFx;
    public string FxName;
    public float buffProbability;
    public int SuperpositionMax;
    public string shoterID = "0";
    public Vector3 targetPos = Vector3.zero;
    public string skillId="0";
    public string ObjStr = "";
    public bool AddOffset;
    public bool ForceAdd;
    public BodyBips BipType = BodyBips.BodyEffectRoot;
    public float FxScale = 1;
    /// <summary>
    /// Field-by-field copy. SourceFx is a shared GameObject reference, so both copies point to the
    /// same object. effectType is among the copied fields, and any field added later must be added
    /// here too.
    /// </summary>
    public SkillEffect CopyFrom()
    {
        return new SkillEffect()
        {
            shoterID = shoterID,
            effectType = effectType,
            effectValue = effectValue,
            effectDis = effectDis,
            effectInterval = effectInterval,
            effectTime = effectTime,
            buffTarget = buffTarget,
            targetPos = targetPos,
            damageType = damageType,
            skillId = skillId,
            SourceFx = SourceFx,
            FxName = FxName,
            buffProbability = buffProbability,
            SuperpositionMax = SuperpositionMax,
            ObjStr = ObjStr,
            AddOffset = AddOffset,
            BipType = BipType,
            ForceAdd = ForceAdd,
            FxScale = FxScale
        };
    }

   public enum BuffTargetType {
       Atker,Beattacker,All
   }
}
