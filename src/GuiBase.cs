/*
 * Base for GUI pieces that glide toward a target transform. MoveTo is called once per frame until
 * it returns true. OnMoveStartStop fires only when the moving flag changes, and _moving holds the
 * last reported state.
 */
using UnityEngine;

public class GuiBase : MonoBehaviour
{
	public SuperGui gui;
	public float speed = 10.0f;
	private bool _moving;

	public bool isMoving
	{
		get
		{
			return moving;
		}
	}

	private bool moving;

	protected virtual void Start ()
	{
		
	}
	
	protected virtual void Update ()
	{
		
	}

	private void ChangeMoveing(bool v)
	{
		moving = v;

		if(moving != _moving)
		{
			OnMoveStartStop();
			_moving = moving;
		}
	}

	protected virtual void OnMoveStartStop()
	{
	}

	public virtual bool MoveTo(Transform destination)
	{
		if(gui.instant == false)
		{
			//changed to more silky
			Vector3 pos = transform.position;
			// With speed 10 and a 0.016 s frame, each call covers 16% of the remaining x and y
			// gap. z snaps straight to the target.
			pos.x = Mathf.Lerp(pos.x, destination.transform.position.x, speed * Time.deltaTime);
			pos.y = Mathf.Lerp(pos.y, destination.transform.position.y, speed * Time.deltaTime);
			pos.z = destination.transform.position.z;
			
			if(Mathf.Abs(pos.x - destination.transform.position.x) < 0.05f && Mathf.Abs(pos.y - destination.transform.position.y) < 0.05f)
			{
				JumpTo(destination);
				ChangeMoveing(false);
				return true;
			}
			else
			{
				transform.position = pos;
				ChangeMoveing(true);
				return false;
			}
		}
		else
		{
			JumpTo(destination);
			ChangeMoveing(false);
			return true;
		}

	}

	public virtual bool JumpTo(Transform destination)
	{
		transform.position = destination.transform.position;
		return true;
	}

}
