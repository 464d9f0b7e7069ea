/*
 * Holds the birds and the beams they sit on, with the occupancy of each beam position. Initialize
 * places every bird and then sets NavMesh area costs from that occupancy. BimBam launches all
 * birds of one colour and sets variable 30439 to 1, and FlyEnd sets it back to 0 and recomputes
 * the costs when the last of them lands. SamolotMewa uses OccupyPosition, GetPosition and
 * GetRandomFreePosition to move between spots.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using System.Collections.Generic;

public class SamolotMewy : MonoBehaviour
{
	public SamolotMewa[] mewa;
	public SamolotBelka[] belka;

	public CurvePaths[] paths;
	
	private List<SamolotMewa> flyingMewa;
	
	public void Initialize()
	{
		for (int i = 0; i < mewa.Length; i++)
		{
			mewa[i].Initialize(this);
		}

		CalculateNavMeshCost();
	}

	public void BimBam(MewaColor mewaColor)
	{
		// A new list per call, so FlyEnd ignores birds from an earlier call that are still in the
		// air.
		flyingMewa = new List<SamolotMewa>();
		
		AdventureManager.Instance.SetVariable(30439, 1);
		
		int counter = 0;
		
		for (int i = 0; i < mewa.Length; i++)
		{
			if (mewa[i].color == mewaColor)
			{
				flyingMewa.Add(mewa[i]);
				// Paths are indexed by counter, so there must be at least as many paths as birds
				// of one colour.
				mewa[i].FlyOver(paths[counter], counter);
				counter++;
			}
		}

	}

	public void FlyEnd(SamolotMewa mewa)
	{
		if (flyingMewa.Contains(mewa))
		{
			flyingMewa.Remove(mewa);
			if (flyingMewa.Count == 0)
			{
				AdventureManager.Instance.SetVariable(30439, 0);
				CalculateNavMeshCost();
			}
		}
	}

	public Transform GetPosition(int belkaId, int transId)
	{
		return belka[belkaId].transform[transId];
	}

	public void OccupyPosition(int belkaId, int transId, bool state)
	{
		belka[belkaId].isOccupy[transId] = state;
	}

	/// <summary>
	/// Among beams 0-3 picks the one with the fewest free positions that still has one, ties going
	/// to the lower index, then a random free position on it. Free counts 4, 1, 2, 0 choose beam 1.
	/// </summary>
	public int[] GetRandomFreePosition(int belkaId, int pozId)
	{
		Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();

		int belkaIndex = -1;
		int lastBelka = 5;
		for (int i = 0; i < 4; i++)
		{
			dict.Add(i, new List<int>());

			for (int j = 0; j < 4; j++)
			{
				if (!belka[i].isOccupy[j])
				{
					dict[i].Add(j);
				}
			}

			if (dict[i].Count != 0 && dict[i].Count < lastBelka)
			{
				lastBelka = dict[i].Count;
				belkaIndex = i;
			}
		}

		int rand = UnityEngine.Random.Range(0, dict[belkaIndex].Count);

		return new int[]{belkaIndex, dict[belkaIndex][rand]};
	}

	/// <summary>
	/// For beams 0-3 the cost starts at 41 and drops by 10 for each free position from index 0 up
	/// to the first occupied one, then goes to areas Layer10 to Layer13. Free, free, occupied, free
	/// gives 21; all free gives 1; position 0 occupied gives 41.
	/// </summary>
	void CalculateNavMeshCost()
	{
		for (int i = 0; i < 4; i++)
		{
			float value = 41;
			for (int j = 0; j < 4; j++)
			{
				if (!belka[i].isOccupy[j])
				{
					value -= 10;
				}
				else
				{
					break;
				}
			}

			NavMesh.SetAreaCost(NavMesh.GetAreaFromName(string.Format("Layer{0}", 10 + i)), value);
		}
	}

    public void ViolettRunAway()
    {
        for (int i = 0; i < mewa.Length; i++)
        {
            mewa[i].OnAttackPhase = false;
        }
    }
}

/// <summary>
/// transform and isOccupy are parallel arrays indexed by position; the code reads four entries of
/// each.
/// </summary>
[Serializable]
public class SamolotBelka
{
	public Transform[] transform;
	public bool[] isOccupy;
}
