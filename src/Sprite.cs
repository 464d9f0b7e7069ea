/*
 * Shows one frame of a SpriteAsset on its object's renderer. Frames are found by name or index;
 * frameIdx is the frame shown. ChangeFrame2 also moves the picture by a pivot offset, and
 * ProgressBar crops the frame to a part of its width. Nothing is drawn here: the frame, pivot and
 * crop are kept on the component, where the mesh would take them.
 */
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public enum ProgressDirection
	{
		// The crop keeps the left part and grows to the right.
		Right
	}

	public SpriteAsset spriteAsset;
	public int frameIdx;

	/// <summary>
	/// Offset of the picture from the object's position.
	/// </summary>
	private Vector3 pivot;

	/// <summary>
	/// Whether the quad takes the size of the frame.
	/// </summary>
	private bool frameSize;

	/// <summary>
	/// Part of the frame shown, 0 to 1, and the side it grows from.
	/// </summary>
	private float progress = 1f;
	private ProgressDirection progressDirection;

	/// <summary>
	/// Index of the frame with this name in the asset, or -1.
	/// </summary>
	public int FindFrame(string name)
	{
		return spriteAsset.FindSpriteIndexByName(name);
	}

	public void ChangeFrame(string name, bool resize, bool resetPivot = false)
	{
		ChangeFrame(FindFrame(name), resize, resetPivot);
	}

	/// <summary>
	/// Shows frame `frame`. With resize the quad takes the frame's size; with resetPivot the
	/// picture is centred on the object again, otherwise it keeps its pivot.
	/// </summary>
	public void ChangeFrame(int frame, bool resize, bool resetPivot)
	{
		frameIdx = frame;
		frameSize = resize;
		if(resetPivot)
		{
			pivot = Vector3.zero;
		}
	}

	/// <summary>
	/// Shows frame `frame` moved by `pivot`.
	/// </summary>
	public void ChangeFrame2(int frame, Vector3 pivot, bool resize)
	{
		this.pivot = pivot;
		ChangeFrame(frame, resize, false);
	}

	/// <summary>
	/// Shows `amount` (0 to 1) of the frame, growing in `direction`.
	/// </summary>
	public void ProgressBar(ProgressDirection direction, float amount)
	{
		progressDirection = direction;
		progress = Mathf.Clamp01(amount);
	}

	/// <summary>
	/// Gives this sprite a mesh of its own, so that its frame changes stop showing on the sprites
	/// it was copied with. The frame is kept on each component here, so it is its own already;
	/// with cloneMaterial the renderer's material is copied for this sprite as well.
	/// </summary>
	public void CloneMesh(bool cloneMaterial = false)
	{
		if(cloneMaterial)
		{
			Renderer renderer = GetComponent<Renderer>();
			renderer.material = renderer.material;
		}
	}
}
