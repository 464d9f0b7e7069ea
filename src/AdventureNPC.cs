/*
 * Drives a scene character by wiring up optional idle, look-at, navigation and properties
 * components in Awake, each of which is used only if present. Every Update and on scene entry, the
 * properties agent reports which channels changed under Mask, and only those channels are
 * reapplied: scale to the transform, shade to the light, zoom to the scene camera. Placement goes
 * through the navigation controller when there is one, with a nearby walkable point tried if the
 * exact spot fails. Write records placement and navigation state; Read keeps it in NPCSaveData
 * until OnBeforeEnter applies it during a load.
 */
using UnityEngine;
using UnityEngine.AI;

public class AdventureNPC : AdventureItem
{

	/// <summary>
	/// Its culling mask is set in Awake so that it lights only objects on this character's own
	/// layer.
	/// </summary>
	public Light npcLight;


	private NPCController npcController;

	protected PropertiesAgent propertiesAgent;
    private AdventureScene advScene;
	public float Scale = 0.01f;
	public Vector3 Normal = new Vector3(0, 1, 0);
	/// <summary>
	/// Camera displacement last taken from the zoom channel.
	/// </summary>
	private Vector3 Zoom = Vector3.zero;

	public NPCController NPCController { get { return npcController; } }
	public BaseNPCLookController LookAtCtrl;
	protected NPCProperty npcProperty;
	public NPCProperty Property { get { return npcProperty; } }

	public bool autoSavePlacement = true;
	public bool ShouldUpdateProperties = true;
	
	
	/// <summary>
	/// Channels the properties agent is asked to report; edited through EnablePropertiesChannel.
	/// </summary>
	[HideInInspector]
	public ChannelType _mask;

	public ChannelType Mask
	{
		get
		{
			return _mask;
		}
		set
		{
			_mask = value;
		}
	}
	

	public string layerVariableName;
	private AdventureVariable layerVar;
	/// <summary>
	/// Holds loaded state only between Read and the next OnBeforeEnter, which always clears it.
	/// </summary>
	internal NPCSaveData _saveData;

	public NPCIdleController idleBehaviour;


	protected override void Awake()
	{
        base.Awake();

		// When no idle behaviour is assigned, the first NPCIdleController among this object's
		// components is used.
		if (idleBehaviour == null)
		{
			MonoBehaviour[] mbehs = GetComponents<MonoBehaviour>();
			foreach (Component c in mbehs)
			{
				if (c is NPCIdleController)
				{
					idleBehaviour = (NPCIdleController)c;
					if(DebuggerLog.AdventureItem)
						Debug.Log("------------ IDLE BEH FOUND", this);
					break;
				}
			}
		}

		if (LookAtCtrl == null)
		{
			LookAtCtrl = GetComponent<NPCLookAtController>();
		}

		npcController = GetComponent<NPCController>();
		if (npcController != null)
		{
			npcController.Initialize();
		}

	

		// Without a properties agent npcProperty stays null, so every properties step below is
		// guarded by this agent check.
		propertiesAgent = GetComponent<PropertiesAgent>();
		if (propertiesAgent != null)
		{
			propertiesAgent.Initialize();
            npcProperty = new NPCProperty();
            propertiesAgent.SetDefaults(ref npcProperty);
		}

		if (npcLight != null)
		{
			// For example, layer 8 gives mask 1 << 8 = 256, which is that layer alone.
			npcLight.cullingMask = 1 << gameObject.layer;
		}
         
        // Cached here because UpdateZoom needs the scene camera.
        advScene = AdventureScene.Instance;
	}

	
	public int LayerVariableValue
	{
		get
		{
			// Reads -1 when no variable was resolved; the setter then does nothing.
			return layerVar == null ? -1 : layerVar.value;
		}
		set
		{
			if (layerVar != null)
				layerVar.value = value;
		}
	}

