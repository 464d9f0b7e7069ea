/*
 * Coordinates three KsiegaItem books. When a page turn is requested, PlayAnimations checks which
 * page pair the books are heading to. On the first match for either pair group, it plays 5-second
 * page animations on all three books plus cutscene 14 or 13; otherwise it plays 4-second
 * animations. Update counts down waitTime, which BibliotekaPogoda sets, and when it crosses zero
 * it forces all three book animations to finish. The file also runs the falling-page event, whose
 * progress is kept in adventure variable 1243, and the candy drop that leads into cutscene 7.
 */
using UnityEngine;
using System.Collections;

public class BibliotekaKsiegi : MonoBehaviour
{
    public delegate void AnimationFinishedDelegate( int state );

    public KsiegaItem ksiega_prawa;
    public KsiegaItem ksiega_gorna;
    public KsiegaItem ksiega_dolna;

    public GameObject kartkaMol;
    public GameObject cukierek;
    public GameObject kartkaCollider;
    public Material kartkaFall;
    public Material kartkaNormal;

    /// <summary>
    /// Copy of adventure variable 1243, taken in Initialize and read only there.
    /// </summary>
    public int ksiegaState;

	public int QueueFlip = -1;

    /// <summary>
    /// Seconds left before all three book animations are forced to finish; zero or below means no
    /// countdown is running, and -1 is the idle value. BibliotekaPogoda writes it.
    /// </summary>
    public float waitTime = -1f;

    public void Initialize()
    {
        waitTime = -1f;

        // Any value above zero means the page has at least started falling, so its end state is
        // restored at once instead of replaying the fall.
        ksiegaState = AdventureManager.Instance.GetVariable( 1243 );

        if( ksiegaState > 0 )
        {
            // jesli listek juz za spadł, nie ma problemu - ustawiamy kolejnosc rysowania na 2

            kartkaMol.GetComponent<Renderer>().material = kartkaFall;
            kartkaMol.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(2);
        }

    }

    public void Update()
    {
        if( waitTime > 0f )
        {
            waitTime -= Time.deltaTime;
            // Runs once, on the frame the countdown crosses zero; waitTime is then negative, so
            // the outer check stays false until it is set again. Example: waitTime 4 at 60 fps
            // expires after roughly 240 frames.
            if( waitTime < 0f )
            {
                ksiega_prawa.ksiega.animacja.Finish();
                ksiega_dolna.ksiega.animacja.Finish();
                ksiega_gorna.ksiega.animacja.Finish();
            }
        }
    }

    public void PlayAnimations()
    {
        // The four pairs form two groups, and each group's cutscene plays only while its variable
        // (30208 or 30209) is still 0. After that, the same pair gets the ordinary 4-second turn.
        if( (
            ( (ksiega_gorna.ksiega.Next_Index == 3) && (ksiega_prawa.ksiega.Next_Index == 5) ) || // XII - VIII
            ( (ksiega_gorna.ksiega.Next_Index == 5) && (ksiega_prawa.ksiega.Next_Index == 4) ) || // XIV - IV
            ( (ksiega_dolna.ksiega.Next_Index == 1) && (ksiega_prawa.ksiega.Next_Index == 4) ) || // I - VI
            ( (ksiega_dolna.ksiega.Next_Index == 4) && (ksiega_prawa.ksiega.Next_Index == 1) ) )  // VI - I
        )
        {
            // Example: top book at index 3 and right book at 5, with 30208 equal to 0, plays
            // 5-second animations and cutscene 14, then returns so the 4-second calls never run.
            if( (ksiega_gorna.ksiega.Next_Index == 3) && (ksiega_prawa.ksiega.Next_Index == 5) ||
                (ksiega_gorna.ksiega.Next_Index == 5) && (ksiega_prawa.ksiega.Next_Index == 4))
            {
                if( AdventureManager.Instance.GetVariable( 30208 ) == 0 ) // jesli pierwszy raz
                {
                    // dajesz z XII - VIII, XIV - IV

                    ksiega_prawa.ksiega.PlayPageAnimation( 5.0f );
                    ksiega_dolna.ksiega.PlayPageAnimation( 5.0f );
                    ksiega_gorna.ksiega.PlayPageAnimation( 5.0f );

					CutsceneManager.Instance.PlayCutsceneChecked( 14, true );

                    return;
                }
            }

            // Both groups can match at once (top 5, bottom 1, right 4). Cutscene 14 then wins
            // while 30208 is 0, and this check for cutscene 13 is reached only after that.
            if( (ksiega_dolna.ksiega.Next_Index == 1) && (ksiega_prawa.ksiega.Next_Index == 4) ||
                (ksiega_dolna.ksiega.Next_Index == 4) && (ksiega_prawa.ksiega.Next_Index == 1))
            {
                if( AdventureManager.Instance.GetVariable( 30209 ) == 0 ) // jesli pierwszy raz
                {
                    // dajasz I - VI, VI - I

                    ksiega_prawa.ksiega.PlayPageAnimation( 5.0f );
                    ksiega_dolna.ksiega.PlayPageAnimation( 5.0f );
                    ksiega_gorna.ksiega.PlayPageAnimation( 5.0f );

					CutsceneManager.Instance.PlayCutsceneChecked( 13, true );

                    return;
                }
            }

            ksiega_prawa.ksiega.PlayPageAnimation( 4.0f );
            ksiega_dolna.ksiega.PlayPageAnimation( 4.0f );
            ksiega_gorna.ksiega.PlayPageAnimation( 4.0f );
        }
        else
        {
            ksiega_prawa.ksiega.PlayPageAnimation( 4.0f );
            ksiega_dolna.ksiega.PlayPageAnimation( 4.0f );
            ksiega_gorna.ksiega.PlayPageAnimation( 4.0f );
        }
    }


