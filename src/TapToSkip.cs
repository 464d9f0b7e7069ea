/*
 * An empty component; CutsceneController only keeps a reference to it.
 */
using UnityEngine;

public class TapToSkip : MonoBehaviour
{
}
