/*
 * Spawns clones of origin at random intervals on a disc of the given radius, turned toward the
 * camera around the vertical axis only, layered by depth and given a random clip; StartSpawn and
 * StopSpawn toggle the loop and its sound.
 */
using UnityEngine;
using System.Collections;

public class WieliczkaBubbles : MonoBehaviour
{
	public GameObject origin;
	public float radius = 1;
	public AnimationClip[] clips;	
	public float time;	
	public SoundPlayer soundPlayer;
	public bool isPlaying;
    
    private MaterialRenderQueue renderQueueObject;
	
	public void StartSpawn()
	{
		// Stopping first prevents two spawn loops from running at once.
		StopCoroutine("SpawnBubbles");
		StartCoroutine("SpawnBubbles");
		if(soundPlayer != null)
			soundPlayer.Play();
		isPlaying = true;
	}
	
	public void StopSpawn()
	{		
		StopCoroutine("SpawnBubbles");	
		StartCoroutine("StopSound");
		isPlaying = false;
	}
	
	
	private IEnumerator StopSound()
	{
		yield return new WaitForSeconds(0.4f);
		if(soundPlayer != null)
			soundPlayer.Stop(true);
	}
	
	private IEnumerator SpawnBubbles()
	{
		while(true)
		{
			// Up to 30 percent jitter: a time of 1 waits between 0.7 and 1.3 seconds.
			yield return new WaitForSeconds(time + Random.Range(-0.3f * time, 0.3f * time));
			
			GameObject bubble = (GameObject) Instantiate(origin, origin.transform.position, origin.transform.rotation);
			Vector2 random = Random.insideUnitCircle * radius;
			
			bubble.transform.parent = transform;
			bubble.transform.localPosition = new Vector3(random.x, 0, random.y);
			bubble.SetActive(true);
			
			bubble.transform.LookAt(Camera.main.transform.position);
			bubble.transform.localEulerAngles = new Vector3(0, bubble.transform.localEulerAngles.y - 180, 0);
            
            renderQueueObject = bubble.GetComponentInChildren<MaterialRenderQueue>();
            // The render queue rises as local z falls: a z of -0.5 adds 50 to the offset.
            renderQueueObject.ChangeRenderQueue(renderQueueObject.renderQueueOffset + (int) (-bubble.transform.localPosition.z * 100));

			int r = Random.Range(0, clips.Length);			
			bubble.GetComponent<Animation>().Play(clips[r].name);			
		}
	}
}
