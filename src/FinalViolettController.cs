/*
 * Runs the heroine as a state machine that FinalSceneUpdate advances every frame. Input arrives
 * through SendCommand, which either acts at once or keeps the command in a one-slot queue that is
 * retried at the start of each frame until it succeeds. A floor change has two phases: ChangeLevel
 * plays the walk-in clip, then EnterLevel moves her to the target floor and plays the walk-out
 * clip. Charging, throwing, plant growth and the shield each check the current State and spend
 * power through the scene. A charge held too long, a bad throw or an enemy fireball costs her
 * vitality and plays the hit clip before she returns to Idle; OnInitialize must run first, because
 * nearly every path reads scene.
 */
using UnityEngine;

public class FinalViolettController : MonoBehaviour
{
	public static readonly string WALK_IN = "PlanszaFinal-WejscieDoRory";
	public static readonly string WALK_OUT = "PlanszaFinal-WyjscieZRury";
	public static readonly string GROWTH = "PlanszaFinal-Growth";
	public static readonly string HIT = "PlanszaFinal-Hit";
	public static readonly string IDLE1 = "PlanszaFinal-Idle1";
	public static readonly string IDLE2 = "PlanszaFinal-Idle2";
	public static readonly string WALK = "PlanszaFinal-Run";
	public static readonly string STRONG_CAST = "PlanszaFinal-StrongCast";

	public enum Direction
	{
		None,
		Up,
		Down
	}

	public enum State
	{
		Idle,
		WalkingIn,
		WalkingOut,
		GrowPlant,
		CastBall,
		BallExplode,
		Throwing,
		Hit,
		OutOfPower
	}

	/// <summary>
	/// Filled by FindAnims with every clip whose name contains the shared prefix; only the
	/// developer clip cycling in DebugUpdate reads it.
	/// </summary>
	public string[] clipNames;

	/// <summary>
	/// Floor anchors; Down moves to the next index and Up to the previous one, and EnterLevel
	/// places her at the anchor's position.
	/// </summary>
	public GameObject[] levels;

	public int currentLevel;

	/// <summary>
	/// Floor targeted by a walk in progress; it equals currentLevel when no change is pending or a
	/// change has been called off.
	/// </summary>
	public int nextLevel;

	public Transform followTarget;

	public State state;

	private Animation violettAnim;

	private FinalScene scene;

	public ParticleSystem[] violettSpells;

	public ParticleSystem[] violettFireball;

	/// <summary>
	/// Per-system base particle sizes, multiplied by the size argument; it needs at least as many
	/// entries as violettFireball.
	/// </summary>
	private float[] violettFireballBaseSize = new float[4] { 0.05f, 0.05f, 0.05f, 0.01f };

