/*
 * Models the pipe network as nodes joined by lines and decides whether water reaches a given end
 * node. IsActive runs a depth-first search from each of the start nodes 0, 1 and 2, clearing the
 * visit marks before each search. It returns true only when all three searches reach destId. From
 * a start node, CheckPipe follows the line with the same index. From a valve node, it follows the
 * line the valve's current state selects, then recurses into the other nodes on that line.
 */
using UnityEngine;

public class TermityRury : MonoBehaviour
{	
	[System.Serializable]
	public class PipeLine
	{
		/// <summary>
		/// The node indices on a line. Two entries make a straight pipe; more make a branch.
		/// </summary>
		public int[] nodes;
	}
	
	[System.Serializable]
	public class PipeNode
	{
		[HideInInspector]
		public bool isVisted;
		
		public TermityZawor valve;
		
		public bool isEnd;
		public bool isStart;
		
		/// <summary>
		/// Indexed by the valve's ValveState, so each valve position picks one outgoing line.
		/// </summary>
		public int[] lines;		
	}

	public PipeNode[] nodes;
	public PipeLine[] lines;

	
	public bool IsActive(int destId)
	{
		// For example, if starts 0 and 1 reach destId but start 2 is blocked, the result is false.
		bool[] a = new bool[3];
		
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < nodes.Length; j++)
				nodes[j].isVisted = false;
			
			if(CheckPipe(i, destId))
				a[i] = true;
			else
				a[i] = false;
		}

		return a[0] && a[1] && a[2];
		
	}
	
	public bool CheckPipe(int id, int destId)
	{		
		//sprawdzamy czy dany node byl juz sprawdzany
		//jak tak to przerwij
		if(nodes[id].isVisted)
			return false;
		
		//ustaw ze dany node byl sprawdzany
		nodes[id].isVisted = true;
		
		//jezeli node to ostatni node to sprawdz czy jest to node ktorego 
		//szukamy i odeslij wynik
		if(nodes[id].isEnd)
		{
			// Any other end node ends this branch without water.
			if(id == destId)
				return true;
			else
				return false;
		}		

		int lineId;
		
		//jezeli node jest startowy to wez jego id
		//jezeli nie, sprawdz do ktorej linii butelki prowadzi zawor
		//i wez ja od zaworu
		if(nodes[id].isStart)
		{
			lineId = id;
		}
		else
		{
			lineId = nodes[id].lines[nodes[id].valve.ValveState];
		}
		
		//sprawdz czy linia nie rozgaleza sie bardziej niz na dwie strony
		if(lines[lineId].nodes.Length > 2)
		{
			bool[] isEnabled = new bool[2];
			int isEnabledId = 0;
			
			//sprawdz wszystkei galezie
			for(int i = 0; i < 3; i++)
			{
				//jezeli id node id z galezi != id node i wczesniej sprawdzanego to nowy node sprawdz i odeslij
				if(lines[lineId].nodes[i] != id)
				{
					 // Both branches are searched even when the first already reached destId, so
					 // both leave their nodes marked as visited.
					 isEnabled[isEnabledId] = CheckPipe(lines[lineId].nodes[i], destId);	
					 isEnabledId ++;
				}
			}									
			
			return isEnabled[0] || isEnabled[1];
		}
		else
		{
			//przehcz do kolejnego node
			if(lines[lineId].nodes[0] != id)
				return CheckPipe(lines[lineId].nodes[0], destId);
			else
				return CheckPipe(lines[lineId].nodes[1], destId);			
		}
	}	
}
