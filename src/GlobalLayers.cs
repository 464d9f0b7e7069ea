/*
 * Named Unity layer indices, so other code can refer to layers without literal numbers.
 */
using UnityEngine;

public static class GlobalLayers {
	public static readonly int 	
		Default = 0,
		TransparentFX = 1,
		IgnoreRaycast = 2,
		Water = 4,
		Graphics2D = 8,
		Graphics3D = 9,
		GUI = 10,
		PausedGUI = 11,
		Path=12,
		Property=13,
		NPCLight_1=14,
		NPCLight_2=15,
		Tag_1=16,
		Tag_2=17,
		Tag_3=18,
		AutoEnter=30,
		Wall=31;
}
