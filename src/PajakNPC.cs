/*
 * Tints every material of the listed renderers each frame with the shade value read from the
 * properties agent.
 */
using UnityEngine;

public class PajakNPC : AdventureNPC
{
	public Renderer[] renderers;

	public override int OnBeforeEnter (bool play)
	{
		return -1;
	}

	public override void Update()
	{
		base.Update();
		ChannelType ch = ChannelType.None;
		ch = propertiesAgent.GetProperties(ref npcProperty, ChannelType.Shade);

		for(int i=0; i<renderers.Length; i++)
		{
			for(int j=0; j<renderers[i].materials.Length; j++)
			{
				renderers[i].materials[j].color = Property.shade;
			}
		}
	}
}
