using Newtonsoft.Json;
using UnityEngine;

public class Test : MonoBehaviour
{
    public Transform parent;
    public GameObject tt;
   
    
    // Start is called before the first frame update
    void Start()
    {
       
        tt.transform.position = GetCenter(parent);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Moves the children so their combined renderer bounds are centred on the parent's pivot, then
    /// moves the parent to where that centre was. The transform is reset while bounds are measured.
    /// With no renderers, the division is by zero.
    /// </summary>
    public static Vector3 GetCenter(Transform tt)
    {
        Transform tempParent = tt;
        Vector3 positionNow = tempParent.position;
        Quaternion rotationNow = tempParent.rotation;
        Vector3 scaleNow = tempParent.localScale;
        tempParent.position = Vector3.zero;
        tempParent.rotation =Quaternion.Euler(Vector3.zero);
        tempParent.localScale = Vector3.one;
        Vector3 centerSum = Vector3.zero;
        var allRender = tempParent.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < allRender.Length; i++)
        {
            centerSum += allRender[i].bounds.center;
        }

        // The average of the renderer centres is only the seed for Encapsulate. The final centre
        // is that of the combined box.
        centerSum /= tempParent.GetComponentsInChildren<Renderer>().Length;
        var bounds = new Bounds(centerSum, Vector3.zero);
        for (int i = 0; i < allRender.Length; i++)
        {
            bounds.Encapsulate(allRender[i].bounds);
        }

        tempParent.position = positionNow;
        tempParent.rotation = rotationNow;
        tempParent.localScale = scaleNow;
        foreach (Transform items in tempParent)
        {
            items.position -= bounds.center;
        }
        tempParent.transform.position =  bounds.center+ tempParent.position;
        return tempParent.transform.position;
    }
}
