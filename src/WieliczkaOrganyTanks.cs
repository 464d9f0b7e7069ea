/*
 * One tank of up to five water segments fed by drops: Awake hides the drop template, poses the
 * water hidden and creates the first drop, and each drop calls back to spawn its successor, play
 * the catch and raise the level. The level persists in variable 30335+id, and Clear drains every
 * segment in sequence.
 */
using UnityEngine;
using System.Collections;

public class WieliczkaOrganyTanks : MonoBehaviour 
{
	public GameObject kroplaOrigin;
	public GameObject[] tankObj;
	public Animation catchUpAnimation;
	
	public Animation waterAnimation;
	public ParticleSystem waterParticle;
    public SoundPlayer waterSFX;
	public ParticleSystem waterPluskParticle;
	
	public OnAnimationEvent animationEvent;
	
	private WieliczkaKropla kroplaSopel;
	private int level;
	private int id;

	
	
	private void Awake()
	{
		if(kroplaOrigin != null)
		{
			kroplaOrigin.SetActive(false);
		}
		
		if(waterAnimation != null)
		{
			waterAnimation["water_hide_2"].clip.SampleAnimation(waterAnimation.gameObject, waterAnimation["water_hide_2"].length);
			waterParticle.enableEmission = false;
			waterParticle.Clear();
		}
		
		waterPluskParticle.enableEmission = false;
		waterPluskParticle.Clear();		
		InstantiateKropla();
	}
	
	public void InstantiateKropla()
	{
		// The clone sits where the template was; kroplaSopel always holds the newest drop, which
		// is the one PlayFillUpSequence drops.
		GameObject tmpObj = Instantiate(kroplaOrigin) as GameObject;
		tmpObj.SetActive(true);
		tmpObj.transform.parent = kroplaOrigin.transform.parent;
		tmpObj.transform.localPosition = kroplaOrigin.transform.localPosition;
		
		kroplaSopel = tmpObj.GetComponent<WieliczkaKropla>();
		kroplaSopel.Initialize(this);
	}

	public int Level
	{
		get
		{
			return level;
		}
	}
	
	public void Initialize(int level, int id)
	{
		this.level = level;
		this.id = id;	
		
		// Shows only the first level segments: level 2 enables tankObj[0] and tankObj[1].
		for(int i = 0; i < tankObj.Length; i++)
		{
			if(level > i)
			{
				tankObj[i].SetActive(true);
			}
			else
			{
				tankObj[i].SetActive(false);
			}
		}
	}
	
	public void PlayFillUpSequence()
	{
		kroplaSopel.StartFallDown();
	}
	
	public void FillUp()
	{
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/kropla");
		
		// At level 5 only the sound plays; otherwise level 2 becomes 3 and tankObj[2] appears with
		// alpha 0.
		if(level < 5)
		{
			level++;			
			tankObj[level - 1].SetActive(true);
			tankObj[level - 1].GetComponent<Renderer>().material.color = new Color(1,1,1,0);
			AdventureManager.Instance.SetVariable(30335 + id, level);
		}
	}
	
	public void Clear()
	{
		if(level > 0)
		{
			StartCoroutine("ClearUp");
		}
	}
	
	public void PluskParticle(int param)
	{
		if(param == 1)
			waterPluskParticle.enableEmission = true;
		else
			waterPluskParticle.enableEmission = false;
	}

	private IEnumerator ClearUp()
	{
		float deltaTime = 0f;
		// Variable 2614+id holds 26 while draining and 5 after; level is zeroed only at the end,
		// so Level keeps its old value meanwhile.
		AdventureManager.Instance.SetVariable(2614 + id, 26);
		
		waterAnimation.Play("water_fall");
		waterParticle.enableEmission = true;
		waterSFX.Play();
		
		float timeNow = Time.realtimeSinceStartup;


		yield return new WaitForSeconds(0.1f);
		
		for(int i = level - 1; i >= 0; i--)
		{
			yield return new WaitForSeconds(0.1f);
			// The splash starts at the second segment from the top; with one segment that index
			// never occurs, so it starts after the loop.
			if(i == level - 2)
			{
				PluskParticle(1);
			}
			// Normalized start offset: the time since the previous step minus 0.2 s, about 0 for
			// the first segment and 0.1 for later ones.
			deltaTime = Time.realtimeSinceStartup - timeNow - 0.2f;
			timeNow = Time.realtimeSinceStartup;
			
			tankObj[i].GetComponent<Animator>().Play("tankClear", 0, deltaTime);
			yield return new WaitForSeconds(0.2f);			
			tankObj[i].SetActive(false);			
		}
		
		yield return new WaitForSeconds(0.1f);
		if(level == 1)
		{
			PluskParticle(1);
		}
		waterAnimation.Play("water_hide_2");
		waterParticle.enableEmission = false;
        waterSFX.Stop(true);

		yield return new WaitForSeconds(0.3f);
		PluskParticle(0);
		AdventureManager.Instance.SetVariable(2614 + id, 5);
		level = 0;
		AdventureManager.Instance.SetVariable(30335 + id, level);
	}
	
	public void PlayCatchAnimation()
	{
        catchUpAnimation.CrossFade("Catch", 0.1f);
		// Catch starts just past its beginning and is sampled at once; Idle follows when it ends.
		catchUpAnimation["Catch"].normalizedTime = Time.deltaTime;
		catchUpAnimation.Sample();
		catchUpAnimation.CrossFadeQueued("Idle", 0.1f);
	}	
}
