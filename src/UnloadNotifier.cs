/*
 * Forwards its own destruction to target's OnLevelWasUnloaded; target must be assigned.
 */
using UnityEngine;

public class UnloadNotifier : MonoBehaviour
{
	public ITextureLoader target;

	private void OnDestroy()
	{
		target.OnLevelWasUnloaded();
	}
}
