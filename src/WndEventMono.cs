using UnityEngine;
using UnityEngine.UI;

public class WndEventMono : BaseMono
{
    public GameObject goGrid;

    /// <summary>
    /// Detail panels searched in order by event id; WndFire opens index 2 directly.
    /// </summary>
    public EventDetailBase[] eventDetails;
}
