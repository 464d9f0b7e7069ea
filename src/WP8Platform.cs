/*
 * An empty MonoBehaviour that adds no behavior to its GameObject.
 */
using UnityEngine;

public class WP8Platform : MonoBehaviour
{
}
