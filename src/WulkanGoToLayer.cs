/*
 * Makes the hero jump along a curve path. JumpOver aligns the curve's start with the hero, sets
 * variable 30293 and starts the jump animation. InvokeJump then hands movement to the hero's
 * CurvePathMover, which is advanced on every animator update. When the path ends, BackToNormal
 * unhooks everything and clears the variable.
 */
using UnityEngine;

public class WulkanGoToLayer : AdventureItem
{
    public NPCController ctrl;
    public CurvePaths curve;

    CurvePathMover mover;

    int customAnimationId;
    int customAnimation;
    bool isJumping;

    public override void OnInitialize()
    {
        base.OnInitialize();
    }

    public void JumpOver(string s, int i)
    {
        mover = ctrl.GetComponent<CurvePathMover>();
        // Moving the first waypoint to the hero makes the jump start where the hero stands.
        curve.waypoints[0].transform.position = ctrl.transform.position;

        AdventureManager.Instance.SetVariable(30293, 1);
        customAnimationId = Animator.StringToHash("CustomAnimation");
        customAnimation = 27 ;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
        Invoke("InvokeJump", 0.5f);
    }

    void InvokeJump()
    {
        ctrl.DisableController();

        ctrl.AnimatorUpdated += OnAnimationUpdate;
        ctrl.ObjectUpdated += OnObjectUpdate;

        mover.Reached += ReachedNode;

        // Movement starts very slow, and Update eases speedMult toward 0.01 so the jump speeds up.
        mover.speedMult = 0.001f;

        isJumping = true;
        mover.curvePaths.Add(curve);
    }

    public override void Update()
    {
        base.Update();
        if (isJumping == true)
        {
            mover.speedMult = Mathf.Lerp(mover.speedMult, 0.01f, Time.deltaTime * 8f);
        }
    }

    public void ReachedNode()
    {
        // A null curvePath means the last path is done. Animation 1 is set and control returns 0.3
        // s later.
        if (mover.curvePath == null)
        {
            customAnimation = 1;
            ctrl.Animator.SetInteger(customAnimationId, customAnimation);
            Invoke("BackToNormal", 0.3f);
        }
    }


    public void BackToNormal()
    {
        ctrl.EnableController();
        ctrl.AnimatorUpdated -= OnAnimationUpdate;
        ctrl.ObjectUpdated -= OnObjectUpdate;
        mover.Reached -= ReachedNode;
        isJumping = false;
        AdventureManager.Instance.SetVariable(30293, 0);
    }

    public void OnAnimationUpdate()
    {
        mover.MakeMove();
    }

    void OnObjectUpdate()
    {
        // Once the animator moves into a state tagged custom, the value resets to 0 so the same
        // animation is not requested again. It is re-sent on every update.
        if (ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
        {
            customAnimation = 0;
        }

        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
