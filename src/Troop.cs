using System;
using UnityEngine;

[Serializable]
public class Troop
{
    public int troopCosts;
    public int monsterID;
    public string buttonImageName;
    public string monsterResName;

    [HideInInspector]
    public GameObject button;
    /// <summary>
    /// Upper limit on how many times this troop can be cast; a serialized field, so the inspector
    /// value overrides the default of 5.
    /// </summary>
    public int castTimesMax = 5;
}
