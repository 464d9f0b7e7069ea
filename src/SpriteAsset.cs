/*
 * Sprite atlas: the names of its frames, in frame order. A Sprite's frame index counts in the list
 * of its asset.
 */
using UnityEngine;

public class SpriteAsset : ScriptableObject
{
	public string[] spriteNames = new string[0];

	/// <summary>
	/// Index of the frame with this name, or -1 when the atlas has none.
	/// </summary>
	public int FindSpriteIndexByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}
