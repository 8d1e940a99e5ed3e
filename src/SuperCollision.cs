using UnityEngine;

/// <summary>
/// A value type, so assigning it copies all five fields.
/// </summary>
public struct SuperCollision
{
	public CollisionSphere collisionSphere;

	public SuperCollisionType superCollisionType;

	public GameObject gameObject;

	public Vector3 point;

	public Vector3 normal;
}
