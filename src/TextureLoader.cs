/*
 * Uses the same single-instance pattern as AsyncTextureLoader: the first Awake claims Instance and
 * later copies remove themselves. The texture methods return without doing anything, and
 * LoadTexture always reports false.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour
{
    private static bool exists;

    public static TextureLoader Instance;

    void Awake()
    {
        UnityEngine.Debug.Log("--------TextureLoader");
        // exists is only ever set true, so every later copy is destroyed.
        if (TextureLoader.exists)
        {
            UnityEngine.Object.Destroy(this);
            return;
        }
        TextureLoader.exists = true;
        TextureLoader.Instance = this;
    }

    private void Start()
    {
    }

    private void SwapTextures()
    {
        if (UnityEngine.Application.loadedLevelName == "SceneLoader")
        {
            return;
        }
    }

    public void EndTextureLoading()
    {
    }

    public void LoadTextureIntoMaterial(Material material)
    {
    }

    public void ShrinkTexture(Texture2D texture)
    {
    }

    private bool LoadTexture(string textureName, Texture2D texture)
    {
        return false;
    }
}
