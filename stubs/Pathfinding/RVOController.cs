// Stand-in for the A* Pathfinding Project's Pathfinding.RVO.RVOController: local avoidance is not
// simulated; the game only switches it on and off.
using UnityEngine;

namespace Pathfinding.RVO
{
    public class RVOController : MonoBehaviour
    {
    }
}
