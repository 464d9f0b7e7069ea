/*
 * When AdventureManager.IsDeveloper is true, keys 1, 2 and 3 play cutscenes 82, 83 and 84; these
 * checks run before the base scene update.
 */
using UnityEngine;

public class SlimakiScene : AdventureScene
{
	public override void Update()
	{
		if (AdventureManager.IsDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				CutsceneManager.Instance.PlayCutscene(82);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				CutsceneManager.Instance.PlayCutscene(83);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				CutsceneManager.Instance.PlayCutscene(84);
			}
		}
		base.Update();
	}
}
