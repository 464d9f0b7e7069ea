/*
 * Moves a world-space pointer every frame and chooses its icon. LateUpdate decides whether the
 * mouse or a gamepad drives it. Moving the mouse hands control back to the mouse, while gamepad
 * stick input or any SetPosition call switches to pad mode, where the pointer can glide toward a
 * chosen item, collider or followed transform. SetTarget picks that target by direction and screen
 * distance. Icon requests pass through Current, UpdateCursor and the lock stack into _next, and
 * LateUpdate applies them once per frame through SetCursor, which draws them as a sprite frame, a
 * hardware texture or the busy animation depending on mode.
 */
using UnityEngine;
using System.Collections;

using static Platform;
using System.Collections.Generic;

public class CursorScript : MonoBehaviour {

    
	/// <summary>
	/// Hidden hides every form of the pointer. HardwareArrow shows the system arrow with the
	/// renderer off. Sprite draws through the Sprite component. Hardware and ForceSoftware install
	/// a texture through UnityEngine.Cursor, in Auto or ForceSoftware mode respectively.
	/// </summary>
	public enum CursorMode {
		Hidden = -1,
		HardwareArrow = 0,
		Sprite = 1,
		Hardware = 2,
		ForceSoftware = 3
	}

	public Camera cam;
	public static CursorScript Instance { get; private set; }
	public float zDistance = 1;
	public CursorMode mode = CursorMode.Sprite;
	/// <summary>
	/// _cur is the icon last applied by LateUpdate and _next is the icon requested. They differ
	/// only until the end of the next LateUpdate.
	/// </summary>
	private AdventureItemHintIcon _cur, _next;

	/// <summary>
	/// Shared across instances; holds the last icon set through Current other than Ignore.
	/// </summary>
	static private AdventureItemHintIcon _current = AdventureItemHintIcon.Arrow;
	private Sprite sprite;
    /// <summary>
    /// The icon to restore once the lock stack empties. UpdateCursor overwrites it while locked, so
    /// a change requested during a lock survives the unlock.
    /// </summary>
    private AdventureItemHintIcon lockSaveCursor;
    private Stack<AdventureItemHintIcon> lockedCursors;
	
    protected Transform tr, followTr = null;
    protected Vector3 followDelta;
	private AnimationState busyAnimationState;

	public bool CanUseGamePad = true;
	
	public GameObject busyCursor;

    protected bool hasAdventureScene = false;
	private float axisX, axisY;

	/// <summary>
	/// Makes the fast item selection edge-triggered: one SetTarget per push of the items axis,
	/// re-armed only after the axis returns to zero.
	/// </summary>
	private bool wasSeekingTarget = false;
	private BaseAdventureItem targetItem = null;
	private BroadcastCollider targetItemBColl = null;
	/// <summary>
	/// Offset added to targetItemBColl's position to get the point the pointer glides to.
	/// </summary>
	private Vector3 displBColl;
	private Vector3 lastItemPos;
	/// <summary>
	/// Gamepad speed multiplier. It ramps toward 3 while a stick is held and eases back toward 1
	/// when released.
	/// </summary>
	private float padCursorSpeed = 1;
	private bool useMouse = true;
	/// <summary>
	/// Screen mouse position recorded at the last SetPosition. In pad mode, any difference from it
	/// means the real mouse moved.
	/// </summary>
	private Vector3 prevMousePos = Vector3.zero;

	/// <summary>
	/// Cached camera used by MousePosition to project the pointer back to screen space.
	/// </summary>
	static protected Camera cam2D = null;
	
	protected internal struct CursorInfo
	{
		internal Texture2D texture;
		internal Vector2 hotspot;
	}
	
	protected internal CursorInfo[] cursors;
	protected bool useMovement = false;
	// both MOVEMENT and CURSOR axes can move the cursor
	public bool useBoth = false;

