/*
 * Central hint controller. Named input hints, found among its children, are shown one at a time by
 * a Hidden/Visible state machine; a requested hint waits in next until the current one has hidden.
 * Use, help and gamepad hints are created per item from prefabs, kept in one dictionary per kind,
 * and destroyed when they report finished. A use hint replaces any help hint on the same item. The
 * first placeholder is pinned near the UI camera's bottom-left corner.
 */
using io;
using System.Collections.Generic;
using UnityEngine;

public class GuiHintManager : MonoBehaviour
{
	public static readonly string DRAG = "Drag";
	public static readonly string SWIPE = "Swipe";

	public enum State
	{
		Hidden,
		Visible,
	}

	// Dictionaries
	private Dictionary<string, GuiInputHint> hints;
	private Dictionary<BaseAdventureItem, GuiUseHint> useHints;
	private Dictionary<BaseAdventureItem, GuiHelpHint> helpHints;
	private Dictionary<BaseAdventureItem, GuiGamepadHint> gamepadHints;

	// Input hint
	private GuiInputHint current;
	private GuiInputHint next;

	// State machine
	public State state;

	//Placeholders
	public GameObject[] hintsParent;

	//Prefabs
	public GameObject useHintPrefab;
	public GameObject helpHintPrefab;
	public GameObject gamepadHintPrefab;
	//-------------------------------------------------------------------------
	private void Awake()
	{
		state = State.Hidden;

		GuiInputHint[] hintArray = gameObject.GetComponentsInChildren<GuiInputHint>();
		useHints = new Dictionary<BaseAdventureItem, GuiUseHint>();
		helpHints = new Dictionary<BaseAdventureItem, GuiHelpHint>();
		gamepadHints = new Dictionary<BaseAdventureItem, GuiGamepadHint>();
		hints = new Dictionary<string, GuiInputHint>();

		for (int i = 0; i < hintArray.Length; ++i)
			hints.Add(hintArray[i].gameObject.name, hintArray[i]);

		Camera cam = AdventureScene.Instance.gameUI.cam;
		Vector3 pos = hintsParent[0].transform.position;
		// Places the placeholder at the bottom-left of the orthographic view plus a 15 unit
		// margin. For example, size 300 at aspect 16/9 gives x = -518.3 and y = -285.
		pos.x = -cam.orthographicSize * cam.aspect + 15f;
		pos.y = -cam.orthographicSize + 15f;
		hintsParent[0].transform.localPosition = pos;
	}

	//-------------------------------------------------------------------------
	public void OnResolutionChanged()
	{

	}

	//-------------------------------------------------------------------------
	private void Update()
	{
		switch (state)
		{
			case State.Hidden:
			// In the Hidden state current is null, so this fires only when a hint is waiting in
			// next.
			if (current != next)
			{
				current = next;
				ShowHint(current);
				next = null;
			}
			break;
			case State.Visible:
			// A different hint waiting in next asks the current one to hide. OnHintFinished then
			// returns the state to Hidden, and the next frame shows the waiting hint.
			if (next != null && current != next)
			{
				current.Hide(OnHintFinished);
			}
			break;
		}
	}
	//-------------------------------------------------------------------------
	private void ShowHint(GuiInputHint hint)
	{
		state = State.Visible;
		current.Show(OnHintFinished);
	}

