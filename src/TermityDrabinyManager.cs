/*
 * Decides which NavMesh areas the NPC violett may walk on, from its level and the stored state of
 * five ladders. RecalculateLayers reads ladder states from variables 3018 to 3022 and disables
 * areas Layer1 to Layer7. It then enables the area of the current level and walks up and down
 * through CheckLayer, opening each next level that a ladder connects. OnBeforeEnter allocates
 * ladderState, so it must run first.
 */
using UnityEngine;
using UnityEngine.AI;

public class TermityDrabinyManager : AdventureItem 
{	
	[System.Serializable]
	public class LadderIds
	{
		/// <summary>
		/// Ladder numbers are 1-based, and CheckLayer subtracts 1 to index ladderState.
		/// </summary>
		public int[] id;
	}
	
	public AdventureNPC violett;
	
	public LadderIds[] ladder;
	
	int[] ladderState;
	
	public override int OnBeforeEnter(bool play)
	{	
		ladderState = new int[5];
		

		return -1;
	}	
	
	public void RecalculateLayers(string s, int violett_poz)
	{	
		for(int i = 0; i < ladderState.Length; i++)
		{
			ladderState[i] = AdventureManager.Instance.GetVariable(3018 + i);
		}
		
		for(int j = 1; j < 8 ; j++)
		{
			violett.NPCController.DisableLayer(NavMesh.GetAreaFromName("Layer" + j));
		}	
		
		violett.NPCController.EnableLayer(NavMesh.GetAreaFromName("Layer" + (violett_poz + 1)));

		// Each chain stops at the first level with no connecting ladder. For example, at level 1
		// with ladder group 1 connected and group 2 not, Layer2 and Layer3 are enabled and the
		// rest stay off.
		switch(violett_poz)
		{
			case 0:			
			{
				if((CheckLayer(0, true) && CheckLayer(1, true) && CheckLayer(2, true) && CheckLayer(3, true)))
					CheckLayer(4,true);
			}	
			break;
			
			case 1:
				CheckLayer(0, false);
							
				if((CheckLayer(1, true) && CheckLayer(2, true) && CheckLayer(3, true)))
					CheckLayer(4,true);
			break;
			
			case 2:
				if(CheckLayer(1, false))
				CheckLayer(0, false);
				
				if((CheckLayer(2, true) && CheckLayer(3, true)))
					CheckLayer(4,true);
			break;
			
			case 3:			
				if(CheckLayer(2, false) && CheckLayer(1, false))
					CheckLayer(0, false);
				
				if((CheckLayer(3, true)))
					CheckLayer(4,true);
			break;
			
			case 4:			
				if(CheckLayer(3, false) && CheckLayer(2, false) && CheckLayer(1, false))
					CheckLayer(0, false);
					
					// This call runs for level 4 whatever the if before it returns.
					CheckLayer(4,true);
				
			break;
		}
	}
	
	bool CheckLayer(int layer, bool setUp)
	{
		for(int i = 0; i < ladder[layer].id.Length; i++)
		{
			// A ladder connects level `layer` when its stored state equals that level index. The
			// first match is enough.
			if(ladderState[ladder[layer].id[i]-1] == layer)
			{
				string name;
			
				// Going up opens the level above (layer+2); going down opens level layer+1. For
				// example, layer 1 gives Layer3 going up and Layer2 going down.
				if(setUp)
					name = "Layer" + (layer + 2);
				else
					name = "Layer" + (layer + 1);	
				
				violett.NPCController.EnableLayer(NavMesh.GetAreaFromName(name));				

				// A connection at level 4 also opens Layer6 and Layer7.
				if(layer == 4)
				{
					Debug.Log("TUTAJ JESTESMY I TERTMIY !");
					violett.NPCController.EnableLayer(NavMesh.GetAreaFromName("Layer6"));
					violett.NPCController.EnableLayer(NavMesh.GetAreaFromName("Layer7"));
				}
				
				return true;
			}
		}
		
		return false;
	}	
}
