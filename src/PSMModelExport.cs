/*
 * Asset data for model export: main object, animations, public flag, scene name.
 */
using UnityEngine;

public class PSMModelExport : ScriptableObject {
	
	public Object main;
	
	public Object[] anims;
	
	public bool publicModel;
	
	public string sceneName;
	
}
