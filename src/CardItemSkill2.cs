using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Same behaviour as CardItemSkill; a separate type so a prefab can bind it under its own name.
/// </summary>
public class CardItemSkill2 : CardItemSkill
{
}
