/*
 * Controls the volcano scene. Start saves the world gravity and lowers it to -2 on Y, and
 * LeaveLocation puts the saved value back. Clicks on items not in noItems, holding input on a
 * surface, and the heroine walking all route to ZoomOut. ZoomOut plays cutscene 20 only while
 * adventure variable 2237 equals 1. In developer builds, key 1 toggles fireControl.waterPower and
 * mirrors it into variable 30012 as 2 or 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WulkanScene : AdventureScene
{
	[Serializable]
	public class CamAltTarget
	{
		public Transform transform;

		public Transform trigger;

		public float triggerDistance;
	}

	public WulkanScene.CamAltTarget[] follows;

	private Vector3 OrginalGravity;

	public WulkanFireControl fireControl;

	public List<BaseAdventureItem> noItems;

	public override void OnInitialize()
	{
		base.OnInitialize();
	}

	public override void Start()
	{
		base.Start();
		// Gravity is saved before it is overridden, because LeaveLocation writes this saved value
		// back.
		this.OrginalGravity = Physics.gravity;
		Physics.gravity = new Vector3(0f, -2f, 0f);
		// Every item click in the scene now reaches ItemInput, which filters out the noItems list.
		base.ItemClicked += this.ItemInput;
	}

	public void ItemInput(BaseAdventureItem item)
	{
		if (!this.noItems.Contains(item))
		{
			this.ZoomOut();
		}
	}

	public override void OnNPCControllerWalking()
	{
		this.ZoomOut();
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Only a press (InputBegan) triggers the zoom-out; every phase still goes on to the base
		// handler.
		if (inputPhase == InputPhase.InputBegan)
		{
			this.ZoomOut();
		}
		base.OnSurfaceInput(inputPhase, broadcastCollider);
	}

	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			this.ZoomOut();
		}
		base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
	}

	private void ZoomOut()
	{
		if (AdventureManager.Instance.GetVariable(2237) == 1)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(20, true);
		}
	}

	public override void Update()
	{
		base.Update();
		if (AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.Alpha1))
		{
			if (!this.fireControl.waterPower)
			{
				this.fireControl.waterPower = true;
				AdventureManager.Instance.SetVariable(30012, 2);
			}
			else
			{
				this.fireControl.waterPower = false;
				AdventureManager.Instance.SetVariable(30012, 0);
			}
		}
	}

	public override void LeaveLocation()
	{
		// Gravity is restored when the scene leaves the location.
		Physics.gravity = this.OrginalGravity;
		base.LeaveLocation();
	}
}
