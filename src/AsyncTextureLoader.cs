/*
 * Keeps one AsyncTextureLoader per process: Awake destroys every later copy and publishes the
 * first as Instance. SwapTextures gathers each distinct material that has a main texture from
 * every Renderer Unity holds, including inactive ones and assets, then sets secondPass after one
 * frame. LoadTexture only waits a frame and logs when DebuggerLog.TextureLoader is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


#region texture loader


public class AsyncTextureLoader : MonoBehaviour
{
    public class TextureInfo
    {
        public string name = null;
        public Texture2D tex = null;
        public Material mat = null;
    };

    /// <summary>
    /// Built once from Application.streamingAssetsPath when the class is first used.
    /// </summary>
    public static readonly string PNG_PATH = Application.streamingAssetsPath + "/pngs/";

   public static  AsyncTextureLoader Instance = null;
	static bool exists = false;

	bool secondPass = false;

	List<Material> materials = new List<Material>();

    void Awake()
    {
        Debug.Log("--------AsyncTextureLoader");

        // exists is static and only ever set true here, so every instance after the first is
        // destroyed; Destroy(this) removes just this component and leaves its GameObject.
        if (exists)
        {
            Destroy(this);
            return;
        }

        exists = true;

        Instance = this;
    }

	void Start () {
	
	}


    IEnumerator SwapTextures()
    {
        var renderers = Resources.FindObjectsOfTypeAll(typeof(Renderer)) as Renderer[];
        materials = new List<Material>();

        foreach(var render in renderers)
        {
            foreach(var mat in render.sharedMaterials)
            {
                // Contains keeps a shared material only once however many renderers use it, and
                // HasProperty is checked before reading mainTexture.
                if(mat != null && !materials.Contains(mat) && mat.HasProperty("_MainTex") && mat.mainTexture)
                {
                    materials.Add(mat); 
                }
            }
        }

        yield return null;

		if(!secondPass)
			secondPass = true;
    }

    public IEnumerator LoadTextureIntoMaterial(TextureInfo mi)
    {
        yield return null;
    }

    public void ShrinkTexture(Texture2D texture)
    {
    }

    IEnumerator LoadTexture(TextureInfo ti)
    {
        yield return null;

        string textureName = ti.name;

        if (DebuggerLog.TextureLoader)
        {
            Debug.Log("Texture: " + textureName + " loading begins");
        }
    }
	
}
#endregion
