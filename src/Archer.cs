/*
 * Declares an empty Archer component with no fields or behavior.
 */
using UnityEngine;

public class Archer : MonoBehaviour
{
}
