/*
 * Runs the inventory strip. `items` holds the widgets laid out in the strip, `Titems` is the
 * logical list of owned items, and `slots` is a pool of unused widgets. Mouse and touch arrive
 * through the button's `Click` and `Drag` callbacks, while the gamepad is polled in `Update`. Both
 * paths lift an item into `itemHeld`, which is then used on the scene through
 * `AdventureScene.UseItem` or put back by `DropItem`. Game-side changes arrive through `SetItem`,
 * which updates counts and `Titems` at once but queues the animation steps on `gui.tasks`. Because
 * of that queue, `items` catches up only when `NewItemTask`, `InsertItemTask` or `ClearItemTask`
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Orrery;

public class GuiInventory : GuiStateTimer
{
	/// <summary>
	/// Sprite index found by name in `Awake` when a sprite asset is assigned; otherwise the
	/// inspector value stays, and a negative value only logs a warning.
	/// </summary>
	public int							startNumber;
	public GuiDummy						dummy;
	/// <summary>
	/// Widgets in strip order; each one's `index` selects the `mover.nodes` entry it is moved to by
	/// `RegroupItems`.
	/// </summary>
	public List<GuiItem>				items;
	/// <summary>
	/// Free widgets: `NewItem` takes from the front, and `ClearItem` or `UseItem` with a negative
	/// count return widgets here.
	/// </summary>
	public List<GuiItem>				slots;
	public GuiMover						mover;
	public ButtonBase					button;
	public GuiTaskQueue					tasks;
	public Material[]					arrowMats;
	public Transform					SlotsNode;
	/// <summary>
	/// Pointer position of the previous event, in world space at the mover's depth; `dragPos` minus
	/// this gives the scroll step or fling power.
	/// </summary>
	private Vector2						lastPos;
	private Vector2						dragPos;
	/// <summary>
	/// Item lifted out of the strip. While set, it is in neither `items` nor `Titems`, and its
	/// unchanged `index` is where `DropItem` reinserts it.
	/// </summary>
	public GuiItem						itemHeld;
	/// <summary>
	/// Unscaled time before which another horizontal pad step is ignored; 0 lets the next push act
	/// at once.
	/// </summary>
	protected float 					padMoveDelay = 0.4f;
	public SpriteAsset					superGUIAsset;

	/// <summary>
	/// Steps taken while the stick stays pushed; the first step waits 0.4 s and later ones 0.1 s.
	/// </summary>
	protected int 						movedCount;
	protected int						selectedUI = -1;
	protected int 						selectedPadItem;
	protected Vector3					ItemDelta = new Vector3(5f, -5f, 0);
	/// <summary>
	/// Item pressed with mouse or touch (or chosen by pad submit) that becomes `itemHeld` once it
	/// is dragged far enough.
	/// </summary>
	private GuiItem						SelectedItem;
	/// <summary>
	/// True only while this class holds the cursor lock with the grab icon, so each release path
	/// calls `UnlockCursor` once per lock.
	/// </summary>
	private bool						_cursorLocked;
	/// <summary>
	/// Item just used on the scene with the gamepad; `Update` puts it back once no cutscene is
	/// playing.
	/// </summary>
	protected GuiItem 					checkGUIItemForDrop;
	/// <summary>
	/// Enabled only while an item from a fixed list of ids is held, and disabled on every drop
	/// path.
	/// </summary>
	public Collider						violettCollider;
	/// <summary>
	/// Logical list ordered by `index` and updated immediately. `GetInventoryItem` searches it, so
	/// a held item is not found.
	/// </summary>
	public List<GuiItem>				Titems;

	void Awake()
	{
		if(superGUIAsset != null)
		{
			startNumber = superGUIAsset.FindSpriteIndexByName("c0");
		}
		if(startNumber < 0)
		{
			Debug.LogWarning("Sprite '0' not found in superGUI Asset");
		}
	}

	/// <summary>
	/// Keeps the optional collider off, ensures both lists exist and hooks the button and
	/// input-mode events.
	/// </summary>
	protected override void Start () 
	{
		base.Start();
		if(violettCollider) violettCollider.enabled = false;
		if(Titems == null)
			Titems = new List<GuiItem>();

		button.OnClick += Click;
		button.OnDrag += Drag;
		if(items == null)
			items = new List<GuiItem>();
		Platform.InputManagerScript.InputChanged += new OnInputChangedEventHandler(InputManagerScript_InputChanged);
	}

	/// <summary>
	/// Acts only while the bar is shown; a hidden bar picks up the mode in `OnVisibilityChange`
	/// instead.
	/// </summary>
	void InputManagerScript_InputChanged (InputMode mode)
	{
		if(visible)
		{
			switch(mode)
			{
				case InputMode.GamePad:
					SwitchToGamePad();
					break;
				case InputMode.MouseAndKeyboard:
					SwitchToMouseAndKeyboard();
					break;
			}
		}
	}

	/// <summary>
	/// Когда переходим на клаву-мышь
	/// </summary>
	void SwitchToMouseAndKeyboard()
	{
		// Returns a carried item without cursor follow, clears all glow and cursor targets, and
		// then enables the timer. This must run after `deselectAllItems`, which disables the
		// timer.
		if(itemHeld != null)
		{
			CancelDrag();
		}
		deselectAllItems();
		CursorScript.Instance.FollowItem(null);
		CursorScript.Instance.SetTargetItem(null);
		SetTimerEnabled(true);
	}
	
	void deselectAllItems()
	{
		selectedPadItem = Mathf.Clamp(selectedPadItem, 0, items.Count - 1);
		for(int i=0; i < items.Count; i++)
		{
			items[i].SetGlow(false);
		}
		SetTimerEnabled(false);
	}

	/// <summary>
	/// Переходим на геймпад
	/// </summary>
	void SwitchToGamePad()
	{
		if(itemHeld != null)
		{
			CancelDrag();
		}
		taskSelectPadItem();
	}

	/// <summary>
	/// Можно ли перемещать курсор между GUI и игрой
	/// </summary>
	public bool CanMoveCursor
	{
		get
		{ 
			return !visible || visible && itemHeld != null;
		}
	}

    /// <summary>
	/// Может ли курсор включать в себя датчик нажатия на инвентарь
    /// </summary>
	public bool CanUseFastItemsSelection
	{
		get
		{ 
            // Besides the hidden case, requires a carried item and both task queues idle.
            return !visible || (itemHeld != null && !gui.inventory.tasks.IsThereAnyTask && !gui.tasks.IsThereAnyTask); 
		}
	}

	public bool BlockHeroMovement
	{
		get
		{
			return visible || !visible && itemHeld != null;
		}
	}
	
	protected override void Update()
	{
		// On gamepad, the hide timer runs only while an item is carried, so an idle pad selection
		// keeps the bar open.
		if(Platform.InputManagerScript.UseGamePad && TimerEnabled && itemHeld == null)
		{
			SetTimerEnabled(false);
		}

		// Deferred return of a pad-used item. The field is cleared on every frame without a
		// cutscene, so the drop happens at most once.
		if(!CutsceneManager.Instance.IsPlaying)
		{
			if(itemHeld != null && checkGUIItemForDrop != null)
			{
				DropItem(true);
			}
			
			checkGUIItemForDrop = null;
		}

		base.Update();

		// Each arrow's alpha moves toward 1 when it is shown and 0 when it is not. At 60 fps the
		// lerp factor is 8/60 ≈ 0.13, so a hidden arrow reaches about 0.13 on its first frame.
		float leftArrowPower = mover.DrawLeftArrow ? 1 : 0;
		float rightArrowPower = mover.DrawRightArrow ? 1 : 0;

		Color tColor = arrowMats[0].color;
		tColor.a = Mathf.Lerp(tColor.a, leftArrowPower, Time.deltaTime * 8f);
		arrowMats[0].color = tColor;
		tColor = arrowMats[1].color;
		tColor.a = Mathf.Lerp(tColor.a, rightArrowPower, Time.deltaTime * 8f);
		arrowMats[1].color = tColor;

		// The gamepad logic below is skipped while any animation queue or busy icon is active, so
		// pad input cannot change lists mid-animation.
		if(!InputManager.AllowGamePad)
			return;
		if(!Platform.InputManagerScript.UseGamePad)
			return;
		if(gui.inventory.tasks.IsThereAnyTask || gui.tasks.IsThereAnyTask || gui.IsBusyIcon)
			return;
		if(itemHeld != null && checkGUIItemForDrop != null && CutsceneManager.Instance.IsPlaying)
			return;
		
		if(items.Count > 0 && visible && !isMoving)
		{
			selectedPadItem = Mathf.Clamp(selectedPadItem, 0, items.Count-1);
			// Reselects the current slot when its outline has gone, for example after a regroup.
			if(itemHeld == null && items[selectedPadItem].CurrentState == GuiItem.OutlineState.Hidden || items[selectedPadItem].CurrentState == GuiItem.OutlineState.Hiding)
			{
				taskSelectPadItem();
			}
		}
		
		if(visible && selectedPadItem >= 0 && itemHeld == null)
		{
			// The first non-zero axis among movement, items and cursor is used.
			Vector2 vec = Platform.InputManagerScript.movement;
            if (vec.x == 0 && vec.y == 0) vec = Platform.InputManagerScript.items;
            if (vec.x == 0 && vec.y == 0) vec = Platform.InputManagerScript.cursor;

			if(vec.x != 0)
			{
				// Auto-repeat example: a push at t = 10 steps at once and blocks until 10.4, then
				// steps every 0.1 s; releasing resets both values.
				if(Time.unscaledTime > padMoveDelay)
				{
					padMoveDelay = Time.unscaledTime + (movedCount == 0 ? 0.4f : 0.1f);
					movedCount++;
					
					// `oldIndex` holds the candidate index, clamped so pushing past either end
					// leaves the selection unchanged.
					int oldIndex = selectedPadItem;
					if(vec.x > 0)
					{
						oldIndex = Mathf.Clamp(selectedPadItem + 1, 0, items.Count-1);
					}
					else if(vec.x < 0)
					{
						oldIndex = Mathf.Clamp(selectedPadItem - 1, 0, items.Count - 1);
					}
					
					if(oldIndex != selectedPadItem && selectedPadItem >= 0 && selectedPadItem < items.Count)
					{
						items[selectedPadItem].SetGlow(false);
						selectedPadItem = oldIndex;
						items[selectedPadItem].SetGlow(true);
						mover.ScrollToIndex(selectedPadItem);
						
						CursorScript.Instance.FollowItem(items[selectedPadItem].transform, ItemDelta);
					}
				}
			}
			else
			{
				padMoveDelay = 0;
				movedCount = 0;
			}
			
			if(Platform.InputManagerScript.submit && SelectedItem == null && selectedPadItem < items.Count)
			{
				if(!_cursorLocked)
				{
					_cursorLocked = true;
					CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
				}
				
				// Pad pickup mirrors the drag pickup. The item leaves both lists and is reparented
				// to the GUI root so it no longer scrolls with the strip. The remaining items are
				// reindexed, while the held item keeps its old `index` for `DropItem`.
				SelectedItem = items[selectedPadItem];

				mover.holding = false;
				itemHeld = SelectedItem;
				
				
				GuiItem item = itemHeld;
				item.transform.parent = gui.gameObject.transform;
				
				items.Remove(item);
				Titems.Remove(item);
				
				mover.ScrollCenter();
				mover.ScrollSpringSides();
				RecalcItemsIndexes();
				tasks.Add (() => RegroupItems(0));
				tasks.Add(() => item.SetAlpha(1f));
				
				itemHeld.SetCursorFollow(true);
				SelectedItem = null;
				CursorScript.Instance.FollowItem(null);
				CursorScript.Instance.MovePosition(0f, -10f);
				CursorScript.Instance.useBoth = true;
				SetTimerEnabled(true);
				// The extra collider is enabled only for this fixed list of item ids.
				if(violettCollider)
					if(itemHeld.id == 2802 || itemHeld.id == 2803 || itemHeld.id == 2843 || itemHeld.id == 3418 || itemHeld.id == 3419)
						violettCollider.enabled = true;
			}
		}
		else if(itemHeld != null)
		{
			// While an item is carried with the pad and the strip is not accepting input, its use
			// check runs every frame.
			itemHeld.CheckOfUse();
			// Cancel, or a submit when no cutscene can start, puts the item back into the strip.
			if(Platform.InputManagerScript.cancel || (Platform.InputManagerScript.submit && !AdventureScene.Instance.CanPlayCutscene))
			{
				CursorScript.Instance.useBoth = false;
				
				if(_cursorLocked)
				{
					_cursorLocked = false;
					CursorScript.Instance.UnlockCursor();
					CursorScript.Current = AdventureItemHintIcon.Hand;
				}
				
				DropItem(true);
				CursorScript.Instance.SetTargetItem(null);
				if(visible)
				{

				}
				else
				{
					CursorScript.Instance.useBoth = false;
					CursorScript.Instance.FollowItem(null);
				}
				
				if(violettCollider)
					violettCollider.enabled = false;
			}
			else if(Platform.InputManagerScript.submit)
			{
				CursorScript.Instance.useBoth = false;
				
				if(_cursorLocked)
				{
					_cursorLocked = false;
					CursorScript.Instance.UnlockCursor();
					CursorScript.Current = AdventureItemHintIcon.Hand;
				}
				
				// Otherwise submit hides the item and tries to use it on the scene.
				itemHeld.SetVisible(false);
				
				CursorScript.Instance.SetTargetItem(null);
				OnItemDrop(itemHeld.id);
				if(visible)
				{

				}
				else
				{
					CursorScript.Instance.useBoth = false;
					CursorScript.Instance.FollowItem(null);
				}
				
				if(violettCollider)
					violettCollider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Clamps the selection and, on gamepad with items present, glows it, scrolls to it and puts
	/// the cursor on it; it always returns true.
	/// </summary>
	bool taskSelectPadItem()
	{
		selectedPadItem = Mathf.Clamp(selectedPadItem, 0, items.Count - 1);
		if(Platform.InputManagerScript.UseGamePad && items.Count > 0 && selectedPadItem < items.Count)
		{
			items[selectedPadItem].SetGlow(true);
			mover.ScrollToIndex(selectedPadItem);
			CursorScript.Instance.FollowItem(items[selectedPadItem].transform, ItemDelta);
		}
		return true;
	}
	
	/// <summary>
	/// When shown with a gamepad, the clamped item is selected; otherwise -1 marks that there is no
	/// pad selection.
	/// </summary>
	protected override void OnVisibilityChange ()
	{
		base.OnVisibilityChange();
		if(visible)
		{
			CursorScript.Instance.FollowItem(null);
			CursorScript.Instance.SetTargetItem(null);
			if(items.Count > 0 && Platform.InputManagerScript.UseGamePad)
			{
				selectedPadItem = Mathf.Clamp(selectedPadItem, 0, items.Count - 1);
				items[selectedPadItem].SetGlow(true);
				mover.ScrollToIndex(selectedPadItem);
				CursorScript.Instance.FollowItem(items[selectedPadItem].transform, ItemDelta);
			}
			else
			{
				selectedPadItem = -1;
			}
			RestartTimer();
		}
	}
	
	/// <summary>
	/// Restarts the hide countdown only for mouse and keyboard, or while an item is held.
	/// </summary>
	public override void RestartTimer()
	{
		if(Platform.InputManagerScript.UseMouseAndKeyboard || itemHeld != null)
			base.RestartTimer();
	}
	
	/// <summary>
	/// Returns any held item without cursor follow, then hides at once through `OnTimer`.
	/// </summary>
	public void HideInventory()
	{
		CancelDrag();
		
		OnTimer();
	}
	
	/// <summary>
	/// Releases glow, cursor follow, cursor lock and the extra collider, then returns the item with
	/// `followItem` false.
	/// </summary>
	public void CancelDrag()
	{
		CursorScript.Instance.useBoth = false;
		
		if(Platform.InputManagerScript.UseGamePad && selectedPadItem >= 0 && selectedPadItem < items.Count)
		{
			items[selectedPadItem].SetGlow(false);
			CursorScript.Instance.FollowItem(null);
		}
		
		if(_cursorLocked)
		{
			_cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}
		
		if(violettCollider)
			violettCollider.enabled = false;
		
		DropItem(false);
	}
	
	/// <summary>
	/// Hiding the strip shows the backpack and, when present, the hints instead.
	/// </summary>
	protected override void OnTimer ()
	{
		visible = false;
		gui.backPack.visible = true;
		if(gui.hints != null)
			gui.hints.visible = true;
	}
	
	/// <summary>
	/// Ignored on gamepad. On press, it records the pointer, holds the mover, pins `mover.Target`
	/// to the current position, and remembers the pressed item if a cutscene may start. On release,
	/// an empty hand flings the strip with the last drag step as power, while a carried item is
	/// tried on the scene.
	/// </summary>
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(Platform.InputManagerScript.UseGamePad) return;

        if(inputPhase == InputPhase.InputBegan)
		{
			dragPos = Input.touchCount == 0 ? (Vector2)gui.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, mover.transform.position.z)) :
				(Vector2)gui.cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, mover.transform.position.z));
			lastPos = dragPos;
            mover.holding = true;
            mover.Target.transform.position = mover.transform.position;
            if (AdventureScene.Instance.CanPlayCutscene)
            {
                SelectedItem = button.GetComponent<GuiItem>();
            }
        }
        if (inputPhase == InputPhase.InputEnded)
        {
            if(itemHeld == null)
            {
                if(mover.IsScrollingNeeded())
                {
                    mover.power = dragPos.x - lastPos.x;
                }
            } else
            {
                itemHeld.SetVisible(false);
                OnItemDrop(itemHeld.id);
            }

			if(violettCollider)
				violettCollider.enabled = false;

            mover.holding = false;
            SelectedItem = null;
        }
    }
	
	/// <summary>
	/// Releases the lock and follow, and puts the item back and returns early when no cutscene may
	/// start. The raycast at the last touch position excludes the held item's own collider. A
	/// refused use shows the item again and puts it back. An accepted pad use keeps `itemHeld` set for `UseItem` or the
	/// deferred drop in `Update`, and hides the bar.
	/// </summary>
	void OnItemDrop(int id)
	{
		if(_cursorLocked)
		{
			_cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}

		itemHeld.SetCursorFollow(false);

		if(!AdventureScene.Instance.CanPlayCutscene) 
		{
			itemHeld.SetVisible(true);
			DropItem();
			return;
		}

		BroadcastCollider hit = TraceCollider.Instance.Raycast(TraceCollider.Instance.lastTouchPos, new Collider[] { itemHeld.GetComponent<Collider>() });
		
		if(!AdventureScene.Instance.UseItem(hit, id))
		{
			if(itemHeld != null)
			{
				itemHeld.SetVisible(true);
			}
			DropItem();
		}
		else 
		{
			if(Platform.InputManagerScript.UseGamePad)
			{
				checkGUIItemForDrop = itemHeld;
				OnTimer();
			}
		}
	}
	
	/// <summary>
	/// Ignored on gamepad. When no cutscene may start, any carried item is put back.
	/// </summary>
	public void Drag(Vector3 position, ButtonBase button)
	{
		if(Platform.InputManagerScript.UseGamePad) return;

		if(!AdventureScene.Instance.CanPlayCutscene)
		{
			if(_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			DropItem(true);
			return;
		}

		lastPos = dragPos;

		dragPos = Input.touchCount == 0 ? (Vector2)gui.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, mover.transform.position.z)) : 
			(Vector2)gui.cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, mover.transform.position.z));
	
		if(itemHeld != null)
		{
			// Puts the item 20 units below the mover's z, then eases it toward the pointer by a
			// factor of 10·deltaTime per event.
			itemHeld.transform.position = new Vector3 (itemHeld.transform.position.x, itemHeld.transform.position.y, mover.transform.position.z-20);

			itemHeld.transform.position = Vector3.Lerp(itemHeld.transform.position, new Vector3(dragPos.x, dragPos.y, itemHeld.transform.position.z), 10f * Time.deltaTime);
			itemHeld.CheckOfUse();
		} else {
            // With nothing carried, the drag scrolls the strip and keeps this timer and the
            // amulet's timer alive.
            if (mover.IsScrollingNeeded())
            {
                mover.Scroll(dragPos.x - lastPos.x);
            }
			RestartTimer();
			gui.amulet.RestartTimer();
			
			if(SelectedItem != null)
			{
				// A horizontal move of more than 5 units on a scrollable strip counts as scrolling
				// and drops the candidate. On a strip that cannot scroll, the pointer must move
				// more than 9 units away before the item is picked up.
				if(Mathf.Abs(SelectedItem.transform.position.x - dragPos.x) > 5f && mover.IsScrollingNeeded())
				{
					SelectedItem = null;
					return;
				}
				
				if(Vector2.Distance(SelectedItem.transform.position, dragPos) > 9f)
				{
					if(!_cursorLocked)
					{
						_cursorLocked = true;
						CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
					}
					
					
					mover.holding = false;
					itemHeld = SelectedItem;
					
					
					GuiItem item = itemHeld;
					item.transform.parent = gui.transform;
					
					items.Remove(item);
					Titems.Remove(item);
					
					mover.ScrollCenter();
					mover.ScrollSpringSides();
					RecalcItemsIndexes();
					tasks.Add (() => RegroupItems(0));
					tasks.Add(() => item.SetAlpha(1f));
					
					SelectedItem = null;
					
					
					if(violettCollider)
						if(itemHeld.id == 2802 || itemHeld.id == 2803 || itemHeld.id == 2843 || itemHeld.id == 3418 || itemHeld.id == 3419)
							violettCollider.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Linear search of `Titems` by id; returns null when the id is not found.
	/// </summary>
	public GuiItem GetInventoryItem(int id)
	{
		foreach (GuiItem item in Titems)
		{
			if(item.id == id) return item;
		}
		return null;
	}
	
	/// <summary>
	/// Called after the scene consumes the held item. A negative count wipes the widget's identity
	/// and returns it to the pool without reinserting it into `Titems`. Otherwise the new count is
	/// stored and the item is put back.
	/// </summary>
	public void UseItem(int count)
	{
		if(_cursorLocked)
		{
			_cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}
		
		if(itemHeld != null)
		{
			GuiItem item = itemHeld;
			
			if(count < 0)
			{
				item.index = -1;
				item.count = -1;
				item.id = -1;
				slots.Add(item);
				gui.tasks.Add(() => item.ChangeParent(gui.inventory.SlotsNode.parent.transform));
				gui.tasks.Add(() => item.JumpTo(SlotsNode));
				itemHeld = null;
			}
			else
			{
				item.count = count;
				item.ChangeCounterFrame(count);
				DropItem();
			}
		}
	}
	
	/// <summary>
	/// Reinserts the item into `Titems` at its kept index at once and queues the matching insert
	/// into `items` before reindexing. `List.Insert` throws if that index exceeds the list length.
	/// A hidden bar sends the item to the backpack. `itemHeld` is cleared last because the
	/// cursor-follow line above still reads it.
	/// </summary>
	public void DropItem(bool followItem = true)
	{
		if(itemHeld != null)
		{
			if(checkGUIItemForDrop == itemHeld)
			{
				checkGUIItemForDrop = null;
			}
			
			itemHeld.SetCursorFollow(false);

			GuiItem item = itemHeld;
			Titems.Insert(item.index, item);
			gui.tasks.Add(() => InsertItemTask(item));
			gui.tasks.Add(() => item.ChangeParent(gui.inventory.mover.transform));
			gui.tasks.Add(() => item.SetVisible(true));
			if(!visible)
			{
				gui.tasks.Add(() => item.MoveToBackPack());
				gui.tasks.Add(() => item.JumpToDestinationNode());
				CursorScript.Instance.FollowItem(null);
			}
			else
			{
				if(followItem)
					CursorScript.Instance.FollowItem(itemHeld.transform, ItemDelta);
				else
					CursorScript.Instance.FollowItem(null);
			}

            gui.tasks.Add(() => RecalcItemsIndexes());
            gui.tasks.Add(() => RegroupItemsAndScroll(item, 0));
            if(visible && followItem)
			{
				gui.tasks.Add(() => taskSelectPadItemPtr(item));
			}
            itemHeld = null;
        }
    }

	/// <summary>
	/// After regrouping, selects the returned item by its new index on gamepad.
	/// </summary>
	bool taskSelectPadItemPtr(GuiItem item)
	{
		if(Platform.InputManagerScript.UseGamePad)
		{
			selectedPadItem = item.index;
			if(items.Count > 0 && selectedPadItem < items.Count)
			{
				items[selectedPadItem].SetGlow(true);
				mover.ScrollToIndex(selectedPadItem);
				CursorScript.Instance.FollowItem(items[selectedPadItem].transform, ItemDelta);
			}
		}
		return true;
	}

	/// <summary>
	/// Puts any held item back first so the lookup sees complete lists. An unknown id with a
	/// negative count is ignored.
	/// </summary>
	public void SetItem(int id, int count)
	{
		DropItem();
		GuiItem item = GetInventoryItem(id);
		if(item != null)
			OldItem(item, count);
		else if(count >= 0)
			NewItem(id, count);
	}

    /// <summary>
    /// A higher count adds, -1 clears, and another lower count removes; an equal count does
    /// nothing. For example, with 3 held, a call with 5 adds 2.
    /// </summary>
    private void OldItem(GuiItem item, int count)
    {
        if (count > item.count)
        {
            AddItem(item, count);
        }
        if (count < item.count)
        {
            if (count == -1)
            {
                ClearItem(item);
            } else {
                RemoveItem(item, count);
            }
        }
    }

    /// <summary>
    /// Pool and `Titems` change at once, but `items` loses the widget only in `ClearItemTask`,
    /// after it has flown to `SlotsNode`. The id, index and count are reset only at the end of the
    /// queue.
    /// </summary>
    private void ClearItem(GuiItem item)
    {
        slots.Add(item);
        Titems.Remove(item);
        RecalcItemsTIndexes();
        
        gui.tasks.Add(() => SetTimerEnabled(false));
        if (visible)
        {
            gui.tasks.Add(() => mover.ScrollToItemIndex(item));
            gui.tasks.Add(() => mover.MoveTo(mover.Target));
            gui.tasks.Add(() => item.JumpToDestinationNode());
        }
        else
        {
            gui.tasks.Add(() => item.JumpToBackPack());
        }
        gui.tasks.Add(() => item.MoveTo(gui.transform));
        gui.tasks.Add(() => item.JumpTo(SlotsNode));
        gui.tasks.Add(() => SetTimerEnabled(true));
        gui.tasks.Add(() => ClearItemTask(item));
        gui.tasks.Add(() => RecalcItemsIndexes());
        gui.tasks.Add(() => RegroupItems());
        gui.tasks.Add(() => item.ChangeParent(gui.inventory.SlotsNode.parent.transform));
        gui.tasks.Add(() => item.ChangeId(-1));
        gui.tasks.Add(() => item.ChangeIndex(-1));
        gui.tasks.Add(() => item.ChangeCount(-1));
    }

    /// <summary>
    /// The stored count changes now, while the shown counter changes inside the queue. A dummy copy
    /// shows the amount leaving, for example 5 to 2 shows 3, and a single item shows frame 0. It
    /// then flies from the slot or backpack to the GUI root.
    /// </summary>
    private void RemoveItem(GuiItem item, int count)
    {
        int removedCount = Mathf.Abs(item.count - count);
        item.count = count;
        gui.tasks.Add(() => SetTimerEnabled(false));
        gui.tasks.Add(() => dummy.SetApperance(item.counters[0].frameIdx));
        gui.tasks.Add(() => dummy.SetVisible(true));
        if (removedCount > 1)
        {
            gui.tasks.Add(() => dummy.ChangeCounterFrame(removedCount));
        } else
        {
            gui.tasks.Add(() => dummy.ChangeCounterFrame(0));
        }
        if (visible)
        {
            gui.tasks.Add(() => mover.ScrollToItemIndex(item));
            gui.tasks.Add(() => mover.MoveTo(mover.Target));
            gui.tasks.Add(() => item.ChangeCounterFrame(count));
            gui.tasks.Add(() => dummy.ChangeIndex(item));
            gui.tasks.Add(() => dummy.JumpToDestinationNode());
        }
        else
        {
            gui.tasks.Add(() => item.ChangeCounterFrame(count));
            gui.tasks.Add(() => dummy.JumpToBackPack());
        }
        gui.tasks.Add(() => dummy.MoveTo(gui.transform));
        gui.tasks.Add(() => dummy.SetVisible(false));
        gui.tasks.Add(() => SetTimerEnabled(true));
        gui.tasks.Add(() => item.ChangeCount(count));
    }

    /// <summary>
    /// Reverse of `RemoveItem`: the dummy starts at the GUI root, shows the gain (1 to 4 shows 3)
    /// and flies at speed 5 to the slot or backpack. The item's counter updates after it lands.
    /// </summary>
    private void AddItem(GuiItem item, int count)
    {
        int addedCount = Mathf.Abs(item.count - count);
        item.count = count;

        gui.tasks.Add(() => SetTimerEnabled(false));

        if (addedCount > 1)
        {
            gui.tasks.Add(() => dummy.ChangeCounterFrame(addedCount));
        }
        else
        {
            gui.tasks.Add(() => dummy.ChangeCounterFrame(0));
        }

        gui.tasks.Add(() => dummy.SetApperance(item.counters[0].frameIdx));
        gui.tasks.Add(() => dummy.ChangeIndex(item));
        gui.tasks.Add(() => dummy.JumpTo(gui.transform));
        gui.tasks.Add(() => dummy.SetVisible(true));
        gui.tasks.Add(() => item.ChangeCount(count));
        gui.tasks.Add(() => dummy.JumpTo(gui.transform));
        gui.tasks.Add(() => dummy.SetSpeed(5f));
        if (visible)
        {
            gui.tasks.Add(() => mover.ScrollToItemIndex(item));
            gui.tasks.Add(() => mover.MoveTo(mover.Target));
            gui.tasks.Add(() => dummy.MoveToDestinationNode());
        }
        else
        {
            gui.tasks.Add(() => dummy.MoveToBackPack());
        }
        gui.tasks.Add(() => dummy.RestoreSpeed());
        gui.tasks.Add(() => item.JumpToDestinationNode());
        gui.tasks.Add(() => item.ChangeCounterFrame(count));
        gui.tasks.Add(() => dummy.SetVisible(false));
        gui.tasks.Add(() => SetTimerEnabled(true));
    }

    /// <summary>
    /// Nothing happens when the pool is empty. Otherwise the first free widget is appended at index
    /// `Titems.Count`, and `NewItemTask` adds it to `items` before it flies in.
    /// </summary>
    private void NewItem(int id, int count)
    {
        if(slots.Count == 0)
        {
			return;
        }
        GuiItem item = slots[0];
        slots.RemoveAt(0);
        item.id = id;
        item.count = count;
        item.index = Titems.Count;
        Titems.Add(item);
        if (count > 1)
        {
            gui.tasks.Add(() => item.ChangeCounterFrame(count));
        }
        else
        {
            gui.tasks.Add(() => item.ChangeCounterFrame(0));
        }

        gui.tasks.Add(() => item.SetApperance(AdventureManager.Instance.GetUIItemFrameIdx(id)));
        gui.tasks.Add(() => item.ChangeId(id));
        gui.tasks.Add(() => item.ChangeIndexLast());
        gui.tasks.Add(() => item.ChangeCount(count));

        gui.tasks.Add(() => NewItemTask(item));
        gui.tasks.Add(() => SetTimerEnabled(false));
        gui.tasks.Add(() => item.JumpTo(gui.transform));
        gui.tasks.Add(() => item.SetSpeed(5f));
        if (visible)
        {
            gui.tasks.Add(() => mover.ScrollToLastIndex());
            gui.tasks.Add(() => mover.MoveTo(mover.Target));
            gui.tasks.Add(() => item.MoveToDestinationNode());
        }
        else
        {
            gui.tasks.Add(() => item.MoveToBackPack());
        }
        gui.tasks.Add(() => item.RestoreSpeed());
        gui.tasks.Add(() => item.ChangeCounterFrame(count));
        gui.tasks.Add(() => item.JumpToDestinationNode());

        gui.tasks.Add(() => item.ChangeParent(gui.inventory.mover.transform));

        gui.tasks.Add(() => SetTimerEnabled(true));
    }

    private void RecalcItemsTIndexes(int from_index = 0)
    {
        for (int i = from_index; i < Titems.Count; i++)
        {
            Titems[i].index = i;
        }
    }

    /// <summary>
    /// Returns true only so it can be queued as a task.
    /// </summary>
    private bool RecalcItemsIndexes(int from_index = 0)
    {
        for (int i = from_index; i < items.Count; i++)
        {
            items[i].index = i;
        }
        return true;
    }

    /// <summary>
    /// Starts each item moving to the node at its index. It returns true only when every item
    /// already sits exactly on its node, and `mover.nodes` must cover every index.
    /// </summary>
    public bool RegroupItems(int from_index = 0)
    {
        bool all_items_in_place = true;
        for (int i = from_index; i < items.Count; i++)
        {
            items[i].MoveTo(mover.nodes[items[i].index].transform);
            if(Vector3.Distance(items[i].transform.position, mover.nodes[items[i].index].transform.position) > 0f)
            {
                all_items_in_place = false;
            }
        }

        return all_items_in_place;
    }

    public bool RegroupItemsAndScroll(GuiItem item, int from_index = 0)
    {
        mover.ScrollToItemIndex(item);
        mover.MoveTo(mover.Target);

        return RegroupItems(from_index);
    }

    /// <summary>
    /// Enables this object's collider once the strip holds more items than fit without scrolling.
    /// </summary>
    public bool NewItemTask(GuiItem item)
    {
        items.Add(item);
        if (mover.IsScrollingNeeded())
        {
            GetComponent<Collider>().enabled = true;
        }
        return true;
    }

    public bool InsertItemTask(GuiItem item)
    {
        items.Insert(item.index, item);
        return true;
    }

    /// <summary>
    /// Disables the collider again once scrolling is no longer needed.
    /// </summary>
    public bool ClearItemTask(GuiItem item)
    {
        items.Remove(item);
        if (!mover.IsScrollingNeeded())
        {
            GetComponent<Collider>().enabled = false;
        }
        return true;
    }

    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        Resposition();
        mover.OnResolutionChanged();
    }
}
