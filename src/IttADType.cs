/*
 * Three values: NONE at zero, then NO_1 and NO_2.
 */
using UnityEngine;

public enum IttADType
{
    NONE,

    NO_1,

    NO_2
}
