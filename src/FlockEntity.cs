/*
 * Flies an object toward a point above a target while it keeps moving forward. Every instance
 * joins a shared static list, so the instances can see each other. Set must give it a target
 * first. When far away it chases the follow point; when close it sometimes adopts nearby
 * instances' heading and speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlockEntity : MonoBehaviour
{
    private static List<FlockEntity> objs;
    public float size = 2;
    public float offsetY = 1;
    public float rotationX = 45;
    public float moveSpeed = 10;
    public float rotationSpeed = 4;
    public float nearDistance = 2;
    private float _temprotationX = 45;

    void Awake()
    {
        if (objs == null) objs = new List<FlockEntity>();
        objs.Add(this);
    }
    void OnDestroy()
    {
        objs.Remove(this);
    }

    Vector3 followPos;
    public void Set(Transform _target)
    {
        target = _target;
        // Replaces the inspector offsetY with a random height between 0.5 and 1.
        offsetY = Random.Range(0.5f, 1f);
    }
    Transform target;
    bool turning=false;
    void Update()
    {
        if (target == null) return;
        followPos = target.position+Vector3.up*offsetY;
        // On about half the frames, the follow point is lifted by up to size.
        if (Random.Range(0, 100) < 50)
        {
            followPos += Vector3.up * Random.Range(0, size);
        }
        // size is also the chase radius. At or beyond it, the object turns toward the follow
        // point, tilted by _temprotationX about the world x axis.
        turning = size <= Vector3.Distance(transform.position, followPos);
        if (turning)
        {
            Vector3 direction = followPos - transform.position;
            direction = Quaternion.AngleAxis(_temprotationX, Vector3.right) * direction;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
        }
        else
        {
            _temprotationX = RandomTool.Range(0, rotationX);
            // The integer Random.Range excludes its upper bound, so flocking runs on about one
            // close frame in five.
            if (Random.Range(0, 5) < 1)
            {
                ApplyFlockRules();
            }
        }
        transform.Translate(0, 0, Time.deltaTime * moveSpeed);
    }
    void ApplyFlockRules()
    {
        Vector3 vcenter = Vector3.zero;
        Vector3 vavoid = Vector3.zero;
        float gSpeed = 0.1f;

        int groupSize = 0;
        for (int i = 0; i < objs.Count; i++)
        {
            FlockEntity go = objs[i];
            if (this != go)
            {
                if (Vector3.Distance(go.transform.position, transform.position) <= nearDistance)
                {
                    vcenter += go.transform.position;
                    groupSize++;
                    vavoid = vavoid + (transform.position - go.transform.position);
                    gSpeed = gSpeed + go.moveSpeed;
                }
            }
        }

        if (groupSize > 0)
        {
            vcenter = vcenter / groupSize + (followPos - transform.position);
            // Example: one neighbour moving at 10 gives (0.1 + 10) / 1 = 10.1.
            moveSpeed = gSpeed / groupSize;
            Vector3 direction = (vcenter + vavoid) - transform.position;
            // LookRotation needs a non-zero vector.
            if (Vector3.zero != direction)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
            }
        }
    }
}
