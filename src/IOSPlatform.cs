/*
 * Declares an empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class IOSPlatform : MonoBehaviour
{
	

}