	public override int OnEnter(bool play)
	{
        base.OnEnter(play);
		
		if (propertiesAgent != null)
		{
			GetProperties();
		}

		// Returns -1 whatever the base call returned.
		return -1;
	}

	
	public override void OnInitialize()
	{
		if (!string.IsNullOrEmpty(layerVariableName))
		{
			// Resolved before base.OnInitialize runs; a missing variable only logs a warning and
			// leaves layerVar null.
			layerVar = AdventureManager.Instance.GetAdventureVariable(layerVariableName);
			if (layerVar == null)
				Debug.LogWarning(string.Format("NPCController::OnInitialize: Cannot find variable \"{0}\"", layerVariableName), this);
		}

		base.OnInitialize();
	}
	
	private void GetProperties()
	{
        ChannelType updatedChannels = ChannelType.None;
		// The returned flags pick which updates run below; a channel that is not reported keeps
		// its last applied value.
		updatedChannels = propertiesAgent.GetProperties(ref npcProperty, Mask);
		
		if ((updatedChannels & ChannelType.Scale) == ChannelType.Scale)
		{
			UpdateScale();
		}
		if ((updatedChannels & ChannelType.Shade) == ChannelType.Shade)
		{
			UpdateShade();
		}
		if ((updatedChannels & ChannelType.Normal) == ChannelType.Normal)
		{
			UpdateNormal();
		}
		if ((updatedChannels & ChannelType.Zoom) == ChannelType.Zoom)
		{
			UpdateZoom();
		}
	}

	public void EnablePropertiesChannel(ChannelType channelType, bool bEnable = true)
	{
		if (bEnable)
		{
			// OR adds the flags and AND with the complement clears them, so Scale | Shade with
			// Shade disabled leaves just Scale.
			Mask = Mask | channelType;
		}
		else
		{
			Mask = Mask & ~channelType;
		}
	}

	public override void Update()
	{
        base.Update();

		if (propertiesAgent != null)
		{
			GetProperties();
		}
	}

	private void UpdateScale()
	{
        // Product of default and current scale, made positive: 0.5 default times -2 gives 1. The
        // field updates even when the transform is left alone.
        Scale = Mathf.Abs(propertiesAgent.defaultProperty.scale*Property.scale);

        if (ShouldUpdateProperties)
        {
            transform.localScale = new Vector3(Scale, Scale, Scale);
        }
	}

	private void UpdateShade()
	{
		if (npcLight != null)
			npcLight.color = Property.shade;
	}

	private void UpdateNormal()
	{
        // Only the stored Normal changes here; the transform is not touched.
        Normal = Property.normal;

        if (ShouldUpdateProperties)
        {
        }
	}

	private void UpdateZoom()
	{
		Zoom = Property.zoom;
        // Writes into the scene camera, so the zoom of whichever character reports it last in a
        // frame wins.
        advScene.adventureCamera.cameraDisplacement = Zoom;
    }

    public virtual void LookAt(Transform target, bool now)
    {
        if( LookAtCtrl != null )
        {
            LookAtCtrl.SetTarget(target, now);
        }
    }

    public override void SetPosition(ref Vector3 pos, bool local)
    {
        if (npcController == null)
        {
            base.SetPosition(ref pos, local);
            return;
        }

        // Local coordinates are turned into world space through the parent; with no parent they
        // are used unchanged.
        Vector3 newpos = (local) ? ((transform.parent == null) ? pos : transform.parent.TransformPoint(pos)) : pos;
        
        bool warpSuccessfull = npcController.SetPosition(newpos);
            
        if (!warpSuccessfull)
        {
            Debug.LogWarning("WARP failed to: (" + newpos.x + ", " + newpos.y + ", " + newpos.z + ")");

            NavMeshHit hit = new NavMeshHit();
            // Fallback searches within twice the controller's sample distance, restricted to the
            // agent's area mask: a distance of 0.5 searches a radius of 1. If nothing is found,
            // the character stays where it was.
            if (NavMesh.SamplePosition(newpos, out hit, npcController.TargetSampleDistance * 2.0f, npcController.Agent.areaMask))
            {
                warpSuccessfull = npcController.SetPosition(hit.position);
                if (!warpSuccessfull)
                    Debug.LogWarning("WARP failed to navMesh position!");
            }
        }
    }

