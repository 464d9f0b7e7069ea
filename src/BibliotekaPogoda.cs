/*
 * Drives the weather animations that accompany page turns. PlayWeather starts one Weather entry.
 * ChangeWeather makes the current entry play its end clip and records the next id. WeatherFinished
 * is called back by the ending entry: it starts the recorded weather, or, if none is pending,
 * clears ksiegaData.isAnimationPlaying and reports the end. Each Weather entry runs its own state
 * machine (Start, Idle, End, Finished, None) on a timeLeft countdown, and while idle it spawns
 * drop objects about every freq seconds. PlayWeather and ChangeWeather also set the book countdown
 * in BibliotekaKsiegi.
 */
using UnityEngine;
using System.Collections.Generic;

public class BibliotekaPogoda : MonoBehaviour
{
    public Weather[] weather;
    public KsiegaData ksiegaData;
    public BibliotekaKsiegi ksiegi;

    /// <summary>
    /// Index in weather of the weather being shown. It is -1 until the first PlayWeather, so
    /// ChangeWeather and Finish need PlayWeather to have run first.
    /// </summary>
    public int curr_index = -1;
    /// <summary>
    /// Weather to start when the current one ends; equal to curr_index when nothing is pending.
    /// </summary>
    private int next_index = -1;

    public void Initialize()
    {
        for( int i = 0; i < weather.Length; i++ )
        {
            weather[i].Initialize();
        }
    }

    /// <summary>
    /// Starts weather id at once without ending the previous one, and arms the book countdown. The
    /// private overload below serves the chained start from WeatherFinished and leaves the
    /// countdown alone.
    /// </summary>
    public void PlayWeather( int id, float waitTime )
    {
        ksiegi.waitTime = waitTime;

        curr_index = id;
        next_index = id;
        weather[id].PlayWeather();

        ksiegaData.isAnimationPlaying = true;

    }

    private void PlayWeather( int id )
    {
        curr_index = id;
        next_index = id;
        weather[id].PlayWeather();

        ksiegaData.isAnimationPlaying = true;

    }

    public void ChangeWeather( int id, float waitTime )
    {
        // A request for the weather already shown does nothing, including no change to the
        // countdown.
        if( id != curr_index )
        {
            // The countdown is 0.5 s longer than the one PlayWeather sets for the same waitTime.
            ksiegi.waitTime = waitTime + 0.5f;

            weather[curr_index].ForceFinish();
            next_index = id;
        }

    }

    /// <summary>
    /// Called by a Weather entry when the time for its end clip has run out.
    /// </summary>
    public void WeatherFinished()
    {
        if( next_index != curr_index )
        {
            PlayWeather( next_index );
        }
        else
        {
            // koniec animacji! jest git
            ksiegaData.isAnimationPlaying = false;
            ksiegaData.AnimationFinished();
        }
    }

    /// <summary>
    /// Ends the current weather with no successor. Resetting next_index to curr_index cancels any
    /// pending change, so WeatherFinished takes its final branch and notifies ksiegaData.
    /// </summary>
    public void Finish()
    {
        weather[curr_index].ForceFinish();
        next_index = curr_index;
    }

    private enum WeatherType
    {
        Rain = 0,
        Storm = 1,
        Sun = 3,
        Fog = 4,
        Snow = 5,
        Wind = 6
    }

    public void Update()
    {
        for( int i = 0; i < weather.Length; i++ )
        {
            weather[i].Update();
        }
    }

    [System.Serializable]
    public class Weather
    {
        private State _state;
        public State state { get { return _state; } }

        public GameObject[] dropObj;
        public GameObject parent;
        public BibliotekaPogoda main;
        public float freq;
        public bool randomDrop;
        /// <summary>
        /// Set to true in Initialize only when dropObj is non-empty.
        /// </summary>
        private bool canDrop;

        public AnimationClip[] animationClip;
        /// <summary>
        /// Indices into dropObj whose drop animation is still running.
        /// </summary>
        private List<int> activeDropObjs;
        /// <summary>
        /// Seconds until the next drop; a value below zero starts one.
        /// </summary>
        private float randomTime;
        /// <summary>
        /// Index dropped most recently; random mode avoids picking it twice in a row.
        /// </summary>
        private int lastId;
        private float timeLeft = -1f;
        /// <summary>
        /// Playback speed for the start and end clips. timeLeft divides clip length by it, so a 3 s
        /// clip at speed 2 lasts 1.5 s.
        /// </summary>
        private float animSpeed = 2f;

        public void Initialize()
        {
            activeDropObjs = new List<int>();
            lastId = -1;
            randomTime = 0f;
            timeLeft = -1f;
            parent.SetActive( false );
            _state = State.None;

            if( dropObj.Length > 0 )
            {
                canDrop = true;
            }
        }

