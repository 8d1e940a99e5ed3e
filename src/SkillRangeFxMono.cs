using UnityEngine;

public class SkillRangeFxMono : MonoBehaviour
{
    protected GameObject SkillRangeFx;
    private SphereCollider sphereCol;
    public float DefaultRadius;
    bool flag;
    void Start()
    {
    }
   void OnEnable()
    {
        // Clearing the flag makes the next Update place the range effect again after every enable.
        flag = false;
    }
    void Update ()
    {
	    if(!flag)
        {
            Trigger();
            flag = true;
        }

    }
    public void Trigger()
    {
        if (sphereCol == null)
        {
            sphereCol = GetComponent<SphereCollider>();
        }
        if (sphereCol != null)
        {
            DefaultRadius = sphereCol.radius;
        }
        if (SkillRangeFx == null)
        {
            // Reuses one instance per component and only loads it on the first call.
            SkillRangeFx = Instantiate(Loader.Get<GameObject>("Prefab/SkillRange"));
        }
        // Parenting first lets the local zero values put the effect on this object. Unparenting
        // after keeps that world pose, so the effect stops following the object.
        SkillRangeFx.transform.SetParent(transform);
        // Turning it off then on again re-runs the effect's enable logic even when it is already
        // active.
        SkillRangeFx.gameObject.SetActive(false);
        SkillRangeFx.gameObject.SetActive(true);
        // Scale is set to the collider radius. If there is no SphereCollider, the serialized
        // DefaultRadius is used.
        SkillRangeFx.transform.localScale = new Vector3(DefaultRadius, DefaultRadius, DefaultRadius);
        SkillRangeFx.transform.localPosition = Vector3.zero;
        SkillRangeFx.transform.localEulerAngles = Vector3.zero;
        SkillRangeFx.transform.SetParent(null);
    }
}
