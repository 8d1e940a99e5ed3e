using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class UIPassiveItem : MonoBehaviour
{
    
}
