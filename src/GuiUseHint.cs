/*
 * Hint icon pinned to a world point of the scene: each frame the point is projected from the scene
 * camera onto the UI camera. Show starts a run: the hint shows the item's icon (a frame of its
 * Sprite, icon value minus one as on the cursor) and plays its animation at the given speed; when
 * the animation is over the run ends and onFinished is called. Subclasses change the run.
 */
using UnityEngine;

namespace io
{
	public class GuiUseHint : MonoBehaviour
	{
		public BaseAdventureItem item;
		public float alphaScale = 1f;

		protected bool isRunning;
		protected Vector3 targetPos;
		protected Vector3 hintWorldPos;
		/// <summary>
		/// The UI camera the hint is drawn by, and the scene camera its point is seen by.
		/// </summary>
		protected Camera cam;
		protected Camera sourceCam;
		protected Animation anim;
		protected System.Action<GuiUseHint> onFinishedHandler;
		/// <summary>
		/// Runs of the animation so far.
		/// </summary>
		protected int repeated;
		protected Material[] mats;
		protected float speed = 1f;
		protected float elapsed;
		protected bool nswitchHint;

		private Vector3 startScale;

		protected virtual void Awake()
		{
			cam = AdventureScene.Instance.gameUI.cam;
			sourceCam = Camera.main;
			anim = GetComponent<Animation>();
			startScale = transform.localScale;

			// Own copies, so that fading one hint leaves the others as they are.
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			mats = new Material[renderers.Length];
			for(int i = 0; i < renderers.Length; i++)
			{
				mats[i] = renderers[i].material;
			}
		}

		public virtual void Show(AdventureItemHintIcon icon, Vector3 worldPos, System.Action<GuiUseHint> onFinished, float speed = 1f, float distance = .2f, bool nswitchHint = false)
		{
			this.speed = speed;
			onFinishedHandler = onFinished;
			elapsed = 0f;
			isRunning = true;
			hintWorldPos = worldPos;
			this.nswitchHint = nswitchHint;

			Sprite sprite = GetComponentInChildren<Sprite>();
			if(sprite != null && icon != AdventureItemHintIcon.Ignore)
			{
				sprite.ChangeFrame((int)icon - 1, true, false);
			}

			targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(hintWorldPos));
			targetPos.z = 5f;
			transform.position = targetPos;
			repeated = 0;
			Restart();
		}

		/// <summary>
		/// Plays the animation again from its start, at the run's speed.
		/// </summary>
		protected void Restart()
		{
			elapsed = 0f;
			anim.Stop();
			anim[anim.clip.name].speed = speed;
			anim.Play();
		}

		protected virtual void Update()
		{
			if(isRunning)
			{
				targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(hintWorldPos));
				targetPos.z = 5f;
				transform.position = targetPos;
				elapsed += Time.deltaTime * speed;

				if(!anim.isPlaying)
				{
					isRunning = false;
					repeated++;
					if(onFinishedHandler != null)
					{
						onFinishedHandler(this);
					}
				}
			}
		}

		/// <summary>
		/// A hook after the animation has posed the hint for this frame; the plain hint leaves the
		/// pose as it is.
		/// </summary>
		protected virtual void LateUpdate()
		{
		}

		protected virtual void SetAlpha(float alpha)
		{
			for(int i = 0; i < mats.Length; i++)
			{
				Color color = mats[i].color;
				color.a = alpha * alphaScale;
				mats[i].color = color;
			}
		}

		protected void SetScale(float scale)
		{
			transform.localScale = startScale * scale;
		}
	}
}