	void Awake()
	{
		if (busyCursor != null) {
			// Caches the state of the default clip so ShowBusyCursor can start it at a random
			// phase.
			this.busyAnimationState = busyCursor.GetComponent<Animation> ()[busyCursor.GetComponent<Animation> ().clip.name];
		}
		this.tr = this.transform;

		// Pivot offsets are scaled by the object's x scale so they match the scaled sprite.
		for (int i=0; i<spritePivot.Length; ++i) {
			spritePivot [i] *= transform.localScale.x;
		}
		
        lockedCursors = new Stack<AdventureItemHintIcon>();    
		InitCursors ();
		sprite = this.GetComponent<Sprite>();

		if (sprite==null && mode == CursorMode.Sprite)
			mode = CursorMode.Hardware;
		
		if (sprite != null)
			sprite.CloneMesh(false);
		
		// Instance must be set before Current is assigned, because the setter forwards to
		// Instance.UpdateCursor only when Instance is non-null.
		Instance = this;
		Current = AdventureItemHintIcon.Arrow;
		SetCursor(AdventureItemHintIcon.Arrow);
	}

	void Start()
	{
		hasAdventureScene = AdventureScene.Exists;
		if (hasAdventureScene && AdventureScene.Instance.autoFocusCollection == null) {
			// SetTarget reads autoFocusCollection.Length, so an empty array stands in for none.
			AdventureScene.Instance.autoFocusCollection = new AutoFocusColliderCollection[0];
		}
	}

