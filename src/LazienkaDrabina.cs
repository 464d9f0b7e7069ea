/*
 * Moves the heroine along two curve paths. MoveViolettOnLader takes her from where she stands onto
 * the ladder anchor, and JumpOnCoast later carries her from there ashore. Each stage subscribes
 * handlers so her animator update advances the CurvePathMover and her object update feeds the
 * CustomAnimation parameter. Its Reached handler sets animations per waypoint and, once the mover
 * has no current path, parents or unparents her. JumpOnCoast must follow MoveViolettOnLader, since
 * it removes that stage's handlers and uses the mover found there. BackToNormal2 unhooks
 * everything and returns control.
 */
using UnityEngine;

public class LazienkaDrabina : AdventureItem
{

    public GameObject sequence;
    public NPCController violett;
    public Transform parent;
    public CurvePaths curve, curve2;
    private CurvePathMover mover;
    private int customAnimationId;
    private int customAnimation;

    public void MoveViolettOnLader(string dumbS, int dumbI)
    {
            AdventureScene.Instance.AllowCutscene = false;

        // Stretches the curve so it starts at the heroine and ends at the ladder anchor.
        curve.waypoints[0].transform.position = violett.transform.position;
        curve.waypoints[curve.waypoints.Count-1].transform.position = parent.transform.position;

        mover = violett.GetComponent<CurvePathMover>();

        violett.Reset();
        // The controller stays off so only the mover drives her until BackToNormal2.
        violett.DisableController();

        violett.AnimatorUpdated += OnAnimationUpdate;
        violett.ObjectUpdated += OnObjectUpdate;

        mover.Reached += ReachedNode;

        mover.curvePaths.Add(curve);

        mover.looker.enabled = true;
        mover.looker.onlyY = true;

        mover.looker.reverse = true;

        customAnimationId = Animator.StringToHash("CustomAnimation");

        customAnimation = 29;
        violett.Animator.SetInteger(customAnimationId, customAnimation);
    }

    public void ReachedNode()
    {
        // With no current path on the mover, she is attached to the anchor, the sequence clip
        // plays and cutscene 45 is requested.
        if (mover.curvePath == null)
        {
            violett.transform.parent = parent.transform;

            sequence.GetComponent<Animation>().Play("SwimSeqenceBack");

            customAnimation = 1;
            violett.Animator.SetInteger(customAnimationId, customAnimation);

            CutsceneManager.Instance.PlayCutsceneChecked(45, true);
            return;
        }

        int currentIndex = mover.curvePath.waypoints.IndexOf(mover.GetCurentWaypoint);

        // Waypoints 2 and 4 flip her facing and switch animation. The new value is written by
        // OnObjectUpdate on the next object update.
        switch (currentIndex)
        {
            case 2:
                mover.looker.reverse = false;
                customAnimation = 28;

                break;
            case 4:
                mover.looker.reverse = true;
                customAnimation = 27;

                break;
            default:

                break;
        }
    }
    public void OnAnimationUpdate()
    {
        mover.MakeMove();
    }

    void OnObjectUpdate()
    {
        // Once the animator moves into a state tagged custom the parameter is cleared, so the
        // requested animation is entered once and not requested again.
        if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
        {
            customAnimation = 0;
        }

        violett.Animator.SetInteger(customAnimationId, customAnimation);
    }

    public void JumpOnCoast(string dumbS, int dumbI)
    {
        // Only the start is pinned to her position; the end stays where curve2 defines it.
        curve2.waypoints[0].transform.position = violett.transform.position;

        violett.AnimatorUpdated -= OnAnimationUpdate;
        violett.ObjectUpdated -= OnObjectUpdate;
        mover.Reached -= ReachedNode;

        violett.AnimatorUpdated += OnAnimationUpdate2;
        violett.ObjectUpdated += OnObjectUpdate2;
        mover.Reached += ReachedNode2;

        mover.curvePaths.Add(curve2);

        mover.looker.enabled = true;
        mover.looker.onlyY = true;

        mover.looker.reverse = true;

        customAnimationId = Animator.StringToHash("CustomAnimation");

        customAnimation = 27;
        violett.Animator.SetInteger(customAnimationId, customAnimation);
    }
    public void ReachedNode2()
    {
        if (mover.curvePath == null)
        {
            // Detaches her from the ladder so she stays ashore, then restores control half a
            // second later.
            violett.transform.parent = null;

            customAnimation = 1; 
            violett.Animator.SetInteger(customAnimationId, customAnimation);

            Invoke("BackToNormal2", 0.5f);
            return;
        }

    }
    public void OnAnimationUpdate2()
    {
        mover.MakeMove();
    }

    void OnObjectUpdate2()
    {
        if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
        {
            customAnimation = 0;
        }

        violett.Animator.SetInteger(customAnimationId, customAnimation);
    }


    public void BackToNormal2()
    {
        AdventureScene.Instance.AllowCutscene = true;

        CutsceneManager.Instance.PlayCutsceneChecked(46, true);

        violett.AnimatorUpdated -= OnAnimationUpdate2;
        violett.ObjectUpdated -= OnObjectUpdate2;

        violett.EnableController();
        
        mover.Reached -= ReachedNode2;

        mover.looker.enabled = true;
        mover.looker.onlyY = false;
    }
}
