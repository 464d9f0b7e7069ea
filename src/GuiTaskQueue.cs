/*
 * Runs GUI steps one after another. Each step is a Func<bool> that is called once per frame until
 * it returns true; then it is dropped and the next step is called from the next frame on. When the
 * queue of SuperGui (its tasks) has run dry, SuperGui.instant is cleared: InstantProceed only
 * hurries the steps that were queued when it was called.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuiTaskQueue : MonoBehaviour
{
	private Queue<System.Func<bool>> tasks = new Queue<System.Func<bool>>();

	public bool IsThereAnyTask
	{
		get
		{
			return tasks.Count > 0;
		}
	}

	public void Add(System.Func<bool> task)
	{
		tasks.Enqueue(task);
	}

	/// <summary>
	/// A waiting step: takes this frame's time off t and returns true once t has run out.
	/// </summary>
	public bool WaitTime(ref float t)
	{
		t -= Time.deltaTime;
		return t <= 0f;
	}

	void Update()
	{
		if(tasks.Count == 0)
		{
			return;
		}

		if(tasks.Peek()())
		{
			tasks.Dequeue();

			if(tasks.Count == 0)
			{
				SuperGui gui = GetComponentInParent<SuperGui>();
				if(gui != null && gui.tasks == this)
				{
					gui.instant = false;
				}
			}
		}
	}
}
