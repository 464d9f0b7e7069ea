/*
 * Help hint that follows its world point and plays its animation twice, half a clip each time,
 * before reporting that it has finished.
 */
using io;
using UnityEngine;

public class GuiHelpHint : GuiUseHint
{
	protected override void Update()
	{
		if (isRunning)
		{
			targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(hintWorldPos));
			targetPos.z = 5f;
			transform.position = targetPos;

			if (anim[anim.clip.name].normalizedTime >= 0.5f)
			{
				if (onFinishedHandler != null)
				{
					if (anim != null)
					{
						anim.Stop();
					}

					repeated++;
					if (repeated < 2)
					{
						Restart();
					}
					else
					{
						onFinishedHandler(this);
					}
				}
			}


		}
	}

	protected override void LateUpdate()
	{
		SetAlpha(1f);
	}

	protected override void SetAlpha(float alpha)
	{
		for (int i = 0; i < mats.Length; i++)
		{
			Color color = mats[i].color;
			// Scales the alpha already on each material: a material at 0.8, with alphaScale 0.5
			// and alpha 1, ends at 0.4.
			color.a *= alpha * alphaScale;
			mats[i].color = color;
		}
	}
}
