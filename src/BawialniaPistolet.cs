/*
 * Pistol that the player aims by dragging. Pressing the button locks a grab cursor and sets
 * startDragging. After 13 Update frames of holding, dragging becomes true, and Drag turns the
 * pointer into a world target that Update eases parent toward. Releasing without a drag shows the
 * drag hint and spins parent by 40 degrees. Activate fires and uses parent's rotation to choose
 * what comes next: kuchenka, balonik, or a machine reset after 2 s.
 */
using UnityEngine;

public class BawialniaPistolet : BawialniaBasic
{
    public Camera cam;
    public Transform parent;
    public ButtonBase button;
    public AnimationClip clipShoot;
    public ParticleSystem particle;
    /// <summary>
    /// Up vector passed to LookRotation when aiming.
    /// </summary>
    public Vector3 up;

    /// <summary>
    /// Zero means no aim target; Update rotates parent only while this is set.
    /// </summary>
    Vector3 target = Vector3.zero;
    Vector3 startPosition = Vector3.zero;

    float counter;
    float rotCounter;

    bool startRotating;
    bool cursorLock;
    bool startDragging;
    bool dragging;

    public float z = 43;


    public override void Start()
    {
        base.Start();

        // base.Start runs first so machine is found before any click can fire.
        button.OnDrag += Drag;
        button.OnClick += Click;
    }

    private void Update()
    {
        if (target != Vector3.zero)
        {
            // Skips aiming when parent already sits within 0.01 of the target, where LookRotation
            // has no usable direction.
            if ((target - parent.transform.position).magnitude > 0.01f)
            {
                Quaternion _rotation = Quaternion.LookRotation(target - parent.transform.position, up);
                // The Slerp factor is deltaTime*15, so at 60 fps each frame covers a quarter of
                // the remaining turn.
                parent.transform.rotation = Quaternion.Slerp(parent.transform.rotation, _rotation, Time.deltaTime * 15);
            }
        }

        if (startDragging)
        {
            counter++;
            // The count is in frames, not seconds: the 13th held frame turns the press into a
            // drag, about 0.22 s at 60 fps.
            if (counter > 12)
            {
                counter = 0;
                startDragging = false;
                
                dragging = true;
            }
        }

        if(startRotating)
        {
            rotCounter++;

            // The turn is applied on the final frame too, so the spin is 16 frames of 2.5 degrees,
            // 40 degrees in all.
            if(rotCounter>15)
            {
                rotCounter = 0;
                startRotating = false;
            }

            parent.transform.Rotate(0, 2.5f, 0);
        }
    }

    void Click(InputPhase inputPhase, ButtonBase button)
    {
        // A press restarts both counters and clears every drag flag, so each press begins a fresh
        // hold.
        if (inputPhase == InputPhase.InputBegan)
        {
            if(!cursorLock)
            {
                cursorLock = true;
                CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
            }

            startDragging = true;
            dragging = false;
            button.OnFocusOff();
            counter = 0;
            rotCounter = 0;
            dragging = false;
        }

        // Release clears target, which stops aiming. Only a release without a drag shows the drag
        // hint and starts the spin.
        if (inputPhase == InputPhase.InputEnded)
        {
            if (cursorLock)
            {
                cursorLock = false;
                CursorScript.Instance.UnlockCursor();
            }

            if (!dragging)
            {
                AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
            }
            counter = 0;
            rotCounter = 0;
            target = Vector3.zero;
            if (!dragging)
            {
                startRotating = true;
            }
            startDragging = false;
            dragging = false;
            button.OnFocusOff();
        }
    }

    void Drag(Vector3 position, ButtonBase button)
    {
        // Input is ignored until Update has promoted the hold to dragging.
        if(!dragging)
        {
            return;
        }
        startRotating = false;
        counter = 0;
        rotCounter = 0;
        // dragging is cleared and startDragging is already false, so the pointer counts as
        // dragging only when it lies more than 0.04 from startPosition; otherwise target stays as
        // it was.
        dragging = false;
        if (startDragging)
        {
            startPosition = position;
            startDragging = false;
        }
        else if(!dragging)
        {
            if ((startPosition - position).magnitude > 0.04f)
            {
                dragging = true;
            }
        }

        if (dragging)
        {
            // The pointer, from the first touch or else CursorScript.MousePosition, is projected
            // at parent's own distance from the camera.
            Vector3 screenPos = cam.WorldToScreenPoint(parent.transform.position);
            if (Input.touchCount > 0)
            {
                target = cam.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, screenPos.z));
            }
            else
            {
                target = cam.ScreenToWorldPoint(new Vector3(CursorScript.MousePosition.x, CursorScript.MousePosition.y, screenPos.z));
            }
        }
    }

    public override void Activate()
    {
        GetComponent<SoundPlayer>().Play();
        GetComponent<Animation>().Play(clipShoot.name);

        // Requires eulerAngles.z above 180; the quaternion's x component (not an angle) then picks
        // the outcome. Because & binds tighter than ||, each side is one range: 0.3–0.41 or
        // -0.41–-0.33 activates kuchenka, 0.05–0.23 or -0.22–-0.11 activates balonik, and anything
        // else resets.
        if(parent.transform.eulerAngles.z > 180)
        {
            if (parent.transform.rotation.x > 0.3f & parent.transform.rotation.x < 0.41f || parent.transform.rotation.x > -0.41f & parent.transform.rotation.x < -0.33f)
            {
                machine.kuchenka.Activate();
            }
            else if (parent.transform.rotation.x > 0.05f & parent.transform.rotation.x < 0.23f || parent.transform.rotation.x > -0.22f & parent.transform.rotation.x < -0.11f)
            {
                machine.balonik.Activate();
            }
            else
            {
                Invoke("WaitReset", 2.0f);
            }
        }
        else
        {
            Invoke("WaitReset", 2.0f);
        }
    }

    void WaitReset()
    {
        machine.ResetAnim();
    }

    public override void ResetAnim()
    {
        base.ResetAnim();
    }
}
