/*
 * Empty MonoBehaviour base type with no behaviour of its own.
 */
using UnityEngine;

public class BaseAdventureArea : MonoBehaviour
{
}
