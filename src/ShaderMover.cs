/*
 * Advances a float shader property on this object's material at speed units per second, starting
 * from startVal; speed 0.5 adds 1 every two seconds.
 */
using UnityEngine;

public class ShaderMover : MonoBehaviour
{
public float speed;
   private Material material;
public float startVal = 0.0f;

private float val;

public string variableName = "frame main";

	void Start ()
    {
        val = startVal;
        material = GetComponent<Renderer>().material;

	}
	
	// Update is called once per frame
	void Update ()
    {
        val = val + speed * Time.deltaTime;
        material.SetFloat(variableName, val);
    }
}
