/*
 * Each frame, sets the rotation to rotateSpeed scaled by a curve value sampled at the time since
 * enable divided by time, in local or world space.
 */
using UnityEngine;

public class DeemoRotateOverLifetime : MonoBehaviour {
	public Vector3 rotateSpeed;
	public AnimationCurve rotateCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float time;
	private float _sleepTime;
	public bool isLocal = true;

	void OnEnable() 
	{
		_sleepTime = Time.time;
	}

	// Update is called once per frame
	void Update () 
	{
		// Example: time 2, 1 s elapsed and the linear curve give 0.5, so rotateSpeed (0,90,0)
		// yields 45 degrees about Y; the rotation is set outright, not added to the last one.
		float xValue = rotateSpeed.x * rotateCurve.Evaluate( (Time.time - _sleepTime) / time );
		float yValue = rotateSpeed.y * rotateCurve.Evaluate( (Time.time - _sleepTime) / time );
		float zValue = rotateSpeed.z * rotateCurve.Evaluate( (Time.time - _sleepTime) / time );
		if (isLocal)
		{
			transform.localRotation = Quaternion.Euler(xValue, yValue, zValue);
		}
		else
		{
			transform.rotation = Quaternion.Euler(xValue, yValue, zValue);
		}
	}
}
