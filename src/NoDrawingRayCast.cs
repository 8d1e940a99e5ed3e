using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Takes part in raycasts without drawing anything, so an invisible area can block or receive
/// clicks without adding geometry.
/// </summary>
public class NoDrawingRayCast : Graphic
{

    public override void SetMaterialDirty() { }

    public override void SetVerticesDirty() { }

    protected override void OnFillVBO(List<UIVertex> vbo)
    {
        vbo.Clear();
    }
}
