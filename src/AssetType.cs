/// <summary>
/// Asset kinds by Unity type name; `Invalid` is -1, outside the 0 to 14 range, marking a value that
/// matches no kind.
/// </summary>
public enum AssetType
{
    AnimationClip = 0,
    AudioClip = 1,
    Cubemap = 2,
    Flare = 3,
    Font = 4,
    GUISkin = 5,
    Invalid = -1,
    Material = 6,
    Mesh = 7,
    MovieTexture = 8,
    PhysicMaterial = 9,
    Prefab = 10,
    RenderTexture = 11,
    Shader = 12,
    TextAsset = 13,
    Texture2D = 14
}
