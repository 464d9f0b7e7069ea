/*
 * Tracks which carrier the heroine stands on (the walkmesh, either boat, the elevator, a jump
 * bridge or the force-jump bridge) and moves her between them. Every attach method first calls
 * DettachCurrentState, which records prevState, releases the current carrier and, when she leaves
 * the walkmesh, hands the NPC controller over. It then sets controllState, ViolettAttachedTo, save
 * permission and the carrier's own AttachViolett. While she is attached, the controller's animator
 * and object update events are forwarded to the carrier. Carriers report back through callbacks
 * such as OnGoingOutFinished, which chain to the next attachment. Write and Read persist the
 * state, and OnBeforeEnter reattaches the saved carrier.
 */
using UnityEngine;

public class WyspaController : MonoBehaviour
{
	public GameObject helpContainer;
    public BroadcastCollider test;
    public Boat grasshopperBoat;
	/// <summary>
	/// Current carrier, or null while walking. AttachViolett, Write and IsViolettOnGrasshopperBoat
	/// compare it by reference.
	/// </summary>
	protected AttachedToObject ViolettAttachedTo = null;
	/// <summary>
	/// Carrier to reattach in OnBeforeEnter. Start sets it to the grasshopper boat and a later Read
	/// replaces it with the saved one.
	/// </summary>
	protected AttachedToObject initialAttachment = null;
	protected NPCController controller = null;
	protected Animator animator = null;
	private bool updateNormal = false;

	/// <summary>
	/// State held before the last DettachCurrentState; AttachToWalkmesh reads it to decide whether
	/// to level the rotation.
	/// </summary>
	private ControllerState prevState = ControllerState.Walkmesh;
	protected ControllerState controllState = ControllerState.Boat;
	
	public Boat GetGrasshopperBoat() { return grasshopperBoat; }
	
	public Elevator Winda;
	public AdventureScene Scene;
	
	/// <summary>
	/// Hash of the CustomAnimation parameter. It is filled only in OnBeforeEnter, so every
	/// SetInteger call below relies on OnBeforeEnter having run first.
	/// </summary>
	protected int customAnimationId = 0;
	
	public CurvePaths JumpLeft;
	public CurvePaths JumpRight;
	
	public Boat smallBoat;
	public Elevator elevator;
	public ForceJumpBridge forceJumpBridge;
	public SmallboatJumpBridge smallboatJumpBridge;
	public GrasshopperBoatJumpBridge grasshopperBoatJumpBridge;
	

	public AdventureItem SkalkaLewa;
	public AdventureItem SkalkaPrawa;
	
	public void Start () 
	{
		controllState = ControllerState.Boat;
		initialAttachment = grasshopperBoat;
	}

	/// <summary>
	/// Must run before any attach method, because those dereference controller and animator, which
	/// are cached here.
	/// </summary>
	public void OnBeforeEnter() 
	{
		controller = GetComponent<NPCController>();
		animator = GetComponent<Animator>();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		
		// Off the walkmesh the NPC controller is marked deferred. DettachFromWalkmesh then skips
		// disabling it, and AttachToWalkmesh re-enables it later.
		if(controllState != ControllerState.Walkmesh)
			controller.state = NPCController.State.Deffered;
		
		animator.SetInteger(customAnimationId, 87);
		grasshopperBoat.OnBeforeEnter();
		smallBoat.OnBeforeEnter();
		elevator.OnBeforeEnter();
		
		// Applies the attachment chosen by Start or restored by Read.
		if(initialAttachment != null) {
			AttachViolett(initialAttachment);
		}
		
		// Subscribes the forwarding handlers when off the walkmesh. While walking,
		// DettachFromWalkmesh subscribes them later and AttachToWalkmesh removes them.
		if(controllState != ControllerState.Walkmesh)
			AddEvents();
	}

	#region BoatController implementation
    private void Update()
    {
    	// Triggers the broadcast collider only on a Fire3_Linux press within 13 units of it while
    	// helpContainer has at least one child.
    	if (Input.GetButtonDown("Fire3_Linux") && Vector3.Distance(transform.position, test.transform.position)< 13 && helpContainer.transform.childCount>0 && elevator != null)
        {
            test.OnInputBegan();
        }
    }

