/*
 * Hides the object and its children at Start, then switches them back on after delayTime seconds
 * through Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
	public float delayTime = 1.0f;
	void Start () {
		gameObject.SetActiveRecursively(false);
		Invoke ("DelayFunc", delayTime);
	}
	void DelayFunc ()
	{
		gameObject.SetActiveRecursively(true);
	}
}
