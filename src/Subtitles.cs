/*
 * Holds subtitle text assets, the SpriteText targets that show them and a camera; it has no
 * behaviour.
 */
using UnityEngine;

public class Subtitles : MonoBehaviour
{
    public TextAsset[] subtitles;
    public SpriteText[] texts;
    public Camera cam;
}
