/*
 * Runs one drawer of the drawer minigame. A touch picks a story scene from the drawer's state and
 * the minigame's rules, and Open or Close then plays the drawer clip, saves the new state in game
 * variable 815 plus the drawer id, moves the shared open counter in SzufladyMinigra and toggles
 * the switch collider. The state is 7 after opening and 8 after closing. Drawers also show or hide
 * the minigame's marker objects, and some pairs play an extra scene when they reach a set
 * open/closed arrangement. Initialize must run before touches so openState matches the saved
 * value.
 */
using UnityEngine;

public class SzufladaItem : AdventureItem 
{
    public SzufladyMinigra minigra;
    public int szufladaId;

    /// <summary>
    /// Stays -1 until Initialize loads the saved value; Open sets 7 and Close sets 8, and the touch
    /// logic only acts on those two values.
    /// </summary>
    public int openState = -1;

    AnimationState open;
    AnimationState close;


    /// <summary>
    /// Holds the Animation component with the "open" and "close" clips; every pose change goes
    /// through it.
    /// </summary>
    public GameObject animationObj;

    /// <summary>
    /// Optional collider, enabled while the drawer is closed (8) and disabled while it is open (7);
    /// null is allowed and skipped.
    /// </summary>
    public Collider przelacznik;
    public void Initialize()
    {
        // Each drawer keeps its state in its own variable, offset by its id, so drawer 3 reads
        // variable 818.
        openState = AdventureManager.Instance.GetVariable(815 + szufladaId);
        SetState(openState);
    }

    public override void OnTouchDown(BroadcastCollider broadcastCollider)
    {
        RequestHint(AdventureItemHintType.Use);
        SzufladaTouch();
    }