	/// <summary>
	/// Shared scratch buffer for GetParticles; only the first 256 live particles of a system are
	/// resized.
	/// </summary>
	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];

	public float fireballSize = 1f;

	public FinalForceShield shield;

	private int clipIdx;

	private Direction walkDir;

	/// <summary>
	/// One-frame request: FinalSceneUpdate clears it at the end of every frame, so a request that
	/// is not used in that frame is lost.
	/// </summary>
	private Direction walkDirRequest;

	/// <summary>
	/// Shield visibility remembered while she is walking; it is reapplied from halfway through the
	/// walk-out.
	/// </summary>
	private bool tempShieldActive;

	/// <summary>
	/// Walk clip whose finish ends the current walking state; the walking branches and CanMove read
	/// it without a null check.
	/// </summary>
	private AnimationState waitForEndState;

	/// <summary>
	/// Smoothed growth-clip time; it chases targetGrowthTime, which UpdateGrowth sets.
	/// </summary>
	private float growthTime;

	private float targetGrowthTime;

	public Transform violettROOT;

	/// <summary>
	/// Charge progress in clip seconds; it advances at a curve-weighted rate and the ball is full
	/// once it passes castLength.
	/// </summary>
	private float castTime;

	private float castLength;

	/// <summary>
	/// Display value that lags castTime so the pose and the fireball size grow smoothly.
	/// </summary>
	private float currentCastTime;

	private AnimationState castState;

	private AnimationState throwState;

	/// <summary>
	/// Offset from her position where a new fireball appears, before it is projected onto the
	/// enemy's depth.
	/// </summary>
	public Vector3 FireballSocket = new Vector3(0.02f, 0.18f, 0f);

	private FinalViolettFireball fireball;

	private Vector3 throwDir;

	private float throwStrength;

	/// <summary>
	/// Single slot, so a newer command replaces an older one still waiting.
	/// </summary>
	private ViolettInputCommand queuedCmd = ViolettInputCommand.None;

	/// <summary>
	/// Grace time left after a full charge before the ball blows up on her; a negative value means
	/// it is refilled from scene.additionalChargeTime the next time a full charge is reached.
	/// </summary>
	private float additionalAmount = -1f;

	public GameObject hitExplosion;

	private void Awake()
	{
		violettAnim = GetComponent<Animation>();
	}

	private void Start()
	{
		SetSpellActive(active: false);
	}

	/// <summary>
	/// Idle clips go on layer -1 and loop, so clips blended on higher layers override them; the
	/// call ends by walking out onto floor 0.
	/// </summary>
	public void OnInitialize(FinalScene scene)
	{
		this.scene = scene;
		FindAnims();
		violettAnim[IDLE1].layer = -1;
		violettAnim[IDLE1].wrapMode = WrapMode.Loop;
		violettAnim[IDLE2].layer = -1;
		violettAnim[IDLE2].wrapMode = WrapMode.Loop;
		violettAnim[GROWTH].wrapMode = WrapMode.Loop;
		violettAnim[GROWTH].speed = 0.3f;
		violettAnim.Play(IDLE1);
		SetSpellActive(active: false);
		EnterLevel(0);
	}

	/// <summary>
	/// Returns false without side effects when the scene refuses a cast; CastBall checks the same
	/// condition again.
	/// </summary>
	public bool RequestCastBall()
	{
		if (scene.CanCastBall())
		{
			CastBall();
			return true;
		}
		return false;
	}

	private void FindAnims()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		foreach (AnimationState item in violettAnim)
		{
			if (item.name.Contains("PlanszaFinal"))
			{
				list.Add(item.name);
			}
		}
		clipNames = list.ToArray();
	}

	private void Update()
	{
		if (AdventureManager.IsDeveloper)
		{
			DebugUpdate();
		}
		FinalSceneUpdate();
	}

	/// <summary>
	/// Resizes only particles already emitted: with size 0.5 and base 0.05 each particle gets
	/// 0.025; new particles use the system's own start size.
	/// </summary>
	private void UpdateViolettFireball(float size)
	{
		for (int i = 0; i < violettFireball.Length; i++)
		{
			float num = violettFireballBaseSize[i] * size;
			int particles = violettFireball[i].GetParticles(this.particles);
			for (int j = 0; j < particles; j++)
			{
				this.particles[j].startSize = num;
			}
			violettFireball[i].SetParticles(this.particles, particles);
		}
	}

	/// <summary>
	/// Developer keys: P and O grow and shrink fireballSize by one unit per second, clamped to
	/// 0..1; the brackets cycle the selected clip with wraparound; Return cross-fades to it, or
	/// plays it at once while Shift is held.
	/// </summary>
	private void DebugUpdate()
	{
		if (Input.GetKey(KeyCode.P) || Input.GetKey(KeyCode.O))
		{
			// When both keys are held, O wins and the size shrinks.
			fireballSize += ((!Input.GetKey(KeyCode.O)) ? 1 : (-1)) * Time.deltaTime;
			fireballSize = Mathf.Clamp01(fireballSize);
			UpdateViolettFireball(fireballSize);
		}
		if (Input.GetKeyDown(KeyCode.LeftBracket))
		{
			if (--clipIdx < 0)
			{
				clipIdx = clipNames.Length - 1;
			}
			if (DebuggerLog.FinalScene)
			{
				Debug.Log("Selected clip: " + clipNames[clipIdx]);
			}
		}
		if (Input.GetKeyDown(KeyCode.RightBracket))
		{
			if (++clipIdx >= clipNames.Length)
			{
				clipIdx = 0;
			}
			if (DebuggerLog.FinalScene)
			{
				Debug.Log("Selected clip: " + clipNames[clipIdx]);
			}
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			if (DebuggerLog.FinalScene)
			{
				Debug.Log("Playing clip: " + clipNames[clipIdx]);
			}
			if (Input.GetKey(KeyCode.LeftShift))
			{
				violettAnim.Play(clipNames[clipIdx]);
			}
			else
			{
				violettAnim.CrossFade(clipNames[clipIdx]);
			}
		}
	}

	public void RequestMove(Direction dir)
	{
		walkDirRequest = dir;
	}

	public void QueueCommand(ViolettInputCommand cmd)
	{
		queuedCmd = cmd;
	}

	public void CancelQueue()
	{
		queuedCmd = ViolettInputCommand.None;
	}

	/// <summary>
	/// Only the Fire command is queued; the direction and magnitude are read again from the scene
	/// when the command is retried.
	/// </summary>
	public void QueueThrow(Vector3 dir, float magn)
	{
		QueueCommand(ViolettInputCommand.Fire);
	}

	/// <summary>
	/// Runs every frame: success clears the slot through CancelQueue, and failure stores the same
	/// command again.
	/// </summary>
	public void DispatchQueue()
	{
		if (queuedCmd != ViolettInputCommand.None)
		{
			SendCommand(queuedCmd);
		}
	}

	/// <summary>
	/// Each case tries its action, clears the queue on success and queues the command on failure; a
	/// blocked walk is queued only with mouse and keyboard, so with other input it is dropped.
	/// </summary>
	public void SendCommand(ViolettInputCommand cmd)
	{
		switch (cmd)
		{
		case ViolettInputCommand.WalkUp:
			// CanMove can cancel plant growth as a side effect, even when it is only asked.
			if (CanMove())
			{
				CancelQueue();
				RequestMove(Direction.Up);
			}
			else if (Platform.InputManagerScript.UseMouseAndKeyboard)
			{
				QueueCommand(ViolettInputCommand.WalkUp);
			}
			break;
		case ViolettInputCommand.WalkDown:
			if (CanMove())
			{
				CancelQueue();
				RequestMove(Direction.Down);
			}
			else if (Platform.InputManagerScript.UseMouseAndKeyboard)
			{
				QueueCommand(ViolettInputCommand.WalkDown);
			}
			break;
		case ViolettInputCommand.TogglePlantGrowth:
			if (scene.plants[currentLevel].TogglePlantGrowth())
			{
				CancelQueue();
			}
			else
			{
				QueueCommand(ViolettInputCommand.TogglePlantGrowth);
			}
			break;
		case ViolettInputCommand.BeginCharge:
			if (RequestCastBall())
			{
				CancelQueue();
			}
			else
			{
				QueueCommand(ViolettInputCommand.BeginCharge);
			}
			break;
		case ViolettInputCommand.Fire:
			// ThrowBall succeeds only while a ball is charging, so otherwise Fire stays queued.
			if (ThrowBall(scene.ThrowDirection, scene.ThrowMagnitude))
			{
				CancelQueue();
			}
			else
			{
				QueueThrow(scene.ThrowDirection, scene.ThrowMagnitude);
			}
			break;
		case ViolettInputCommand.ToggleShield:
			if (SetShield())
			{
				CancelQueue();
			}
			else
			{
				QueueCommand(ViolettInputCommand.ToggleShield);
			}
			break;
		}
	}

	/// <summary>
	/// Spends scene.shieldWeight from the shield pool before showing the shield.
	/// </summary>
	public bool SetShield()
	{
		if (CanSetShield())
		{
			scene.IncPower(FinalScene.powerShield, -scene.shieldWeight);
			SetShieldActive(state: true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// While shielded, her collider is off and her rigidbody kinematic, so OnCollisionEnter cannot
	/// deal damage; physics is switched back on only after the shield is hidden.
	/// </summary>
	public void SetShieldActive(bool state)
	{
		tempShieldActive = state;
		if (state)
		{
			GetComponent<Collider>().enabled = !state;
			GetComponent<Rigidbody>().isKinematic = state;
			shield.SetVisible(state, playSfx: true);
		}
		else
		{
			shield.SetVisible(state, playSfx: true);
			GetComponent<Collider>().enabled = !state;
			GetComponent<Rigidbody>().isKinematic = state;
		}
	}

	private void FinalSceneUpdate()
	{
		// Dispatching first lets a queued command that has just become possible act before this
		// frame's state logic.
		DispatchQueue();
		switch (state)
		{
		case State.Idle:
			// Out-of-range moves, such as Up on floor 0, are cleared and ignored.
			if (walkDirRequest == Direction.Down)
			{
				walkDirRequest = Direction.None;
				if (currentLevel < levels.Length - 1)
				{
					walkDir = Direction.Down;
					ChangeLevel(currentLevel + 1);
				}
			}
			if (walkDirRequest == Direction.Up)
			{
				walkDirRequest = Direction.None;
				if (currentLevel > 0)
				{
					walkDir = Direction.Up;
					ChangeLevel(currentLevel - 1);
				}
			}
			break;
		case State.WalkingOut:
			// Applied every frame past the halfway point, not once.
			if (waitForEndState.normalizedTime > 0.5f)
			{
				SetShieldActive(tempShieldActive);
			}
			if (WaitStatesComplete())
			{
				state = State.Idle;
				waitForEndState = null;
			}
			else
			{
				// A new move during walk-out starts walk-in at the mirrored time: leaving 0.3 of
				// the way through the walk-out starts the walk-in at 0.7, so the pose matches.
				if (walkDirRequest == Direction.Down)
				{
					walkDirRequest = Direction.None;
					if (currentLevel < levels.Length - 1)
					{
						walkDir = Direction.Down;
						ChangeLevel(currentLevel + 1, 1f - waitForEndState.normalizedTime);
					}
				}
				if (walkDirRequest == Direction.Up)
				{
					walkDirRequest = Direction.None;
					if (currentLevel > 0)
					{
						walkDir = Direction.Up;
						ChangeLevel(currentLevel - 1, 1f - waitForEndState.normalizedTime);
					}
				}
			}
			break;
		case State.WalkingIn:
			// Past halfway, physics is switched off and the shield hidden, and what
			// shield.SetTempInactive returns is kept for the walk-out.
			if (waitForEndState.normalizedTime > 0.5f)
			{
				tempShieldActive = SetTempInactive();
			}
			if (WaitStatesComplete())
			{
				EnterLevel(nextLevel);
			}
			else if ((walkDirRequest == Direction.Down && walkDir == Direction.Up) || (walkDirRequest == Direction.Up && walkDir == Direction.Down))
			{
				walkDir = walkDirRequest;
				walkDirRequest = Direction.None;
				nextLevel = currentLevel;
				EnterLevel(currentLevel, 1f - waitForEndState.normalizedTime);
			}
			break;
		case State.GrowPlant:
			// Eases toward the target at rate 5·dt, with the target capped at 0.7; a target of 1
			// settles at 0.7.
			growthTime = Mathf.Lerp(growthTime, Mathf.Clamp(targetGrowthTime, 0f, 0.7f), Time.deltaTime * 5f);
			violettAnim[GROWTH].normalizedTime = growthTime;
			break;
		case State.CastBall:
		{
			// castTime advances by dt times the curve value at its current progress;
			// currentCastTime follows at 10·dt, and its progress sets the pose at up to 0.7 of the
			// clip and the size of the fireball.
			float castProgress = Mathf.Clamp01(castTime / castLength);
			castTime += Time.deltaTime * scene.violettBallCurve.Evaluate(castProgress);
			currentCastTime = Mathf.Lerp(currentCastTime, castTime, Time.deltaTime * 10f);
			castProgress = Mathf.Clamp01(currentCastTime / castLength);
			castState.normalizedTime = castProgress * 0.7f;
			violettAnim.Sample();
			fireball.OnCastUpdate(castProgress);
			if (!(castTime > castLength))
			{
				break;
			}
			// After a full charge, the grace countdown runs; when it ends she takes a 1.5-power
			// hit and the ball explodes.
			if (additionalAmount < 0f)
			{
				additionalAmount = scene.additionalChargeTime;
			}
			additionalAmount -= Time.deltaTime;
			if (additionalAmount < 0f)
			{
				// The point is projected to the screen and back at her depth, so the explosion
				// appears under the fireball at her distance from the camera.
				Vector3 position = Camera.main.WorldToScreenPoint(fireball.transform.position);
				position.z = base.transform.position.z - Camera.main.transform.position.z;
				Vector3 position2 = Camera.main.ScreenToWorldPoint(position);
				CastEnd();
				OnViolettHit(null, position2, 1.5f);
				BallExplode();
			}
			break;
		}
		case State.BallExplode:
			if (!violettAnim[HIT].enabled)
			{
				OnBallExploded();
				// Returning skips the request clear for this frame.
				return;
			}
			break;
		case State.Throwing:
			// The ball is released at 70% of STRONG_CAST; the cost is
			// ceil(castWeight·throwStrength), so weight 10 and strength 0.45 cost 5 points. After
			// that the fireball object flies on its own.
			if (throwState.normalizedTime > 0.7f)
			{
				int pointsSpent = Mathf.CeilToInt(scene.castWeight * throwStrength);
				scene.IncPower(FinalScene.powerCast, -pointsSpent);
				fireball.Throw(throwDir, throwStrength);
				SetSpellActive(active: false);
				state = State.Idle;
				fireball = null;
			}
			break;
		}
		walkDirRequest = Direction.None;
	}

	public bool SetTempInactive()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Collider>().enabled = false;
		return shield.SetTempInactive();
	}

	public void SetActiveIfNecessary(bool state)
	{
		SetShieldActive(state);
	}

	/// <summary>
	/// True once the tracked clip has stopped playing; waitForEndState must not be null.
	/// </summary>
	private bool WaitStatesComplete()
	{
		if (waitForEndState.enabled)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Arrival on a floor: both currentLevel and nextLevel become level, followTarget is tied to
	/// violettROOT on floors 0 and 3 and free elsewhere, and the walk-out starts from the beginning
	/// or from normTime.
	/// </summary>
	private void EnterLevel(int level, float normTime = -1f)
	{
		state = State.WalkingOut;
		currentLevel = level;
		nextLevel = level;
		scene.PlaySfx(FinalSceneSFX.Violett_Poziom);
		switch (level)
		{
		case 0:
		case 3:
			followTarget.parent = violettROOT;
			followTarget.localRotation = Quaternion.identity;
			followTarget.localScale = Vector3.one;
			followTarget.localPosition = new Vector3(-0.4f, 0.4f, 0.2f);
			break;
		default:
			followTarget.parent = null;
			followTarget.localRotation = Quaternion.identity;
			followTarget.localScale = Vector3.one;
			followTarget.localPosition = Vector3.left * 0.3f;
			break;
		}
		base.transform.position = levels[currentLevel].transform.position;
		violettAnim.Rewind(WALK_OUT);
		if (normTime >= 0f)
		{
			violettAnim[WALK_OUT].normalizedTime = normTime;
			violettAnim.Play(WALK_OUT, PlayMode.StopAll);
		}
		else
		{
			violettAnim.Play(WALK_OUT, PlayMode.StopAll);
		}
		violettAnim.CrossFade(IDLE1, 0.2f);
		waitForEndState = violettAnim[WALK_OUT];
	}

	/// <summary>
	/// Starts leaving for level; currentLevel changes only later, in EnterLevel.
	/// </summary>
	private void ChangeLevel(int level, float normTime = -1f)
	{
		nextLevel = level;
		state = State.WalkingIn;
		violettAnim.Rewind(WALK_IN);
		if (normTime >= 0f)
		{
			violettAnim[WALK_IN].normalizedTime = normTime;
			violettAnim.CrossFade(WALK_IN, 0f, PlayMode.StopAll);
		}
		else
		{
			violettAnim.CrossFade(WALK_IN, 0f);
		}
		violettAnim.Stop(IDLE1);
		violettAnim.Stop(IDLE2);
		waitForEndState = violettAnim[WALK_IN];
	}

	public bool CanGrowPlant()
	{
		return state == State.Idle;
	}

	public void StartGrowPlant()
	{
		scene.PlaySfx(FinalSceneSFX.Violett_Zamrozenie);
		state = State.GrowPlant;
		violettAnim.Rewind(GROWTH);
		violettAnim.Blend(GROWTH);
		growthTime = 0f;
		SetSpellActive(active: true);
	}

	public void EndGrowPlant()
	{
		state = State.Idle;
		violettAnim.Blend(GROWTH, 0f);
		SetSpellActive(active: false);
	}

	/// <summary>
	/// With mouse and keyboard a walk-in can be interrupted in (0, 0.4] and a walk-out from 0.5 on;
	/// with other input both limits are 0.9, so a walk-out at 0.6 allows a move only with the
	/// keyboard. During growth the growth is cancelled and true is returned.
	/// </summary>
	public bool CanMove()
	{
		float walkInLimit = (Platform.InputManagerScript.UseMouseAndKeyboard ? 0.4f : 0.9f);
		float walkOutLimit = (Platform.InputManagerScript.UseMouseAndKeyboard ? 0.5f : 0.9f);
		bool canMove = state == State.Idle || (state == State.WalkingIn && waitForEndState.normalizedTime <= walkInLimit && waitForEndState.normalizedTime > 0f) || (state == State.WalkingOut && waitForEndState.normalizedTime >= walkOutLimit);
		if (!canMove && state == State.GrowPlant && scene.currentPlant != null)
		{
			scene.currentPlant.CancelGrowth();
			canMove |= true;
		}
		return canMove;
	}

	/// <summary>
	/// Needs positive shield power, a hidden shield and the Idle state; during growth the growth is
	/// cancelled and the shield allowed.
	/// </summary>
	public bool CanSetShield()
	{
		if (scene.GetPower(FinalScene.powerShield) <= 0)
		{
			return false;
		}
		if (shield.IsVisible)
		{
			return false;
		}
		bool canSetShield = state == State.Idle;
		if (!canSetShield && state == State.GrowPlant && scene.currentPlant != null)
		{
			scene.currentPlant.CancelGrowth();
			canSetShield |= true;
		}
		return canSetShield;
	}

	public void UpdateGrowth(float normTime)
	{
		targetGrowthTime = normTime;
	}

	/// <summary>
	/// The GROWTH clip is reused as the charge pose at speed 0.3, clamped, and castLength comes
	/// from its length; the fireball is placed at the socket, projected onto the enemy's depth.
	/// </summary>
	protected void CastBall()
	{
		if (scene.CanCastBall())
		{
			scene.PlaySfx(FinalSceneSFX.Pompowanie);
			fireball = scene.GetFireball();
			state = State.CastBall;
			castState = violettAnim[GROWTH];
			castState.speed = 0.3f;
			castState.wrapMode = WrapMode.ClampForever;
			castLength = castState.length;
			castTime = 0f;
			additionalAmount = -1f;
			currentCastTime = 0f;
			violettAnim.Rewind(GROWTH);
			violettAnim.Blend(GROWTH);
			fireball.OnBeginCast();
			fireball.OnCastUpdate(0f);
			SetSpellActive(active: true);
			Vector3 fireballPosition = base.transform.position + FireballSocket;
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(fireballPosition);
			screenPosition.z = scene.spiderCtrl.transform.position.z - Camera.main.transform.position.z;
			fireballPosition = Camera.main.ScreenToWorldPoint(screenPosition);
			fireball.transform.position = fireballPosition;
		}
	}

	/// <summary>
	/// Acts only while charging; the fireball reference is kept, so BallExplode can still reach it.
	/// </summary>
	protected void CastEnd()
	{
		if (state == State.CastBall)
		{
			state = State.Idle;
			violettAnim.Blend(GROWTH, 0f, 0.1f);
			fireball.OnEndCast();
			SetSpellActive(active: false);
		}
	}

	/// <summary>
	/// Returns true whenever a ball is charging, whether it is thrown or blows up. Dot with
	/// Vector3.right equals dir.x, so any dir.x under 0.37 is rejected; strength 0.15 against a
	/// castLength of 2 gives 0.075, also rejected.
	/// </summary>
	public bool ThrowBall(Vector3 dir, float strength)
	{
		if (state == State.CastBall)
		{
			float num = Vector3.Dot(dir, Vector3.right);
			if (dir.x < 0f || num < 0.37f || Mathf.Clamp01(strength / castLength) < 0.1f)
			{
				if (DebuggerLog.FinalScene)
				{
					Debug.Log("Invalid dir " + state);
				}
				Vector3 position = Camera.main.WorldToScreenPoint(fireball.transform.position);
				position.z = base.transform.position.z - Camera.main.transform.position.z;
				Vector3 position2 = Camera.main.ScreenToWorldPoint(position);
				CastEnd();
				OnViolettHit(null, position2, 1.2f);
				BallExplode();
			}
			else
			{
				scene.PlayRandomSfx(FinalSceneSFX.Violett_Strzela_Kula, FinalSceneSFX.Violett_Strzela_Kula_5);
				state = State.Throwing;
				throwDir = dir;
				throwStrength = Mathf.Clamp01(strength / castLength);
				violettAnim.Blend(GROWTH, 0f, 0.1f);
				violettAnim.Rewind(STRONG_CAST);
				throwState = violettAnim[STRONG_CAST];
				violettAnim.Blend(STRONG_CAST, 1f, 0.1f);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Callable with no fireball; the hit clip plays in any case.
	/// </summary>
	protected void BallExplode()
	{
		scene.PlaySfx(FinalSceneSFX.Kula_Uderza_Violett2_2);
		state = State.BallExplode;
		if (fireball != null)
		{
			fireball.Explode();
		}
		violettAnim.Rewind(HIT);
		violettAnim.Blend(HIT);
	}

	/// <summary>
	/// Hands the fireball, which may be null, back to scene.EndCast.
	/// </summary>
	protected void OnBallExploded()
	{
		state = State.Idle;
		scene.EndCast(fireball);
		fireball = null;
		SetSpellActive(active: false);
	}

	/// <summary>
	/// Switches emission only; particles already emitted live out their lifetime.
	/// </summary>
	public void SetSpellActive(bool active)
	{
		for (int i = 0; i < violettSpells.Length; i++)
		{
			ParticleSystem.EmissionModule emission = violettSpells[i].emission;
			emission.enabled = active;
		}
	}

	/// <summary>
	/// Damage is ceil(power·violettHitWeight): power 1.5 with weight 3 gives 5. The explosion clone
	/// is scaled by 0.2·power.
	/// </summary>
	protected void OnViolettHit(FinalSpidernessFireball fireball, Vector3 position, float power)
	{
		GameObject explosion = Object.Instantiate(hitExplosion.gameObject, Vector3.zero, hitExplosion.transform.rotation);
		int damage = Mathf.CeilToInt(power * scene.violettHitWeight);
		scene.IncPower(FinalScene.powerVitality, -damage);
		if (DebuggerLog.FinalScene)
		{
			Debug.Log("VIOLETT DAMAGE " + damage + ", total: " + scene.GetPower(FinalScene.powerVitality));
		}
		if (scene.GetPower(FinalScene.powerVitality) <= 0 && DebuggerLog.FinalScene)
		{
			Debug.Log("Violett killed by Her Spiderness");
		}
		explosion.SetActive(value: true);
		explosion.GetComponent<HitExplosion>().Show(position, 0.2f * power, base.transform.position.z);
	}

	/// <summary>
	/// Only enemy fireballs count: the current action ends, a walk is abandoned on the current
	/// floor, she takes a 1.5-power hit at the first contact, the enemy fireball is notified, and
	/// the hit clip plays.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		if (DebuggerLog.FinalScene)
		{
			Debug.Log("VIOLETT HIT: " + collision.gameObject);
		}
		if (!collision.gameObject.CompareTag("SpidernessFireball"))
		{
			return;
		}
		switch (state)
		{
		case State.CastBall:
			CastEnd();
			break;
		case State.GrowPlant:
			scene.currentPlant.CancelGrowth();
			EndGrowPlant();
			break;
		case State.Throwing:
			fireball.OnViolettHit();
			violettAnim.Blend(STRONG_CAST, 0f, 0.1f);
			break;
		case State.WalkingIn:
		case State.WalkingOut:
			nextLevel = currentLevel;
			violettAnim.Blend(waitForEndState.name, 0f, 0.1f);
			break;
		}
		FinalSpidernessFireball spiderFireball = collision.gameObject.GetComponent<FinalSpidernessFireball>();
		OnViolettHit(spiderFireball, collision.contacts[0].point, 1.5f);
		spiderFireball.OnViolettHit(this);
		BallExplode();
	}
}
