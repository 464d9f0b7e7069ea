/*
 * Scales this shadow every frame from the leg gap: each axis is baseSize plus absolute leg
 * distance times shadowMult, so base 1, mult 0.5 and gap 2 give 2; z keeps its value.
 */
using UnityEngine;

public class CzajnikCien : MonoBehaviour
{
    public Transform shadowBar;
    public Transform LeftLeg;
    public Transform RightLeg;

    public Vector2 shadowMult;
    public Vector2 baseSize;

    void Update()
    {
        Vector2 deltaPos = new Vector2( Mathf.Abs(LeftLeg.position.x - RightLeg.position.x),
                                        Mathf.Abs(LeftLeg.position.y - RightLeg.position.y));

        Vector3 scale = transform.localScale;

        scale.x = baseSize.x + deltaPos.x * shadowMult.x;
        scale.y = baseSize.y + deltaPos.y * shadowMult.y;

        transform.localScale = scale;

    }
}
