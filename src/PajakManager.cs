/*
 * Runs the spider fight: each spider is sent along a randomly picked path from one of three
 * directions, hooked to the character's attack, and sent again a few seconds after each death
 * while the character is still under attack. Game variables 30172, 30170 and 30173 gate the east,
 * west and north entries, and 30178 stores the hanging line's state (0 hidden, 1 lowered, 2 cut).
 * Initialize must run before StartCombat so the line pose and fan hook are ready. Event handlers
 * unhook themselves when they fire, so each deployment hooks them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PajakManager : MonoBehaviour
{
	public enum EnterDir{East,West,North,None};
	public GasienicaNPC npc;
	public PajakAgent spider;
	public PajakPath[] enter_east;
	public PajakPath[] enter_west;
	public PajakPath[] enter_north;
	public GameObject pajakLina;
	/// <summary>
	/// The direction of the current or last spider; RandomizeEnter avoids repeating it when it has
	/// a choice.
	/// </summary>
	private EnterDir currDir;
	public OnAnimationEvent wentylator;
	bool linaCut;

	/// <summary>
	/// The gating variables are checked in a fixed order, and the first one still 0 picks the
	/// opening deployment. When all are set, the spider is hidden again.
	/// </summary>
	public void StartCombat()
	{
		spider.gameObject.SetActive(true);

		int var = AdventureManager.Instance.GetVariable(30178);

		if(AdventureManager.Instance.GetVariable(30170) == 0)
		{
			DeploySpider(1);
		}else if(AdventureManager.Instance.GetVariable(30172) == 0)
		{
			DeploySpider(0);
		}else if(AdventureManager.Instance.GetVariable(30173) == 0)
		{
			if(var == 0)
			{
				// When the line has never been shown, the line sequence is played and it deploys
				// the north spider itself.
				StartCoroutine("SetPajakLine");
			}else
			{
				DeploySpider(2);
			}
		}else
		{
			spider.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The line pose is restored by sampling the last frame of its clip, so it shows the end state
	/// without replaying it.
	/// </summary>
	public void Initialize()
	{
		currDir = EnterDir.None;
		spider.gameObject.SetActive(false); 

		int var = AdventureManager.Instance.GetVariable(30178);
       
		if(var == 0)
		{
			pajakLina.SetActive(false);
		}
		if(var == 1)
		{
			pajakLina.SetActive(true);
			pajakLina.GetComponent<Animation>()["Lina1"].clip.SampleAnimation(pajakLina, pajakLina.GetComponent<Animation>()["Lina1"].length);
		}
		if(var == 2)
		{
			pajakLina.SetActive(true);
			pajakLina.GetComponent<Animation>()["Lina2Cut"].clip.SampleAnimation(pajakLina, pajakLina.GetComponent<Animation>()["Lina2Cut"].length);
			linaCut = true;
		}

		// Subscribing only while the north entry is open means the fan can cut the line only
		// before that variable is set.
		if(AdventureManager.Instance.GetVariable(30173) == 0)
			wentylator.onAnimationEvent += PajakLinaCutOff;
	}

	/// <summary>
	/// Called by the fan's animation event. It unhooks itself at once, so the cut happens at most
	/// once per subscription.
	/// </summary>
	void PajakLinaCutOff (int id)
	{
		wentylator.onAnimationEvent -= PajakLinaCutOff;
		pajakLina.GetComponent<Animation>().Play("Lina2Cut");
		linaCut = true;
		// A spider that is in motion and not in its walk state is killed by the cut.
		if(!spider.walkState && spider.IsMoving)
		{
			spider.EndOfPath();
		}
		AdventureManager.Instance.SetVariable(30178, 2);
	}

	/// <summary>
	/// Returns 0, 1 or 2, matching EnterDir, or -1 when no entry is open; DeploySpider turns -1
	/// into disabling the spiders.
	/// </summary>
	int RandomizeEnter()
	{
		List<int> availablePath = new List<int>();

		if(AdventureManager.Instance.GetVariable(30172) == 0)
			availablePath.Add(0);

		if(AdventureManager.Instance.GetVariable(30170) == 0)
			availablePath.Add(1);

		if(AdventureManager.Instance.GetVariable(30173) == 0)
			availablePath.Add(2);

		int select = -1;

		// Only reached when all three entries are open, so any value from 0 to 2 is valid; the
		// loop only rejects the current direction.
		if(availablePath.Count > 2)
		{
			do
			{
				select = Random.Range(0, 3);
			}while(select == (int) currDir);
		}

		// With two open entries, the one that is not the current direction is taken. If neither
		// matches, the first one is taken.
		if(availablePath.Count == 2)
		{
			if(availablePath[0] != (int) currDir)
			{
				select = availablePath[0];
			}else
			{
				select = availablePath[1];
			}
		}

		if(availablePath.Count == 1)
		{
			select = availablePath[0];
		}

		return select;
	}

	void DeploySpider(int pathId)
	{
		if(pathId == -1)
		{
			npc.PajakiDisable();
			return;
		}

		// pathId is cast straight to EnterDir, so 0 is East, 1 is West and 2 is North.
		currDir = (EnterDir) pathId;

		if(currDir == EnterDir.East)
		{
			int random = Random.Range(0, enter_east.Length);
			spider.Deploy(enter_east[random], 0, EnterDir.East, false);
			AttachSpiderEvents();
		}

		if(currDir == EnterDir.West)
		{
			int random = Random.Range(0, enter_west.Length);
			spider.Deploy(enter_west[random], 0, EnterDir.West, false);
			AttachSpiderEvents();
		}

		if(currDir == EnterDir.North)
		{
			var var = AdventureManager.Instance.GetVariable(30178);
			if(var == 0)
			{
				StartCoroutine("SetPajakLine");
			}else
			{
				int random = Random.Range(0, enter_north.Length);
				spider.Deploy(enter_north[random], 0, EnterDir.North, true);
				AttachSpiderEvents();

				if(!linaCut)
				{
					pajakLina.GetComponent<Animation>().CrossFade("LinaIdle", 1.0f);
				}
			}
		}
	}

	/// <summary>
	/// Hooks the death and attack handlers for this deployment and asks the character which attack
	/// fits the chosen path.
	/// </summary>
	void AttachSpiderEvents()
	{
		spider.onDestinationReached += OnDeath;
		spider.onAttackStart += PrepareAttack;
		spider.attackType = npc.ChooseAttack(spider.path);
	}

	/// <summary>
	/// Lowers the line, records state 1, waits one second for the clip, then deploys a north spider
	/// and blends the line to its idle.
	/// </summary>
	IEnumerator SetPajakLine()
	{
		pajakLina.SetActive(true);
		pajakLina.GetComponent<Animation>().Play("Lina1");
		AdventureManager.Instance.SetVariable(30178, 1);
		yield return new WaitForSeconds(1.0f);
		int random = Random.Range(0,enter_north.Length);
		spider.Deploy(enter_north[random], 0, EnterDir.North, true);
		AttachSpiderEvents();
		pajakLina.GetComponent<Animation>().CrossFade("LinaIdle", 1.0f);
	}

	/// <summary>
	/// Links the two sides of an attack: the spider's attack start triggers the character's attack,
	/// and that attack's end sends the spider to its path end.
	/// </summary>
	void PrepareAttack(int spiderId)
	{
		spider.onAttackStart -= PrepareAttack;
		npc.Attack();
		npc.onAttackEnd += AttackEnded;
	}

	void AttackEnded()
	{
		npc.onAttackEnd -= AttackEnded;
		spider.EndOfPath();
	}

	/// <summary>
	/// Called when the spider reaches its destination or is cut down. Stopping before starting
	/// keeps only one pending redeploy.
	/// </summary>
	void OnDeath()
	{
		spider.onDestinationReached -= OnDeath;
		spider.onAttackStart -= PrepareAttack;
		spider.PlayDeath();

		if(spider.Dir == EnterDir.North && !linaCut)
		{
			pajakLina.GetComponent<Animation>().CrossFade("LinaIdle_prosta", 4.0f);
		}

		if(npc.isUnderAttack)
		{
			StopCoroutine("DeployDelay");
			StartCoroutine("DeployDelay");
		}
	}

	/// <summary>
	/// Once all three entries are set, the character's spiders are disabled, but the wait and the
	/// isUnderAttack check still follow.
	/// </summary>
	IEnumerator DeployDelay()
	{
		if(AdventureManager.Instance.GetVariable(30172) == 1 &&
		   AdventureManager.Instance.GetVariable(30170) == 1 &&
		   AdventureManager.Instance.GetVariable(30173) == 1)
		{
			npc.PajakiDisable();
		}

		// The wait is random, for example 4.2 s. The second isUnderAttack check stops a deployment
		// if the attack ended during the wait.
		yield return new WaitForSeconds(Random.Range(3.5f, 5.0f));
		if(npc.isUnderAttack)
		{

			// While the line has never been shown, north is forced so the line sequence plays
			// first.
			if(AdventureManager.Instance.GetVariable(30178) == 0)
			{
				DeploySpider(2);
			}else
			{
				DeploySpider(RandomizeEnter());
			}
		}
	}
}
