/*
 * Tracks three building blocks and three target slots. Initialize restores each block from
 * variable 1239+i, and GetBoxId hands free slots out to creatures.
 */
using UnityEngine;

public class MoleManager : MonoBehaviour {

	public MolusikAgent[] molAgent;
	public MolusikNPC[] molNPC;
	
	public GameObject[] boxShadow;
	public GameObject[] box;
	
	public Transform[] boxSpawn;
	public Transform[] boxTarget;
	
	/// <summary>
	/// Marks which target slots are taken.
	/// </summary>
	private bool[] klocek = new bool[3];
	
	public void Initialize()
	{
		for(int i=0;i<3;i++)
		{
			klocek[i] = false;
			int boxId = AdventureManager.Instance.GetVariable(1239+i);
			
			// A stored value of 9 leaves the box at its spawn, with its shadow and a Hand cursor;
			// any other value is the slot it was placed in.
			if(boxId != 9)
			{
				klocek[boxId] = true;
				
				box[i].transform.position = boxTarget[boxId].position;
				box[i].transform.rotation = boxTarget[boxId].rotation;
				box[i].transform.localScale = boxTarget[boxId].localScale;
				boxShadow[i].SetActive(false);
				
				box[i].GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Walk;
			}else{
				box[i].transform.position = boxSpawn[i].position;
				box[i].transform.rotation = boxSpawn[i].rotation;
				box[i].transform.localScale = boxSpawn[i].localScale;
				box[i].GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Hand;
				boxShadow[i].SetActive(true);
			}
		}
	}
	
	public int GetBoxId( int id )
	{
		for(int i = 0; i < 3; i++)
		{
			if(klocek[i] == false)
			{
				klocek[i] = true;
				return i;
			}
		}
		
		// -1 when all three slots are taken.
		return -1;
	}
}
