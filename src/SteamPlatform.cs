/*
 * Declares an empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using GooglePlayGames;
using UnityEngine;

public class SteamPlatform : MonoBehaviour
{
	
}
