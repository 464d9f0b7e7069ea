/*
 * Aims and fires a cannon from pointer input and turns each target hit into a cutscene. A short
 * tap near the hero steps the aim angle. A press held past 15 frames lets Drag set angle and power
 * from the pointer's offset to the grab point, drawn by powerLine. On release or the Fire3_Linux
 * button, cutscene 17 is requested. Shoot launches a ball whose BuletLife coroutine checks each
 * frame for a target hit until its life runs out. WulkanGroobas calls Reload and LastAim to park
 * the barrel and block input while a ball is fed, then restore the saved aim.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WulkanArmata : AdventureItem {
    /// <summary>
    /// Counts frames since a press began. Update turns canDrag on once it passes 15, so a shorter
    /// press counts as a tap.
    /// </summary>
    float dragCounter = 0;
    public float MinAngle = 20, MaxAngle = 180;
    /// <summary>
    /// Xangle is the aim angle that Update eases the barrel's local x rotation toward. LXangle
    /// keeps the aim saved by Reload for LastAimInvoke.
    /// </summary>
    float Xangle = 25.75f, LXangle = 25.75f;

    bool dragStarted = false;
    bool canDrag = false;
    public float minRange = 0.5f;

    public Transform violett = null;
    public Transform placement;
    public Object BuletPrefab;
    public Transform target;
    public List<WulkanTarget> targets;
    public Transform lufa;
    public GameObject smoke;
    public float buletGravity = 1;
    public float buletPowerMult = 500;
    public float buletLife = 1;
    public LineRenderer powerLine;
    /// <summary>
    /// False between Reload and LastAimInvoke, which blocks tap steps and drag aiming while a ball
    /// is loaded.
    /// </summary>
    bool inputer = true;
    public ButtonBase button;
    public Camera cam;
    bool close_enough = false;
    /// <summary>
    /// Set by Drag or the Fire3_Linux button, and it scales the launch force in Shoot. Drag keeps
    /// it at least 20% of shootPowerMax but does not cap it at the maximum.
    /// </summary>
    float shootPower;
    public float shootPowerMax = 1;
    /// <summary>
    /// Last in-range drag offset. Its y and its direction are reused when the pointer moves outside
    /// the allowed angles.
    /// </summary>
    private Vector2 ldelta;

    public void Shoot(string s, int i) {
        smoke.GetComponent<Animation>().Play();
        var prfb = Instantiate(BuletPrefab, lufa.transform.position, Quaternion.identity) as GameObject;
        Rigidbody rgB = prfb.GetComponent<Rigidbody>();
        // Force points from barrel to target and grows with their distance, buletPowerMult and
        // shootPower. For example, distance 4, multiplier 500 and power 0.5 give a force of 1000.
        rgB.AddForce(Vector3.Normalize(target.position - lufa.transform.position) * Vector3.Distance(target.position, lufa.transform.position) * buletPowerMult * shootPower);
        // The ball's mass comes from buletGravity, so a larger value makes the same force move it
        // less.
        rgB.mass = buletGravity;
        courtineParams crt;
        crt.life = buletLife;
        crt.obj = rgB;
        crt.lpos = crt.obj.transform.position;
        // The struct is passed by value, so the coroutine works on its own copy of life and last
        // position.
        StartCoroutine("BuletLife", crt);
    }

    /// <summary>
    /// Perpendicular distance from point to the ray's line. Ray normalizes its direction, so the
    /// length of the cross product equals that distance.
    /// </summary>
    float DistanceToLine(Ray ray, Vector3 point) {
        return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
    }

    public struct courtineParams {
        public Rigidbody obj;
        public float life;
        public Vector3 lpos;
    }

    /// <summary>
    /// Tests every target against the step the ball made since its previous position. The first
    /// target in list order that lies beside that step and closer to it than its distance field
    /// counts as hit.
    /// </summary>
    bool inHole(courtineParams prm) {
        WulkanTarget targ = null;
        courtineParams prm2 = prm;
        foreach (WulkanTarget t in targets) {
            Vector3 dir = prm2.obj.transform.position - prm.lpos;
            if (dir == Vector3.zero) {
                break;
            }
            Ray ray = new Ray(prm.lpos, dir);
            float along = Vector3.Dot(t.transform.position - prm.lpos, ray.direction);
            if (along >= 0 && along <= dir.magnitude && DistanceToLine(ray, t.transform.position) < t.distance) {
                targ = t;
                break;
            }
        }
        if (targ != null) {
            // Hit runs before the removal, so it sees the count that still includes this target.
            // With 4 left it plays cutscene 33, and the list then drops to 3.
            Hit();
            targets.Remove(targ);
            // Value 10 marks the target as hit. DelayInit drops targets carrying it, so they are
            // not counted again.
            targ.AdventureVarible = 10;
            targ.GetComponentInChildren<Animation>().Play();
            return true;
        }
        return false;
    }

    public void Hit() {
        // Picks the cutscene by how many targets remain, counted before the hit one is removed.
        // Counts of 0 or above 4 play nothing.
        switch (targets.Count) {
            case 4:
                CutsceneManager.Instance.PlayCutsceneChecked(33);
                break;
            case 3:
                CutsceneManager.Instance.PlayCutsceneChecked(29);
                break;
            case 2:
                CutsceneManager.Instance.PlayCutsceneChecked(35);
                break;
            case 1:
                CutsceneManager.Instance.PlayCutsceneChecked(31);
                break;
        }
    }

    IEnumerator BuletLife(courtineParams prm) {
        // The non-short-circuit & still runs the hit test on the frame life reaches zero. lpos
        // still holds last frame's position when inHole runs. With buletLife 1 at 60 frames per
        // second, the ball lives about 60 frames.
        while (prm.life > 0 & inHole(prm) == false) {
            prm.life = prm.life - Time.deltaTime;
            prm.lpos = prm.obj.transform.position;
            yield return 0;
        }
        // Reached on timeout or on a hit, and the ball is destroyed either way.
        Destroy(prm.obj.gameObject);
        yield return 0;
    }

    public override void OnInitialize() {
        base.OnInitialize();
        // Drag and Click receive the button's input, and OnClick routes through Click as well.
        button.OnDrag += Drag;
        button.OnClick += Click;
        Invoke("DelayInit", 0.1f);
    }

    void DelayInit() {
        // Walks backwards so RemoveAt does not skip the element after a removed one.
        for (int i = targets.Count - 1; i >= 0; i--) {
            if (targets[i].AdventureVarible == 10) {
                targets.RemoveAt(i);
            }
        }
    }

    void LockViolett() {
        AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = false;
    }

    void UnlockViolett() {
        AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl = true;
    }

    public override int OnClick(bool play = true) {
        Click(InputPhase.InputBegan, button);
        return -1;
    }

    public void InvokeHint(string s, int p) {
        AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
    }

    /// <summary>
    /// Handles press start and press end. Gameplay variable 2237 decides the mode: at 1 a press
    /// grabs the cannon and a release may fire, otherwise a press only plays cutscene 18.
    /// </summary>
    public void Click(InputPhase inputPhase, ButtonBase button) {
        if (inputPhase == InputPhase.InputBegan) {
            dragStarted = true;
            dragCounter = 0;
            canDrag = false;
            if (AdventureScene.Instance.CanPlayCutscene) {
                _startDragging = true;
                _dragging = false;
                if (AdventureManager.Instance.GetVariable(2237) == 1) {
                    // _cursorLocked keeps the lock and unlock calls paired across press and
                    // release.
                    if (!_cursorLocked) {
                        _cursorLocked = true;
                        CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
                    }
                    AdventureScene.Instance.AllowCutscene = false;
                    // The cannon's screen depth scr.z is used so that both the grab point and
                    // later drag points are projected onto the cannon's plane.
                    scr = cam.WorldToScreenPoint(transform.position);
                    if (Input.touchCount > 0) {
                        sclick = cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, scr.z));
                    } else {
                        sclick = cam.ScreenToWorldPoint(new Vector3(CursorScript.MousePosition.x, CursorScript.MousePosition.y, scr.z));
                    }

                    // The grab point sits 0.05 left of the press, so a pointer still at the press
                    // point reads as an offset of 0.05 to the right.
                    sclick = new Vector3(sclick.x - 0.05f, sclick.y, sclick.z);
                    close_enough = true;
                    LockViolett();

                } else {
                    CutsceneManager.Instance.StopCutscene();
                    CutsceneManager.Instance.PlayCutsceneChecked(18);
                    powerLine.enabled = false;
                    close_enough = false;
                }
            }
            button.OnFocusOff();
        }

        if (inputPhase == InputPhase.InputEnded) {

            // A release before Update enabled dragging is a tap. With the hero within 5 units, it
            // raises the aim 5 degrees and wraps past MaxAngle to MinAngle: with the defaults, 178
            // becomes 183 and then 20.
            if (canDrag == false && inputer == true) {
                if (Vector3.Distance(transform.position, violett.transform.position) < 5) {
                    Xangle += 5;
                    if (Xangle > MaxAngle) {
                        Xangle = MinAngle;
                        powerLine.enabled = false;
                    }
                }
            }
            dragStarted = false;
            dragCounter = 0;
            canDrag = false;

            if (AdventureManager.Instance.GetVariable(2237) == 1) {

                AdventureScene.Instance.AllowCutscene = true;
                if (_cursorLocked) {
                    _cursorLocked = false;
                    CursorScript.Instance.UnlockCursor();
                }
                // No movement beyond 0.005 means nothing was aimed, so only the drag hint is
                // shown.
                if (_dragging == false) {
                    AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
                } else {
                    // Power above 25% of the maximum requests cutscene 17 unless cutscene 14 is
                    // playing. A drag left at Drag's 20% floor falls below this and gets the hint
                    // instead.
                    if (shootPower > shootPowerMax * 0.25f) {
                        if (CutsceneManager.Instance.IsPlayingCut(14) == false) {
                            CutsceneManager.Instance.PlayCutsceneChecked(17);
                        }
                    } else {
                        RequestHint(AdventureItemHintType.Input);
                        AdventureScene.Instance.PlayViolettHmmCutscene();
                    }
                }
                powerLine.enabled = false;
            }

            // These resets and the hero unlock run on every release, whatever the mode.
            _startDragging = false;
            _dragging = false;
            UnlockViolett();
            button.OnFocusOff();
        }
    }

    /// <summary>
    /// Runs for each drag event but does nothing until Update sets canDrag. The line is shown
    /// before the reload and mode checks, which then stop the aiming.
    /// </summary>
    void Drag(Vector3 position, ButtonBase button) {

        if (canDrag == false) {
            return;
        }
        powerLine.enabled = true;
        if (inputer == false) { 
            return;
        }
        if (AdventureManager.Instance.GetVariable(2237) == 0) {
            return;
        }
        // The first event after a press records the start point. Later events mark a real drag
        // once the pointer has moved more than 0.005.
        if (_startDragging) {
            startPosition = position;
            _startDragging = false;
        }
        else if(_dragging == false) { 
            var d = (startPosition - position).magnitude;
            if (d > 0.005f) {
                _dragging = true;
            }
        }

        Vector3 cpos;
        if (Input.touchCount > 0) {
            cpos = cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, scr.z));
        } else {
            cpos = cam.ScreenToWorldPoint(new Vector3(CursorScript.MousePosition.x, CursorScript.MousePosition.y, scr.z));
        }

        // A pointer left of the grab point is ignored, which keeps the atan2 angle between -90 and
        // 90 degrees.
        if (cpos.x - sclick.x < 0) {
            return;
        }
        // y is flipped so that pulling down gives a positive angle. For example, 0.3 right and 0.3
        // below gives rdelta (0.3, 0.3), 45 degrees and power about 0.42.
        var rdelta = new Vector2(cpos.x - sclick.x, sclick.y - cpos.y);
        Xangle = Mathf.Atan2(rdelta.y, rdelta.x) * 180 / Mathf.PI;
        if (Xangle >= MinAngle && Xangle <= MaxAngle) {
            ldelta = rdelta;
            shootPower = Vector2.Distance(rdelta, Vector2.zero);
        } else {
            shootPower = Vector2.Distance(new Vector2(rdelta.x, ldelta.y), Vector2.zero);
            if (Xangle > MaxAngle) {
                Xangle = MaxAngle;
                ldelta = new Vector2(Mathf.Cos(Mathf.Deg2Rad * Xangle), Mathf.Sin(Mathf.Deg2Rad * Xangle)) * shootPower;
            }
            if (Xangle < MinAngle) {
                Xangle = MinAngle;
                ldelta = new Vector2(Mathf.Cos(Mathf.Deg2Rad * Xangle), Mathf.Sin(Mathf.Deg2Rad * Xangle)) * shootPower;
            }
        }

        // The line runs from the cannon along ldelta, with y subtracted to undo the earlier flip.
        // Its drawn length is capped at shootPowerMax.
        powerLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, powerLine.transform.position.z));
        Vector2 n = ldelta.normalized;
        if (shootPower > shootPowerMax) {
            powerLine.SetPosition(1, new Vector3(transform.position.x + n.x * shootPowerMax, transform.position.y - n.y * shootPowerMax, powerLine.transform.position.z));
        } else {

            // Weak pulls are raised to 20% of the maximum, and both the stored power and the drawn
            // line use the raised value.
            if (shootPower < shootPowerMax * 0.2f) {
                shootPower = shootPowerMax * 0.2f;
            }
            powerLine.SetPosition(1, new Vector3(transform.position.x + n.x * shootPower, transform.position.y - n.y * shootPower, powerLine.transform.position.z));
        }
    }

    bool _cursorLocked;
    bool _startDragging = false;
    bool _dragging = false;
    Vector3 startPosition = Vector3.zero;

    Vector3 sclick;
    Vector3 scr;

    public override void Update() {
        // A press must last more than 15 frames before drags count.
        if (dragStarted) {
            dragCounter++;
            if (dragCounter > 15) {
                canDrag = true;
                dragCounter = 0;
                dragStarted = false;
            }
        }
        base.Update();
        var angle = transform.localEulerAngles;
        // Each frame moves deltaTime times 10 of the remaining gap, about a sixth at 60 frames per
        // second. LerpAngle handles the wrap at 360, and the 0.5 degree gap stops rewriting the
        // rotation once the barrel is aimed.
        if (Mathf.Abs(angle.x - Xangle) > 0.5f) {
            angle.x = Mathf.LerpAngle(angle.x, Xangle, Time.deltaTime * 10);
            transform.localEulerAngles = angle;
        }

        // This button fires at full power. With a positive maximum the 25% check always passes, so
        // cutscene 17 is requested unless cutscene 14 is playing.
        if (Input.GetButtonDown("Fire3_Linux") && AdventureManager.Instance.GetVariable(2237) == 1) {
            AdventureScene.Instance.AllowCutscene = true;
            if (_cursorLocked) {
                _cursorLocked = false;
                CursorScript.Instance.UnlockCursor();
            }
            shootPower = shootPowerMax;
            if (shootPower > shootPowerMax * 0.25f) {
                if (CutsceneManager.Instance.IsPlayingCut(14) == false) {
                    CutsceneManager.Instance.PlayCutsceneChecked(17);
                }
            }
            powerLine.enabled = false;
        }
    }

    /// <summary>
    /// Saves the aim, swings the barrel to -26 and blocks input until LastAimInvoke.
    /// </summary>
    public void Reload() {
        LXangle = Xangle;
        Xangle = -26;
        inputer = false;
    }

    /// <summary>
    /// Restores the saved aim 0.3 s later and reopens input.
    /// </summary>
    public void LastAim() {
        Invoke("LastAimInvoke", 0.3f);
    }

    void LastAimInvoke() {
        Xangle = LXangle;
        inputer = true;
    }
}
