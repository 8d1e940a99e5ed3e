/*
 * Declares an empty Archer component with no fields or behavior.
 */
using TowerDefense.Util;
using UnityEngine;

public class Archer : MonoBehaviour
{
}
