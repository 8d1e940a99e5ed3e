// Stand-in for Unity's UnityEngine.Rendering namespace: src/ opens it (using) but names none of its
// types, so only one held enum is here to make the namespace exist.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
