/*
 * Stores, for each of top, left, bottom and right, an assigned BaseAdventureItem and a findClosest
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverrideNextItem : MonoBehaviour
{
    public BaseAdventureItem top;
    public BaseAdventureItem left;
    public BaseAdventureItem bottom;
    public BaseAdventureItem right;

    public bool findClosestTop;
    public bool findClosestLeft;
    public bool findClosestBottom;
    public bool findClosestRight;
}
