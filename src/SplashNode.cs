/*
 * One animated splash step. Init links it to its SplashScene and hides it, Start reactivates it
 * and replays its default clip from the beginning, and OnFinished reports back so the scene can
 * move on.
 */
using UnityEngine;

public class SplashNode : MonoBehaviour
{
	public float NormalizedTime
	{
		get
		{
			return base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name].normalizedTime;
		}
	}

	public void Init(SplashScene scene)
	{
		this.scene = scene;
		this.Hide();
	}

	public void Start()
	{
		base.gameObject.SetActive(true);
		base.GetComponent<Animation>().Rewind(base.GetComponent<Animation>().clip.name);
		base.GetComponent<Animation>().Play(base.GetComponent<Animation>().clip.name);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void OnFinished()
	{
		// A node that was never initialized has no scene and reports nothing.
		if (this.scene != null)
		{
			this.scene.OnNodeFinished(this);
		}
	}

	private SplashScene scene;
}
