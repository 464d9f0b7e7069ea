/*
 * Feeds balls to the cannon through a queue of load requests that play one at a time. ReloadFull
 * and ReloadEmpty enqueue a request and start MoveQueue if the queue was empty. MoveQueue starts
 * the matching sequence whenever loading is false. Each sequence brings the ball in, hands it to
 * the loading arm and returns it, and a delayed LoadingEnd then clears loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WulkanGroobas : AdventureItem {
    public GameObject test;
    public WulkanArmata cannon;
    public GameObject ball;
    public Transform loadingArm;
    /// <summary>
    /// true requests the empty-cannon sequence (ReadyBallAriveE), and false requests the full one
    /// (ReadyBallAriveF).
    /// </summary>
    Queue<bool> cannonLoadQueue;
    bool loading = false;


    public override void OnInitialize() {
        base.OnInitialize();
        cannonLoadQueue = new Queue<bool>();
    }

    public void ChangeParent(string a, int b) {
        // 0 parents the ball to test and 1 parents it to the loading arm. Other values change
        // nothing.
        if (b == 0) {
            ball.transform.parent = test.transform;
        }
        if (b == 1) {
            ball.transform.parent = loadingArm;
        }
    }

    void LoadingEnd() {
        loading = false;
    }

    IEnumerator MoveQueue() {
        // The loop ends as soon as the last request is dequeued, even while it still plays. A
        // later request then finds the queue empty and starts a new MoveQueue, which waits for
        // loading to clear.
        while (cannonLoadQueue.Count > 0) {
            if (loading == false) {
                if (cannonLoadQueue.Dequeue() == true) {
                    StartCoroutine("ReadyBallAriveE");
                } else {
                    StartCoroutine("ReadyBallAriveF");
                }
                loading = true;
            }
            yield return 0;
        }
        yield return 0;
    }

    public void ReloadFull(string s, int i) {
        if (cannonLoadQueue.Count == 0) {
            cannonLoadQueue.Enqueue(false);
            StartCoroutine("MoveQueue");
        } else {
            cannonLoadQueue.Enqueue(false);
        }
    }

    IEnumerator ReadyBallAriveF() {
        ball.GetComponent<Renderer>().enabled = true;
        ball.GetComponent<Animation>().Play("ReadyBallArive");
        while (ball.GetComponent<Animation>().isPlaying) {
            yield return 0;
        }
        ChangeParent("", 1);
        GetComponent<Animation>().Play("KrasnaMoveBallAway");
        Invoke("EndSequenceF", 0.4f);
    }

    void EndSequenceF() {
        ChangeParent("", 0);
        ball.GetComponent<Animation>().Play("ReadyBallRemove");
        Invoke("LoadingEnd", 0.7f);
    }

    public void ReloadEmpty(string s, int i) {
        if (cannonLoadQueue.Count == 0) {
            cannonLoadQueue.Enqueue(true);
            StartCoroutine("MoveQueue");
        } else {
            cannonLoadQueue.Enqueue(true);
        }
    }

    IEnumerator ReadyBallAriveE() {
        ball.GetComponent<Renderer>().enabled = true;
        ball.GetComponent<Animation>().Play("ReadyBallArive");
        while (ball.GetComponent<Animation>().isPlaying) {
            yield return 0;
        }
        ChangeParent("", 1);
        GetComponent<Animation>().Play("Take 001");
        // Reload parks the cannon's aim and blocks its input. LastAim in EndSequenceE restores
        // both.
        cannon.Reload();
        Invoke("EndSequenceE", 0.4f);
        yield return 0;
    }

    void EndSequenceE() {
        ball.GetComponent<Renderer>().enabled = false;
        ChangeParent("", 0);
        AdventureManager.Instance.SetVariable(30291, 2);
        CutsceneManager.Instance.PlayCutsceneChecked(22);
        cannon.LastAim();
        Invoke("LoadingEnd", 1);
    }
}
