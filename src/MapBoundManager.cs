using UnityEngine;

public class MapBoundManager : MonoBehaviour
{
    public static MapBoundManager Ins;
    public Bounds mapBounds { get; protected set; }
    float disToBounds = 1;
    void Awake()
    {
        Ins = this;
        // Centered on this object at height 0.5, with each horizontal extent shrunk by 1 from the
        // local scale, e.g. scale 20 gives size 19.
        mapBounds = new Bounds(new Vector3(transform.position.x, 0.5f, transform.position.z), new Vector3(transform.localScale.x - disToBounds, 1, transform.localScale.z - disToBounds));
    }
}