	/// <summary>
	/// Dispatches by reference identity. An object matching none of the five listed, including
	/// forceJumpBridge, is ignored.
	/// </summary>
	protected void AttachViolett(AttachedToObject obj) {
		if(obj == grasshopperBoat) {
			AttachToGrasshopperBoat();
		}
		else if(obj == smallBoat) {
			AttachToSmallBoat();
		}
		else if(obj == elevator) {
			AttachToElevator();
		}
		else if(obj == smallboatJumpBridge) {
			AttachToSmallboatJumpBridge();
		}
		else if(obj == grasshopperBoatJumpBridge) {
			AttachToGrasshopperBoatJumpBridge();
		}
	}

    public void Test()
    {
    	controllState = ControllerState.Boat;
    	ViolettAttachedTo = grasshopperBoat;
    }

    public void AttachToGrasshopperBoatJumpBridge(bool _updateNormals = false) 
    {
		// With _updateNormals the Normal channel is kept when leaving the walkmesh, and normal and
		// property updates stay on; without it both are switched off.
		var mask = _updateNormals ? ChannelType.Normal : ChannelType.None;
		DettachCurrentState(mask);		 
		
    	if(!_updateNormals)
    	{
    		controller.UpdateNormal = false;
    		controller.ShouldUpdateProperties = false;
    	}
    	else
    	{
    		controller.UpdateNormal = true;
    		controller.ShouldUpdateProperties = true;
    	}
    	controllState = ControllerState.SmallboatJumpBridge;
        ViolettAttachedTo = grasshopperBoatJumpBridge;
        Scene.AllowSaveGame = false;
		
		if(prevState == ControllerState.Walkmesh) {
		}
		grasshopperBoatJumpBridge.AttachViolett(GetComponent<AdventureNPC>());
	}

    public void AttachToGrasshopperBoat() 
    {
    	DettachCurrentState(ChannelType.None);

    	controller.UpdateNormal = false;
        controller.ShouldUpdateProperties = true;
        controllState = ControllerState.Boat;
        ViolettAttachedTo = grasshopperBoat;
        
		Scene.AllowSaveGame = false;
        grasshopperBoat.AttachViolett(GetComponent<AdventureNPC>());

		// The scene variable ViolettStan is set to 5 here. The walkmesh sets 0, the small boat 1,
		// and the force-jump endings 4 and 3.
		AdventureManager.Instance.SetVariable("ViolettStan", 5);
		
		NPCController _npc = GetComponent<NPCController>();
		// Caches the rotation, then applies the smallest rotation that turns the local up axis
		// onto world up, so any tilt is removed.
		_npc.RotationCache = transform.rotation;
		transform.rotation = Quaternion.FromToRotation(transform.up, Vector3.up) * transform.rotation;
    }

	public void AttachToElevator() {
		DettachCurrentState(ChannelType.None);

        controller.UpdateNormal = true;
        controller.ShouldUpdateProperties = false;
		
		controllState = ControllerState.Elevator;
		ViolettAttachedTo = elevator;
        
		Scene.AllowSaveGame = false;
		elevator.AttachViolett(GetComponent<AdventureNPC>());

		// Animator value 1 is the same one AttachToWalkmesh sets.
		animator.SetInteger(customAnimationId, 1);
		
		NPCController _npc = GetComponent<NPCController>();
		_npc.RotationCache = transform.rotation;
		transform.rotation = Quaternion.FromToRotation(transform.up, Vector3.up) * transform.rotation;
	}
	
	public void AttachToSmallboatJumpBridge() {
		DettachCurrentState(ChannelType.None);
		
		controller.UpdateNormal = true;
		controllState = ControllerState.SmallboatJumpBridge;
		ViolettAttachedTo = smallboatJumpBridge;
		Scene.AllowSaveGame = false;
		
		smallboatJumpBridge.AttachViolett(GetComponent<AdventureNPC>());
	}
	
	public void AttachToSmallBoat() {
		DettachCurrentState(ChannelType.None);

        controller.UpdateNormal = true;
		controllState = ControllerState.Boat;
		ViolettAttachedTo = smallBoat;
		Scene.AllowSaveGame = false;

		AdventureNPC npc = GetComponent<AdventureNPC>();
		smallBoat.AttachViolett(npc);
		
		// Shrinks the heroine to 0.85 through the controller's transform, AdventureNPC.Scale and
		// this transform.
		float scale = 0.85f;
		controller.transform.localScale = new Vector3(scale, scale, scale);
		controller.GetComponent<AdventureNPC>().Scale = scale;
		transform.localScale = new Vector3(scale, scale, scale);
		
		AdventureManager.Instance.SetVariable("ViolettStan", 1);
	}
	
