/*
 * While updateEnabled is set, moves Violett from DownPoint to UpPoint, interpolating over a
 * 3-second period.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlantLadder : AttachedToObject
{
    public Transform DownPoint;

    public Transform UpPoint;

    VectorInterpolator PositionInterpolator = new VectorInterpolator();

    public void Start()
    {
        PositionInterpolator.SetPeriod(3f);
        // Both are world positions copied once in Start, so moving the points later does not
        // change the path.
        PositionInterpolator.StartValue = DownPoint.position;
        PositionInterpolator.EndValue = UpPoint.position;
    }

    public void Update()
    {
        if (updateEnabled)
        {
            PositionInterpolator.Update();

            Violett.transform.position = PositionInterpolator.Value;
        }
    }

    public override void StartInSequence()
    {
        base.StartInSequence();
    }

    public override void StartOutSequence()
    {
        base.StartOutSequence();
    }
}
