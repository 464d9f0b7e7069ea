/*
 * Runs the whole boss-defeat sequence as one coroutine started from Start, with timed waits and
 * per-frame polling of animation states between steps. Violett enters and casts, a fireball hits
 * Pajeczyca, and she sinks below targetY. Violett then walks along WalkPoints with CamFollow
 * tracking her, casts again, and the scene switches to the "Outro" movie. SetSpellActive is called
 * in pairs around each cast to turn the particle emission of violettSpells on and off. clips is
 * indexed from 0 to 6, so it needs at least seven entries.
 */
using UnityEngine;
using System.Collections;

public class FinalBattleCutscene : MonoBehaviour {

    public static readonly string WALK_IN = "PlanszaFinal-WejscieDoRory";
    public static readonly string WALK_OUT = "PlanszaFinal-WyjscieZRury";
    public static readonly string WALK = "PlanszaFinal-Run";

    public static readonly string GROWTH = "PlanszaFinal-Growth";
    public static readonly string HIT = "PlanszaFinal-Hit";

    public static readonly string IDLE1 = "PlanszaFinal-Idle1";
    public static readonly string IDLE2 = "PlanszaFinal-Idle2";
    public static readonly string STRONG_CAST = "PlanszaFinal-StrongCast";

    public GameObject Violett;
    public GameObject Pajeczyca;
    public Transform[] Punkty;
    public GameObject Wyladowanie;

    public GameObject ViolettFireballPrefab;
    public ParticleSystem[] violettSpells;

    public GameObject ViolettFireballHit;

    public AudioSource audioSrc;
    public AudioClip[] clips;

    public Transform[] WalkPoints;
    public Transform CamFollow;
    public float runspeed = 0.4f;

    /// <summary>
    /// Index of the WalkPoints target; it starts at 1 because Violett is placed on WalkPoints[0]
    /// before the walk.
    /// </summary>
    int currentPoint = 1;

    void Start()
    {
        // Starting the coroutine by its string name lets it be stopped later with the same name.
        StartCoroutine("FinalBattle");
    }

