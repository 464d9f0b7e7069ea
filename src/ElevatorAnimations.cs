/*
 * Relays the lift clips' animation events to Elevator. Start events at normalized time 0 set
 * GoingUp or GoingDown, and finish events at 1 set Up or Down. The method-name strings must match
 * the public methods below.
 */
using UnityEngine;

public class ElevatorAnimations : AnimationHandler
{
	public const string CLIP_WINDA_W_GORE = "Winda_w_gore";

	public const string CLIP_WINDA_W_DOL = "Winda_w_dol";

	public Elevator Elevator;

	public override void Awake()
	{
		base.Awake();
		base.BuildOnStartedEvent("Winda_w_gore", "OnUpStarted", 0f);
		base.BuildOnFinishedEvent("Winda_w_gore", "OnUpFinished", 1f);
		base.BuildOnStartedEvent("Winda_w_dol", "OnDownStarted", 0f);
		base.BuildOnFinishedEvent("Winda_w_dol", "OnDownFinished", 1f);
	}

	public void OnUpStarted()
	{
		this.Elevator.OnUpStarted();
	}

	public void OnUpFinished()
	{
		this.Elevator.OnUpFinished();
	}

	public void OnDownStarted()
	{
		this.Elevator.OnDownStarted();
	}

	public void OnDownFinished()
	{
		this.Elevator.OnDownFinished();
	}
}
