/*
 * Button that hands gamepad left and right presses to assignable callbacks and can forward gamepad
 * accept to another ButtonBase.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class LinkedButton : Button
{

    public ButtonBase AcceptButton;

    public Action<ButtonBase> leftButtonAction;
    public Action<ButtonBase> rightButtonAction;

    public override bool OnGamePadDirection(Vector2 dir)
    {
        // Returns true when a callback took the direction. Example: (-0.8, 0.3) goes left, while
        // (-0.2, -0.9) is mostly vertical and is not handled.
        if (leftButtonAction != null && dir.x < 0 && -dir.x > Mathf.Abs(dir.y))
        {
            leftButtonAction(this);

            return true;
        }
        else if (rightButtonAction != null && dir.x > 0 && dir.x > Mathf.Abs(dir.y))
        {
            rightButtonAction(this);

            return true;
        }

        return false;
    }

    public override void OnGamePadAccept()
    {
        // When AcceptButton is set, the accept goes only to that button and the base behaviour is
        // skipped.
        if (AcceptButton != null)
        {
            AcceptButton.OnGamePadAccept();
            return;
        }
        base.OnGamePadAccept();
    }
}
