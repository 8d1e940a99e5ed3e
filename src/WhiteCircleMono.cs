using UnityEngine;
using TMPro;

public class WhiteCircleMono : MonoBehaviour
{
    public GameObject DescRoot;
    public TextMeshPro TextMesh_Name;
    public TextMeshPro TextMesh_Level;

    //修正desc相对于父对象在缩放比例下保持相同位置和大小
    public void SetDescScale()
    {
        float scale = 5.2f / transform.localScale.x;
        DescRoot.transform.localScale = new Vector3(scale, scale, scale);
    }
}
