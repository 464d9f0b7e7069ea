/*
 * Turns player input on the clock face into hand angles and saves them as game variables. When the
 * hands reach the unlocking position, it frees the cuckoo and lets the clock run. A short press
 * steps through preset times, while a longer press drags the minute hand, and the minute hand's
 * accumulated rotation drives the hour hand. Update eases both pointers toward their targets every
 * frame. Touch down and touch up bracket each interaction, locking and then restoring the cursor,
 * cutscenes and hero gamepad control. SetParent must run before Update, which queries the parent
 * Clock every frame.
 */
using UnityEngine;

public class ClockWheel : AdventureItem
{
	public GameObject point;

	/// <summary>
	/// Frames counted since touch down; Update turns the press into a drag once enough have passed.
	/// </summary>
	private float dragCounter = 0;
	private bool dragStarted = false; // zeby nie przesuwac wskazowek od razu po klinieciu na nie myszka
	private bool canDrag = false;

	/// <summary>
	/// Each click advances the minute index; each time it wraps back to 0 the hour index advances,
	/// itself wrapping after the last preset.
	/// </summary>
	private int clickMCounter = 0;
	private int clickHCounter = 0;
	private float[] clickMinutes = new float[] { 0.0f, 15.0f, 30.0f, 45.0f };
	private float[] clickHours = new float[] { 5.0f, 6.0f, 7.0f, 8.0f, 9.0f, 10.0f, 11.0f, 12.0f, 1.0f, 2.0f, 3.0f, 4.0f };

	private SimpleTimer m_Timer = new SimpleTimer( 1.5f, SimpleTimer.TimerType.ONCE );

	private bool m_CuckooFree = false;

	/// <summary>
	/// Accumulated minute-hand rotation in degrees, kept between 0 and 4320 (twelve full turns);
	/// each full turn moves the hour hand by 30 degrees.
	/// </summary>
	private float TotalAngle = 0.0f;

	private float m_MinutesAngle = 0.0f;
	private float HoursAngle
	{
		get { return m_HoursAngle2; }
		set { m_HoursAngle2 = value; }
	}
	private float m_HoursAngle2 = 0.0f;

	private Quaternion MinutesTarget;
	private Quaternion HoursTarget;

	public GameObject MinutesPointer;
	public GameObject HoursPointer;

	private bool m_SevenOclockSet = false;

	private float clockSpeed = 1.0f;
	private float clockHoursSpeed = 1.0f;

	public SoundPlayer WheelSettingSound;

	public Transform Violett;
	public Transform RunToClockMinDistance;

	private bool isDragging = false;
	private bool _cursorLocked = false;
	private float hourTimer = 0.0f;

