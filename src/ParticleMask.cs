using UnityEngine;
using System.Collections.Generic;

public class ParticleMask : MonoBehaviour
{
    public RectTransform maskRect;

    public UnityEngine.UI.ScrollRect scrollRect;

    private List<Material> materials = new List<Material>();

    private UnityEngine.Events.UnityAction<Vector2> clipListener;

    /// <summary>
    /// Accessing part.material creates per-renderer material instances, so clip values set here do
    /// not leak into the shared material.
    /// </summary>
    void Start()
    {
        if (scrollRect)
        {
            // Reclips on every scroll so particles stay inside the mask as content moves.
            clipListener = e => { setClip(); };
            scrollRect.onValueChanged.AddListener(clipListener);
        }

        ParticleSystemRenderer[] parts = GetComponentsInChildren<ParticleSystemRenderer>();
        for (int i = 0; i < parts.Length; i++)
        {
            ParticleSystemRenderer part = parts[i];
            if (part != null && part.material != null)
            {
                materials.Add(part.material);
            }

        }
        setClip();
    }

    /// <summary>
    /// Pushes the mask rect's world-space bottom-left and top-right corners into the shader as
    /// x1,y1,x2,y2. The shader must read _ClipRect and _UseClipRect.
    /// </summary>
    void setClip()
    {
        if (maskRect == null)
        {
            return;
        }
        Vector3[] Corners = new Vector3[4];
        maskRect.GetWorldCorners(Corners);
        Vector4 vClipRect = new Vector4(Corners[0].x, Corners[0].y, Corners[2].x, Corners[2].y);

        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].SetVector("_ClipRect", vClipRect);
            materials[i].SetFloat("_UseClipRect", 1);
        }
    }

    void OnDestroy()
    {
        if (scrollRect != null && clipListener != null)
        {
            scrollRect.onValueChanged.RemoveListener(clipListener);
        }
        for (int i = 0; i < materials.Count; i++)
        {
            if (materials[i] != null)
            {
                Destroy(materials[i]);
            }
        }
        materials.Clear();
    }
}
