/*
 * An empty MonoBehaviour, attachable to a GameObject but doing nothing.
 */
using UnityEngine;

public class NSwitchPlatform : MonoBehaviour
{
}