        public void Update()
        {
            if( state == State.Idle )
            {
                if( canDrop && freq > 0f )
                {
                    if( randomTime < 0f ) // odpalamy nów dropa
                    {
                        if( !randomDrop ) // kolejny spadający
                        {
                            for( int i = 0; i < dropObj.Length; i++ )
                            {
                                if( activeDropObjs.Contains( i ) ) continue;
                                DropObj( i );
                                break;
                            }

                        }
                        else // losowe
                        {
                            // Drops start only while at least one index in dropObj is not active.
                            var availableDrops = dropObj.Length > activeDropObjs.Count;
                            
                            if( availableDrops )
                            {
                                int rdm = -1;
                                
                                // With one free index left, it is found directly. If that index
                                // were also lastId, the random loop below would never end.
                                if( activeDropObjs.Count == dropObj.Length - 1 ) // mniej ramdomowe, po prostu odpalić jedyne dostepne dropa
                                {
                                    for( int i = 0; i < dropObj.Length; i++ )
                                    {
                                        if( !activeDropObjs.Contains( i ) )
                                        {
                                            rdm = i;
                                            break;
                                        }
                                    }
                                }
                                else // normalnie losujemy dropa nie z listy aktywnych dropów i z wyłączeniem przypadkowo wylosowanego ostatnio
                                {
                                    // Redraws until the index is neither active nor lastId. With
                                    // two or more free indices, at least one differs from lastId,
                                    // so the loop ends.
                                    do
                                    {
                                        rdm = Random.Range( 0, dropObj.Length );
                                    }
                                    while( activeDropObjs.Contains( rdm ) || rdm == lastId );
                                }

                                if( rdm != -1 ) DropObj( rdm );
                            }

                        }

                        // The next interval is freq plus up to ±20 %; freq 5 gives a value between
                        // 4 and 6 seconds.
                        randomTime = Random.Range( -freq * 0.2f, freq * 0.2f ) + freq;

                    }
                    else
                    {
                        randomTime -= Time.deltaTime;
                    }

                    // Drops whose animation has stopped are hidden and released so they can be
                    // picked again.
                    for( int i = 0; i < activeDropObjs.Count; i++ )
                    {
                        if( !dropObj[activeDropObjs[i]].GetComponent<Animation>().isPlaying )
                        {
                            dropObj[activeDropObjs[i]].SetActive( false );
                            activeDropObjs.Remove( activeDropObjs[i] );
                        }
                    }
                }
            }

            // timeLeft runs in every state except None. When it falls below zero, Start moves to
            // Idle, End reports to the parent, and Finished hides the object. Idle has no branch
            // here, so it lasts until ForceFinish.
            if( state != State.None )
            {
                timeLeft -= Time.deltaTime;
                if( timeLeft < 0f )
                {
                    if( state == State.End )
                    {
                        WeatherFinished();
                    }
                    else if( state == State.Finished )
                    {
                        Hide();
                    }
                    else if( state == State.Start ) // inaczej przechodzimy do idla
                    {
                        PlayIdleClip();
                    }

                }

            }


        }

        /// <summary>
        /// Marks index i active, moves it to a random x within ±0.08 while keeping its y and z,
        /// shows it and plays one of its clips picked at random.
        /// </summary>
        private void DropObj( int i )
        {
            lastId = i;
            activeDropObjs.Add( i );

            dropObj[i].transform.localPosition = new Vector3( Random.Range( -0.08f, 0.08f ), dropObj[i].transform.localPosition.y ,dropObj[i].transform.localPosition.z );

            dropObj[i].SetActive( true );

            int animNum = 0;
            if( dropObj[i].GetComponent<Animation>().GetClipCount() > 1 )
            {
                animNum = Random.Range( 0, dropObj[i].GetComponent<Animation>().GetClipCount() );
            }

            // The chosen clip is found by counting through the component's states until animNum is
            // reached.
            int k = 0;
            foreach( AnimationState a in dropObj[i].GetComponent<Animation>() )
            {
                if( k == animNum )
                {
                    dropObj[i].GetComponent<Animation>().Play( a.name );
                    break;
                }
                k++;
            }
        }

        /// <summary>
        /// Restarts from Start: hides all drops, shows parent and plays the start clip at
        /// animSpeed. timeLeft is that clip's length divided by animSpeed.
        /// </summary>
        public void PlayWeather()
        {
            _state = State.Start;

            for( int i = 0; i < dropObj.Length; i++ )
            {
                dropObj[i].SetActive( false );
            }
            
            activeDropObjs.Clear();

            parent.SetActive( true );
            parent.GetComponent<Animation>().Play( animationClip[(int)state].name );
            parent.GetComponent<Animation>()[animationClip[(int)state].name].speed = animSpeed;
            parent.GetComponent<Animation>().Sample();
            timeLeft = parent.GetComponent<Animation>()[animationClip[0].name].length * (1f / animSpeed);

            if( canDrop && freq > 0f )
            {
                // The first drop comes after a fifth of freq instead of a full interval. Because
                // randomTime counts down only in Idle, this delay is counted from when the idle
                // clip begins.
                randomTime = freq * 0.2f; 
            }
        }

        /// <summary>
        /// Cross-fades into the idle clip without setting timeLeft, so the entry stays in Idle
        /// until ForceFinish.
        /// </summary>
        private void PlayIdleClip()
        {
            _state = State.Idle;

            parent.GetComponent<Animation>().CrossFade( animationClip[(int)state].name );
        }

        /// <summary>
        /// Repeated calls while already ending are ignored, so the end clip is not restarted and
        /// timeLeft is not extended.
        /// </summary>
        public void ForceFinish()
        {
            if( _state == State.End )
            {
                return;
            }

            _state = State.End;

            parent.GetComponent<Animation>()[animationClip[(int)state].name].speed = animSpeed;
            parent.GetComponent<Animation>().CrossFade( animationClip[(int)state].name );
            timeLeft = parent.GetComponent<Animation>()[animationClip[(int)state].name].length * (1f / animSpeed);
        }

        /// <summary>
        /// The parent is notified before the state changes, so a chained weather starts at once.
        /// This entry then waits one more second in Finished before it is hidden.
        /// </summary>
        private void WeatherFinished()
        {
            main.WeatherFinished();
            _state = State.Finished;
            timeLeft = 1f;
        }

        public void Hide()
        {
            _state = State.None;
            parent.SetActive( false );
        }

        /// <summary>
        /// The numeric values of Start, Idle and End index animationClip, so the clip array needs
        /// these three in this order.
        /// </summary>
        public enum State
        {
            Start,
            Idle,
            End,
            None,
            Finished
        }
    }
}