	/// <summary>
	/// Differs from AttachToSmallBoat: it leaves UpdateNormal off, recalculates the elevator's zoom
	/// and scale, and calls AttachViolett on the small jump bridge before the boat. Only the boat
	/// is recorded in ViolettAttachedTo.
	/// </summary>
	public void AttachToSmallBoat2() {
		DettachCurrentState(ChannelType.None);

        controller.UpdateNormal = false;
		controllState = ControllerState.Boat;
		ViolettAttachedTo = smallBoat;
		Scene.AllowSaveGame = false;

		AdventureNPC npc = GetComponent<AdventureNPC>();
		
		elevator.CalcZoomAndScaleForUpAndDown(true);
		smallboatJumpBridge.AttachViolett(npc);
		smallBoat.AttachViolett(npc);
		
		float scale = 0.85f;
		controller.transform.localScale = new Vector3(scale, scale, scale);
		controller.GetComponent<AdventureNPC>().Scale = scale;
		transform.localScale = new Vector3(scale, scale, scale);
		
		AdventureManager.Instance.SetVariable("ViolettStan", 1);
	}
	
	public void AttachToForceJumpBridge() {
		// Unlike the other attach methods, the controller flags are set before detaching.
		controller.UpdateNormal = true;
        controller.ShouldUpdateProperties = true;
		DettachCurrentState(ChannelType.None);
		
		controllState = ControllerState.ForceJump;
		ViolettAttachedTo = forceJumpBridge;
		Scene.AllowSaveGame = false;
		
		forceJumpBridge.AttachViolett(GetComponent<AdventureNPC>());
	}
	
	public void SitDownSmallBoat() 
	{
		AttachToSmallBoat();
		((Boat)ViolettAttachedTo).SitDown();
	}
	
	public void SitDownSmallBoat2()
	{
		AttachToSmallBoat2();
		((Boat)ViolettAttachedTo).SitDown();
	}
	
	public void GoIntoSmallBoat()
	{
		AttachToSmallBoat();
		ViolettAttachedTo.StartInSequence();
	}
	
	public void GoOutSmallBoat()
	{
		// Acts on whatever carrier is current; completion arrives through OnGoingOutFinished.
		ViolettAttachedTo.StartOutSequence();
	}
	
	public void GoIntoGrasshopperBoat() 
	{
		// Stops the boat's idle timer before the entry sequence starts.
		grasshopperBoat.GetComponent<GrasshopperBoatAnimations>().StopIdleTimer();
		AttachToGrasshopperBoat();
		ViolettAttachedTo.StartInSequence();
	}
	
	public void GoOutGrasshopperBoat()
	{
		ViolettAttachedTo.StartOutSequence();
	}
	
	public void GoIntoGrasshopperBoat2()
	{
		AttachToGrasshopperBoatJumpBridge(true);
		grasshopperBoatJumpBridge.JumpToBoat();
	}

	public void GoOutGrasshopperBoat2()
	{
		AttachToGrasshopperBoatJumpBridge();
		grasshopperBoatJumpBridge.JumpFromBoat();
	}
	
	public void ForceJump(int intParam)
	{
		// 0 jumps A to B along JumpLeft, and any other value jumps B to A along JumpRight. Path
		// and direction are set before the entry sequence starts.
		if(intParam == 0)
		{
			forceJumpBridge.SetJumpDirection(ForceJumpDirection.DIRECTION_AB);
			GetComponent<CurvePathMover>().curvePath = JumpLeft;
		}
		else
		{
			forceJumpBridge.SetJumpDirection(ForceJumpDirection.DIRECTION_BA);
			GetComponent<CurvePathMover>().curvePath = JumpRight;
		}
		
		AttachToForceJumpBridge();
		ViolettAttachedTo.StartInSequence();
	}

