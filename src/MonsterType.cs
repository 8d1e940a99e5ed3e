/*
 * Monster races at 1–4 and classes at 101–104, with None at zero.
 */
using UnityEngine;

public enum MonsterType
{
    None = 0,

    Skeleton = 1,

    Human = 2,

    Flying = 3,

    Beast = 4,

    Caster = 101,

    Warrior = 102,

    Shooter = 103,

    Assasin = 104
}
