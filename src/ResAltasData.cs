/*
 * Serializable atlas record: an atlas name and the sprite names it holds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct ResAltasData
{
    public string altasName;
    public List<string> spritesList;
}
