/*
 * When enabled, turns the object once toward a point derived from one of the main camera's axes,
 * chosen by lookAxis; it does not follow the camera afterwards.
 */
using UnityEngine;

public class AutoLookAtCamara : MonoBehaviour {
	public LookAtAxis lookAxis;
	/// <summary>
	/// Runs on every enable, so reactivating the object re-aims it; Camera.main must exist at that
	/// moment.
	/// </summary>
	void OnEnable()
	{
		switch(lookAxis)
		{
		case LookAtAxis.X:
			transform.LookAt(transform.position + Camera.main.transform.right);
			break;
		case LookAtAxis.Y:
			transform.LookAt(transform.position + Camera.main.transform.up);
			break;
		case LookAtAxis.Z:
			transform.LookAt(transform.position - Camera.main.transform.forward);
			break;
		case LookAtAxis.X_against:
			transform.LookAt(transform.position - Camera.main.transform.right);
			break;
		case LookAtAxis.Y_against:
			transform.LookAt(transform.position - Camera.main.transform.up);
			break;
		case LookAtAxis.Z_against:
			transform.LookAt(transform.position + Camera.main.transform.forward);
			break;
		}
	}
}
