/*
 * Burner variant that lights the fuse. Half a second after Activate, it spawns lontPrefab at
 * path's first waypoint and plays and activates machine.lont2. It then adds path to the spawned
 * mover.
 */
using UnityEngine;

public class BawialniaPalnikLont : BawialniaPalnik
{
    public CurvePaths path;

    public Object lontPrefab;

    public override void Activate()
    {
        base.Activate();
        Invoke("SetMoverEnable", 0.5f);
    }

    void SetMoverEnable()
    {
        // lontPrefab must be a GameObject carrying a CurvePathMover for the next lines to reach
        // it.
        GameObject _obj = Instantiate(lontPrefab, path.waypoints[0].transform.position, Quaternion.identity) as GameObject;
        CurvePathMover _mover = _obj.GetComponent<CurvePathMover>();

        machine.lont2.GetComponent<SoundPlayer>().Play();
        machine.lont2.Activate();

        _mover.curvePaths.Add(path);
    }
}
