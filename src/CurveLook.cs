/*
 * Turns an object travelling along a curve so it follows its direction of travel, or the
 * orientation markers placed on the path. CurvePathMover calls MakeLookAtVector on each step and
 * the rotation is smoothed. GetStartRotation returns the direction-based rotation at once, without
 * smoothing or markers.
 */
using UnityEngine;
public class CurveLook : MonoBehaviour 
{
	public Vector3 up; 
	public bool reverse,onlyY;
	public float speed=10;
	public virtual void MakeLookAtVector(CurvePathMover mover)
	{
		if(enabled)
		{
			Quaternion lookRot=Quaternion.identity;
			if(mover.curvePath.orientation.Length==0)
			{
				// Direction is a finite difference: the point 0.01 further along the current
				// segment minus the current point.
				Vector3 lookVec=mover.curvePath.PositionOnCurve(mover.procent+0.01f,mover.index)-mover.curvePath.PositionOnCurve(mover.procent,mover.index);
				// onlyY drops the vertical part so the object only turns about the vertical axis.
				if(onlyY)
					lookVec=new Vector3(lookVec.x,0,lookVec.z);
				if(!reverse)
					lookRot=Quaternion.LookRotation(-new Vector3(lookVec.x,lookVec.y,lookVec.z),up);
				else
					lookRot=Quaternion.LookRotation(-new Vector3(-lookVec.x,-lookVec.y,-lookVec.z),up);
				transform.rotation=Quaternion.Slerp(transform.rotation,lookRot,Time.deltaTime*speed);
			}
			else
			{
				// Scans markers from last to first and takes the last one whose procent is at or
				// below the mover's position index+procent, so markers must be in ascending order.
				// Example: markers at 0.5 and 2.3 with the mover at 2.1 pick the 0.5 marker. If
				// none qualifies, the target stays identity.
				for(int i=mover.curvePath.orientation.Length-1;i>=0;i--)
				{
					if(mover.curvePath.orientation[i].procent<=mover.index+mover.procent)
					{
						lookRot=mover.curvePath.orientation[i].transform.rotation;
						break;
					}
				}
				
				
				// Turns at most speed*deltaTime degrees per frame, 10 degrees per second by
				// default.
				transform.rotation=Quaternion.RotateTowards(transform.rotation,lookRot,Time.deltaTime*speed);
				
			}
			
		}
	}
	public Quaternion GetStartRotation(CurvePathMover mover)
	{
		Quaternion lookRot=Quaternion.identity;
		Vector3 lookVec=mover.curvePath.PositionOnCurve(mover.procent+0.01f,mover.index)-mover.curvePath.PositionOnCurve(mover.procent,mover.index);
		if(onlyY)
			lookVec=new Vector3(lookVec.x,0,lookVec.z);
		if(!reverse)
			lookRot=Quaternion.LookRotation(-new Vector3(lookVec.x,lookVec.y,lookVec.z),up);
		else
			lookRot=Quaternion.LookRotation(-new Vector3(-lookVec.x,-lookVec.y,-lookVec.z),up);
		return lookRot;
	}
	
}
