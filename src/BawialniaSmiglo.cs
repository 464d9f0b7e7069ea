/*
 * A slider moves along local x between 0.19 and 1.4, and its position sets state and tunes a
 * waypoint. A press starts a frame counter in Update. Releasing before the threshold counts as a
 * tap, and Update then glides the slider to the opposite end. Holding past the threshold lets Drag
 * follow the pointer. After every move Act derives state and sets wp.speed and the y of wpTangent
 * from x. Lont2Operations reads state to choose a path.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaSmiglo : BawialniaBasic
{
	public enum State
	{
		Niepoprawinie,
		Poprawnie
	}
	public Transform wpTangent;
	public ButtonBase button;
	public AnimationClip clipRotate;
	public WayPoint wp;
	public State state;
	public Camera cam;
	/// <summary>
	/// -1 means the next tap glides toward 1.4; 1 means toward 0.19.
	/// </summary>
	int dir=-1;
	bool canMove;
	public float z=43;
	public float validXmin=0.19f;
	public float validXmax=0.31f;
	bool cursorLock;
	bool canDrag;
	bool drag;
	/// <summary>
	/// Counts frames, not seconds, so the hold time needed depends on frame rate.
	/// </summary>
	float counter;
	
	public override void Start ()
	{
		base.Start ();
		
		button.OnClick+=Click;
		button.OnDrag+=Drag;
		// Run once at start so state and the waypoint match the slider's placed position.
		Act();
	}
	
	void Click(InputPhase inputPhase,ButtonBase button)
	{
		if(inputPhase==InputPhase.InputBegan)
		{
			if(!cursorLock)
			{
				cursorLock=true;
				CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			}	
			button.OnFocusOff();
			counter=0;
			drag=false;			
			canMove=false;
			canDrag=true;
		}
		
		if(inputPhase==InputPhase.InputEnded)
		{
			if(cursorLock)
			{
				cursorLock=false;
				CursorScript.Instance.UnlockCursor();
			}	
			button.OnFocusOff();	
			// A release before the counter flips drag counts as a tap and starts the glide.
			if(!drag)
				canMove=true;
			canDrag=false;
			drag=false;
			counter=0;
		}
		
	}
	void Update()
	{
		if(canDrag)
		{
			counter++;
			// The press turns into a drag once counter reaches 16, i.e. after 16 frames held.
			if(counter>15)
			{
				drag=true;
				counter=0;
				canDrag=false;
			}
		}
		if(canMove)
		{
			Vector3 vec=transform.localPosition;		
			if(dir==-1)
			{
				vec.x=1.4f;
			}
			else
			{
				vec.x=0.19f;
			}
			// Covers 20% of the remaining distance each frame, so the slider approaches the end
			// without reaching it exactly. The 1.39 and 0.2 thresholds below stop the glide near
			// each end and flip dir.
			transform.localPosition=Vector3.Lerp(transform.localPosition,vec,0.2f);
			if(transform.localPosition.x>=1.39f && dir==-1)
			{
				dir=1;
				canMove=false;
				Act();
			}
			if(transform.localPosition.x<=0.2f && dir==1)
			{
				dir=-1;
				canMove=false;
				Act();
			}
		}
	}
	void Drag(Vector3 position,ButtonBase button)
	{
		if(!drag) return;
		canMove=false;
		// Projects the mouse, or the first touch, into world space at depth z. The next line keeps
		// only local x.
		transform.position=(Input.touchCount==0)?cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,z)):cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,z));
		transform.localPosition=new Vector3(transform.localPosition.x,0,0);
		// Clamps the dragged slider to the same 0.19 to 1.4 range the glide uses.
		if(transform.localPosition.x<0.19f)
		{
			transform.localPosition=new Vector3(0.19f,0,0);
		}
		if(transform.localPosition.x>1.4f)
		{
			transform.localPosition=new Vector3(1.4f,0,0);
		}
		Act();
	}
	
	void Act()
	{
		// Valid only while x is within validXmin..validXmax, by default 0.19 to 0.31, the left end
		// of the track.
		if(transform.localPosition.x>=validXmin&transform.localPosition.x<=validXmax)
		{
			state=State.Poprawnie;
		}
		else
			state=State.Niepoprawinie;
		// Example: x=0.19 gives speed 15+2.85=17.85 and tangent y 0.95; x=1.4 gives speed 36 and
		// tangent y 7.
		wp.speed=15+transform.localPosition.x*15;
		wpTangent.localPosition=new Vector3(wpTangent.localPosition.x,transform.localPosition.x*5,wpTangent.localPosition.z);
	}
	
	public override void ResetAnim ()
	{
		base.ResetAnim ();
		state=State.Niepoprawinie;
		// Reset puts the slider at x=0, outside the range that glide and drag use. Act is not
		// called here, so wp keeps its last speed and tangent.
		transform.localPosition=new Vector3(0,0,0);
	}
}
