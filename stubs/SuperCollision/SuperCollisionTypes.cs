// Stand-in for the two character-controller types that src/SuperCollision.cs holds as fields
// (CollisionSphere, SuperCollisionType); no src file calls a member of them.
public class CollisionSphere
{
}

public class SuperCollisionType
{
}
