/*
 * Places an explosion just in front of the given depth, scales it, and plays its default animation
 * at the chosen speed.
 */
using UnityEngine;

public class HitExplosion : MonoBehaviour
{
	public float speed = 1f;

	private void Start()
	{
	}

	public void Show(Vector3 position, float scale, float z)
	{
		base.transform.position = new Vector3(position.x, position.y, z - 0.06f);
		base.transform.localScale *= scale;
		GetComponent<Animation>().Play();
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = speed;
		GetComponent<Animation>().Sample();
	}

	public void OnDestroy()
	{
		Object.Destroy(base.gameObject);
	}
}
