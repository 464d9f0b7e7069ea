/*
 * Tracks which of five songs the singer owns, indexed by the WyspaPogoda value. It also tracks the
 * current song and the last one given. Every change is mirrored into adventure variables 30322 to
 * 30329, and RestoreMusics rebuilds the fields from those variables on initialize. Separately, the
 * singer's idle animations chain into each other through clip-finished events.
 */
using UnityEngine;

public class DivaNPC : AdventureNPC
{
	public SoundPlayer Purr1;

	public SoundPlayer Purr2;

	public SoundPlayer Purr3;

	private const int _MAX_MUSICS = 5;

	private int m_MusicsNo = 1;

	/// <summary>
	/// Starting values (only song 3 owned, current song 3, count 1) are replaced by RestoreMusics
	/// during OnInitialize.
	/// </summary>
	private bool[] m_Musics = new bool[] { false, false, false, true, false };

	private int m_CurrentMusic = 3;

	private int m_LastGivenMusic = -1;

	protected override void Awake()
	{
		base.Awake();
		AnimationHandler animationHandler = base.GetComponent<AnimationHandler>();
		// At normalized time 1 each idle clip calls the matching OnIdle handler, which starts the
		// next random idle.
		animationHandler.BuildOnFinishedEvent("Idle1", "OnIdle1Finished", 1f);
		animationHandler.BuildOnFinishedEvent("Idle2", "OnIdle2Finished", 1f);
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
		this.RestoreMusics();
	}

	public int GetLastGivenMusic()
	{
		return this.m_LastGivenMusic;
	}

	public int GetMusicsNo()
	{
		return this.m_MusicsNo;
	}

	public void OnMusicGivenToDiva(WyspaPogoda pogoda)
	{
		int music = (int)pogoda;
		// A song already owned is ignored, so the count grows only for new songs. Example: given
		// song 0 first, 30325 becomes 1, last given becomes 0 (stored in 30324), and the count
		// goes from 1 to 2 (stored in 30322).
		if (!this.m_Musics[music])
		{
			this.m_Musics[music] = true;
			if (music == 0)
			{
				AdventureManager.Instance.SetVariable(30325, 1);
			}
			else if (music == 1)
			{
				AdventureManager.Instance.SetVariable(30326, 1);
			}
			else if (music == 2)
			{
				AdventureManager.Instance.SetVariable(30327, 1);
			}
			else if (music == 3)
			{
				AdventureManager.Instance.SetVariable(30328, 1);
			}
			else if (music == 4)
			{
				AdventureManager.Instance.SetVariable(30329, 1);
			}
			this.m_LastGivenMusic = music;
			AdventureManager.Instance.SetVariable(30324, this.m_LastGivenMusic);
			this.m_MusicsNo++;
			AdventureManager.Instance.SetVariable(30322, this.m_MusicsNo);
		}
	}

	/// <summary>
	/// Searches forward from the song after the current one, wrapping from 4 to 0, and returns the
	/// first owned index. Example: current 3 with songs 1 and 3 owned tries 4, then 0, then returns
	/// 1. If only the current song is owned, it returns that song.
	/// </summary>
	public int DetermineNextMusic()
	{
		int nextMusic = this.m_CurrentMusic + 1;
		for (int i = 0; i < 5; i++)
		{
			if (nextMusic >= 5)
			{
				nextMusic = 0;
			}
			if (this.m_Musics[nextMusic])
			{
				break;
			}
			nextMusic++;
		}
		return nextMusic;
	}

	/// <summary>
	/// Uses the same cyclic search as DetermineNextMusic but stores the result; unlike
	/// ChangeToLastGivenMusic, it does not write 30323.
	/// </summary>
	public void ChangeToNextMusic()
	{
		int nextMusic = this.m_CurrentMusic + 1;
		for (int i = 0; i < 5; i++)
		{
			if (nextMusic >= 5)
			{
				nextMusic = 0;
			}
			if (this.m_Musics[nextMusic])
			{
				break;
			}
			nextMusic++;
		}
		this.m_CurrentMusic = nextMusic;
	}

	public void ChangeToLastGivenMusic()
	{
		// Switches only when the last given song is owned, and then stores it in 30323.
		if (this.m_Musics[this.m_LastGivenMusic])
		{
			this.m_CurrentMusic = this.m_LastGivenMusic;
			AdventureManager.Instance.SetVariable(30323, this.m_CurrentMusic);
		}
	}

	public int GetCurrentMusic()
	{
		return this.m_CurrentMusic;
	}

	private void PlayRandomIdle(int which2)
	{
		// Range(0, 2) with int arguments yields 0 or 1, so each idle is picked half the time.
		int num = UnityEngine.Random.Range(0, 2);
		AnimationHandler animationHandler = base.GetComponent<AnimationHandler>();
		// While WolanieOKartki is playing, no idle is started, so that clip is not cut off.
		if (animationHandler.IsClipPlaying("WolanieOKartki"))
		{
			return;
		}
		if (num == 0)
		{
			animationHandler.CrossFadeToClip("Idle1", 1f);
		}
		else
		{
			animationHandler.CrossFadeToClip("Idle2", 1f);
		}
	}

	public void OnIdle1Finished()
	{
		this.PlayRandomIdle(1);
	}

	public void OnIdle2Finished()
	{
		this.PlayRandomIdle(0);
	}

	private void RestoreMusics()
	{
		// A flag variable counts as owned only when it equals 1; any other value clears that song.
		this.m_MusicsNo = AdventureManager.Instance.GetVariable(30322);
		this.m_CurrentMusic = AdventureManager.Instance.GetVariable(30323);
		this.m_LastGivenMusic = AdventureManager.Instance.GetVariable(30324);
		int num = AdventureManager.Instance.GetVariable(30325);
		this.m_Musics[0] = (num == 1);
		num = AdventureManager.Instance.GetVariable(30326);
		this.m_Musics[1] = (num == 1);
		num = AdventureManager.Instance.GetVariable(30327);
		this.m_Musics[2] = (num == 1);
		num = AdventureManager.Instance.GetVariable(30328);
		this.m_Musics[3] = (num == 1);
		num = AdventureManager.Instance.GetVariable(30329);
		this.m_Musics[4] = (num == 1);
	}
}
