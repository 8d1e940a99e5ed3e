/*
 * Reward item kinds, with OtherCurrency at zero as the implicit default.
 */
using UnityEngine;

public enum RewardItemType
{
    OtherCurrency,
    Gold,
    Diamond,
    Hero,
    Skill,
    Face,
    HeroPiece,
    SkillPiece,
    FacePiece,
    Skin,
    BuffShopItem,
}
