/*
 * Sets up and drives one pine cone's animations for the clock. Init attaches animation events to
 * the release and move clips, and those events call back into this component, the scene and the
 * parent Clock. The move clip ping-pongs: the event at its end flips it to play backward from the
 * last frame, and the event at its start flips it forward again. SetId, SetParent and Init must
 * all run before any clip plays, because the handlers use Id, Scene and m_Parent.
 */
using UnityEngine;

public class ConeAnimations : MonoBehaviour
{	
	private ConeId Id;
	private Clock m_Parent;

    private enum MoveClipDirection
    {
        FORWARD,
        BACKWARD
    }

    private MoveClipDirection ClipDirection;

	// First pine cone
	public MaterialRenderQueue LeftCone;

	// Second pine cone
	public MaterialRenderQueue RightCone;

	private ZegarScene Scene;

	private string m_MoveClipName;

	public void SetId( ConeId _id )
	{
		Id = _id;
	}

	public void SetParent( Clock _clock )
	{
		m_Parent = _clock;
	}

	public void Init( ZegarScene _scene, string ReleaseClipName, string MoveClipName )
	{
		// Call once per cone, because AddEvent appends and a second call would make each handler
		// fire twice. ClampForever holds the last frame, so the end-of-clip events are reached and
		// the pose stays.
		m_MoveClipName = MoveClipName;
		
		Scene = _scene;

		// Building "event" AnimationEvents for the "release cone" clip

		Animation PineCone = this.GetComponent<Animation>();

		AnimationClip ReleaseCone = PineCone.GetClip( ReleaseClipName );


		AnimationEvent ConePushedEvent;
		if( ReleaseClipName == "WybicieSzyszka1" )
		{
			ConePushedEvent  = new AnimationEvent();
			ConePushedEvent.functionName = "OnLeftConePushed";
			ConePushedEvent.time = 1.0f;
			ReleaseCone.wrapMode = WrapMode.ClampForever;
			ReleaseCone.AddEvent( ConePushedEvent );		
		}

		if( ReleaseClipName == "WybicieSzyszki2" )
		{
			ConePushedEvent  = new AnimationEvent();
			ConePushedEvent.functionName = "OnRightConePushed";
			ConePushedEvent.time = 0.1f * ReleaseCone.length;
			ReleaseCone.wrapMode = WrapMode.ClampForever;
			ReleaseCone.AddEvent( ConePushedEvent );			
		}
	
		AnimationEvent ClipFinished;
		ClipFinished = new AnimationEvent();
		ClipFinished.functionName = "OnReleaseClipFinished";
		ClipFinished.time = ReleaseCone.length;
		ReleaseCone.wrapMode =  WrapMode.ClampForever;
		ReleaseCone.AddEvent( ClipFinished );


		AnimationClip MoveCone = PineCone.GetClip( MoveClipName );

		// This event at time 0 also fires when the clip starts forward; OnMoveClipFinished_B
		// ignores it unless the direction is BACKWARD.
		AnimationEvent FirstTimeMoveEndsEvent;
		FirstTimeMoveEndsEvent  = new AnimationEvent();
		FirstTimeMoveEndsEvent.functionName = "OnMoveClipFinished_B";
		FirstTimeMoveEndsEvent.time = 0.0f;
		MoveCone.wrapMode = WrapMode.ClampForever;
		MoveCone.AddEvent( FirstTimeMoveEndsEvent );


		MoveCone = PineCone.GetClip( MoveClipName );

		AnimationEvent ClipFinished_F;
		ClipFinished_F = new AnimationEvent();
		ClipFinished_F.functionName = "OnMoveClipFinished_F";
		ClipFinished_F.time = MoveCone.length;
		MoveCone.wrapMode =  WrapMode.ClampForever;
		MoveCone.AddEvent( ClipFinished_F );

		// Poses the cone at the first frame of both clips; the release clip is sampled last, so
		// its pose wins where both clips animate the same properties.
		PineCone[MoveClipName].clip.SampleAnimation( this.gameObject, 0.0f );
		PineCone[ReleaseClipName].clip.SampleAnimation( this.gameObject, 0.0f );
	}

	private void OnLeftConePushed()
	{
		AdventureScene.Instance.PlayCutscene( AdventureCutscene.CUT_OPEN_1, true );
		Scene.OnLeftConePushed();
	}

	private void OnRightConePushed()
	{
		AdventureScene.Instance.PlayCutscene( AdventureCutscene.CUT_OPEN_2, true );

		RightCone.ChangeRenderQueue( 296 );
	}

	public void OnReleaseClipFinished()
	{
		m_Parent.OnReleaseClipFinished( Id );

		if( Id == ConeId.LEFT )
		{
			LeftCone.ChangeRenderQueue( 296 );
		}
	}

    /// <summary>
    /// Jumps to the end when turning backward and to the start when turning forward, negates the
    /// speed, and samples the new time so the pose does not lag a frame.
    /// </summary>
    private void ChangeMoveClipDirection()
    {
		Animation PineCone = this.GetComponent<Animation>();

        if (ClipDirection == MoveClipDirection.FORWARD)
        {
            AnimationClip FullMovementClip = PineCone.GetClip(m_MoveClipName);

            PineCone[m_MoveClipName].time = FullMovementClip.length;
            ClipDirection = MoveClipDirection.BACKWARD;
        }
        else if (ClipDirection == MoveClipDirection.BACKWARD)
        {
            PineCone[m_MoveClipName].time = 0.0f;
            ClipDirection = MoveClipDirection.FORWARD;
        }

        PineCone[m_MoveClipName].speed *= -1.0f;
		PineCone[m_MoveClipName].clip.SampleAnimation( PineCone.gameObject, PineCone[m_MoveClipName].time);
    }

	private void OnMoveClipFinished_B()
	{
		if (ClipDirection == MoveClipDirection.BACKWARD)
		{
			ChangeMoveClipDirection();
			PlayClip( m_MoveClipName );
		}
	}

	private void OnMoveClipFinished_F()
	{
		if (ClipDirection == MoveClipDirection.FORWARD)
		{
			// The parent is told about the first completed forward move before the clip turns
			// around.
			if( m_Parent.IsFistTime() )
			{
				m_Parent.OnFirstTimeMoveFinished( Id );
			}

            ChangeMoveClipDirection();
			PlayClip( m_MoveClipName );
		}
	}

	public void PlayClip( string ClipName )
	{
		Animation PineCone = this.GetComponent<Animation>();
		
		PineCone.Play( ClipName );
	}

	/// <summary>
	/// Restores the released pose without playing, by sampling the cone's move clip at its first
	/// frame.
	/// </summary>
	public void ToReleased()
	{
		Animation PineCone = this.GetComponent<Animation>();
		
		if( Id == ConeId.LEFT )
		{
			PineCone["RuchSzyszki1"].clip.SampleAnimation( this.gameObject, 0.0f );
		}
		else if( Id == ConeId.RIGHT )
		{
			PineCone["RuchSzyszki2"].clip.SampleAnimation( this.gameObject, 0.0f );
			RightCone.ChangeRenderQueue( 296 );
		}
	}
}
