/*
 * Plays the takes one after another, each with its own root object, Animation, camera and
 * materials that can fade. Update watches the current AnimationState. Once it enters the last
 * blendMargin seconds, Update starts the next take underneath and fades the current take's
 * materials out. When the current state stops playing, Update hands over to the next take and
 * hides the old root. globalTime adds up the finished takes minus their overlap, so the music
 * position and the timer run on without a jump. After the last take everything wraps to take 0 and
 * the music restarts.
 */
using UnityEngine;
using System;

public class CutsceneController : MonoBehaviour
{
    public Take[] takes;
    /// <summary>
    /// Seconds of overlap between takes; a finished take adds its length minus this to globalTime,
    /// e.g. a 5 s take with 0.2 adds 4.8.
    /// </summary>
    public float blendMargin = 0.2f;
    public int startTake = 0;

    [NonSerialized]
    public int currentTake = -1;

    [NonSerialized]
    public AnimationState state;

    [NonSerialized]
    public float globalTime;

    private AudioSource musicAudio;

    public TapToSkip tapToSkip = null;

    int nextTake;
    /// <summary>
    /// Becomes 1 once the crossfade of the current take has begun, so the next take is launched
    /// only once per overlap.
    /// </summary>
    int blendState = 0;
    /// <summary>
    /// Length of the outgoing take, added to globalTime at handover.
    /// </summary>
    float lastStateLen;
    AnimationState nextState;

    Color clr_white = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Its alpha drives the fade-out of the current take's materials.
    /// </summary>
    Color color = new Color(1f, 1f, 1f, 1f);
    Color nextColor = new Color(1f, 1f, 1f, 1f);

    void Start()
	{
        // The AudioSource is optional; every use checks for null.
        musicAudio = GetComponent<AudioSource>();

        if (musicAudio != null) {
			musicAudio.Play();
		}

        rcTimer = new Rect(Screen.width - 80, 10, 80, 30);

        globalTime = 0;

        // Hides all roots, then sets currentTake one below startTake so NextTake's increment lands
        // on it; state is still null, so NextTake skips the globalTime advance.
        DeactivateAll();
        currentTake = startTake - 1;
        NextTake();

        // Update adds deltaTime before it reads totalTime, so after the first frame totalTime is
        // close to state.time.
        totalTime = state.time - Time.deltaTime;
    }


    void DeactivateAll()
    {
        for(int i=0; i < takes.Length; i++)
        {
            // Turning off playAutomatically keeps an activated root from starting its clip by
            // itself; clips are started explicitly here.
            takes[i].animtionObject.playAutomatically = false;
            takes[i].root.SetActive( false );
        }
    }

    void Activate(int take)
    {
        Debug.Log("Activate "+take);

        takes[take].root.SetActive(true);

        for (int i = 0; i < takes[take].materials.Length; i++)
        {
            // Makes the materials opaque white again, since an earlier fade leaves their alpha
            // near zero.
            takes[take].materials[i].color = clr_white;
        }
    }

    void Deactivate(int take)
    {
        Debug.Log("Deactivate " + take);

        takes[take].root.SetActive(false);
    }

    public void NextTake()
    {
        // Advances globalTime past the finished take and seeks the music there, e.g. a 6 s take
        // with a 0.2 margin moves it from 0 to 5.8.
        if (currentTake>=0 && state!=null )
        {
            globalTime += state.length - blendMargin;

            Deactivate( currentTake );
            if (musicAudio != null) {
                musicAudio.time = globalTime;
            }
        }
        currentTake++;
        // Past the last take it wraps to 0, and the music and globalTime restart together.
        if(currentTake == takes.Length )
        {
            if(musicAudio!=null)
            {
                musicAudio.Stop();
                musicAudio.Play();
            }

            globalTime = 0;
            currentTake = 0;
        }
        Activate( currentTake );
        // The state is looked up by animationName; Update polls it every frame.
        state = takes[ currentTake ].animtionObject[ takes[currentTake].animationName ];
        takes[currentTake].animtionObject.Play( takes[ currentTake ].animationName  );
    }


