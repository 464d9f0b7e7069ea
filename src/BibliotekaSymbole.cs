/*
 * Runs a ten-symbol lighting puzzle. Clicking a symbol plays cutscene 50, or stores the click if a
 * cutscene is blocking. That cutscene's events come back through BibliotekaScene to OnClick, which
 * toggles the symbol's red light, and to CheckQuery, which replays a stored click. Each newly lit
 * symbol restarts a timer. Update then either clears all lights after resetTime or, once the five
 * symbols marked in goodPatern are lit and settled with no other settled symbol lit, runs
 * OnFinished, which sets variable 30223 to 2. Variable 30223 also gates input: 0 plays cutscene 3,
 * and 2 means solved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BibliotekaSymbole : MonoBehaviour
{
    /// <summary>
    /// A symbol's index in this list is its symbol index. It must line up with redSymbols,
    /// yellowSymbols and goodPatern, with at least ten entries in each.
    /// </summary>
    public List<BroadcastCollider> broadcastCollider;
    public GameObject[] redSymbols;
    public GameObject[] yellowSymbols;

    public float resetTime = 6f;
    
    private Symbol[] symbol;
    /// <summary>
    /// Symbol index that OnClick toggles when cutscene 50 fires its event.
    /// </summary>
    private int clickedId;
    /// <summary>
    /// Symbol clicked while a cutscene was blocking; -1 when none is stored.
    /// </summary>
    private int queryId;

    /// <summary>
    /// Seconds since the last symbol was lit, counted only while timer is true.
    /// </summary>
    private float time;
    private bool timer;
    private bool isPlaying;
    
    /// <summary>
    /// Five entries are true, matching the count of five that CheckSymbols requires.
    /// </summary>
    private bool[] goodPatern = new bool[] { true, true, true, false, true, false, true, false, false, false };
    
    public void Initialize()
    {
        isPlaying = true;

        symbol = new Symbol[10];

        for (int i = 0; i < symbol.Length; i++)
        {
            symbol[i] = new Symbol(redSymbols[i], yellowSymbols[i], this);

            broadcastCollider[i].Input += OnSymbolClick;
            broadcastCollider[i].cursor = AdventureItemHintIcon.Hand;
            broadcastCollider[i].GetComponent<Collider>().enabled = true;
        }

        // Already solved: the correct symbols show yellow and no collider accepts clicks.
        if (AdventureManager.Instance.GetVariable(30223) == 2)
        {
            for (int i = 0; i < symbol.Length; i++)
            {
                if (goodPatern[i]) symbol[i].SetOn();
                broadcastCollider[i].GetComponent<Collider>().enabled = false;
            }
        }
    }

    private void PlayOnClickCutscene(int id)
    {
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            // Cursor blocking is switched off for cutscene 50 and switched back on by
            // HandleCutFinished when it ends.
            CutsceneManager.Instance.cutscenesBlockCursor = false;
			clickedId = id;
            queryId = -1;

            RootCutscene cut = CutsceneManager.Instance.PlayCutscene(50);
            cut.Finished += HandleCutFinished;
        }
        else // zapisz input gracza, uruchom po zakończeniu cuta
        {
            // Only the latest blocked click is kept; an earlier one is overwritten.
            queryId = id;
        }
    }

    private void HandleCutFinished(Cutscene cut)
    {
        cut.Finished -= HandleCutFinished;
        CutsceneManager.Instance.cutscenesBlockCursor = true;
    }

    public void OnClick()
   {
        symbol[clickedId].OnClick();
   }

    public void CheckQuery()
    {
        // A stored click for the symbol just toggled is not replayed. A replay sets clickedId
        // first, so the queued cutscene 50 acts on the stored symbol.
        if (queryId != -1 && isPlaying && (clickedId != queryId)) // jesli mamy zapisany input gracza
        {
            clickedId = queryId;
            queryId = -1;
            CutsceneManager.Instance.QueueCutscene(50);
        }
    }

    public void OnSymbolClick(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            // While 30223 is 0, a click only plays cutscene 3, and does nothing if a cutscene is
            // blocking.
            if (AdventureManager.Instance.GetVariable(30223) == 0 && AdventureScene.Instance.CanPlayCutscene)
            {
                CutsceneManager.Instance.PlayCutscene( 3 );
            }

            if (AdventureManager.Instance.GetVariable(30223) != 0)
            {
                if (AdventureManager.Instance.GetVariable(30223) != 2)

                {
                    PlayOnClickCutscene(this.broadcastCollider.IndexOf(broadcastCollider));
                }
                else
                {
                    // Once solved, a click runs the cutscene 51 check and then plays cutscene 49.
                    if (!AdventureScene.Instance.CanPlayCutscene) return;
					if(AdventureManager.Instance.GetVariable(30228) == 1)
					{
						CutsceneManager.Instance.PlayCutsceneChecked(51, true);
					}
					
                    CutsceneManager.Instance.PlayCutscene(49);
                }
            }
        }
    }

    /// <summary>
    /// Plays each lit symbol's red clip backwards at reduced speed and locks the puzzle. After
    /// 10/16 s (0.625 s), it swaps the lit symbols to yellow and disables every collider.
    /// </summary>
    private IEnumerator OnFinished()
    {
        for (int i = 0; i < symbol.Length; i++)
        {
            symbol[i].Correct();
        }

        CutsceneManager.Instance.PlayCutsceneChecked(5, true);
        
        AdventureManager.Instance.SetVariable(30223, 2);

        // Clearing timer and isPlaying stops Update, so CheckSymbols cannot start this coroutine a
        // second time.
        timer = false;
		isPlaying = false;

        yield return new WaitForSeconds(10F/16F);

        for (int i = 0; i < symbol.Length; i++)
        {
            symbol[i].OnFinished();
            broadcastCollider[i].GetComponent<Collider>().enabled = false;
        }
    }
    
    public void Update () 
    {
        if (IsPlaying && timer)
        {
            time += Time.deltaTime;

            // Example: with resetTime 6, a symbol lit at time 0 with no further lights puts every
            // symbol out when time reaches 6. Each new light calls ResetTimer and restarts the
            // count from zero.
            if (time >= resetTime)
            {
                ResetSymbols();
            }
            else
            {
                CheckSymbols();
            }
        }
    }

    private void ResetSymbols()
    {
        for (int i = 0; i < symbol.Length; i++)
        {
            // Hide(false) skips the per-symbol sound, so one off sound plays below instead.
            symbol[i].Hide(false);
        }

        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wylacz");

        // The timer stops here, so CheckSymbols does not run again until a symbol is lit.
        timer = false;
    }

    private void CheckSymbols()
    {
        int goodCount = 0;

        for (int i = 0; i < symbol.Length; i++)
        {
            // Symbols whose red clip is still playing are skipped, so a symbol counts only once
            // its animation has ended. A settled wrong symbol ends the check at once.
            if (symbol[i].IsSelected && !symbol[i].IsPlaying)
            {
                if (!goodPatern[i])
                {
                    return;
                }

                goodCount++;
            } 
        }

        if (goodCount == 5)
        {
            StartCoroutine("OnFinished");
        }
    }

    public void ResetTimer()
    {
        time = 0f;
        timer = true;
    }

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }

    /// <summary>
    /// Holds one symbol's red highlight and yellow solved marker. selected follows the player's
    /// toggle, separately from whether the red clip is still running.
    /// </summary>
    private class Symbol
    {
        private GameObject red;
        private GameObject yellow;
        private BibliotekaSymbole parent;
        private bool selected;

        public Symbol( GameObject red, GameObject yellow, BibliotekaSymbole parent )
        {
            this.red = red;
            this.yellow = yellow;
            this.parent = parent;

            Reset();
        }

        public void Reset()
        {
            red.SetActive( false );
            yellow.SetActive( false );
            selected = false;
        }

        public void SetOn()
        {
            yellow.SetActive( true );
        }

        public void OnClick()
        {
            if (!selected)
            {
                red.SetActive( true );

                red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].speed = 1.0f;
                // A clip that is already running, such as a reverse fade, is not restarted; it
                // only has its speed set forward and plays on from where it is.
                if (!red.GetComponent<Animation>().isPlaying)
                {
                    red.GetComponent<Animation>().Play();
                    red.GetComponent<Animation>().Sample();
                }

                selected = true;

                parent.ResetTimer();

                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wlacz");
            }
            else
            {
                Hide( true );
            }
        }

        public void Hide(bool playSound = true)
        {
            if (selected)
            {
                red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].speed = -1.0f;
                // When not running, the clip starts at its end so the negative speed plays it back
                // to the start; a running clip just turns around in place.
                if (!red.GetComponent<Animation>().isPlaying)
                {
                    red.GetComponent<Animation>().Play();
                    red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].time = red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].length;
                    red.GetComponent<Animation>().Sample();
                }

                selected = false;

                if (playSound)
                {
                    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wylacz");
                }
            }
        }

        public void Correct()
        {
            if (selected)
            {
                // Restarts the red clip from its end at speed -0.4, even if it is running.
                red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].speed = -0.4f;
                red.GetComponent<Animation>().Play();
                red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].time = red.GetComponent<Animation>()[red.GetComponent<Animation>().clip.name].length;
                red.GetComponent<Animation>().Sample();
            }
        }

        public void OnFinished()
        {
            if (selected)
            {
                red.SetActive( false );

                yellow.SetActive( true );

                // Yellow fades in at speed 0.4, the same rate at which Correct fades red out.
                yellow.GetComponent<Animation>()[yellow.GetComponent<Animation>().clip.name].speed = 0.4f;
                yellow.GetComponent<Animation>().Play();
                yellow.GetComponent<Animation>().Sample();
            }
        }

        public bool IsSelected
        {
            get
            {
                return selected;
            }
        }

        /// <summary>
        /// Reports the red clip's playback; CheckSymbols uses it to wait for animations to settle.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return red.GetComponent<Animation>().isPlaying;
            }
        }
    }
}