	void LateUpdate()
	{
		//The cursor only gets the mouse position if it has moved
		if (!useMouse) {
			// Pad mode ends as soon as the real mouse moves. Targets and the followed transform
			// are dropped so they cannot pull the pointer back.
			if (Input.mousePosition != prevMousePos) {
				targetItem = null;
				targetItemBColl = null;
				useMouse = true;
                followTr = null;
			} else {
                if (followTr != null) {
                    // Eases about a third of the remaining gap per frame at 60 fps (20 × 0.0167).
                    // Unscaled time keeps this working while the game is paused or slowed.
                    Vector3 targetPos = Vector3.Lerp(tr.position, followTr.position + followDelta, Time.unscaledDeltaTime * 20);

                    SetPosition(targetPos, true); 
                }
            }
        }
		
		if (CanUseGamePad && InputManager.AllowGamePad) {
		
			// useMovement selects the movement axes over the cursor axes. useBoth then overrides
			// both, taking movement first and falling back to the cursor axis separately for x and
			// y.
			if(this.useMovement) {
				axisX = InputManagerScript.movement.x;
				axisY = InputManagerScript.movement.y;                
            }
			else {
				axisX = InputManagerScript.cursor.x;
				axisY = InputManagerScript.cursor.y;
            }
	
            if (useBoth) {
                axisX = InputManagerScript.movement.x;
                axisY = InputManagerScript.movement.y;
                if (axisX == 0.0f)
                    axisX = InputManagerScript.cursor.x;
                if (axisY == 0.0f)
                    axisY = InputManagerScript.cursor.y;
            }
        
		} else {
			axisX = 0.0f;
			axisY = 0.0f;
		}
		if (axisX!=0.0f || axisY!=0.0f) {
            // Stick input cancels any target or follow so the player gets direct control. The
            // inventory can veto the movement.
            if (!hasAdventureScene || AdventureScene.Instance.gameUI.inventory.CanMoveCursor) {
                targetItem = null;
                targetItemBColl = null;
                followTr = null;
                // A bumper magnitude of 0 to 1 gives a factor of 1 to 3. For example, axis 1, dt
                // 0.016, speed 1 and no bumper move the pointer 0.32 world units this frame. The
                // clamped SetPosition keeps it on screen.
                float bumperSpeedCoef = 1f + 2f * Mathf.Abs(InputManagerScript.bumper);
                Vector3 targetPos = tr.position + new Vector3(axisX * Time.unscaledDeltaTime * 20 * padCursorSpeed * bumperSpeedCoef,
                                                          axisY * Time.unscaledDeltaTime * 20 * padCursorSpeed * bumperSpeedCoef,
                                                          0);

                Instance.SetPosition(targetPos, true);
                padCursorSpeed = Mathf.Lerp(padCursorSpeed, 3f, Time.unscaledDeltaTime * 3);
            }
		} else {
			padCursorSpeed = Mathf.Lerp(padCursorSpeed, 1, Time.unscaledDeltaTime * 10);
		}


		float itemsX = InputManagerScript.items.x;
		float itemsY = InputManagerScript.items.y;


		// Horizontal and vertical are each exclusive, so dir holds at most one of Left or Right
		// and one of Up or Down, allowing four straight and four diagonal directions.
		TargetDir dir = TargetDir.None;
		if (itemsX > 0) {
			dir |= TargetDir.Right;
		}
		else if (itemsX < 0) {
			dir |= TargetDir.Left;
		}

		if (itemsY>0) {
			dir |= TargetDir.Up;
		}
		else if (itemsY<0) {
			dir |= TargetDir.Down;
		}

		if (InputManager.AllowGamePad && CanUseGamePad && dir != TargetDir.None) {
			if (!this.wasSeekingTarget) {
                if (!hasAdventureScene || AdventureScene.Instance.gameUI.inventory.CanUseFastItemsSelection) {
                    this.wasSeekingTarget = true;
                    this.SetTarget(dir);
                }
			}
		} else {
			this.wasSeekingTarget = false;
		}

		if (useMouse) {
			Vector3 mPos = Input.mousePosition;
			// In mouse mode the pointer snaps to the mouse every frame, with its world z pinned to
			// the camera's z plus zDistance.
			mPos.z = cam.transform.position.z + zDistance;
			Vector3 worldPos = cam.ScreenToWorldPoint(mPos);
			worldPos.z = cam.transform.position.z + zDistance;
			transform.position = worldPos;
		}
		else if (targetItem != null) {
			Vector3 pos = Vector3.zero;
			
			// lastItemPos keeps the last valid hint position, so the glide continues toward it
			// when the item reports none.
			if (targetItem.GetPadHintPosition(ref pos, true)) {
				lastItemPos = pos;
			}
			
			// The target is projected through the main camera to screen space and back through the
			// pointer camera, so the two cameras can differ.
			pos = cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(lastItemPos));
			pos.z = this.transform.position.z;
			
			Vector3 posView = cam.WorldToViewportPoint(pos);
			// A target outside the inner 1–99% of the viewport is clamped to the edge and then
			// released. The pointer stops there rather than leaving the screen.
			if (posView.x > 0.99f || posView.x < 0.01f || posView.y > 0.99f || posView.y < 0.01f) {
				posView.x = Mathf.Clamp(posView.x, 0.01f, 0.99f);
				posView.y = Mathf.Clamp(posView.y, 0.01f, 0.99f);
				float zz = pos.z;
				pos = cam.ViewportToWorldPoint(posView);
				pos.z = zz;
				targetItem = null;
				targetItemBColl = null;
			}
			
			// Closes about a sixth of the gap per frame at 60 fps, then snaps once the squared
			// distance is below 1.
			transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 10);
			if (Vector3.SqrMagnitude(transform.position - pos) < 1) {
				transform.position = pos;
			}
		}
		else if (targetItemBColl != null) {
			// Same glide as for items, but toward a bare collider plus its stored displacement.
			Vector3 pos = targetItemBColl.transform.position + displBColl;

			lastItemPos = pos;
			
			pos = cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(lastItemPos));
			pos.z = this.transform.position.z;
			
			Vector3 posView = cam.WorldToViewportPoint(pos);
			if (posView.x > 0.99f || posView.x < 0.01f || posView.y > 0.99f || posView.y < 0.01f) {
				posView.x = Mathf.Clamp(posView.x, 0.01f, 0.99f);
				posView.y = Mathf.Clamp(posView.y, 0.01f, 0.99f);
				float zz = pos.z;
				pos = cam.ViewportToWorldPoint(posView);
				pos.z = zz;
				targetItem = null;
				targetItemBColl = null;
			}
			
			transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 10);
			if (Vector3.SqrMagnitude(transform.position - pos) < 1) {
				transform.position = pos;
			}
		}

        // Icon changes are applied here, at most once per frame, so several requests in one frame
        // end in a single SetCursor call.
        if (_cur != _next) {
           	_cur = _next;
			SetCursor(_cur);
		}
	}

	public void SetTargetItem(BaseAdventureItem item)
	{
		this.targetItem = item;
		this.targetItemBColl = null;
	}

	/// <summary>
	/// One candidate for directional focus: either an adventure item, whose collider is its first
	/// active one, or a bare collider with a displacement. magnitude is its screen distance from
	/// the pointer, used for sorting.
	/// </summary>
	internal class autoFocusTargetInfo {
		internal BroadcastCollider col;
		internal BaseAdventureItem item;
		internal float magnitude;
		internal Vector3 screenPos;
		internal Vector3 displacement;

		internal autoFocusTargetInfo(BaseAdventureItem ai, float magn, Vector3 pos) {
			item = ai;
			col = ai.FindFirstActiveCollider();
			magnitude = magn;
			screenPos = pos;
			displacement = Vector3.zero;
		}

		internal autoFocusTargetInfo(BroadcastCollider bc, float magn, Vector3 pos, Vector3 disp) {
			item = null;
			col = bc;
			magnitude = magn;
			screenPos = pos;
			displacement = disp;
		}

		internal bool IsItem { get { return item != null; } }
    }

	
    [System.Flags]
	public enum TargetDir {
		None  = 0,
		Right = 1 << 0,
		Left  = 1 << 1,
		Up    = 1 << 2,
		Down  = 1 << 3,
	}

	/// <summary>
	/// Picks the next focus target in dir. It first tries the item under the pointer's own
	/// next-item chain, then the nearest visible item or auto-focus collider within the direction
	/// cone.
	/// </summary>
	public void SetTarget(TargetDir dir)
	{

		// Leaving mouse mode goes through SetPosition, which records prevMousePos, so the next
		// LateUpdate does not switch straight back.
		if (useMouse) {
			useMouse = false;
			MovePosition(0, 0);
		}
		
		Vector3 dirv = Vector3.zero;
		if ((dir & TargetDir.Left) != TargetDir.None) {
			dirv += Vector3.left;
		}
		if ((dir & TargetDir.Right) != TargetDir.None) {
			dirv += Vector3.right;
		}
		if ((dir & TargetDir.Up) != TargetDir.None) {
			dirv += Vector3.up;
		}
		if ((dir & TargetDir.Down) != TargetDir.None) {
			dirv += Vector3.down;
		}
		// A diagonal such as Right|Up becomes about (0.707, 0.707).
		dirv.Normalize();

		if (hasAdventureScene) {
			Camera cam = Camera.main;

			Vector3 mPos = MousePosition;

			// Finds the item currently under the pointer, if any, so its own neighbour can be
			// preferred and it can be excluded from the search.
			BroadcastCollider bcoll = TraceCollider.Instance.Raycast(mPos);
			
			BaseAdventureItem closestItem = null;
			
			if (bcoll != null) {
				closestItem = AdventureScene.Instance.GetItemContainingBroadcastCollider(bcoll);
			}
			Vector3 pos = Vector3.zero;

			/* Od trenutno aktivnog traga trazi prvi sledeci po dir! */
			if (closestItem != null) {
				Vector3? pos_buf;
				BaseAdventureItem closestAI = closestItem.GetNextItem(dir, out pos_buf);
				if (closestAI != null) {
					Debug.Log("Next is: " + closestAI.Id);
					targetItem = closestAI;
					return;
				}
			}


			/* Trazi najbliže po cosinus tabeli!!! */
			float minCos = 0.25f * Mathf.Sqrt(2f);
			List<autoFocusTargetInfo> distances = new List<autoFocusTargetInfo>();
			for (int i=0; i<AdventureScene.Instance.adventureItems.Count; ++i) {
				if (AdventureScene.Instance.adventureItems[i]==closestItem)
					continue;

				if (AdventureScene.Instance.adventureItems[i].CanShowHint(AdventureItemHintType.GamePadShortcut)) {
					if (AdventureScene.Instance.adventureItems[i].GetPadHintPosition(ref pos, true)) {
						Vector3 screenPos = cam.WorldToScreenPoint(pos);
						// pos points from the candidate to the pointer, so negating the dot
						// measures how well the pointer-to-candidate direction matches dirv.
						pos = mPos - screenPos;
						pos.z = 0f;

						// dot is minus because of the screen coordinates flipped to cartesian equivalent
						float cos = -Vector3.Dot(pos.normalized, dirv);
						if (cos>minCos) {
							float magn = pos.magnitude;
							distances.Add(new autoFocusTargetInfo(AdventureScene.Instance.adventureItems[i], magn, screenPos));
						}
					}
                }
			}

            for (int i = 0; i < AdventureScene.Instance.autoFocusCollection.Length; ++i)
            {
                AutoFocusColliderCollection afcc = AdventureScene.Instance.autoFocusCollection[i];

                // A collection takes part when it has no evaluator or its requirements pass.
                if (afcc.evaluator == null ||
                    (afcc.evaluator != null && afcc.evaluator.CheckRequirements()))
                {
                    List<BroadcastCollider> bca = afcc.broadcastColliders;
                    List<Vector3> displs = afcc.displacements;

                    for (int j = 0; j < bca.Count; ++j)
                    {
                        // The collider already focused is skipped so a repeated push moves on, and
                        // off-screen colliders are never chosen.
                        if (bca[j] == targetItemBColl || !bca[j].IsEnabled())
                            continue;

                        pos =  bca[j].transform.position + displs[j];
                        Vector3 target = cam.WorldToViewportPoint(pos);
                        if (target.x < 0.01f || target.x > 0.99f || target.y < 0.01f || target.y > 0.99f)
                            continue;

                        Vector3 screenPos = cam.WorldToScreenPoint(pos);
                        pos = mPos - screenPos;
                        pos.z = 0f;

                        // dot is minus because of the screen coordinates flipped to cartesian equivalent
                        float cos = -Vector3.Dot(pos.normalized, dirv);
                        if (cos > minCos)
                        {
                            float magn = pos.magnitude;
                            distances.Add(new autoFocusTargetInfo(bca[j], magn, screenPos, displs[j]));
                        }

                    }
                }
            }

            // Nearest first by screen distance.
            distances.Sort(delegate(autoFocusTargetInfo t1, autoFocusTargetInfo t2) {
                return t1.magnitude.CompareTo(t2.magnitude);
            });

            int indexOfClosestItem = -1;

            // The nearest candidate whose own collider is hit by a ray at its screen position
            // wins. Candidates covered by another collider are passed over.
            for (int i = 0; i < distances.Count; ++i)
            {
                BroadcastCollider bcol = TraceCollider.Instance.Raycast(distances[i].screenPos);

                if (bcol == distances[i].col)
                {
                    indexOfClosestItem = i;
                    break;
                }
            }

			// If nothing qualifies, the previous target stays unchanged.
			if (indexOfClosestItem >= 0) {
                if (distances[indexOfClosestItem].IsItem)
                {
                    targetItem = distances[indexOfClosestItem].item;
                    targetItemBColl = null;
                }
                else
                {
                    targetItemBColl = distances[indexOfClosestItem].col;
                    displBColl = distances[indexOfClosestItem].displacement;
                    targetItem = null;
                }
			}
		}
	}
	
	public bool UseMouse {
        get { return useMouse; }
	}

	/// <summary>
	/// Per-frame pivot offsets, indexed by icon value minus one in SetCursor, and scaled in Awake.
	/// </summary>
	private Vector3[] spritePivot = new Vector3[] {
		new Vector3 (-3.854f, 5.096f, 0f),
		new Vector3 (0.800f, 0.000f, 0f),
		new Vector3 (0.000f, 0.000f, 0f),
		new Vector3 (2.82f, -3.73f, 0f),
		new Vector3 (-0.52f, -0.23f, 0f),
		new Vector3 (0.28f, 0.3f, 0f),
		new Vector3 (0f, 0f, 0f),
		new Vector3 (0f, 0f, 0f),
		new Vector3 (0f, 0f, 0f),
		new Vector3 (0f, 0f, 0f),
		new Vector3 (0f, 0f, 0f)
	};
	
	public static Vector3 MousePosition {
		get {
			// In mouse mode this is the raw mouse. In pad mode it is the pointer projected to
			// screen space with z set to 0, so callers get one screen point either way.
			if (Instance==null || Instance.useMouse) {
				return Input.mousePosition;
			}
			
			if (cam2D == null) {
				cam2D = Instance.cam;
				if (cam2D == null) {
					// EXTREME PARANOIA
					GameObject go = GameObject.FindGameObjectWithTag("CameraUI");
					if (go == null) {
						return Input.mousePosition;
					}
					cam2D = go.GetComponent<Camera>();
				}
			}
			Vector3 mpos = cam2D.WorldToScreenPoint(Instance.transform.position);
			mpos.z = 0f;
			
			return mpos;
		}
	}
	
	public void MovePosition(float x, float y)
	{
		// Relative move by x and y. MovePosition(0, 0) only switches to pad mode.
		SetPosition(tr.position.x + x, tr.position.y + y);
	}
	
	public void SetPosition(float x, float y)
	{
		 SetPosition(new Vector3(x, y, 0), false);
	}
	
	/// <summary>
	/// Moves only x and y, keeping the pointer's z. With checkViewport it clamps the point into the
	/// inner 1–99% of the viewport and returns false when clamping happened. It always leaves mouse
	/// mode and records the mouse position.
	/// </summary>
	private bool SetPosition(Vector3 v3, bool checkViewport=false)
	{
		bool leftScreen = true;
		
		if (checkViewport) {
			Vector3 cview = cam.WorldToViewportPoint (v3);
			if (cview.x > 0.99f || cview.x < 0.01f || cview.y > 0.99f || cview.y < 0.01f) {
				cview.x = Mathf.Clamp(cview.x, 0.01f, 0.99f);
				cview.y = Mathf.Clamp(cview.y, 0.01f, 0.99f);
				v3 = cam.ViewportToWorldPoint(cview);
				leftScreen = false;
			}
		}
		
		Vector3 pos = tr.position;
		pos.x = v3.x;
		pos.y = v3.y;    
		tr.position = pos;
		
		useMouse = false;
		prevMousePos = Input.mousePosition;

		return leftScreen;
	}

	protected void SetCursor(AdventureItemHintIcon cursor)
	{
		// Hidden mode and the Ignore icon both just hide the pointer.
		if (mode == CursorMode.Hidden ) {
			SetVisible(cursor, false);
			return;
		}

		if (cursor == AdventureItemHintIcon.Ignore) {
			SetVisible(cursor, false);
			return;
		}

		switch (mode) {
			case CursorMode.Sprite :
				// Sprite frames start at icon value 1, so frame is one less than the icon value.
				int frame = (int)cursor - 1;
				sprite.ChangeFrame2(frame, spritePivot[frame], true);
			break;
			case CursorMode.HardwareArrow :
				HideBusyCursor();
			break;
			case CursorMode.Hardware:
			case CursorMode.ForceSoftware:
				HideBusyCursor();
				// Hardware modes index cursors directly by icon value. Slot 0 holds no texture.
				UnityEngine.Cursor.SetCursor(cursors[(int)cursor].texture, cursors[(int)cursor].hotspot, mode==CursorMode.Hardware?UnityEngine.CursorMode.Auto:UnityEngine.CursorMode.ForceSoftware);
			break;
		}
		SetVisible(cursor, true);

	}

	public void ShowBusyCursor()
	{
		if (busyCursor != null) {
			busyCursor.SetActive(true);
			// Starting at a random phase and sampling immediately shows that pose on the first
			// frame.
			busyAnimationState.normalizedTime = UnityEngine.Random.Range(0f, 1f);
			busyCursor.GetComponent<Animation>().Sample();
		}
		// The busy animation replaces the normal sprite.
		GetComponent<Renderer>().enabled = false;
	}

	public void HideBusyCursor()
	{
		if (busyCursor != null) {
			busyCursor.SetActive(false);
		}
	}

	public void SetVisible(AdventureItemHintIcon cursor, bool state = true)
	{
		// Each mode shows exactly one representation and hides the others. Flags are written only
		// when they differ from the wanted state.
		switch (this.mode) {
			case CursorMode.HardwareArrow:
				if (GetComponent<Renderer>().enabled) {
					GetComponent<Renderer>().enabled = false;
				}
				if (UnityEngine.Cursor.visible != state) {
					UnityEngine.Cursor.visible = state;
				}
			break;
			case CursorMode.Sprite:
				// In Sprite mode the Busy icon toggles only the busy object. Any other icon hides
				// it and follows state on the renderer.
				if(cursor==AdventureItemHintIcon.Busy){
					if (state) {
						ShowBusyCursor();
					} else {
						HideBusyCursor();
					}
				} else {
					HideBusyCursor();
					if (UnityEngine.Cursor.visible) {
						UnityEngine.Cursor.visible = false;
					}
					if (GetComponent<Renderer>()!=null && GetComponent<Renderer>().enabled != state){
						GetComponent<Renderer>().enabled = state;
					}
				}
			break;
			case CursorMode.Hardware:
			case CursorMode.ForceSoftware:
				if (UnityEngine.Cursor.visible != state) {
					UnityEngine.Cursor.visible = state;
				}
                    
				if (GetComponent<Renderer>().enabled) {
					GetComponent<Renderer>().enabled = false;
				}
			break;
			case CursorMode.Hidden:
				if (UnityEngine.Cursor.visible) {
					UnityEngine.Cursor.visible = false;
				}
				if (GetComponent<Renderer>().enabled) {
					GetComponent<Renderer>().enabled = false;
				}
			break;
		}
	}


    /// <summary>
    /// True while at least one LockCursor is unmatched by UnlockCursor.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            return (lockedCursors.Count > 0);
        }
    }




    // cursor locking
    public void LockCursor(AdventureItemHintIcon hint)
    {

        // Pushes the pending icon, remembers it for restoring when it is the first lock, and makes
        // hint the pending icon. It takes effect at the next LateUpdate.
        if (DebuggerLog.Cursors)
            Debug.Log("LOCK " + hint);

        //save the current cursor to a stack
        lockedCursors.Push(_next);
        if (lockedCursors.Count == 1)
            lockSaveCursor = _next;

        //cursor lock, save the last one, set current to new 
        _next = hint;
    }

    public void UnlockCursor()
    {
        // Example: the pending icon is X, then Lock(A), then UpdateCursor(Y) while locked. The
        // unlock pops X, but because the stack is now empty the pending icon becomes
        // lockSaveCursor, which is Y. The icon is applied immediately, and LateUpdate applies it
        // again because _cur still differs.
        if (lockedCursors.Count > 0)
        {
            //cursor unlock, restore last saved cursor
            _next = lockedCursors.Pop();

            if (lockedCursors.Count == 0)
            {
                _next = lockSaveCursor;
            }
            if (DebuggerLog.Cursors)
                Debug.Log("UNLOCK " + _next);

            this.SetCursor(_next);

        }
        else
        {
            // Extra unlocks are ignored apart from the log.
            if (DebuggerLog.Cursors)
                Debug.Log("- Cursor already unlocked!");
        }
    }


    public void UpdateCursor(AdventureItemHintIcon cursor)
    {
        // While locked, requests only update the icon to restore, so the locked icon stays on
        // screen.
        if (lockedCursors.Count == 0)
        {
            _next = cursor;
        }
        else
        {
            lockSaveCursor = cursor;
        }
    }

    public static AdventureItemHintIcon Current
    {
        get
        {
            return _current;
        }
        set
        {
            // Ignore is never stored, so assigning it leaves the current icon as it is.
            if (value != AdventureItemHintIcon.Ignore)
            {

                _current = value;

                if (Instance != null)
                {
                    Instance.UpdateCursor(_current);
                }
            }
        }
    }

	// cursor textures
	protected void InitCursors() {
		// Slot order follows icon values: slot 0 is empty and slot 1 is Arrow. Hotspots are pixel
		// offsets of the click point in each texture.
		cursors = new CursorInfo[] {
			new CursorInfo() {
				texture=null,
				hotspot=Vector2.zero
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Arrow),
				hotspot=new Vector2 (3, 0)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Hand),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Walk),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Talk),
				hotspot=new Vector2 (26, 29)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Exit),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Grab),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Swim),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Fireball),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Shield),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Plant),
				hotspot=new Vector2 (16, 16)
			},
			new CursorInfo() {
				texture=LoadCursorTexture(AdventureItemHintIcon.Busy),
				hotspot=new Vector2 (16, 16)
			}
		};
		UpdateCursorScale();
	}
	
	protected Texture2D LoadCursorTexture(AdventureItemHintIcon cursor) {

		// The path is built from the icon's enum name under Textures/HardwareCursors.
		string texturePath = string.Format("Textures/HardwareCursors/{0}", cursor.ToString());

        Debug.Log("LOAD CURSOR: " + texturePath);

		return Resources.Load<Texture2D>(texturePath);
	}
	
	/// <summary>
	/// Builds a 64×64 texture filled with one colour, without mipmaps.
	/// </summary>
	protected Texture2D CreateCursor(Color32 color)
	{
		Color32[] pixels = new Color32[64*64];
		for (int i=0; i<pixels.Length; ++i) {
			pixels[i] = color;
		}
		Texture2D tex = new Texture2D(64, 64, TextureFormat.RGBA32, false);
		tex.SetPixels32(pixels);
		tex.Apply();
		return tex;
	}

	protected float lastHeight = -1;
	/// <summary>
	/// Runs only in ForceSoftware mode, with textures loaded, when the camera's pixel height has
	/// changed. lastHeight starting at -1 makes the first call always run.
	/// </summary>
	protected void UpdateCursorScale() {
		if (mode != CursorMode.ForceSoftware || cursors==null || lastHeight==cam.pixelHeight) {
			return;
		}
		lastHeight = cam.pixelHeight;
		Vector3 camPos = cam.transform.position;
		camPos += cam.transform.forward;
		// Pixel width of one world unit one unit in front of the camera. For example, 50 px per
		// unit gives 50 × 16 = 800 px, and results are clamped to 32–1024.
		float aUnitScreen = (cam.WorldToScreenPoint(camPos+cam.transform.right)-cam.WorldToScreenPoint(camPos)).x;
		int cursorSize = Mathf.Clamp((int)(aUnitScreen * 16), 32, 1024);
        
		Debug.Log ("Resize: "+Screen.height+" :: "+cursorSize+" :: "+aUnitScreen);
        
        for (int i = 0; i < cursors.Length; ++i)
        {
            if (cursors[i].texture != null)
            {
                Color32[] pixels = new Color32[cursorSize * cursorSize];

                for (int j = 0; j < pixels.Length; ++j)
                {
                    pixels[j] = cursors[i].texture.GetPixel(j % cursorSize * cursors[i].texture.width / cursorSize, j / cursorSize * cursors[i].texture.height / cursorSize);
                }

                cursors[i].texture.Resize(cursorSize, cursorSize);
                cursors[i].texture.SetPixels32(pixels);
                cursors[i].texture.Apply();
            }
        }

		// Reapplies the current icon so the resized texture is installed.
		SetCursor(_cur);
	}

	public void FollowItem(Transform item) {
		FollowItem(item, Vector3.zero);
	}
	
	/// <summary>
	/// Follows item plus delta while in pad mode. LateUpdate eases toward it until the mouse moves
	/// or the stick is used. A null item only clears the follow.
	/// </summary>
	public void FollowItem(Transform item, Vector3 delta) {
		followTr = item;
		followDelta = delta;

        if (followTr != null) {

            // Switches to pad mode and clamps on screen without moving, then requests the Hand
            // icon.
            SetPosition(this.transform.position, true);
            Current = AdventureItemHintIcon.Hand;
        }
	}
	
    public bool UseMovement {
        get {
            return useMovement;
        }
        set
        {
            useMovement = value;
        }
    }
    

}
