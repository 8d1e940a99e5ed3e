using UnityEngine;

/// <summary>
/// Gizmo-only bounds. This class draws them and holds no other logic.
/// </summary>
public class WalkArea : MonoBehaviour {

	public Vector3 center;
	public Vector3 area;

	void OnDrawGizmosSelected() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(center, area);
	}
}
