using UnityEngine;

/// <summary>
/// Marks a scene with an on-screen camera joystick (mobile controls); the normal battle mode then
/// hides its erase button.
/// </summary>
public class CamJoystick : MonoBehaviour
{
}