    // etap 1: pierwsze spadanie
    // etap 2: kler Sunną - trzymanie za klapke
    public void KartkaSpada( int etap )
    {
        // Only values 0 and 1 of variable 1243 let either stage run.
        if( AdventureManager.Instance.GetVariable( 1243 ) > 1 )
        {
            return;

            // mamy juz sypana sunne, lub kartka juz spadla - nie ma po co uruchamiać
        }

        // Clip speeds are set on every call, before either stage plays its clip.
        kartkaMol.GetComponent<Animation>()["Kartka_spada"].speed = 2.2f;
        kartkaMol.GetComponent<Animation>()["Kartka_spada_dalej"].speed = 1.5f;

        if( etap == 1 )
        {
            kartkaMol.SetActive( true );
            kartkaMol.GetComponent<Animation>().Play("Kartka_spada");
            // Sample applies the first frame of the clip at once, so the page does not show its
            // previous pose for a frame.
            kartkaMol.GetComponent<Animation>().Sample();

            // The material and render-queue change is delayed one second by Kartka_Spada.
            StartCoroutine("Kartka_Spada");

            AdventureManager.Instance.SetVariable( 1243, 1 ); // zaczyna spadać 
        }

        if( etap == 2 )
        {
            // Stage 2 cross-fades into the second clip after 0.4 s and enables the page collider 3
            // s after that. The page therefore becomes clickable about 3.4 s after the call.
            StartCoroutine("Kartka_Spada_Wait", 0.4f);

            AdventureManager.Instance.SetVariable( 1243, 2 ); // szczypta pojsła w ruch
        }

    }

    IEnumerator Kartka_Spada_Wait( float time )
    {
        yield return new WaitForSeconds( time );

        kartkaMol.GetComponent<Animation>().CrossFade("Kartka_spada_dalej", 0.8f);

        yield return new WaitForSeconds( 3f );

        kartkaCollider.SetActive( true );
    }

    /// <summary>
    /// Applies the same material and render-queue change that Initialize applies when variable 1243
    /// is already above zero, so a re-entered scene matches the end of this coroutine.
    /// </summary>
    IEnumerator Kartka_Spada()
    {
        yield return new WaitForSeconds( 1.0f ); // czas itp

        kartkaMol.GetComponent<Renderer>().material = kartkaFall;
        kartkaMol.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(2);
    }

    public void CukierekSpada()
    {
        StartCoroutine("Cukierek_Spada");
    }

    /// <summary>
    /// Shows the candy posed at the start of clip Cukierek_3, then waits 0.2 s before starting
    /// cutscene 7.
    /// </summary>
    IEnumerator Cukierek_Spada()
    {
        cukierek.SetActive( true );
        cukierek.GetComponent<Animation>()["Cukierek_3"].clip.SampleAnimation( cukierek, 0f );

        yield return new WaitForSeconds( 0.2f );

        CutsceneManager.Instance.PlayCutsceneChecked( 7, true );
    }
}