	public void OnGoingInFinished(AttachedToObject obj) 
	{
		// Only the grasshopper boat reacts when entry finishes; other carriers are ignored.
		if(obj.GetAttachedToType() == AttachedToType.GrasshopperBoat)
		{
			Boat currentBoat = (Boat)obj;
			 currentBoat.GetComponent<GrasshopperBoatAnimations>().PlayOdplywaClip();
		}
	}
	
	public void OnGoingOutFinished(AttachedToObject obj) {
		// Chains the next step. Leaving the grasshopper boat or the force bridge returns to the
		// walkmesh, and leaving the small boat goes to the elevator. The elevator reports when it
		// arrives up, and returns her to the walkmesh. Any other type does nothing.
		if(obj.GetAttachedToType() == AttachedToType.GrasshopperBoat) {
			AttachToWalkmesh();
		}
		else if(obj.GetAttachedToType() == AttachedToType.SmallBoat) {
			AttachToElevator();
		}
		else if(obj.GetAttachedToType() == AttachedToType.Elevator) {
			if(elevator.IsUp()) 
				AttachToWalkmesh();
		}
		else if(obj.GetAttachedToType() == AttachedToType.ForceJumpBridge) {
			AttachToWalkmesh();
		}
	}
	
	public void OnAnimatorMoveEvent()
	{
		if(ViolettAttachedTo != null) {
			ViolettAttachedTo.OnAnimatorMoveEvent();
		}
	}
	
	public void OnObjectUpdateEvent()
	{
		if(ViolettAttachedTo != null) {
			ViolettAttachedTo.OnObjectUpdateEvent();
		}
	}
	
	public bool IsViolettOnGrasshopperBoat()
	{
		if(ViolettAttachedTo == grasshopperBoat)
			return true;
		return false;
	}
	
	public void OnSmallBoatPathFinished()
	{
		animator.SetInteger(customAnimationId, 86);
	}

	public void OnSmallBoatPathStarted()
	{
		animator.SetInteger(customAnimationId, 85);
	}
	
	public void OnSmallBoatPathToNutkiFinished()
	{
		animator.SetInteger(customAnimationId, 50);
	}

	/// <summary>
	/// Writes the state as an int, then the elevator's data, then, only in the Boat state, an int:
	/// 1 for the small boat, 0 for the grasshopper boat, otherwise 2. Read must consume these in
	/// the same order.
	/// </summary>
	public void Write(GameBinaryWriter writer)
	{
		writer.Write((int) controllState);
		
		// Placement is auto-saved only while walking, because on a carrier the position comes from
		// that carrier.
		if(controllState == ControllerState.Walkmesh)
			GetComponent<AdventureNPC>().autoSavePlacement = true;
		else
			GetComponent<AdventureNPC>().autoSavePlacement = false;

		elevator.Write(writer);
		
		if(controllState == ControllerState.Boat)
		{
			if(ViolettAttachedTo == smallBoat)
				writer.Write(1);
			else if(ViolettAttachedTo == grasshopperBoat)
				writer.Write(0);
			else 
				writer.Write(2);
		}
	}
	
	/// <summary>
	/// Restores only initialAttachment; the attach itself happens in OnBeforeEnter. States other
	/// than Boat and Elevator leave it null, so no carrier is reattached.
	/// </summary>
	public void Read(GameBinaryReader reader)
	{
		controllState = (ControllerState) reader.ReadInt32();
		if(controllState == ControllerState.Walkmesh)
			GetComponent<AdventureNPC>().autoSavePlacement = true;
		else
			GetComponent<AdventureNPC>().autoSavePlacement = false;
		
		elevator.Read(reader);
		
		if(controllState == ControllerState.Boat)
		{
			BoatType boatType = (BoatType) reader.ReadInt32();
			if(boatType == BoatType.Grasshopper)
				initialAttachment = grasshopperBoat;
			else if(boatType == BoatType.Small)
				initialAttachment = smallBoat;
			else
				initialAttachment = null;
		} 
		else if(controllState == ControllerState.Elevator) {
			initialAttachment = elevator;
		}
		else {
			initialAttachment = null;
		}
	}
	#endregion

	public ControllerState State 
	{
		get {
			return controllState;
		}
	}
	