    [NonSerialized]
    public float currentTime;
    void Update()
    {
        totalTime += Time.deltaTime;

        if (state!=null)
        {
            if(state.enabled)
            {
                // Only inside the final blendMargin seconds of the take.
                if(state.time>state.length-blendMargin)
                {
                    if(blendState==0)
                    {
                        blendState = 1;
                        nextTake = (currentTake + 1) % takes.Length;
                        Activate( nextTake );
                        lastStateLen = state.length;
                        nextState = takes[ nextTake ].animtionObject[ takes[nextTake].animationName ];
                        takes[nextTake].animtionObject.Play( takes[nextTake].animationName );
                        // The incoming clip starts ahead by as much as the wall clock has run past
                        // cutscene time, e.g. totalTime 5.9, globalTime 0 and state.time 5.85 give
                        // 0.05.
                        float startOffset = totalTime - (globalTime + state.time);
                        Debug.Log(startOffset);
                        nextState.time = startOffset;
                        // The outgoing camera draws over the incoming one while its materials
                        // fade.
                        takes[currentTake].cam.depth = 1;
                        takes[nextTake].cam.depth = -1;
                    }
                    // Alpha falls linearly over the margin: with 0.2 s margin and 0.1 s left it is
                    // 0.5.
                    color.a = (state.length-state.time)/blendMargin;
                    nextColor.a = 1f - color.a;

                    for(int i = 0; i < takes[currentTake].materials.Length; i++)
                    {
                        takes[currentTake].materials[i].color = color;
                    }
                }
                else
                {
                    // Cleared whenever the time leaves the overlap window, so the next take's end
                    // can blend again.
                    blendState = 0;
                }
            }else
            {
                // The outgoing clip has stopped. If the next take wrapped to 0, music, globalTime
                // and totalTime restart; otherwise globalTime advances by the old take's length minus
                // the margin.
                if(nextTake==0)
                {
                    if(musicAudio!=null)
                    {
                        musicAudio.Stop();
                        musicAudio.Play();
                    }

                    globalTime = 0;
                    totalTime = nextState.time;
                }
                else
                {
                    globalTime += lastStateLen - blendMargin;
                }
                blendState = 0;
                Deactivate( currentTake );
                currentTake = nextTake;
                state = nextState;

                for (int i = 0; i < takes[currentTake].materials.Length; i++)
                {
                    takes[currentTake].materials[i].color = clr_white;
                }
            }
        }


        // Tab skips: it stops the current clip, moves on and resets totalTime to cutscene time so
        // the Total readout matches.
        if(Input.GetKeyDown(KeyCode.Tab))
        {
            if (state!=null && state.enabled)
            {
                takes[currentTake].animtionObject.Stop();
            }
            NextTake();

            totalTime = globalTime;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            // S slows time to a tenth.
            Time.timeScale = 0.1f;
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            Time.timeScale = 1.0f;
        }

        // Space switches between normal and tenfold speed, on key down and again on key up.
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyDown(KeyCode.Space))
        {
            if (Time.timeScale>9f)
            {
                Time.timeScale = 1f;
            }
            else 
            {
                Time.timeScale = 10f;
            }
        }
    }

    Rect rcTimer;
    string timeStr = string.Empty;
    float totalTime;

    void OnGUI()
    {
        // The rectangle is rebuilt every call, so it follows changes in screen width.
        rcTimer.Set(Screen.width - 120, 10, 120, 50);

        // Outside a playing state currentTime keeps its last value, so the readout holds still
        // during a handover.
        if (state!=null && state.enabled)
        {
            currentTime = globalTime + state.time;
        }

        timeStr = "Time: " + currentTime.ToString("0.0000")+"\nTotal: "+totalTime.ToString("0.0000");
        GUI.color = Color.blue;
        GUI.Label(rcTimer, timeStr);
        // The text is drawn twice: blue, then gray 2 px down and right.
        rcTimer.x += 2;
        rcTimer.y += 2;
        GUI.color = Color.gray;
        GUI.Label(rcTimer, timeStr);
    }

}
