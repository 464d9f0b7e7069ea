/*
 * Drives the caged fairy's animation. A coroutine cycles randomly through the idle clips, and the
 * public methods stop it, cross-fade to a specific clip and often restart it after a delay.
 * OnInitialize must run first, because it resolves the idle clips and the WyciagnietaReka clip
 * into animation states on the fairy's Animation component. StartIdle always stops any running
 * copy first, so only one RandomizeIdle loop runs at a time.
 */
using UnityEngine;
using System.Collections;

public class FairyCage : AdventureItem {
    public GameObject fairy;
    public AnimationClip[] idleClip;     //tablica komponentów AnimationClipów

    AnimationState[] idleAnimation;
    AnimationState idle;                //komponent stanu animacji
    AnimationState handState;            //komponent wyciągnięcia reki

    bool isHandOn;
	
	//metoda ktora odpowiada za przypisania dla odpowiedniego indexu komponentu idlAnimation oraz dla handState
    public override void OnInitialize() {
        base.OnInitialize();
        idleAnimation = new AnimationState[idleClip.Length];
        for(int i = 0; i < idleClip.Length; i++) {
            // States are looked up by clip name, so every clip in idleClip must also be added to
            // the fairy's Animation component.
            idleAnimation[i] = fairy.GetComponent<Animation>()[idleClip[i].name];
        }
        handState = fairy.GetComponent<Animation>()["WyciagnietaReka"];
    }
	
	// metoda odpowiedzialna za wyciągnięcie ręki fairy
    public void HandOn() {
        isHandOn = true;
        StopIdle();
        fairy.GetComponent<Animation>().CrossFade(handState.name, 0.5f);
    }
    
	//metoda odpowiedzialna za opuszczenie ręki fairy
	public void HandOff() {
        isHandOn = false;
        StartIdle();
    }

    public bool IsHandOn {
        get {
            return isHandOn;
        }
    }
	
	//metoda odpowiedzialna za uruchomienie losowych idli fairy, startuja po odczekaniu podanego czasu
    public void StartIdle(float time = 0f) {
        StopCoroutine("RandomizeIdle");
        StartCoroutine("RandomizeIdle", time);
    }
    
	//metoda odpowiedzialna za zatrzymanie losowych idli fairy
	void StopIdle() {
        StopCoroutine("RandomizeIdle");
    }
    IEnumerator RandomizeIdle(float time) {
        yield return new WaitForSeconds(time);
        // The loop always opens with the second idle clip, so idleClip needs at least two entries.
        idle = idleAnimation[1];
        fairy.GetComponent<Animation>().CrossFade(idle.name, 0.8f);
        while(true) {
            // The next clip starts 0.8 s before the current one ends, matching the 0.8 s
            // cross-fade.
            yield return new WaitForSeconds(idle.length - 0.8f);
            int range = idleAnimation.Length;
            // When variable 30136 equals 1, only the first two idle clips are drawn.
            if(AdventureManager.Instance.GetVariable(30136) == 1) {
                range = 2;
            }
            int r = Random.Range(0, range);
            AnimationState newIdle = idleAnimation[r];
            // A repeat of the current clip is replaced by the next index, wrapping to 0; for
            // example, with range 2, drawing r 1 again turns it into 0.
            if(newIdle == idle) {
                if(r == range - 1) {
                    r = 0;
                } else {
                    r++;
                }
            }
            idle = idleAnimation[r];
            fairy.GetComponent<Animation>().CrossFade(idle.name, 0.8f);
        }
    }
	
	//metoda, ktora odpowiada za zachowanie fairy po polączeniu z violetem
	public void ViolettConnected() {
		HandOff();
        StopIdle();
        // Also plays this object's own Animation, and the idle loop stays stopped afterwards.
        fairy.GetComponent<Animation>().CrossFade("AfterHit");
        GetComponent<Animation>().Play();
    }
	
	//animacje wstępu
	public void Intro() {
		fairy.GetComponent<Animation>().CrossFade("Idle2");
		fairy.GetComponent<Animation>().CrossFadeQueued("Idle4");
		// Queued fades play one after another, each once the previous clip ends.
		fairy.GetComponent<Animation>().CrossFadeQueued("WyciagaReke");
	}
	
    public void PlayWhat() {
        StopIdle();
        fairy.GetComponent<Animation>().CrossFade("What", 0.5f);
        // The What clip plays until the idle loop restarts after 2.5 s.
        StartIdle(2.5f);
    }

    public void Speak() {
        StopIdle();
        fairy.GetComponent<Animation>().CrossFade("Idle2", 0.5f);
        // Speak leaves the idle loop stopped; it resumes only when another method starts it.
        fairy.GetComponent<Animation>().CrossFadeQueued("Idle3", 0.5f);
    }

    public void PlayHand() {
        fairy.GetComponent<Animation>().CrossFade("WyciagaReke", 0.5f);
        StartIdle(2.5f);
    }

    public void PlayNothing() {
        StartIdle();
    }
}
