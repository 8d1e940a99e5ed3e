// Stand-in for Unity's UnityEngine.AI namespace: src/ opens it (using) but names none of its types
// (units move with Pathfinding's AIPath), so only an empty NavMesh is here to make the namespace exist.
namespace UnityEngine.AI
{
    public static class NavMesh { }
}
