/*
 * Holds an ordered list of nodes that the spiders follow. It gives editor tools to add and
 * renumber nodes, measure distances and test attack flags, and draws the path as a gizmo.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PajakPath : MonoBehaviour
{
	[HideInInspector]
	public List<PajakNode> nodes;
	[HideInInspector]
	public Color pathColor = Color.magenta;

	public void OnDrawGizmosSelected()
	{
		if(nodes != null)
		{
			Gizmos.color = pathColor;

			// Joins each live node to the next live one and skips destroyed entries. For [A, null,
			// B], p reaches 2, A–B is drawn, and i becomes 1 and then 2, which ends the loop.
			for(int i=0; i<nodes.Count-1; i++)
			{
				if(nodes[i] != null)
				{
					for(int p=1; p<(nodes.Count-i); p++)
					{
						if(nodes[i+p] != null)
						{
							Gizmos.DrawLine(nodes[i].transform.position, nodes[i+p].transform.position);
							Gizmos.DrawSphere(nodes[i].transform.position, 0.025f);

							i += p-1;
							break;
						}
					}
				}
			}
			
			// The loop draws spheres only at segment starts, so the last node's sphere is added
			// here.
			if(nodes.Count > 0 && nodes[nodes.Count - 1] != null)
			{
				Gizmos.DrawSphere(nodes[nodes.Count - 1].transform.position, 0.025f);
			}
		}
	}

	/// <summary>
	/// Sums the straight distances between consecutive nodes from startNode to endNode. The result
	/// is 0 when startNode is greater than or equal to endNode, and endNode must be below
	/// nodes.Count.
	/// </summary>
	public float GetPathLength(int startNode, int endNode)
	{
		float sum = 0;
		for(int i=startNode; i<endNode; i++)
		{
			sum += (nodes[i].transform.position - nodes[i+1].transform.position).magnitude;
		}
		return sum;
	}

	/// <summary>
	/// The new node starts at the position of the node now at idx and is inserted before it. A
	/// negative idx becomes 0. When nodes exist, idx must be below Count.
	/// </summary>
	public void AddNode(int idx)
	{
		PajakNode node = (new GameObject()).AddComponent<PajakNode>();

		if(idx < 0)
		{
			idx = 0;
		}

		// The name uses the count before insertion, so names and idx can disagree with list order
		// until RecalculateNodes runs.
		node.name = string.Format("node_{0}", nodes.Count);
		node.idx = idx;
		node.path = this;
		if(nodes.Count > 0)
		{
			node.transform.position = nodes[idx].transform.TransformPoint(new Vector3(0, 0, 0));
		}else
		{
			node.transform.position = transform.TransformPoint(new Vector3(0, 0, 0));
		}
		node.transform.parent = transform;
		node.transform.localScale = new Vector3 (0.07f ,0.07f, 0.07f);
		nodes.Insert(idx, node);
	}

	/// <summary>
	/// This is a flag test: it is true when some node carries every bit of attackType. For example,
	/// a node flagged A|B passes for A.
	/// </summary>
	public bool IsAttackPosible(GasienicaNPC.AttackType attackType)
	{
		foreach(PajakNode node in nodes)
		{
			if((node.attackType & attackType) == attackType)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Drops destroyed entries and renumbers the rest. i-- re-checks the slot the removal shifted
	/// into.
	/// </summary>
	public void RecalculateNodes()
	{
		for(int i=0; i<nodes.Count; i++)
		{
			if(nodes[i] == null)
			{
				nodes.RemoveAt(i);
				i--;
				continue;
			}

			nodes[i].name = string.Format("node_{0}", i);
			nodes[i].path = this;
			nodes[i].idx = i;
		}
	}
}
