/*
 * A spider that walks a PajakPath by root motion. Deploy places it at node 0 facing node 1.
 * OnAnimatorMove then advances it by the animator's step distance, steering toward the current
 * node and moving to the next once within 3.2 units. At nodes whose mask includes its attackType,
 * it raises onAttackStart with its id. Past the last node it stops and raises
 * onDestinationReached. PlayDeath either plays a fall and sinks the spider, or sends it along
 * deathPath. The AnimationId parameter is held at a request code until the matching tagged state
 * is reached.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public delegate void OnAttackStart (int id);

public class PajakAgent : MonoBehaviour {

	public GameObject shadow;
	Animator animator;

	public PajakPath path;

	int nodeId;

	public event OnDestinationReached onDestinationReached;
	public event OnAttackStart onAttackStart;

	bool canMove;

	int spiderId;

	public GasienicaNPC.AttackType attackType;

	public GameObject rendererAnimation;

	int animationId;
	int currAnimationId;

	public bool walkState;
	public PajakManager.EnterDir Dir;

	public AdventureNPC pajakNPC;
	public Renderer PajakRenderer;
	/// <summary>
	/// shadowOff selects the descending mode (walkState false) and hides the shadow; otherwise the
	/// spider walks. dead and onDeathPath are reset, so an agent can be deployed again. East and
	/// West request code 100 (walk); North requests 101 (zjazd).
	/// </summary>
	public void Deploy (PajakPath path, int id, PajakManager.EnterDir dir, bool shadowOff = false) {
		onDeathPath = false;
		animator = GetComponent<Animator>();
		Dir = dir;

		if (shadowOff) {
			shadow.SetActive (false);
			shadow.GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 1);
			walkState = false;
		} else {
			walkState = true;
		}
		animator = GetComponent<Animator>();
		spiderId = id;
		this.path = path;
		SetOnStartPosition ();
		nodeId = 1;
		canMove = true;
		dead = false;
		animationId = Animator.StringToHash ("AnimationId");
		if (dir == PajakManager.EnterDir.East) currAnimationId = 100;
		if (dir == PajakManager.EnterDir.West) currAnimationId = 100;
		if (dir == PajakManager.EnterDir.North) currAnimationId = 101;

		pajakNPC.SetColliderEnabled (true);
	}

	void SetOnStartPosition () {
		transform.position = path.nodes[0].transform.position;
		transform.rotation = Quaternion.LookRotation(path.nodes[1].transform.position - transform.position, Vector3.up);
	}

	float distance;
	bool dead;

	Vector3 deadPosition;
	float deadLerp;

	void Update () {



		if (dead) {
			if (onDeathPath) {
				// deathTime grows at 2 per second, so the path speed ramps from 0.02 to 0.025 over
				// half a second. MakeMove is called by hand here.
				deathTime += Time.deltaTime * 2;
				pathMover.MakeMove();
				pathMover.speedMult = Mathf.Lerp (0.02f, 0.025f, deathTime);
			} else {
				if (walkState) {
					// SmoothStep starts from the current y every frame and deadLerp grows by 0.05
					// per second, so the sink toward deadPosition slows as it closes in.
					deadLerp += Time.deltaTime * 0.05f;
					float y = Mathf.SmoothStep (transform.position.y, deadPosition.y, deadLerp);
					Vector3 p = new Vector3(transform.position.x,y, transform.position.z);
					transform.position = p;
				}
			}
		}

		// UpdateAnimation runs only while a request code is pending.
		if (currAnimationId != 0) UpdateAnimation ();
	}

	public bool IsMoving {
		get {
			return canMove;
		}
	}

	void OnAnimatorMove() {
		if (canMove) {
			Vector3 pos;

			if (walkState) {
				// The animation sets the speed and the code sets the direction. The spider moves
				// along its own forward axis and turns toward the node at rate 3.5.
				transform.position += transform.forward * animator.deltaPosition.magnitude;
				pos = path.nodes[nodeId].transform.position - transform.position;;
				Quaternion targetRotation = Quaternion.LookRotation(pos, Vector3.up);
				transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, Time.deltaTime * 3.5f);
			} else {
				// The descending spider moves straight down its local up axis with rotation reset.
				// Nodes are still passed by distance alone.
				transform.position += -transform.up * animator.deltaPosition.magnitude;
				pos = path.nodes[nodeId].transform.position - transform.position;
				transform.rotation = Quaternion.identity;
			}

			distance = (transform.position - path.nodes[nodeId].transform.position).magnitude;

			if (distance < 3.2f) {
				// Example: a node mask of Slash|Stab1 (9) with attackType Stab1 (8) gives 9 & 8 ==
				// 8, so the event fires.
				if ((path.nodes[nodeId].attackType & attackType) == attackType) {
					if (onAttackStart != null) {
						onAttackStart(spiderId);
					}
				}

				nodeId ++;
				if (nodeId == path.nodes.Count) {
					// Returning here skips the death check for this frame.
					EndOfPath();
					return;
				}
			}
		} 
		if (dead) {
			if (!walkState && !onDeathPath) {
					transform.position += -transform.up * animator.deltaPosition.magnitude;
					transform.rotation = Quaternion.identity;
			}
		}
	}

	public float RemainingDistance () {
		// Path length from the current node to the last one, plus the distance to the current node
		// as measured in the latest OnAnimatorMove.
		return path.GetPathLength(nodeId, path.nodes.Count - 1) + distance;
	}


	public void EndOfPath() {
		canMove = false;
		if (onDestinationReached != null) {
			onDestinationReached();
		}
	}

	public void UpdateAnimation () {
		// Codes 100 and 101 request walk and zjazd; 102 and 103 request the two deaths. Each is
		// cleared to 0 once the animator reaches a state with the matching tag, so later frames
		// write 0.
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("walk") && currAnimationId == 100) {
			currAnimationId = 0;
		}

		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("walkDeath") && currAnimationId == 102) {
			currAnimationId = 0;
		}

		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("zjazd") && currAnimationId == 101) {
			currAnimationId = 0;
		}

		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("zjazdDeath") && currAnimationId == 103) {
			currAnimationId = 0;
		}
		animator.SetInteger (animationId, currAnimationId);

	}

	public SoundPlayer upadekSfx;
	public SoundPlayer deadSfx;

	public ParticleSystem bamBumParticle;

	public void PlayDeath() {
		pajakNPC.SetColliderEnabled (false);
		if (walkState) {
			currAnimationId = 102;
			// Timeline of this death: 20 particles burst at 0.9 seconds. dead is set at 1.4
			// seconds, with a target 0.2 units lower than the position at that moment.
			StartCoroutine ("Dead", 1.5f);
			shadow.GetComponent<Animation>().Play();
			Invoke("UpadekSound", 0.85f);
			Invoke ("DeadSound", 0.1f);
		} else {
			currAnimationId = 103;
			dead = true;
			SetOnPath();
			Invoke ("DeadSound", 0.1f);
		}
	}

	void DeadSound() {
		deadSfx.Play ();
	}

	void UpadekSound() {
		upadekSfx.Play ();
	}

	IEnumerator Dead(float time) {
		yield return new WaitForSeconds(0.9f);
		bamBumParticle.Emit(20);
		yield return new WaitForSeconds(0.5f);

		dead = true;
		deadPosition = transform.position + Vector3.down * 0.2f;
		deadLerp = 0;
	}

	float deathTime;

	public CurvePathMover pathMover;
	public CurvePaths deathPath;
	void SetOnPath() {
		deathTime = 0;
		onDeathPath = true;
		// The first waypoint is moved to the spider, so the death path starts where it is. Speed
		// starts at 0 and Update ramps it.
		deathPath.waypoints [0].transform.position = transform.position;
		pathMover.curvePaths.Add (deathPath);
		pathMover.speedMult = 0;
	}

	bool onDeathPath;
}