    void SzufladaTouch()  
    {
        // Without permission to play a scene, a touch does nothing beyond the hint request.
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            bool played = false;

            // Locked pairs: while variable 838 is 10, touching drawer 2 or 4 plays scene 111,
            // queues scene 1 and stops before any open or close rule is checked. Variable 837
            // locks drawers 1 and 3 the same way, and 844 locks drawers 7 and 9.
            if (szufladaId == 4 || szufladaId == 2)
            {
                if (AdventureManager.Instance.GetVariable(838) == 10)
                {
                    CutsceneManager.Instance.PlayCutscene(111);
                    CutsceneManager.Instance.QueueCutscene(1);
                    return;
                }
            }
            if (szufladaId == 3 || szufladaId == 1)
            {
                if (AdventureManager.Instance.GetVariable(837) == 10)
                {
                    CutsceneManager.Instance.PlayCutscene(111);
                    CutsceneManager.Instance.QueueCutscene(1);
                    return;
                }
            }
            if (szufladaId == 9 || szufladaId == 7)
            {
                if (AdventureManager.Instance.GetVariable(844) == 10)
                {
                    CutsceneManager.Instance.PlayCutscene(111);
                    CutsceneManager.Instance.QueueCutscene(1);
                    return;
                }
            }
                
            // Open and close scenes come in consecutive pairs from 112, so drawer 3 opens through
            // scene 118 and closes through 119. At most one branch can match, since openState
            // cannot be both 8 and 7.
            if (minigra.CanOpen(szufladaId) && openState == 8)
            {
                played = true;
                CutsceneManager.Instance.PlayCutscene(112+szufladaId*2);
            }
            if (minigra.CanClose(szufladaId) && openState == 7)
            {
                played = true;
                CutsceneManager.Instance.PlayCutscene(113 + szufladaId * 2);
            }
            
            // A refused move, or a state other than 7 or 8, plays scene 111 and queues a
            // per-drawer scene from 133 upward: drawer 3 queues 140 when open and 139 otherwise.
            if (played==false)
            {
                CutsceneManager.Instance.PlayCutscene(111);
					if (openState == 7)
						CutsceneManager.Instance.QueueCutscene(134 + szufladaId * 2);
					else
						CutsceneManager.Instance.QueueCutscene(133 + szufladaId * 2);
            }
        }
    }
 
    /// <summary>
    /// Saves state 7, raises the counter that CanOpen and CanClose read, and disables the switch
    /// collider. The current state is not checked, so a second call still raises the counter.
    /// </summary>
    public void Open(string s, int p)
    {
        animationObj.GetComponent<Animation>().Play("open");
        openState = 7;
        AdventureManager.Instance.SetVariable(815 + szufladaId,openState);
        minigra.Open();
        if(przelacznik!=null)
        {
            przelacznik.enabled = false;
        }
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/szufl-wys");
        // Opening drawers 3, 7 and 9 shows markers 1, 3 and 4, and opening drawers 2 and 6 hides
        // markers 0 and 2; Close plays the reverse clips.
        if(szufladaId == 3)
        minigra.znaczek[1].GetComponent<Animation>().Play("show");
        if (szufladaId == 7)
            minigra.znaczek[3].GetComponent<Animation>().Play("show");
        if (szufladaId == 9)
            minigra.znaczek[4].GetComponent<Animation>().Play("show");
        
        if (szufladaId == 2)
        minigra.znaczek[0].GetComponent<Animation>().Play("hide");
        if (szufladaId == 6)
            minigra.znaczek[2].GetComponent<Animation>().Play("hide");


        // Here the minigame's drawer array is indexed by drawer id. Opening drawer 1 while drawer
        // 3 is closed, with variable 837 at 11, plays scene 101.
        if(szufladaId ==1 && minigra.szuflada[3].openState == 8)
        {
            if (AdventureManager.Instance.GetVariable(837) == 11)
            {
                CutsceneManager.Instance.PlayCutscene(101);
            }
        }
        if (szufladaId == 2 && minigra.szuflada[4].openState == 8)
        {
            if (AdventureManager.Instance.GetVariable(838) == 11)
            {
                CutsceneManager.Instance.PlayCutscene(102);
            }
        }
    }
    /// <summary>
    /// Mirror of Open: saves state 8, lowers the shared counter and re-enables the switch collider,
    /// with the same sound clip.
    /// </summary>
    public void Close(string s, int p)
    {
        
        animationObj.GetComponent<Animation>().Play("close");
        openState = 8;
        AdventureManager.Instance.SetVariable(815 + szufladaId, openState);
        minigra.Close();
        if (przelacznik != null)
        {
            przelacznik.enabled = true;
        }
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/szufl-wys");
        if (szufladaId == 3)
            minigra.znaczek[1].GetComponent<Animation>().Play("hide");
        if (szufladaId == 7)
            minigra.znaczek[3].GetComponent<Animation>().Play("hide");
        if (szufladaId == 9)
            minigra.znaczek[4].GetComponent<Animation>().Play("hide");
        
        if (szufladaId == 2)
            minigra.znaczek[0].GetComponent<Animation>().Play("show");
        if (szufladaId == 6)
            minigra.znaczek[2].GetComponent<Animation>().Play("show");

        // Closing drawer 9 while drawer 7 is open, with variable 844 at 11, plays scene 15.
        if (szufladaId == 9 && minigra.szuflada[7].openState == 7)
        {
            if (AdventureManager.Instance.GetVariable(844) == 11)
            {
            CutsceneManager.Instance.PlayCutscene(15);
            }
        }
        // Closing drawer 3 or 4 completes the same arrangements Open checks for drawers 1 and 2,
        // so scene 101 or 102 plays whichever drawer of the pair moves last.
        if (szufladaId == 3 && minigra.szuflada[1].openState == 7)
        {
            if (AdventureManager.Instance.GetVariable(837) == 11)
            {
            CutsceneManager.Instance.PlayCutscene(101);
            }
        }
        if (szufladaId == 4 && minigra.szuflada[2].openState == 7)
        {
            if (AdventureManager.Instance.GetVariable(838) == 11)
            {
            CutsceneManager.Instance.PlayCutscene(102);
            }
        }
    }
        /// <summary>
        /// Restores a saved state without sound or counter changes: for 7 it samples the first
        /// frame of the close clip, for 8 the first frame of the open clip, and it sets the switch
        /// collider to match. Any other value only updates openState.
        /// </summary>
        public void SetState(int state)
        {
            openState = state;
            if (state == 7)
            {
			animationObj.GetComponent<Animation>()["close"].clip.SampleAnimation(animationObj, 0);
			if (przelacznik != null)
                {
                przelacznik.enabled = false;
                }

            }
            if (state == 8)
            {
			animationObj.GetComponent<Animation>()["open"].clip.SampleAnimation(animationObj, 0);
			if (przelacznik != null)
                {
                    przelacznik.enabled = true;
                }
            }
        }
    
}
