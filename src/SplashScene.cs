/*
 * Runs the splash screen. After one second it plays every SplashNode in turn, hiding each one when
 * it reports finished. Leaving for nextSceneName is allowed only once the platform reports
 * initialized; if the platform reports not available, the error object is shown instead. Once
 * leaving is allowed, a key or touch skips the logo animation to its 3 s mark.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour
{
	public bool AnyKeyOrInputDown
	{
		get
		{
			return Input.anyKeyDown || Input.touchCount > 0;
		}
	}

	private void Awake()
	{
		ImmersiveMode.AddCurrentActivity();
		Platform.Initialize();
		Cursor.visible = false;
	}

	protected IEnumerator Start()
	{
		// Nodes play in whatever order FindObjectsOfType returns them.
		this.nodes = (UnityEngine.Object.FindObjectsOfType(typeof(SplashNode)) as SplashNode[]);
		foreach (SplashNode splashNode in this.nodes)
		{
			splashNode.Init(this);
		}
		this.current = 0;
		yield return new WaitForSeconds(1f);
		this.PlayCurrentNode();
		yield break;
	}

	protected void PlayCurrentNode()
	{
		this.nodes[this.current].Start();
	}

	public void OnNodeFinished(SplashNode node)
	{
		this.nodes[this.current].Hide();
		this.current++;
		if (this.current >= this.nodes.Length)
		{
			// If the last node ends before the platform is ready, nothing is loaded here.
			if (this.allowExitScene)
			{
				this.OnNextScene();
			}
		}
		else
		{
			this.PlayCurrentNode();
		}
	}

	private void OnNextScene()
	{
		SceneManager.LoadScene(this.nextSceneName);
	}

	private void Update()
	{
		// Deferred skip: a key pressed outside the 1 to 3 s window sets hideLogo, and the jump
		// happens once playback enters that window; Sample applies the new time at once.
		if (this.hideLogo && this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time < 3f && this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time > 1f)
		{
			this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time = 3f;
			this.logoAnim.Sample();
			this.hideLogo = false;
		}
		if (!this.inputEnabled)
		{
			return;
		}
		if (this.AnyKeyOrInputDown && this.allowExitScene)
		{
			this.inputEnabled = false;
			if (this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time < 3f && this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time > 1f)
			{
				this.logoAnim.GetComponent<Animation>()[this.logoAnim.clip.name].time = 3f;
				this.logoAnim.Sample();
			}
			else
			{
				this.hideLogo = true;
			}
		}
		if (!this.allowExitScene)
		{
			if (Platform.Current.Status == PlatformStatus.Initalized)
			{
				this.allowExitScene = true;
				if (this.current >= this.nodes.Length)
				{
					this.OnNextScene();
				}
			}
			if (Platform.Current.Status == PlatformStatus.NotAvailable && !this.error.gameObject.activeSelf)
			{
				this.error.gameObject.SetActive(true);
			}
		}
	}

	public string nextSceneName = "menu";

	private SplashNode[] nodes;

	private int current;

	[NonSerialized]
	public bool inputEnabled = true;

	public Animation logoAnim;

	public GameObject error;

	private bool allowExitScene;

	private bool hideLogo;
}