    IEnumerator FinalBattle()
    {
        Debug.Log("---> Final battle START");
        yield return new WaitForSeconds(2); // BASIC INTRO

        // ludwik taunt

        audioSrc.PlayOneShot(clips[0]); // Ludwik taunt
        Pajeczyca.GetComponent<Animation>().CrossFade("Taunt");
        Pajeczyca.GetComponent<Animation>().CrossFadeQueued("Idle2");
        yield return new WaitForSeconds(2); // ludwik taunt

        // rory enter
        Violett.GetComponent<Animation>().Rewind(WALK_IN);
        Violett.GetComponent<Animation>().Stop(IDLE1);
        Violett.GetComponent<Animation>().Stop(IDLE2);
        Violett.GetComponent<Animation>().CrossFade(WALK_IN, 0, PlayMode.StopAll);
        while (Violett.GetComponent<Animation>()[WALK_IN].enabled)
        {
            yield return 0;
        }

        // rory stay next

        audioSrc.PlayOneShot(clips[5]); // wyjscie z rury
        // Violett is moved to Punkty[1] before WALK_OUT plays, so the walk-out starts from there.
        Violett.transform.position = Punkty[1].position;

        Violett.GetComponent<Animation>().Rewind(WALK_OUT);
        Violett.GetComponent<Animation>().CrossFade(WALK_OUT, 0, PlayMode.StopAll);
        Violett.GetComponent<Animation>().CrossFadeQueued(IDLE1);
        yield return new WaitForSeconds(1); // rory enter

        // shot 1
        Violett.GetComponent<Animation>().Rewind(GROWTH);
        Violett.GetComponent<Animation>().CrossFade(GROWTH);
        SetSpellActive(true);
        audioSrc.PlayOneShot(clips[4]);

        // The fireball spawns slightly right of and above Violett. It is shown with
        // SetActive(true) only once GROWTH reaches 60%.
        Vector3 fireballPos = Violett.transform.position + new Vector3(0.02f, 0.18f, 0f);
        GameObject violettFireball = Instantiate(ViolettFireballPrefab, fireballPos, Quaternion.identity);

        while (Violett.GetComponent<Animation>()[GROWTH].normalizedTime < 0.6f)
        {
            yield return 0;
        }
        violettFireball.SetActive(true);
        Violett.GetComponent<Animation>().Rewind(STRONG_CAST);
        Violett.GetComponent<Animation>().CrossFade(STRONG_CAST);

        // The fireball is released at 70% of STRONG_CAST.
        while (Violett.GetComponent<Animation>()[STRONG_CAST].normalizedTime < 0.7f)
        {
            yield return 0;
        }
        audioSrc.PlayOneShot(clips[3]);
        SetSpellActive(false);

        violettFireball.GetComponent<Animation>().Play();

        // The loop waits on the fireball's default clip until 0.334 s have played or the clip
        // stops. The null check keeps a missing state from hanging the cutscene.
        AnimationState state = violettFireball.GetComponent<Animation>()[violettFireball.GetComponent<Animation>().clip.name];
        while (state != null && state.enabled && state.time < 0.334f)
        {
            yield return 0;
        }

        violettFireball.SetActive(false);
        // The hit effect is placed at the fireball's first child and parented to Pajeczyca so that
        // it sinks with her. Destroy removes it after 1.2 s, so this object can be used only once.
        ViolettFireballHit.transform.position = violettFireball.transform.GetChild(0).transform.position;
        ViolettFireballHit.SetActive(true);
        ViolettFireballHit.transform.parent = Pajeczyca.transform;
        Destroy(ViolettFireballHit, 1.2F);
        audioSrc.PlayOneShot(clips[2]);

        Pajeczyca.GetComponent<Animation>().CrossFade("Down");
        AnimationState downstate = Pajeczyca.GetComponent<Animation>()["Down"];
        // WrapMode.Once lets the state become disabled at the end of the clip, which ends the loop
        // below.
        downstate.wrapMode = WrapMode.Once;
        Vector3 pajpos = Pajeczyca.transform.position;
        while (downstate.enabled)
        {
            Vector3 pos = pajpos;
            // Pajeczyca sinks in step with the clip, up to 0.06 units: at half the clip she is
            // 0.03 below her start.
            pos.y = pos.y - downstate.normalizedTime * 0.06f;
            Pajeczyca.transform.position = pos;
            yield return 0;
        }

        // PingPong keeps the dazed clip rocking for as long as she falls.
        Pajeczyca.GetComponent<Animation>()["Dazzed"].wrapMode = WrapMode.PingPong;
        Pajeczyca.GetComponent<Animation>().CrossFadeQueued("Dazzed");

        float targetY = -1.2F;
        audioSrc.PlayOneShot(clips[1]); // Spiderness dazzled going down with tunel sound
        Vector3 pajeczycaPos = Vector3.zero;
        // She drops 1 unit per second until y is at or below -1.2; starting from y 0, that takes
        // about 1.2 s. The do-while always moves her at least one frame.
        do
        {
            pajeczycaPos = Pajeczyca.transform.position;
            pajeczycaPos.y = pajeczycaPos.y - Time.deltaTime;
            Pajeczyca.transform.position = pajeczycaPos;

            yield return 0;
        }
        while (pajeczycaPos.y > targetY);


        // return enter
        Violett.GetComponent<Animation>().Rewind(WALK_IN);
        Violett.GetComponent<Animation>().Stop(IDLE1);
        Violett.GetComponent<Animation>().Stop(IDLE2);
        Violett.GetComponent<Animation>().CrossFade(WALK_IN, 0, PlayMode.StopAll);

        while (Violett.GetComponent<Animation>()[WALK_IN].enabled)
        {
            yield return 0;
        }
        audioSrc.PlayOneShot(clips[5]); // wyjscie z rury
        Violett.transform.position = WalkPoints[0].position;
        
        Violett.GetComponent<Animation>()[WALK].wrapMode = WrapMode.Loop;
        Violett.GetComponent<Animation>().Play(WALK);

        while (true)
        {
            // The target counts as reached when a step ends farther from it than it began, which
            // happens only within half a step of it. At runspeed 0.4 and 60 fps a step is about
            // 0.0067, so the switch comes within about 0.0033.
            float dist = Vector3.Distance(Violett.transform.position, WalkPoints[currentPoint].position);
            Vector3 dir = -(Violett.transform.position - WalkPoints[currentPoint].position).normalized;
            Violett.transform.position += dir * Time.deltaTime * runspeed;

			CamFollow.transform.position = Violett.transform.position;

            float distNow = Vector3.Distance(Violett.transform.position, WalkPoints[currentPoint].position);
            if (distNow > dist)
            {
                Debug.Log("Next Point " + currentPoint);
                currentPoint++;
            }

            // After the last point, Violett is snapped onto it and the loop ends.
            if (currentPoint >= WalkPoints.Length)
            {
                Violett.transform.position = WalkPoints[currentPoint - 1].position;
                break;
            }

            yield return 0;
        }

        // Blending WALK to weight 0 fades out the looping walk before the idles take over.
        Violett.GetComponent<Animation>().Blend(WALK, 0f);
        Violett.GetComponent<Animation>().CrossFade(IDLE2);
        Violett.GetComponent<Animation>().CrossFadeQueued(IDLE1);
        yield return new WaitForSeconds(2);

        Violett.GetComponent<Animation>().Rewind(GROWTH);
        Violett.GetComponent<Animation>().CrossFade(GROWTH);
        SetSpellActive(true);

        audioSrc.PlayOneShot(clips[6]);

        while (Violett.GetComponent<Animation>()[GROWTH].normalizedTime < 0.6f)
        {
            yield return 0;
        }
        Violett.GetComponent<Animation>().Rewind(STRONG_CAST);
        Violett.GetComponent<Animation>().CrossFade(STRONG_CAST);

        // The second cast fires earlier than the first, at 30% of STRONG_CAST.
        while (Violett.GetComponent<Animation>()[STRONG_CAST].normalizedTime < 0.3f)
        {
            yield return 0;
        }

        SetSpellActive(false);
        Camera.main.GetComponent<Animation>().Play();
        Wyladowanie.SetActive(true);

        yield return new WaitForSeconds(2.5F);
        // After 2.5 s the scene hands over to the "Outro" movie at Location.Menu.
        AdventureScene.Instance.SetMovieLocation(Location.Menu, "Outro");
        Debug.Log("---> Final battle END");
    }

    protected void SetSpellActive(bool state)
    {
        for (int i = 0; i < violettSpells.Length; i++)
        {
            // EmissionModule is a handle to the live particle system, so setting enabled on this
            // local copy changes the system itself.
            ParticleSystem.EmissionModule em = violettSpells[i].emission;
            em.enabled = state;
        }
    }

}
