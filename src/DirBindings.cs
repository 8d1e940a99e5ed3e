/*
 * Serializable pair of a direction and the GameObject bound to it.
 */
using UnityEngine;

[System.Serializable]
public struct DirBindings
{
    public DirectionType dir;
    public GameObject BindObj;
}
