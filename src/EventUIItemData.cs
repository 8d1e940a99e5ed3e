/*
 * Pairs an event description text with its sprite for display.
 */
using UnityEngine;

public struct EventUIItemData
{
    public string Desc;
    public Sprite sprite;
}
