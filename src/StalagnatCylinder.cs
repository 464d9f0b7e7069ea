/*
 * Runs a puzzle of rings, each in one of seven positions: State 0 to 6, drawn at State × 51.43
 * degrees. A touch picks a ring and plays a cutscene. StartRotating then turns that ring, and
 * afterwards turns every other ring by the counts in the touched ring's moveCount. When rings
 * finish, CheckQueury either runs a request stored while they were busy or plays the finish
 * cutscene once every State equals goodPattern. Power comes from game variable 3410, and ring
 * States are saved in array order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalagnatCylinder : AdventureItem
{
	public bool IsActive
	{
		get
		{
			return this.isOn;
		}
	}

	public override int OnBeforeEnter(bool play)
	{
		this.Initialize();
		return -1;
	}

	private void Initialize()
	{
		// A value of 10 or 6 powers the rings; only 10 passes 1 to CylinderAllowHint.
		int variable = AdventureManager.Instance.GetVariable(3410);
		if (variable == 10 || variable == 6)
		{
			this.isOn = true;
			if (variable == 6)
			{
				this.scene.CylinderAllowHint(string.Empty, 0);
			}
			else
			{
				this.scene.CylinderAllowHint(string.Empty, 1);
			}
		}
		else
		{
			this.isOn = false;
			this.scene.CylinderAllowHint(string.Empty, 0);
		}
		// Reinitializing snaps each ring to the angle of its current State, including a State just
		// set by Read.
		for (int i = 0; i < this.ring.Length; i++)
		{
			this.ring[i].Initialize();
			this.ring[i].SetActive(this.isOn);
		}
	}

	public override void Update()
	{
		// Any press raycasts against the Wall layer. The left collider sets direction 2 (State
		// rises) and the right collider sets 1 (State falls); rotX keeps its last value when
		// neither is hit.
		if (Input.touchCount > 0 || Platform.InputManagerScript.submit || Input.GetMouseButtonDown(0))
		{
			RaycastHit raycastHit;
			Ray ray = Camera.main.ScreenPointToRay(CursorScript.MousePosition);
			if (Input.touchCount > 0)
			{
				ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			}
			if (Physics.Raycast(ray, out raycastHit, 10000f, 1 << LayerMask.NameToLayer("Wall")) && raycastHit.collider != null)
			{
				if (raycastHit.collider.name == "cylinderCollider_L")
				{
					this.rotX = 2;
				}
				else if (raycastHit.collider.name == "cylinderCollider_R")
				{
					this.rotX = 1;
				}
			}
			Debug.Log("ROTX: " + this.rotX);
		}
		// lerpTime runs in seconds, so rings blend from their captured angle to the start angle
		// over about 1 s, then ResetEnded clears the rotating flag and sets the glow.
		if (this.isReseting)
		{
			this.lerpTime += Time.deltaTime;
			for (int i = 0; i < this.ring.Length; i++)
			{
				this.ring[i].UpdateRotation(this.lerpTime);
			}
			if (this.lerpTime > 1f)
			{
				for (int j = 0; j < this.ring.Length; j++)
				{
					this.ring[j].ResetEnded();
				}
				this.isReseting = false;
			}
		}
		if (Input.GetKeyDown(KeyCode.Z))
		{
			this.SetRotation(0, 2);
		}
		base.Update();
	}

	/// <summary>
	/// Only state 1 is handled: rings play their power change now, and the glow follows one second
	/// later through InvokeGlow.
	/// </summary>
	public void SetPower(string s, int state)
	{
		if (state == 1)
		{
			this.isOn = true;
			base.Invoke("InvokeGlow", 1f);
			for (int i = 0; i < this.ring.Length; i++)
			{
				this.ring[i].ChangePower(true);
			}
		}
	}

	public void InvokeGlow()
	{
		for (int i = 0; i < this.ring.Length; i++)
		{
			this.ring[i].InvokeGlow();
		}
	}

	public bool IsQuery
	{
		get
		{
			return this.nextId != -1;
		}
	}

	public override void OnTouchUp(BroadcastCollider broadcastCollider)
	{
	}

	/// <summary>
	/// The touched collider's index in cylinder picks the ring, so cylinder must list the colliders
	/// in ring order; the side comes from rotX.
	/// </summary>
	public override void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			int dir = this.rotX;
			int num = -1;
			int cylinderId = this.cylinder.IndexOf(broadcastCollider);
			num = this.SetRotation(cylinderId, dir);
		}
	}

	public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		int result = -1;
		return result;
	}

	/// <summary>
	/// While any ring is turning, the request is stored instead of played. Only one request is
	/// kept, so a later one replaces an earlier one.
	/// </summary>
	private int SetRotation(int id, int dir)
	{
		if (!this.IsRotating)
		{
			this.direction = dir;
			this.PlayRotationCutscene(id);
		}
		else
		{
			this.nextDir = dir;
			this.nextId = id;
		}
		return id;
	}

	/// <summary>
	/// Every ring calls this as it finishes, but it acts only when none is still turning, so only
	/// the last finisher runs the stored request or the finish check.
	/// </summary>
	public void CheckQueury()
	{
		if (!this.IsRotating)
		{
			if (this.IsQuery)
			{
				this.direction = this.nextDir;
				this.PlayRotationCutscene(this.nextId);
			}
			else if (this.CheckFinish())
			{
				this.PlayFinishCutscene();
			}
		}
	}

	private bool CheckFinish()
	{
		for (int i = 0; i < this.ring.Length; i++)
		{
			if (this.ring[i].State != this.goodPattern[i])
			{
				return false;
			}
		}
		return true;
	}

	private bool IsRotating
	{
		get
		{
			for (int i = 0; i < this.ring.Length; i++)
			{
				if (this.ring[i].IsRotating)
				{
					return true;
				}
			}
			return false;
		}
	}

	private void PlayRotationCutscene(int cylinderId)
	{
		// A turn happens only when 3410 is 10; the target is fixed and the stored request cleared
		// first. Unless 30389 is 1, cutscene 24 runs before 23. Any other 3410 value plays
		// cutscene 26 instead.
		if (AdventureManager.Instance.GetVariable(3410) == 10)
		{
			this.targetId = cylinderId;
			this.nextId = -1;
			this.nextDir = -1;
			if (AdventureManager.Instance.GetVariable(30389) == 1)
			{
				CutsceneManager.Instance.PlayCutscene(23);
			}
			else
			{
				this.swiped = true;
				CutsceneManager.Instance.PlayCutscene(24);
				CutsceneManager.Instance.QueueCutscene(23);
			}
		}
		else
		{
			CutsceneManager.Instance.PlayCutsceneChecked(26, true);
		}
	}

	public void StartRotating(string s, int p)
	{
		base.StartCoroutine("StartRotation");
	}

	/// <summary>
	/// Example: with targetId 2 and moveCount {1, 0, 0, 2}, ring 2 turns once, then after 0.8 s
	/// ring 0 turns by 1, ring 1 does not turn and ring 3 turns by 2. The 0.15 s pause follows
	/// every other ring, even one with count 0.
	/// </summary>
	private IEnumerator StartRotation()
	{
		this.swiped = false;
		this.ring[this.targetId].StartRotating(this.direction, 1);
		yield return new WaitForSeconds(0.8f);
		for (int i = 0; i < this.ring.Length; i++)
		{
			if (i != this.targetId)
			{
				int moveCount = this.ring[this.targetId].moveCount[i];
				if (moveCount > 0)
				{
					this.ring[i].StartRotating(this.direction, moveCount);
				}
				yield return new WaitForSeconds(0.15f);
			}
		}
		yield break;
	}

	private void PlayFinishCutscene()
	{
		CutsceneManager.Instance.PlayCutscene(27);
	}

	public void Reset(string s, int p)
	{
		for (int i = 0; i < this.ring.Length; i++)
		{
			this.ring[i].Reset();
		}
		this.lerpTime = 0f;
		this.isReseting = true;
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		for (int i = 0; i < this.ring.Length; i++)
		{
			this.ring[i].State = reader.ReadInt32();
		}
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
		for (int i = 0; i < this.ring.Length; i++)
		{
			writer.Write(this.ring[i].State);
		}
	}

	public StalagnatCylinder.Ring[] ring;

	public StalagnatScene scene;

	public List<BroadcastCollider> cylinder;

	private int targetId;

	private int nextId;

	private int direction;

	private int nextDir;

	public int[] goodPattern;

	public Transform rotPoint;

	private int rotX;

	private bool swiped;

	private bool isOn;

	private float lerpTime;

	private bool isReseting;

	/// <summary>
	/// One ring. State is its position and startState is the value Reset returns to; gameObj is
	/// turned, and its first child carries the renderer and the power and glow animations.
	/// </summary>
	[Serializable]
	public class Ring
	{
		public void Initialize()
		{
			this.animationEvent = this.gameObj.GetComponent<OnAnimationEvent>();
			this.renderer = this.gameObj.transform.GetChild(0).gameObject;
			this.animState = this.renderer.GetComponent<Animation>()["power_change"];
			// For example, State 3 gives 3 × 51.43 = 154.29 degrees, since 51.43 is about 360 / 7.
			float z = (float)this.State * 51.43f;
			this.gameObj.transform.localRotation = Quaternion.Euler(0f, 0f, z);
		}

		public void SetActive(bool active)
		{
			// Sampling power_change at 0 gives the unpowered look and sampling at its end gives
			// the powered look, without playing it. The queue offset is -4 minus the id: ring 0
			// gets -4 and ring 2 gets -6.
			if (!active)
			{
				this.renderer.GetComponent<Renderer>().materials = this.matArray_0;
				this.renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4 - this._id);
				this.animState.clip.SampleAnimation(this.renderer, 0f);
			}
			else
			{
				this.renderer.GetComponent<Renderer>().materials = this.matArray_0;
				this.animState.clip.SampleAnimation(this.renderer, this.animState.length);
				this.renderer.GetComponent<Renderer>().materials = this.matArray_1;
				this.renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4 - this._id);
				if (this.State == this.main.goodPattern[this._id])
				{
					this.PlayGlow(true);
				}
				else
				{
					this.PlayGlow(false);
				}
			}
		}

		public void ChangePower(bool on)
		{
			this.renderer.GetComponent<Animation>().Play(this.animState.name);
		}

		public void InvokeGlow()
		{
			this.renderer.GetComponent<Renderer>().materials = this.matArray_1;
			this.renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4 - this._id);
			if (this.State == this.main.goodPattern[this._id])
			{
				this.PlayGlow(true);
			}
			else
			{
				this.PlayGlow(false);
			}
		}

		public void RotatingFinished(int id)
		{
			// The final angle moves onto gameObj and the child's rotation is cleared, so the turn
			// ends exactly at State's angle.
			this.gameObj.transform.localRotation = this.targetRotation;
			this.renderer.transform.localRotation = Quaternion.identity;
			this.isRotating = false;
			this.gameObj.GetComponent<Animation>().Stop();
			this.animationEvent.onAnimationEvent -= this.RotatingFinished;
			this.main.CheckQueury();
			// Glow comes on only if no stored request is about to start another turn.
			if (!this.main.IsQuery && this.State == this.main.goodPattern[this._id])
			{
				this.PlayGlow(true);
			}
		}

		public void StartRotating(int dir, int count)
		{
			this.PlayGlow(false);
			this.animationEvent.onAnimationEvent += this.RotatingFinished;
			this.isRotating = true;
			// count picks both the sound, soundSfx[count - 1], and the lewo_ or prawo_ clip, so it
			// must be at least 1 and have matching entries.
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, this.soundSfx[count - 1]);
			if (dir == 2)
			{
				// Wrap into 0 to 6: 5 plus 3 gives 8, and 8 minus 7 gives 1. In direction 1, 1
				// minus 3 gives -2, and -2 plus 7 gives 5. Only one wrap is done, so count must
				// stay at most 7.
				this.State += count;
				if (this.State > 6)
				{
					this.State -= 7;
				}
				this.gameObj.GetComponent<Animation>().Play("lewo_" + count.ToString());
			}
			if (dir == 1)
			{
				this.State -= count;
				if (this.State < 0)
				{
					this.State = 7 + this.State;
				}
				this.gameObj.GetComponent<Animation>().Play("prawo_" + count.ToString());
			}
			float z = (float)this.State * 51.43f;
			this.targetRotation = Quaternion.Euler(0f, 0f, z);
		}

		public void PlayGlow(bool up)
		{
			if (up)
			{
				this.renderer.GetComponent<Animation>().Blend("glow_up", 1f, 0.5f);
				this.renderer.GetComponent<Animation>().Blend("glow_down", 0f, 0.5f);
			}
			else
			{
				this.renderer.GetComponent<Animation>().Blend("glow_up", 0f, 0.5f);
				this.renderer.GetComponent<Animation>().Blend("glow_down", 1f, 0.5f);
			}
		}

		public void UpdateRotation(float time)
		{
			this.gameObj.transform.localRotation = Quaternion.Lerp(this.startRotation, this.targetRotation, time);
		}

		public void Reset()
		{
			// Summing the parent's and child's z angles captures where a ring stopped
			// mid-animation is drawn, so the reset blend starts from there.
			float z = this.gameObj.transform.localRotation.eulerAngles.z + this.renderer.transform.localRotation.eulerAngles.z;
			this.gameObj.transform.localRotation = Quaternion.Euler(0f, 0f, z);
			this.renderer.transform.localRotation = Quaternion.identity;
			this.gameObj.GetComponent<Animation>().Stop();
			this.State = this.startState;
			this.startRotation = this.gameObj.transform.localRotation;
			float z2 = (float)this.startState * 51.43f;
			this.targetRotation = Quaternion.Euler(0f, 0f, z2);
		}

		public void ResetEnded()
		{
			this.isRotating = false;
			if (this.State == this.main.goodPattern[this._id])
			{
				this.PlayGlow(true);
			}
			else
			{
				this.PlayGlow(false);
			}
		}

		public bool IsRotating
		{
			get
			{
				return this.isRotating;
			}
		}

		public int _id;

		public int State;

		public int startState;

		public GameObject gameObj;

		private GameObject renderer;

		private OnAnimationEvent animationEvent;

		public int[] moveCount;

		public StalagnatCylinder main;

		private AnimationState animState;

		public Material[] matArray_0;

		public Material[] matArray_1;

		public string[] soundSfx;

		private bool isRotating;

		private Quaternion targetRotation;

		private Quaternion startRotation;
	}
}