	/// <summary>
	/// Converts units to angles at 6 degrees per minute and 30 per hour, saves them as integer
	/// variables, rebases TotalAngle to match, and takes one smoothing step; e.g. Hours 7, Minutes
	/// 15 gives 210, 90 and TotalAngle 2520.
	/// </summary>
	private void SetTime( float Hours, float Minutes )
	{		
		m_MinutesAngle = Minutes * 6.0f;
		m_HoursAngle2 = Hours * 30.0f;

		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_GODZ, (int)m_HoursAngle2 );
		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_MIN,  (int)m_MinutesAngle );

		MinutesTarget = Quaternion.Euler( 0.0f, m_MinutesAngle, 0.0f );
		HoursTarget   = Quaternion.Euler( 0.0f, m_HoursAngle2, 0.0f);

		TotalAngle = Hours * 360.0f;

		MinutesPointer.transform.localRotation = Quaternion.Slerp( MinutesPointer.transform.localRotation, MinutesTarget, Time.deltaTime * 6.0f );
		HoursPointer.transform.localRotation = Quaternion.Slerp( HoursPointer.transform.localRotation, HoursTarget, Time.deltaTime * 5.0f ); 
	}

	private void LockViolett()
	{
		AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = false;
	}

	private void UnlockViolett()
	{
		AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = true;
	}

    public override void OnTouchDown(BroadcastCollider broadcastCollider)
	{
		dragStarted = true;
		dragCounter = 0;
		canDrag = false;
		
		// While the hands are fixed, a press only plays the related cutscene; Rotate and _OnDrag
		// make the same check and ignore input.
		if( AdventureManager.Instance.GetVariable(AdventureVariables.ID.WSKAZOWKA_FIKSACJA) == 1 )
		{
			if (AdventureScene.Instance.CanPlayCutscene)
			{
                CutsceneManager.Instance.PlayCutsceneChecked(AdventureCutscene.CUT_FIKSACJA_GODZ, true);
			}
		}
		else
		{
			AdventureScene.Instance.AllowCutscene = false;
			// The flag keeps the cursor lock from being taken twice, so the single unlock in
			// OnTouchUp balances it.
			if( !_cursorLocked )
			{
				_cursorLocked = true;
                CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			}
			LockViolett();
		}
	}

	public override void OnTouchUp(BroadcastCollider broadcastCollider)
	{
		// A release before dragging was enabled counts as a click while the hands are not fixed;
		// with the hour index at 2 and the minute index at 0, the next click calls SetTime(-7, -15).
		if( !canDrag && AdventureManager.Instance.GetVariable(AdventureVariables.ID.WSKAZOWKA_FIKSACJA) != 1 )
		{
			clickMCounter++;

            if (clickMCounter >= clickMinutes.Length)
			{
				clickMCounter = 0;
				clickHCounter++;

                if (clickHCounter >= clickHours.Length)
				{
					clickHCounter = 0;
				}
			}

			Debug.Log( "H:" + clickHCounter + "|" + clickMCounter );
			SetTime( -clickHours[clickHCounter], -clickMinutes[clickMCounter] );
		}

		dragStarted = false;
		dragCounter = 0;
		canDrag = false;
		isDragging = false;

		// Seeds the running clock from the current angles; hourTimer becomes the fraction of the
		// hour still to go, e.g. currMinutes -15 gives 0.75.
		currMinutes = m_MinutesAngle / 6.0f;
		currHours   = m_HoursAngle2 / 30.0f;
        hourTimer = Mathf.InverseLerp(60.0f, 0.0f, Mathf.Abs(currMinutes) % 60.0f);

		if( _cursorLocked )
		{
			_cursorLocked = false;
            CursorScript.Instance.UnlockCursor();
		}

		AdventureScene.Instance.AllowCutscene = true;
		UnlockViolett();
	}

    // Called from outside to simulate dragging
    public void Rotate(Vector2 pos)
	{
		if( AdventureManager.Instance.GetVariable(AdventureVariables.ID.WSKAZOWKA_FIKSACJA) == 1 )
		{
			return;
		}

		Vector2 midPos   = new Vector2( pos.x, pos.y );
		Vector2 clockPos = new Vector2( this.gameObject.transform.position.x, this.gameObject.transform.position.y );

		// A point exactly at the centre has no direction, so it is ignored.
		if( midPos == clockPos )
			return;
		
		Vector2 v1       = midPos - clockPos;
		Vector2 upDir    = new Vector2( 0, 1 );

		float angle = Vector2.Angle( upDir, v1 );
		var cross = Vector3.Cross( upDir, v1 );

		// Vector2.Angle is unsigned; a positive cross z means the point lies left of up, so the
		// angle is mirrored to a clockwise bearing. A point to the right gives a minute angle of
		// 270, a point to the left gives 90, and straight up gives 360.
		if( cross.z > 0 )
		{
			angle = 360.0f - angle;
		}

		m_MinutesAngle = 360.0f - angle;

		var old = MinutesTarget;
		
		MinutesTarget  = Quaternion.Euler( 0.0f, m_MinutesAngle, 0.0f );

		// change hours
		Vector3 forward = old * Vector3.forward;
		Vector3 targetDir = MinutesTarget * Vector3.forward;
		float startAngle = Mathf.Atan2( forward.x,   forward.z   ) * Mathf.Rad2Deg;
		float targetAngle = Mathf.Atan2( targetDir.x, targetDir.z ) * Mathf.Rad2Deg;
		// DeltaAngle takes the shortest signed step between the old and new minute directions, so
		// passing the top keeps accumulating instead of jumping by 360; the hour angle is
		// TotalAngle divided by 12, e.g. 1800 gives 150.
		float delta = Mathf.DeltaAngle( startAngle, targetAngle );
		TotalAngle += delta;
		if( TotalAngle < 0.0f )
		{
			TotalAngle += 4320.0f;
		}
		else if( TotalAngle > 4320.0f )
		{
			TotalAngle -= 4320.0f;
		}

		m_HoursAngle2 = TotalAngle / 360.0f * 30.0f;
		HoursTarget   = Quaternion.Euler( 0.0f, m_HoursAngle2, 0.0f );

		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_GODZ, (int)m_HoursAngle2 );
		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_MIN, (int)m_MinutesAngle );

		if( !m_CuckooFree )
		{
			m_Timer.Restart();
		}
	}

	public override void _OnDrag (Vector3 position, BroadcastCollider broadcastCollider)
	{
		// Uses the same mapping as Rotate, but only once the hold delay has set canDrag; it also
		// sets isDragging, which starts the wheel sound and halts the running clock.
		if( !canDrag )
			return;

		if( AdventureManager.Instance.GetVariable(AdventureVariables.ID.WSKAZOWKA_FIKSACJA) == 1 )
		{
			return;
		}

		base._OnDrag (position, broadcastCollider);
		isDragging = true;

		Vector2 midPos   = new Vector2( position.x, position.y );
		Vector2 clockPos = new Vector2( this.gameObject.transform.position.x, this.gameObject.transform.position.y );

		if( midPos == clockPos )
			return;

		Vector2 v1       = midPos - clockPos;
		Vector2 upDir    = new Vector2( 0, 1 );

		float angle = Vector2.Angle( upDir, v1 );
		var cross = Vector3.Cross( upDir, v1 );

		if( cross.z > 0 )
		{
			angle = 360 - angle;
		}

		m_MinutesAngle = 360.0f - angle;

		var old = MinutesTarget;
		
		MinutesTarget  = Quaternion.Euler( 0.0f, m_MinutesAngle, 0.0f );

		// change hours
		Vector3 forward = old * Vector3.forward;
		Vector3 targetDir = MinutesTarget * Vector3.forward;
		float startAngle = Mathf.Atan2( forward.x,   forward.z   ) * Mathf.Rad2Deg;
		float targetAngle = Mathf.Atan2( targetDir.x, targetDir.z ) * Mathf.Rad2Deg;
		float delta = Mathf.DeltaAngle( startAngle, targetAngle );
		TotalAngle += delta;
		if( TotalAngle < 0.0f )
		{
			TotalAngle += 4320.0f;
		}
		else if( TotalAngle > 4320.0f )
		{
			TotalAngle -= 4320.0f;
		}

		m_HoursAngle2 = TotalAngle / 360.0f * 30.0f;
		HoursTarget   = Quaternion.Euler( 0.0f, m_HoursAngle2, 0.0f);

		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_GODZ, (int)m_HoursAngle2 );
		AdventureManager.Instance.SetVariable( AdventureVariables.ID.WSKAZOWKA_MIN, (int)m_MinutesAngle );

		// reset cuckoo timer
		if( !m_CuckooFree )
		{
			m_Timer.Restart();
		}
	}

	// ZMIENNE - START
	private float currMinutes = 0.0f;
	private float currHours = 0.0f;
	private Clock m_Parent;
	// ZMIENNE - END

	public override void Update ()
	{
		if( dragStarted )
		{
			// On the 16th frame after touch down the press becomes a drag.
			dragCounter++;

			if( dragCounter > 15 )
			{
				canDrag = true;
				dragCounter = 0;
				dragStarted = false;
			}
		}

		base.Update();

		MinutesPointer.transform.localRotation = Quaternion.Slerp( MinutesPointer.transform.localRotation, MinutesTarget, Time.deltaTime * 6.0f );
		HoursPointer.transform.localRotation = Quaternion.Slerp( HoursPointer.transform.localRotation, HoursTarget, Time.deltaTime * 5.0f ); 

		// The wheel sound plays only while dragging and while the minute pointer is more than 0.1
		// degrees from its target.
		bool CnC = Mathf.Abs(MinutesPointer.transform.localRotation.eulerAngles.y - m_MinutesAngle) <= 0.1f;
		if( CnC || !isDragging )
		{
			WheelSettingSound.Stop( true );
		}
		else
		{
			if( !WheelSettingSound.IsPlaying && isDragging )
			{
				WheelSettingSound.Play();
			}
		}

		// play clock after both cones have been released
		if( m_Parent.AreBothConesReleased() && !isDragging )
		{
			// With clockHoursSpeed at 1/60, the time moves back one minute per second, and
			// hourTimer reaches 1 every 60 seconds to play the parent's hour sound.
			currMinutes -= Time.deltaTime * clockSpeed;
			currHours -= Time.deltaTime * clockHoursSpeed;

			hourTimer += Time.deltaTime * clockHoursSpeed;
			if( hourTimer > 1.0f )
			{
				hourTimer -= 1.0f;
				m_Parent.PlayHourSound();
			}

			if( currMinutes < -60.0f )
			{
				currMinutes = 60.0f - currMinutes;
			}

			if( currHours < -24.0f )
			{
				currHours = 24.0f - currHours;
			}

			SetTime( currHours, currMinutes );
		}

		if( !m_CuckooFree )
		{
			// OnSevenOclockSet sets m_CuckooFree, so the unlock fires once.
			CheckSevenOclockSet();

			if( m_SevenOclockSet )
			{
				OnSevenOclockSet();
			}
		}
	}

	private void CheckSevenOclockSet()
	{
		// Minutes must lie within 10 degrees of 0, which covers the 360 the drag gives for
		// straight up; the hour angle must lie between 140 and 160.
		m_SevenOclockSet = CheckMinutesAngleBetween( 350.0f, 360.0f ) || CheckMinutesAngleBetween( 0.0f, 10.0f );

		m_SevenOclockSet = m_SevenOclockSet && CheckHoursAngleBetween( 140.0f, 160.0f );
	}

	public void SetParent( Clock zegar )
	{
		m_Parent = zegar;
	}

	public bool IsSevenOclockSet()
	{
		return m_SevenOclockSet;
	}

	private void OnSevenOclockSet()
	{
		m_Timer.Enabled = false;

		m_CuckooFree = true;
		m_Parent.OnSevenOclockSet();

		// Reseeds the running time from the set angles, so the clock continues from where the
		// player left the hands.
		currMinutes = m_MinutesAngle / 6.0f;
		currHours   = HoursAngle / 30.0f;
	}

	private bool CheckMinutesAngleBetween( float begin, float end )
	{
		return m_MinutesAngle >= begin && m_MinutesAngle <= end;
	}

	private bool CheckHoursAngleBetween( float begin, float end )
	{
		// A click sets the hour as a negative angle (7:00 gives -210, the pose of 150), so the
		// angle is taken modulo 360 before the test.
		float hoursAngle = Mathf.Repeat( m_HoursAngle2, 360.0f );
		return hoursAngle >= begin && hoursAngle <= end;
	}

	public override int OnEnter (bool play)
	{
		int res = base.OnEnter (play);
		
		float hours   = AdventureManager.Instance.GetVariable( AdventureVariables.ID.WSKAZOWKA_GODZ );
		float minutes = AdventureManager.Instance.GetVariable( AdventureVariables.ID.WSKAZOWKA_MIN );

		// The saved values are angles, so they are converted back to units before SetTime writes
		// them again.
		m_HoursAngle2 = hours;
		m_MinutesAngle = minutes;

		currMinutes = m_MinutesAngle / 6.0f;
		currHours   = m_HoursAngle2 / 30.0f;
		// Here hourTimer is the fraction of the hour already passed, e.g. 15 minutes gives 0.25.
		hourTimer = Mathf.InverseLerp( 0.0f, 60.0f, Mathf.Abs(currMinutes) % 60.0f );

		SetTime( m_HoursAngle2 / 30.0f, m_MinutesAngle / 6.0f );

		int cuckooFree = AdventureManager.Instance.GetVariable( AdventureVariables.ID.GODZ_FREE );
		if( cuckooFree == 1 )
		{
			m_CuckooFree = true;
			m_Timer.Restart();
		}

		CheckSevenOclockSet();

		clockSpeed = 1.0f;
		// The hour hand moves at 1/60 of the minute speed.
		clockHoursSpeed = clockSpeed * (1.0f / 60.0f);

		return res;
	}
}
