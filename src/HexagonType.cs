/*
 * Hex tile kinds: normal, obstacle or road, numbered 0–2.
 */
using UnityEngine;

/// <summary>
/// 六边形类型
/// </summary>
public enum HexagonType
{
    Normal = 0,     //普通
    Obstacle = 1,   //障碍
    Road = 2,       //道路
}
