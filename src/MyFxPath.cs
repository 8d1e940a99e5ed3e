using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset paths that GamePool preloads at startup; sounds are only loaded and fx are instantiated
/// into the pool.
/// </summary>
public class MyFxPath : ScriptableObject
{
    public string Name;
    [SerializeField]
    public List<string> FxPaths = new List<string>();
    [SerializeField]
    public List<string> SoundPaths = new List<string>();
    [SerializeField]
    public List<string> ModelPaths = new List<string>();
}
