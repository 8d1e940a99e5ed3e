// Stand-in for the A* Pathfinding Project's Pathfinding.AIPath: no graph, the agent walks straight
// (on the ground plane) toward destination at maxSpeed each frame and faces the way it goes.
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1;
        public float endReachedDistance = 0.2f;
        public bool isStopped;

        bool hasDestination;
        Vector3 dest;
        public Vector3 destination
        {
            get { return hasDestination ? dest : transform.position; }
            set { dest = value; hasDestination = true; }
        }

        void Update()
        {
            if (isStopped || !hasDestination)
                return;
            Vector3 pos = transform.position;
            Vector3 to = dest - pos;
            to.y = 0;
            float distance = to.magnitude;
            if (distance <= endReachedDistance)
                return;
            Vector3 dir = to / distance;
            transform.position = pos + dir * Mathf.Min(maxSpeed * Time.deltaTime, distance - endReachedDistance);
            transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}