	public override void SetRotation(ref Quaternion rot, bool local)
	{
        if (npcController == null)
        {
            base.SetRotation(ref rot, local);
        }
        else
        {
            npcController.SetRotation(rot);
        }
	}
    public void InvokeMe(string stringParam, int intParam)
    {
        if (DebuggerLog.AdventureItem)
            Debug.Log("Invoked, "+stringParam+", "+intParam);
    }


	/// <summary>
	/// Only intParam decides: 0 disables the controller and blanks its state, any other value
	/// enables it.
	/// </summary>
	public void SetNPCControllerEnabled(string stringParam, int intParam)
	{
        if (DebuggerLog.AdventureItem)
            Debug.Log("SetNPCControllerEnabled " + intParam);
            
		if (intParam == 0)
		{
            this.NPCController.DisableController();
            this.NPCController.SetBlankState();
		}
		else                    
		{
            this.NPCController.EnableController();
		}
        
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		_saveData = new NPCSaveData(reader);

    }

    public override void Write(GameBinaryWriter writer)
	{
		
		base.Write(writer);
		
		// Position is taken in world space, while rotation and scale are local values of the
		// master object.
		GameObject master = this.GetMasterGameObject();
		
		writer.Write(master.transform.position);
		writer.Write(master.transform.localRotation);
		writer.Write(master.transform.localScale);

        // -1 and the identity rotation are written when there is no agent, so the record always
        // has the same layout for NPCSaveData to read.
        if (this.NPCController != null && this.NPCController.Agent != null)
		    writer.Write(this.NPCController.Agent.areaMask);
        else
            writer.Write(-1);

        if (this.NPCController != null && this.NPCController.Agent != null)
            writer.Write(this.NPCController.RotationCache);
        else
            writer.Write(Quaternion.identity);

	}

    public override int OnBeforeEnter( bool play = true)
    {
        // Saved state is applied only when entering through a load; on any other entry it is
        // thrown away below.
        if (AdventureManager.Instance.EnterState == AdventureManager.SceneEnterState.Loading)
        {
            if (_saveData != null)
            {
                if (this.NPCController != null && this.NPCController.Agent != null)
                {
                    // Area mask and rotation cache are restored before placement, so the position
                    // warp samples with the saved mask.
                    this.NPCController.Agent.areaMask = _saveData._saveLayerMask;
                    this.NPCController.RotationCache = _saveData._saveRotCache;
                }
                // With autoSavePlacement off, only the navigation state is restored.
                if (autoSavePlacement)
                {
                    this.SetPosition(ref _saveData._savePos, false);
                    this.SetRotation(ref _saveData._saveRot, true);
                    this.SetScale(ref _saveData._saveScale, true);
                }

            }
        }
        _saveData = null;

        return base.OnBeforeEnter(play);
    }
    public NPCIdleState IdleState
    {
        get
        {
            if( idleBehaviour != null )
            {
                return idleBehaviour.idleState;
            }
            // Reports Disabled when no idle behaviour exists.
            return NPCIdleState.Disabled;
        }
    }

    public void StartIdle( string schemeName = null )
    {
        if( idleBehaviour != null )
        {
            idleBehaviour.StartIdle(schemeName);
        }
    }

    public void StopIdle()
    {
        if( idleBehaviour != null )
        {
            idleBehaviour.StopIdle();
        }
    }

    public override bool IsItemActive()
    {
        return base.IsItemActive();
    }

	/// <summary>
	/// Reads fields in exactly the order Write emits them after the base data; any change to one
	/// must match the other.
	/// </summary>
	internal class NPCSaveData
	{
		internal Vector3 _savePos;
		internal Quaternion _saveRot;
        internal Quaternion _saveRotCache;
		internal Vector3 _saveScale;
        internal int _saveLayerMask;
        
        internal NPCSaveData(GameBinaryReader reader)
		{
            _savePos = reader.ReadVector3();
            _saveRot = reader.ReadQuaternion();
            _saveScale = reader.ReadVector3();
            _saveLayerMask = reader.ReadInt32();
            _saveRotCache = reader.ReadQuaternion();
        }

	}

}