	private void OnHintFinished()
	{
		current = null;
		state = State.Hidden;
	}
	//-------------------------------------------------------------------------
	public bool SetInputHint(string hint)
	{
		GuiInputHint h = null;
		if (hints.TryGetValue(hint, out h))
		{
			// Asking again for the hint already on screen queues nothing. An unknown name returns
			// false.
			if (h != current || current == null)
				next = h;
			return true;
		}
		return false;
	}
	//-------------------------------------------------------------------------
	public bool SetUseHint(BaseAdventureItem item, Vector3 pos)
	{
		// Items with the hint Ignore or Arrow get no use, help or gamepad hint.
		if (item.hint == AdventureItemHintIcon.Ignore || item.hint == AdventureItemHintIcon.Arrow)
			return false;

		// A use hint takes over from any help hint on the item, and that help hint is destroyed at
		// once.
		RemoveHelpHint(item);
		GuiUseHint hint = null;

		if (!useHints.TryGetValue(item, out hint))
		{
			GameObject go = (GameObject)Instantiate(useHintPrefab);
			hint = go.GetComponent<GuiUseHint>();
			hint.item = item;
			hint.transform.parent = hintsParent[1].transform;
			useHints.Add(item, hint);
		}

		hint.Show(item.hint, pos, OnUseHintFinished, 2f);
		return true;
	}
	//-------------------------------------------------------------------------
	public bool SetHelpHint(BaseAdventureItem item, Vector3 pos)
	{
		if (!ViolettPlayerPrefs.AllowHelpHints)
			return false;

		if (item.hint == AdventureItemHintIcon.Ignore || item.hint == AdventureItemHintIcon.Arrow)
			return false;

		// Help hints are refused while the item has a use hint.
		if (useHints.ContainsKey(item))
			return false;

		GuiHelpHint hint = null;

		if (!helpHints.TryGetValue(item, out hint))
		{
			GameObject go = (GameObject)Instantiate(helpHintPrefab);
			hint = go.GetComponent<GuiHelpHint>();
			hint.item = item;
			hint.transform.parent = hintsParent[2].transform;
			helpHints.Add(item, hint);
		}

		hint.Show(AdventureItemHintIcon.Ignore, pos, OnHelpHintFinished, 2f);
		return true;
	}
	//-------------------------------------------------------------------------
	public bool SetGamepadHint(BaseAdventureItem item, BroadcastCollider bc, Vector3 pos, Vector3 disp, Transform source = null, bool nswitchHint = false)
	{
		if (item.hint == AdventureItemHintIcon.Ignore || item.hint == AdventureItemHintIcon.Arrow)
			return false;

		// An item that already has a gamepad hint is refused, so each accepted call creates a new
		// hint object.
		if (gamepadHints.ContainsKey(item))
			return false;

		GuiGamepadHint hint = null;

		if (!gamepadHints.TryGetValue(item, out hint))
		{
			GameObject go = (GameObject)Instantiate(gamepadHintPrefab);
			hint = go.GetComponent<GuiGamepadHint>();
			hint.item = item;
			hint.transform.parent = hintsParent[2].transform;
			gamepadHints.Add(item, hint);
		}

		hint.source = source;
		hint.broadcastColliderTr = bc.transform;
		hint.displacement = disp;
		// The item's gamePadHintDist sets how far the hint is pulled toward source.
		hint.Show(AdventureItemHintIcon.Ignore, pos, OnGamePadHintFinished, 2, item.gamePadHintDist, nswitchHint);

		return true;
	}
	//-------------------------------------------------------------------------
	public void HideGamepadHint(BaseAdventureItem item)
	{
		GuiGamepadHint hint = null;
		if (gamepadHints.TryGetValue(item, out hint))
		{
			OnGamePadHintFinished(hint);
		}
	}
	//-------------------------------------------------------------------------
	private bool RemoveHelpHint(BaseAdventureItem item)
	{
		GuiHelpHint hint = null;

		if (helpHints.TryGetValue(item, out hint))
		{
			helpHints.Remove(item);
			DestroyImmediate(hint.gameObject);
			return true;
		}

		return false;
	}

	private void OnHelpHintFinished(GuiUseHint hint)
	{
		helpHints.Remove(hint.item);
		DestroyImmediate(hint.gameObject);
	}

	private void OnGamePadHintFinished(GuiUseHint hint)
	{
		gamepadHints.Remove(hint.item);
		// Unlike the other kinds, this uses Destroy, so the object lives until the end of the
		// frame.
		Destroy(hint.gameObject);
	}

	private void OnUseHintFinished(GuiUseHint hint)
	{
		useHints.Remove(hint.item);
		DestroyImmediate(hint.gameObject);
	}

	public bool HasHint(AdventureItemHintType adventureItemHintType)
	{
		switch (adventureItemHintType)
		{
			case AdventureItemHintType.GamePadShortcut:
				return gamepadHints.Count > 0;
			case AdventureItemHintType.Help:
				return helpHints.Count > 0;
			case AdventureItemHintType.Use:
				return useHints.Count > 0;
			case AdventureItemHintType.Input:
				// Input counts as shown only while a hint is current; one waiting in next does not
				// count.
				return current != null;
		}

		return false;
	}

	public void OnResolutionChanged(Resolution res, bool fullscreen)
	{
		// Repeats the corner placement from Awake for the new camera size.
		Camera cam = AdventureScene.Instance.gameUI.cam;
		Vector3 pos = hintsParent[0].transform.position;
		pos.x = -cam.orthographicSize * cam.aspect + 15f;
		pos.y = -cam.orthographicSize + 15f;
		hintsParent[0].transform.localPosition = pos;
	}
}
