/*
 * When an object named ROOT enters this trigger, the adventure camera turns to look at violett.
 */
using UnityEngine;

public class LazienkaCamZoom : MonoBehaviour
{

    public GameObject violett;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.name);
        if (other.name == "ROOT")
        {
            AdventureScene.Instance.adventureCamera.LookAt(violett.transform, 6.4f, 0.8f, false);
        }
    }
}
