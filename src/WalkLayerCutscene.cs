/*
 * Scripted step that opens or closes one named NavMesh area on an item's NPCController, then ends
 * in the same call. The constructor reads the step's data and Start applies it.
 */
using UnityEngine;
using UnityEngine.AI;
using System;

public class WalkLayerCutscene : Cutscene
{
	public string layerName;
	public bool layerActive;
	public BaseAdventureItem sourceItem;

	public WalkLayerCutscene(GameBinaryReader reader) : base(reader)
	{
		// The fields are read in this order: item id, area name, flag. The order must match the
		// stream.
		System.Int32 itemValue = reader.ReadInt32();
		sourceItem = AdventureScene.Instance.GetAdventureItem(itemValue);
		
		layerName = reader.ReadString();
		layerActive = reader.ReadBoolean();
	}

	public override void Start()
	{		
		if (sourceItem == null)
		{
			IsPlaying = false;
			return;
		}
		// NavMesh.GetAreaFromName returns -1 for an unknown name.
		int layerID = NavMesh.GetAreaFromName(layerName);
		
		if(layerActive && layerID > -1)
		{
			sourceItem.GetComponent<NPCController>().EnableLayer(layerID);
		}
		else
		{
			//closed layer mean: we can't pass
			sourceItem.GetComponent<NPCController>().DisableLayer(layerID);
		}

		IsPlaying = false;
	}
}
