/*
 * Makes the "Przewracanie" clip act as a damped spring: time is a 0–1 position in the clip, force
 * is its per-frame speed, and the frozen clip is posed at time every frame.
 */
using UnityEngine;

public class test : MonoBehaviour {

    public float time;
    public float force;
    bool right;
    public bool now;
    public float velocity = 0.0005f;

	
	void Start () {
        
	}
	
	void Update (){
        // Setting now gives a single push of 0.015 and is then cleared.
        if (now == true)
        {
            force += 0.015f;
            now = false;
        }
	        if(time>0.1f)
            {
                force -= velocity;
                // force is damped by 0.8 once each time time crosses 0.1, so the swing around 0.1
                // shrinks.
                if (right == false)
                {
                    force = force * 0.8f;
                    right = true;
                }
            }

            if (time < 0.1f)
            {
                force += velocity;
                if (right == true)
                {
                    force = force * 0.8f;
                    right = false;
                }
            }

            // At either end, time is clamped and force is reversed and halved, so a fast push
            // bounces back at half speed.
            if (time < 0)
            {
                time = 0;
                force = -force / 2;
            }

            if (time > 1)
            {
                time = 1;
                force = -force / 2;
            }

            time += force;

            gameObject.GetComponent<Animation>()["Przewracanie"].time = gameObject.GetComponent<Animation>()["Przewracanie"].length * time;
            // A speed of 0 keeps the clip frozen at the sampled pose.
            gameObject.GetComponent<Animation>()["Przewracanie"].speed = 0;
            gameObject.GetComponent<Animation>().Play("Przewracanie");
    }
}
