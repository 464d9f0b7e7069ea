/*
 * Endlessly clones the origin bubble as a child of this object, at random intervals and random
 * local positions within the x and y ranges. Each clone's render order follows its height, and it
 * plays one of four bubble animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubblesSpawn : MonoBehaviour {						//klasa odpowiedzialna za generowanie bąbelków

	public GameObject origin;									// referencja do bąbelków
	MaterialRenderQueue renderQueueObject;						//referencja do materiału renderingu
	public float xMax;											//ustalenie zakresu x za generowania bąbelków
	public float xMin;											//ustalenie zakresu x i tutaj
	public float yMax;											//ustalenie zakresu y i tutaj
	public float yMin;											//ustalenie zakresu y i tutaj
	public float time;											//ustalenie zakresu czasowego

	void Start () {
		StartCoroutine("SpawnBubbles");							//uruchomienie coroutiny
	}
	
	
	IEnumerator SpawnBubbles() {
		while(true){
			// The wait is time plus or minus up to 30%; for example, time 2 gives a wait between
			// 1.4 and 2.6 seconds.
			yield return  new WaitForSeconds(time + Random.Range(-0.3f * time, 0.3f * time));				//odczekanie losowego czasu
			GameObject bubble = Instantiate(origin, origin.transform.position, origin.transform.rotation) as GameObject;			//wygenerowanie bąbelka
			bubble.transform.parent = transform;																					//ustalenie rodzica bąbelka
			bubble.transform.localPosition = new Vector3(Random.Range(xMin, xMax), Random.Range(yMin, yMax), 0);					//zlokalizowanie bąbelka
			// The clone is activated explicitly, so origin itself can stay inactive as a template.
			bubble.SetActive(true);
			renderQueueObject = bubble.GetComponentInChildren<MaterialRenderQueue>();												//determinowanie komponentu materiału	
			// Lower bubbles get higher values: local y 0.5 gives -1000 and y -0.5 gives 1000. The
			// clone needs a MaterialRenderQueue somewhere in its hierarchy.
			renderQueueObject.ChangeRenderQueue((int)(-bubble.transform.localPosition.y*2000)); 									//kolejka renderowania zależna od pozycji y
			
			// The int overload of Random.Range excludes the upper bound, so r runs from 1 to 4 and
			// the clips bubble1 to bubble4 must exist.
			int r = Random.Range (1, 5);																							//tutaj jest losowany bąbelek z określoną animacją
			bubble.GetComponent<Animation>().Play("bubble" + r);
			
		}
	}
}
