/*
 * Data asset naming a scene, an exported file name and its text assets.
 */
using UnityEngine;
public class CutsceneAsset : ScriptableObject
{
	public string sceneName;
	public string exportedFileName;
	public TextAsset[] objects;
}
