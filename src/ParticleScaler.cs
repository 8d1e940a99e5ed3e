/*
 * Holds a particle scale setting, runs in edit mode as well, and can multiply the trail widths in
 * its hierarchy by a factor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleScaler : MonoBehaviour {
	public float particleScale = 1.0f;
	public bool alsoScaleGameobject = true;
	
	private float prevScale;
	
	void Start () {
		prevScale = particleScale;
	}

	void Update ()
	{
	}
	
	void ScaleShurikenSystems (float scaleFactor) {
	}
	
	void ScaleTrailRenderers (float scaleFactor)
	{
		// Covers this object and its active children; a factor of 2 doubles both widths, and a
		// second call compounds to 4x.
		TrailRenderer[] trails = GetComponentsInChildren<TrailRenderer>();
		foreach (TrailRenderer ren in trails)
		{
			ren.startWidth *= scaleFactor;
			ren.endWidth *= scaleFactor;
		}
	}
}
