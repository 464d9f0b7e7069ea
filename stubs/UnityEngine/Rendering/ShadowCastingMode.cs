// Engine stand-in: Unity's UnityEngine.Rendering.ShadowCastingMode; it makes the namespace exist.
// src imports UnityEngine.Rendering (BroadcastCollider.cs) without naming a type of it.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}
