/*
 * Asset data listing textures for export, with a public flag and scene name.
 */
using UnityEngine;

public class PSMTextureExport : ScriptableObject {
	
	public Texture2D[] textures;
	
	public bool publicTexture;
	
	public string sceneName;
	
}
