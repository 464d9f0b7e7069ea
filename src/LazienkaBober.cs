/*
 * Drives a beaver NPC that swims between random nodes, chases matches dropped into the water or
 * the raft, carries its catch to a rest node and lets it go. Update runs a state machine over
 * LazienkaBobrState, and every moving state steers through MoveTo. A catch starts the MoveToJaw
 * coroutine, which pulls the caught object into a jaw slot, and the eating state stops it. The
 * beaver takes matches from the front of the scene's zapalki list, which LazienkaScene appends to.
 * SetCylce lets outside callers switch the state and reparent the beaver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LazienkaBober : AdventureNPC
{
    public ParticleSystem[] particles;
    public GameObject particleparent;

    public LazienkaBobrState state;
    /// <summary>
    /// Swim points picked at random. There must be at least two distinct entries or the re-pick
    /// loops never finish, and index 5 is also the attack and hide point, so at least six are
    /// needed.
    /// </summary>
    public Transform[] nodes;
    public Transform nodeRest;
    /// <summary>
    /// Current swim target and the one before it. After an attack or a catch the beaver heads back
    /// to ldest.
    /// </summary>
    private Transform dest;
    private Transform ldest;

    public LazienkaScene scene;

    public Transform parent;
    public Transform parent2;

    public Transform target;
    public Transform jaw_zapalka_slot;
    public Transform jaw_tratwa_slot;
    public Transform tratwa;
    public Transform water_tafla;

    private Vector3 speed;
    /// <summary>
    /// Frame counter reset on every catch and arrival. Update turns it into elapsed time to force a
    /// new destination.
    /// </summary>
    private int onex;

    /// <summary>
    /// Arms WaterSplash so one catch gives one burst. MoveTo re-arms it whenever the beaver is not
    /// above the water surface.
    /// </summary>
    bool waterion = true;

    public enum LazienkaBobrState
    {
        swiming,
        atack1,
        atack2,
        atackRaft,
        eating,
        hide,
        none
    }

    private void Start()
    {
        onex = 0;
        dest = nodes[1];
        ldest = nodes[0];
        state = LazienkaBobrState.swiming;
    }
    public override void Update()
    {
        base.Update();

        // Frames times the current frame time approximates elapsed seconds at a steady rate. At 60
        // fps deltaTime is about 0.0167, so the limit of 50 is passed after about 3000 frames,
        // roughly 50 s without reaching a node.
        onex++;
        if (onex * Time.deltaTime > 50f)
        {
            onex = 0;
            ldest = dest;
            while (ldest == dest)
            {
                dest = nodes[UnityEngine.Random.Range(0, nodes.Length)];
            }

            state = LazienkaBobrState.swiming;
        }

        switch (state)
        {
            case LazienkaBobrState.swiming:
                // Restarts the swim loop whenever no clip is playing, for example after the catch
                // animation ends.
                if (!gameObject.GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().CrossFade("Plywanie", 0.3f);
                }

                if (Vector3.Distance(transform.position, dest.position) < 0.48f)
                {
                    onex = 0;
                    ldest = dest;
                    while (ldest == dest)
                    {
                        dest = nodes[UnityEngine.Random.Range(0, nodes.Length)];
                    }
                }
                else
                {
                    MoveTo(dest);
                    // While matches float, every frame spent swimming schedules AtackInvoke half a
                    // second later, which switches to atack1 and heads for nodes[5].
                    if (scene.zapalki.Count > 0)
                    {
                        Invoke("AtackInvoke", 0.5f);
                    }
                }

                break;

            case LazienkaBobrState.atack1:
                if (!gameObject.GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().CrossFade("Plywanie", 0.3f);
                }

                // Uses a wider radius than the swim arrival check. On reaching nodes[5] the beaver
                // goes for a match if one is still listed, otherwise it resumes toward the
                // previous node.
                if (Vector3.Distance(transform.position, dest.position) < 0.8f)
                {
                    onex = 0;

                    if (scene.zapalki.Count > 0)
                    {
                        state = LazienkaBobrState.atack2;
                    }
                    else
                    {
                        state = LazienkaBobrState.swiming;
                        dest = ldest;
                    }
                }
                else
                {
                    MoveTo(dest);
                }
                break;
            case LazienkaBobrState.atack2:

                if (scene.zapalki.Count == 0)
                {
                    state = LazienkaBobrState.swiming;
                    dest = ldest;
                    return;
                }

                // Chases the oldest dropped match, which is caught once within 2.4 units.
                if (Vector3.Distance(transform.position, scene.zapalki[0].transform.position) < 2.4f)
                {
                    WaterSplash();

                    onex = 0;

                    target = scene.zapalki[0].transform;
                    // Parented to the jaw slot first so MoveToJaw can lerp its local transform to
                    // zero.
                    target.transform.parent = jaw_zapalka_slot.transform;

                    StartCoroutine("MoveToJaw");

                    gameObject.GetComponent<Animation>().CrossFade("LapanieZapalek", 0.3f);

                    // Removing it keeps the next attack from chasing the same match.
                    scene.zapalki.RemoveAt(0);
                    GetComponent<SoundPlayer>().Play();
                    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");

                    state = LazienkaBobrState.eating;
                }
                else
                {
                    MoveTo(scene.zapalki[0].transform);
                }

                break;
            case LazienkaBobrState.atackRaft:

                if (!gameObject.GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().CrossFade("Plywanie", 0.3f);
                }

                // target holds tratwa here, set by SetCylce cycle 5.
                if (Vector3.Distance(transform.position, target.transform.position) < 2.4f)
                {
                    WaterSplash();

                    onex = 0;

                    target.transform.parent = jaw_tratwa_slot.transform;

                    StartCoroutine("MoveToJaw");

                    gameObject.GetComponent<Animation>().CrossFade("LapanieZapalek", 0.3f);
                    
                    GetComponent<SoundPlayer>().Play();
                    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");

                    state = LazienkaBobrState.eating;
                }
                else
                {
                    MoveTo(target);
                }

                break;
            case LazienkaBobrState.hide:

                onex = 0;

                // Heads for nodes[5] and stops within 1.6 units. The hide state lasts until
                // SetCylce changes it.
                if (Vector3.Distance(transform.position, nodes[5].position) > 1.6f)
                {
                    MoveTo(nodes[5]);
                }

                break;
            case LazienkaBobrState.eating:

                onex = 0;

                // Carries the catch to nodeRest and releases it within 3.2 units.
                if (Vector3.Distance(transform.position, nodeRest.position) > 3.2f)
                {
                    MoveTo(nodeRest);
                }
                else
                {
                    // The world position is zeroed before unparenting, so the released object ends
                    // up at the world origin. The jaw lerp is then stopped so it no longer pulls
                    // on it.
                    target.transform.position = Vector3.zero;
                    target.transform.parent = null;
                    StopCoroutine("MoveToJaw");
                    dest = ldest;
                    state = LazienkaBobrState.swiming;
                }

                break;
            case LazienkaBobrState.none:
                onex = 0;
                break;
        }
    }

    IEnumerator MoveToJaw()
    {
        while (true)
        {
            LerpToParent(target);
            yield return 0;
        }
    }

    void LerpToParent(Transform z)
    {
        // Each frame covers deltaTime*10 of the remaining gap, about a sixth at 60 fps, easing the
        // object into the slot.
        z.transform.localRotation = Quaternion.Lerp(z.transform.localRotation, Quaternion.identity, Time.deltaTime * 10);
        z.transform.localPosition = Vector3.Lerp(z.transform.localPosition, Vector3.zero, Time.deltaTime * 10);
    }

    void WaterSplash()
    {
        if (!waterion)
            return;

        // Moves the shared emitter parent to the beaver, then bursts 30 particles per system in
        // the loop.
        particleparent.transform.position = transform.position;

        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Emit(30);
        }

        waterion = false;
    }

    void MoveTo(Transform d)
    {
        float speedz;
        // Above the water surface the beaver is pinned to the surface height and turns five times
        // faster. At or below it, it turns slowly and the splash is re-armed.
        if (transform.position.y > water_tafla.position.y)
        {
            transform.position = new Vector3(transform.position.x, water_tafla.position.y, transform.position.z);
            speedz = 5;
        }
        else
        {
            speedz = 1;
            waterion = true;
        }

        Quaternion targetRot = Quaternion.LookRotation(d.transform.position - transform.position, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * speedz);
        // Forward speed is always 1.6 units per second along the current heading, so the turn rate
        // alone decides how tightly a node is reached.
        transform.Translate(Vector3.forward * Time.deltaTime * 1.6f);
    }

    void AtackInvoke()
    {
        state = LazienkaBobrState.atack1;
        dest = nodes[5];
    }

    /// <summary>
    /// Cycle 1 frees the beaver to swim and 2 sends it to hide. 0 and 3 snap it, still, onto parent
    /// or parent2 with state none, and 5 sends it after the raft. Other values change nothing.
    /// </summary>
    public void SetCylce(string Dumb, int cycle)
    {
        if (cycle == 1)
        {
            state = LazienkaBobrState.swiming;
            transform.parent = null;
        }

        if (cycle == 2)
        {
            state = LazienkaBobrState.hide;
            transform.parent = null;
        }

        if (cycle == 0)
        {
            state = LazienkaBobrState.none;
            transform.parent = parent;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        if (cycle == 3)
        {
            state = LazienkaBobrState.none;
            transform.parent = parent2;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        if (cycle == 5)
        {
            state = LazienkaBobrState.atackRaft;
            target = tratwa;
            transform.parent = null;
        }
    }
}
