/*
 * Wraps an Animation component to play clips forward or backward, pause and resume, cross-fade,
 * and attach animation events. Awake records each clip's original speed and a per-clip direction,
 * and direction changes are later computed from those records. One current clip name is tracked;
 * the pause, speed and time helpers act on that clip only. Those helpers do nothing or return 0
 * while no clip has been played or set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationHandler : MonoBehaviour
{
	public Animation HandledAnimation;

    public const float DIRECTION_FORWARD = 1.0f;
    public const float DIRECTION_BACKWARD = -1.0f;

    private Dictionary<string, float> m_OriginalSpeeds = new Dictionary<string, float>();
    private Dictionary<string, float> m_CurrentClipsDirections = new Dictionary<string, float>();
	public float ClipsSpeedMultiplier = 1.0f;

    protected string m_CurrentClipName = string.Empty;

    private float m_fPausedClipOriginalSpeed = 0.0f;
    private bool m_IsPaused = false;

    public virtual void Awake()
    {
        // Records original speeds once per clip name, skipping duplicates with a warning, and
        // applies ClipsSpeedMultiplier to each clip's speed.
        foreach (AnimationState State in HandledAnimation)
        {
            if (m_OriginalSpeeds.ContainsKey(State.name))
            {
                Debug.LogWarning("GameObject '" + this.gameObject.name + "' has duplicated clip '" + State.name + "' in Animation component.");
                continue;
            }

            m_OriginalSpeeds.Add(State.name, State.speed);
            m_CurrentClipsDirections.Add(State.name, DIRECTION_FORWARD);

            ResetClipSpeed(State.name);
        }
    }


    protected float GetClipSpeed( string ClipName )
    {
        Animation FlyCombAnimation = GetComponent<Animation>();
        return FlyCombAnimation[ClipName].speed;
    }
    
    protected void SetClipSpeed( string ClipName, float speed )
    {
        Animation FlyCombAnimation = GetComponent<Animation>();
        FlyCombAnimation[ClipName].speed = speed;
    }


	protected float GetClipTime( string ClipName )
	{
		Animation FlyCombAnimation = GetComponent<Animation>();
		return FlyCombAnimation[ClipName].time;
	}

	protected void SetClipTime( string ClipName, float time )
	{
		Animation FlyCombAnimation = GetComponent<Animation>();
		FlyCombAnimation[ClipName].time = time;
	}



    public string GetCurrentClipName()
    {
        return m_CurrentClipName;
    }

    public void SetCurrentClipName( string ClipName )
    {
        m_CurrentClipName = ClipName;
    }




    public float GetCurrentClipSpeed()
    {
        if (m_CurrentClipName != string.Empty)
        {
            return GetClipSpeed(m_CurrentClipName);
        }

        return 0.0f;
    }
    public void SetCurrentClipSpeed(float speed)
    {
        if (m_CurrentClipName != string.Empty)
        {
            SetClipSpeed(m_CurrentClipName, speed);
        }
    }

	public float GetCurrentClipTime()
	{
		if (m_CurrentClipName != string.Empty)
		{
			return GetClipTime(m_CurrentClipName);
		}
		
		return 0.0f;
	}
	public void SetCurrentClipTime( float time )
	{
		if (m_CurrentClipName != string.Empty)
		{
			SetClipTime( m_CurrentClipName, time );
		}
	}


    public bool IsPaused()
    {
        return m_IsPaused;
    }

    public virtual void Pause()
    {
        // Pausing sets the speed to 0 and keeps the old speed; Resume restores it. A second Pause
        // while paused does nothing, so the saved speed is not overwritten with 0.
        if ( !IsPaused() && IsPlaying() )
        {
            m_IsPaused = true;
            m_fPausedClipOriginalSpeed = GetCurrentClipSpeed();
            SetCurrentClipSpeed(0.0f);
        }
    }

    public virtual void Resume()
    {
        if ( IsPaused() )
        {
            SetCurrentClipSpeed(m_fPausedClipOriginalSpeed);
            m_IsPaused = false;
        }
    }



    public virtual void PlayClipForward(string ClipName)
    {
        PlayClip(ClipName, DIRECTION_FORWARD);
    }

    public virtual void PlayClipBackward(string ClipName)
    {
        PlayClip(ClipName, DIRECTION_BACKWARD);
    }

    public virtual void PlayClip(string ClipName)
    {
        PlayClip(ClipName, DIRECTION_FORWARD);
    }

    public virtual void PlayClip(string ClipName, float direction)
    {
        m_CurrentClipName = ClipName;
        m_IsPaused = false;

        Animation AnimationComp = GetComponent<Animation>();

		// Stops every clip, then resets this one to its direction before playing. For example,
		// original speed 1, multiplier 2 and backward gives speed -2, starting at the clip's end.
		AnimationComp.Stop();

        ResetClip(ClipName, direction);

        HandledAnimation.Play(ClipName);
    }

    public virtual void CrossFadeToClip(string ClipName, float fadeLength = 1.0f)
    {
        m_CurrentClipName = ClipName;

        Animation AnimationComp = GetComponent<Animation>();

        ResetClip(ClipName, DIRECTION_FORWARD);

        AnimationComp.CrossFade(ClipName, fadeLength);
    }

	public virtual void CrossFadeToClip2( string ClipName )
	{
		m_CurrentClipName = ClipName;

		Animation AnimationComp = GetComponent<Animation>();

		// Unlike CrossFadeToClip, this keeps the clip's current time and speed.
		AnimationComp.CrossFade(ClipName);
	}

	public virtual void CrossFadeToClip2( string ClipName, float fTime )
	{
		m_CurrentClipName = ClipName;
		
		Animation AnimationComp = GetComponent<Animation>();
		
		AnimationComp.CrossFade(ClipName, fTime);
	}

    /// <summary>
    /// Sets speed to direction × original speed × multiplier, places time at the start or end, and
    /// samples that pose at once so the first rendered frame is correct.
    /// </summary>
    private void ResetClip(string ClipName, float direction)
    {
        Animation AnimationComp = GetComponent<Animation>();

        float originalSpeed = GetClipOriginalSpeed(ClipName);

        AnimationComp[ClipName].speed = direction * originalSpeed * ClipsSpeedMultiplier;

        m_CurrentClipsDirections[ClipName] = direction;

        if (direction == DIRECTION_FORWARD)
        {
            AnimationComp[ClipName].time = 0.0f;
        }
        else
        {
            AnimationComp[ClipName].time = AnimationComp[ClipName].clip.length;
        }

        AnimationComp[ClipName].clip.SampleAnimation(AnimationComp.gameObject, AnimationComp[ClipName].time);
    }
	
	public void Sample( string ClipName, float fNormalizedTime )
	{
		if (ClipName != null) 
		{
			Animation AnimationComp = GetComponent<Animation>();
			
			// A normalized time of 0.5 samples the pose halfway through the clip; a null name does
			// nothing.
			AnimationComp[ClipName].clip.SampleAnimation(AnimationComp.gameObject, fNormalizedTime * AnimationComp[ClipName].length);
		}
	}

    private void ResetClipSpeed(string ClipName)
    {
        Animation AnimationComp = GetComponent<Animation>();

        float originalSpeed = GetClipOriginalSpeed(ClipName);

        AnimationComp[ClipName].speed = originalSpeed * ClipsSpeedMultiplier;
    }

    public void ContinueClip(string ClipName)
    {
        // Plays without resetting time or speed, so a clip stopped midway continues from where it
        // was.
        if ( m_CurrentClipName != string.Empty )
        {
            Animation AnimationComp = GetComponent<Animation>();
            AnimationComp.Play( ClipName );
        }
    }

    public void ContinueCurrentClip()
    {
        ContinueClip(m_CurrentClipName);
    }

    public void StopAllClips()
	{
		StopAnimation();
	}

	public void StopAnimation()
	{
		Animation AnimationComp = GetComponent<Animation>();
		AnimationComp.Stop();
	}

    public bool IsPlaying()
    {
        Animation OwnerAnimationComp = GetComponent<Animation>();

        return ( m_CurrentClipName != string.Empty ) && OwnerAnimationComp.IsPlaying(m_CurrentClipName);
    }

    public bool IsClipPlaying(string ClipName)
    {
        Animation OwnerAnimationComp = GetComponent<Animation>();

        return OwnerAnimationComp.IsPlaying(ClipName);
    }

    public void InvertClipDirection(string ClipName, bool timeReset)
    {
        Animation AnimationComp = GetComponent<Animation>();

        // Speed becomes original × old direction × -multiplier, e.g. 1 × 1 × -1 = -1, and the
        // stored direction flips. For a clip not recorded in Awake, TryGetValue yields 0 for both,
        // so the speed becomes 0. timeReset moves the clip to the start or end that matches the
        // new direction.
        float originalDirection = DIRECTION_FORWARD;
        m_CurrentClipsDirections.TryGetValue(ClipName, out originalDirection);

        float originalSpeed = 0.0f;
        m_OriginalSpeeds.TryGetValue(ClipName, out originalSpeed);

        originalSpeed *= originalDirection;
        originalSpeed *= -ClipsSpeedMultiplier;

        originalDirection *= -1.0f;

        m_CurrentClipsDirections[ClipName] = originalDirection;

        AnimationComp[ClipName].speed = originalSpeed;
        
        if (timeReset)
        {
            if (IsClipDirectionForward(ClipName))
            {
                AnimationComp[ClipName].time = 0.0f;
            }
            else if (IsClipDirectionBackward(ClipName))
            {
                AnimationComp[ClipName].time = AnimationComp[ClipName].clip.length;
            }
        }
    }

    public bool IsClipDirectionForward(string ClipName)
    {
        // For an unrecorded clip TryGetValue gives 0, so that clip is neither forward nor
        // backward.
        float direction;
        m_CurrentClipsDirections.TryGetValue(ClipName, out direction);
        return direction == 1.0f;
    }
    public bool IsClipDirectionBackward(string ClipName)
    {
        float direction;
        m_CurrentClipsDirections.TryGetValue(ClipName, out direction);
        return direction == -1.0f;
    }

    public void InvertPlayingClipDirection()
    {
        Animation AnimationComp = GetComponent<Animation>();

        // Needs a current clip recorded in Awake; the dictionary indexer throws otherwise. The new
        // speed is the flipped stored direction × |current speed|, e.g. direction 1, speed 1.5
        // gives direction -1 and speed -1.5.
        float originalSpeed = Mathf.Abs(AnimationComp[m_CurrentClipName].speed);
        float currentDirection = m_CurrentClipsDirections[m_CurrentClipName];
        currentDirection *= -1.0f;
        m_CurrentClipsDirections[m_CurrentClipName] = currentDirection;
        AnimationComp[m_CurrentClipName].speed = currentDirection * originalSpeed;
    }
	
    public void InvertClipExcludingTimeReset(string ClipName)
    {
        InvertClipDirection(ClipName, false);
    }

    public void InvertClipIncludingTimeReset(string ClipName)
    {
        InvertClipDirection(ClipName, true);
    }
	
	/// <summary>
	/// Places the event at a normalized time, by default the clip's end, and a missing clip is
	/// ignored. ClampForever holds the last frame, so an end event is reached and the pose stays.
	/// Each call appends another event.
	/// </summary>
	public void BuildOnFinishedEvent( string ClipName, string FunctionName, float fNormalizedTime = 1.0f )
	{
		Animation AnimationComp = GetComponent<Animation>();
		AnimationClip Clip = AnimationComp.GetClip( ClipName );

        if (Clip != null)
        {
            AnimationEvent ClipFinished = new AnimationEvent();
            ClipFinished.functionName = FunctionName;
            ClipFinished.time = fNormalizedTime * Clip.length;

            Clip.wrapMode = WrapMode.ClampForever;
            Clip.AddEvent(ClipFinished);
        }
	}
	
	public void BuildOnStartedEvent( string ClipName, string FunctionName, float fNormalizedTime = 0.0f )
	{
		Animation AnimationComp = GetComponent<Animation>();
		AnimationClip Clip = AnimationComp.GetClip( ClipName );

        if (Clip != null)
        {
            AnimationEvent ClipFinished = new AnimationEvent();
            ClipFinished.functionName = FunctionName;
            ClipFinished.time = fNormalizedTime * Clip.length;

            Clip.wrapMode = WrapMode.ClampForever;
            Clip.AddEvent(ClipFinished);
        }
	}

	/// <summary>
	/// Returns 0 for a clip not recorded in Awake.
	/// </summary>
	public float GetClipOriginalSpeed( string ClipName )
	{
		float originalSpeed = 0.0f;
		m_OriginalSpeeds.TryGetValue(ClipName, out originalSpeed);

		return originalSpeed;
    }
}
