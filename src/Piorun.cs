/*
 * Flashes a bolt by growing its uniform scale from 0 to a maximum and then hiding its renderer.
 * Init builds the interpolator and hides the renderer, so it must run before ThunderInduction or
 * SetInductionTimeTo, both of which use it. Each ThunderInduction shows the renderer and restarts
 * the growth; once the interpolator's Update stops reporting progress, Update hides the renderer
 * again.
 */
using UnityEngine;

public class Piorun : MonoBehaviour
{
	private Vector3 scale;
	private FloatInterpolator Interpolator;
	
	public Piorun ()
	{
	}
	
	public void Init(float maxScale, float time){
		Interpolator = new FloatInterpolator(0, maxScale, time);
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	public void SetInductionTimeTo(float time){
		Interpolator.SetPeriod(time);
	}
	
	public void Update(){
		if(Interpolator != null){
			if(Interpolator.Update()){
				scale.x = scale.y = scale.z = Interpolator.Value;
				gameObject.transform.localScale = scale;
			}
			else{
				gameObject.GetComponent<Renderer>().enabled = false;
			}
		}
	}
	
	public void ThunderInduction(){
		gameObject.GetComponent<Renderer>().enabled = true;
		Interpolator.Restart();
	}
}
