/*
 * Holds inspector settings for one ladder: entry, bottom, top and exit transforms, integer entry
 * and exit type codes, the pick side, the telekinesis time, and layer and walk options. It
 * contains no behaviour of its own.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    public bool alignWithLadder;
    public bool align;
    public bool pickAtTop;
    public float TelekinesisTime = 5;
    public enum Side
    {
        Left,
        Right,
        Telekinesis
    }
    public Side PickSide;

    public Transform entry;
    public Transform bottom;
    public Transform top;
    public Transform exit;

    public int BottomEntryType;
    public int TopEntryType;
    public int BottomExitType;
    public int TopExitType;
    public int layerToActvate;

    public Transform rotation;

    public bool NoOffMeshLink = false;
    public Transform PostLadderWalk;
}