	/// <summary>
	/// Each landing direction stores its own ViolettStan value and enables the item on the far
	/// side.
	/// </summary>
	public void OnForceJumpFinished(ForceJumpDirection direction)
	{
		if(direction == ForceJumpDirection.DIRECTION_AB)
		{
			AdventureManager.Instance.SetVariable("ViolettStan", 4);
			SkalkaPrawa.SetObjectEnabled(true);
		}
		else if(direction == ForceJumpDirection.DIRECTION_BA)
		{
			AdventureManager.Instance.SetVariable("ViolettStan", 3);
			SkalkaLewa.SetObjectEnabled(true);
		}
	}
	
	public void OnElevatorDownFinished() 
	{
		// Chain: elevator down, then the jump bridge takes over, then the heroine jumps into the
		// boat.
		AttachToSmallboatJumpBridge();
		smallboatJumpBridge.JumpToBoat();
	}
	
	public void OnSmallBoatRideToElevatorFinished() 
	{
		AttachToSmallboatJumpBridge();
		smallboatJumpBridge.JumpFromBoat();
	}
	
	public void OnGrasshopperBoatRideToHavenFinished() 
	{
		AttachToGrasshopperBoatJumpBridge();
		grasshopperBoatJumpBridge.JumpFromBoat();
	}
	
	public void OnGrasshopperBoatClicked() 
	{
		AttachToGrasshopperBoatJumpBridge();
		grasshopperBoatJumpBridge.JumpToBoat();
	}

	protected virtual void DettachCurrentState(ChannelType _mask = ChannelType.None) 
	{
		// prevState is recorded before anything changes. The mask is passed on only when leaving
		// the walkmesh.
		prevState = controllState;
		if(ViolettAttachedTo != null) {
			ViolettAttachedTo.DettachViolett();
		}
		
		if(controllState == ControllerState.Walkmesh) {
			DettachFromWalkmesh(_mask);
		}
	}

	private void AddEvents() {
		controller.AnimatorUpdated += 
			new NPCController.AnimatorUpdateEventHandler(OnAnimatorMoveEvent);

		controller.ObjectUpdated += 
			new NPCController.GameObjectUpdateEventHandler(OnObjectUpdateEvent);
	}

	public virtual void DettachFromWalkmesh(ChannelType _mask = ChannelType.None)
	{
		// Skipped when the controller is already deferred, so it is not disabled twice.
		if(controller.state != NPCController.State.Deffered)
		{
			AdventureNPC adventureNpc = GetComponent<AdventureNPC>();
			adventureNpc.Mask = _mask;

			controller.DisableController();

			// Re-subscribes the forwarding handlers once the controller is disabled.
			AddEvents();
		}
	}

	public virtual void AttachToWalkmesh() {
		DettachCurrentState(ChannelType.None);
		AdventureItem item = GetComponent<AdventureItem>();
		// Detaches the item component from any parent carrier before walking resumes.
		item.Detach();
		
		controllState = ControllerState.Walkmesh;
		ViolettAttachedTo = null;

		controller.ShouldUpdateProperties = true;
		
		Scene.AllowSaveGame = true;

		if(controller.state == NPCController.State.Deffered)
		{
			AdventureNPC adventureNpc = GetComponent<AdventureNPC>();
			// Restores all four channels the walkmesh drives.
			adventureNpc.Mask = ChannelType.Scale | ChannelType.Shade | ChannelType.Normal | ChannelType.Zoom;
			
			if(controller.UpdateNormal == false)
				controller.UpdateNormal = true;
			
			// Removing with a new delegate works because delegates compare equal by target and
			// method.
			controller.AnimatorUpdated -= 
				new NPCController.AnimatorUpdateEventHandler(OnAnimatorMoveEvent);
			controller.ObjectUpdated -=
				new NPCController.GameObjectUpdateEventHandler(OnObjectUpdateEvent);
			
			// The rotation is levelled only when returning from a jump bridge.
			if(prevState == ControllerState.SmallboatJumpBridge)
			{
				NPCController _npc = GetComponent<NPCController>();
				_npc.RotationCache = transform.rotation;
				_npc.transform.rotation = Quaternion.FromToRotation(transform.up, Vector3.up) * transform.rotation;
			}
			else if(prevState == ControllerState.Elevator)
			{
			
			}	
			
			controller.EnableController();
		}
		
		AdventureManager.Instance.SetVariable("ViolettStan", 0);
		
		animator.SetInteger(customAnimationId, 1);
	}
}
