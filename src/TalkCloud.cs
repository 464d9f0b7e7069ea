/*
 * Shows and animates a speech bubble for an AdventureTalk. StartTalk resets it, and
 * PlayCloudAnimation runs the ease-in or ease-out clip for the talk's state. Update counts down
 * the clip's scaled length; AnimationFinished then swaps the rising ball for the outline and the
 * pointer matching the orientation, and reports back through CloudFinished. CheckOrientation tests
 * whether the outline at one of four head offsets stays inside the UI camera's view, and the other
 * orientation methods use it to move the bubble to a corner that fits.
 */
using UnityEngine;

public class TalkCloud : MonoBehaviour {

    public GameObject[] dzyndzle;
    public GameObject[] balls;
    public GameObject cloudKontur;
    public Animation cloudAnimation;
    public AnimationClip[] animationClip;

    [HideInInspector]
    public CloudOrientation orientation;

    private bool isPlaying;
    private AdventureTalk talk;
    private float timeLeft;
    private Vector3 minPos;
    private Vector3 maxPos;
    private Vector3 cameraPosition;

    /// <summary>
    /// Fallback orientation indices, tried in this order when the current one does not fit; there
    /// is one list per starting orientation.
    /// </summary>
    private int[] topLeftCheckList = new int[] { 1, 2, 3 };
    private int[] topRightCheckList = new int[] { 0, 3, 2 };
    private int[] bottonLeftCheckList = new int[] { 3, 0, 1 };
    private int[] bottonRightCheckList = new int[] { 2, 1, 0 };

    /// <summary>
    /// Margin in view units, where 1 is the screen edge, so the outline must stay within 97% of the
    /// half-width and half-height.
    /// </summary>
    private float cloudLimit = 0.97f;

    void Start() {
        Hide();
        // Clips 0 and 1 play at 1.5 times speed, and PlayCloudAnimation divides their length by
        // this speed.
        cloudAnimation.GetComponent<Animation>()[animationClip[0].name].speed = 1.5f;
        cloudAnimation.GetComponent<Animation>()[animationClip[1].name].speed = 1.5f;

    }

    public void Hide() {
        cloudAnimation.gameObject.SetActive(false);
    }

    public void StartTalk(AdventureTalk talk) {
        this.talk = talk;       
        cloudAnimation.gameObject.SetActive(true);
		cloudKontur.GetComponent<Animation>().Stop();
		cloudKontur.transform.localScale = Vector3.one;
		cloudKontur.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localScale = new Vector3(talk.ScaleUI,talk.ScaleUI,talk.ScaleUI);
        orientation = talk.defaultOrientation;
        for(int i = 0; i < balls.Length; i++) {
            balls[i].SetActive(false);
        }

			isPlaying = true;
    }

    public void PlayCloudAnimation(AdventureTalk.TalkState state) {
		if(state == AdventureTalk.TalkState.EaseIn) {
			cloudKontur.SetActive(false);
			balls[(int)orientation].SetActive(true);
			balls[(int)orientation].GetComponent<Animation>().Play();
			
			// Sampling right after Play shows the ball's first frame at once, not on the next
			// frame.
			balls[(int)orientation].GetComponent<Animation>().Sample();
		}
	cloudKontur.GetComponent<Animation>().Stop();
   // The clip is chosen by casting the talk state to an index, so animationClip must follow the
   // TalkState order.
   cloudAnimation.GetComponent<Animation>().Play(animationClip[(int)state].name);
   cloudAnimation.GetComponent<Animation>().Sample();
    // Example: a 0.9 second clip at speed 1.5 gives timeLeft 0.6 seconds.
    timeLeft = cloudAnimation.GetComponent<Animation>()[animationClip[(int)state].name].length * (1.0f / cloudAnimation.GetComponent<Animation>()[animationClip[(int)state].name].speed);
    }

    void Update() {
        if(isPlaying) {
            if (talk.State == AdventureTalk.TalkState.EaseIn || talk.State == AdventureTalk.TalkState.EaseOut) {
                if(timeLeft > 0) {
                    timeLeft -= Time.deltaTime;
                    // AnimationFinished is reached once per clip, because timeLeft is only
                    // decremented while it is positive.
                    if (timeLeft <= 0) {
                        AnimationFinished(talk.State);
                    }
                }
            }

            // An inactive talk object gets no Update of its own, so the cloud drives it.
            if(!talk.gameObject.activeSelf) {
                talk.Update();
            }
        }
    }

    void AnimationFinished(AdventureTalk.TalkState state) {
        if(state == AdventureTalk.TalkState.EaseIn) {
            cloudKontur.SetActive(true);
			cloudKontur.GetComponent<Animation>().Play();
		            
            for (int i = 0; i < dzyndzle.Length; i++) {
                dzyndzle[i].SetActive(false);
            }
            dzyndzle[(int)orientation].SetActive(true);
            balls[(int)orientation].SetActive(false);
        }

        // This checks the talk's current state, not the finished one, so the bubble closes
        // whenever the talk reports ease-out.
        if(talk.State == AdventureTalk.TalkState.EaseOut) {
            cloudKontur.SetActive(false);
            isPlaying = false;
        }

        talk.CloudFinished(state);
    }

    void CalculateMinMaxPosition(Vector3 talkPosition) {
        cameraPosition = talk.CameraUI.transform.position;
        // Both values are the camera position minus an outline edge, divided by the half-height
        // and half-width of the orthographic view, so ±1 marks the edge. Example: camera x 0, size
        // 5 and aspect 1.6 give half-width 8. A centre at x 6 with extent 1.5 yields maxPos.x -7.5
        // / 8 = -0.94, which fits; centre x 7 yields -1.06, which does not.
        minPos = cameraPosition - (talkPosition - cloudKontur.GetComponent<Renderer>().bounds.extents);
        maxPos = cameraPosition - (talkPosition + cloudKontur.GetComponent<Renderer>().bounds.extents);
        minPos.y = minPos.y / talk.CameraUI.orthographicSize;
        maxPos.y = maxPos.y / talk.CameraUI.orthographicSize;
        minPos.x = minPos.x / (talk.CameraUI.orthographicSize * talk.CameraUI.aspect);
        maxPos.x = maxPos.x / (talk.CameraUI.orthographicSize * talk.CameraUI.aspect);
    }

    public void CheckForOrientations() {
        CloudOrientation oldOrientation = orientation;
        if (!CheckOrientation((int)orientation)) {
            // If none of the three fallbacks fits, the orientation is left unchanged.
            for (int i = 0; i < 3; i++) {
                if (orientation == CloudOrientation.TopLeft && CheckOrientation(topLeftCheckList[i])) {
                    orientation = (CloudOrientation) topLeftCheckList[i];
                    break;
                } else if (orientation == CloudOrientation.TopRight && CheckOrientation(topRightCheckList[i])) {
                    orientation = (CloudOrientation) topRightCheckList[i];
                    break;
                } else if (orientation == CloudOrientation.BottonLeft && CheckOrientation(bottonLeftCheckList[i])) {
                    orientation = (CloudOrientation) bottonLeftCheckList[i];
                    break;
                } else if (orientation == CloudOrientation.BottonRight && CheckOrientation(bottonRightCheckList[i])) {
                    orientation = (CloudOrientation) bottonRightCheckList[i];
                    break;
                }
            }
        }

        if(orientation != oldOrientation) {
            dzyndzle[(int)oldOrientation].SetActive(false);
            dzyndzle[(int)orientation].SetActive(true);
        }
    }

    public bool CheckOrientation(int index) {
        CalculateMinMaxPosition(talk.HeadPosition + talk.offsetPosition[index]);
        if (minPos.x < cloudLimit && minPos.y < cloudLimit && maxPos.x > -cloudLimit && maxPos.y > -cloudLimit) {
            return true;
        }
        return false;
    }

    public void CalculateStartOrientation() {
        if(CheckOrientation((int)talk.defaultOrientation)) {
            orientation = talk.defaultOrientation;
        } else {
            // If neither the default nor any of the four fits, orientation keeps its previous
            // value, and the pointers are not touched here.
            for (int i = 0; i < 4; i++) {
                if (CheckOrientation(i)) {
                    orientation = (CloudOrientation)i;
                    break;
                }
            }
        }
    }

    public void UpdatePosition() {
        gameObject.transform.position = talk.gameObject.transform.position;
        // The cloud follows the talk object but sits one unit further along world z.
        gameObject.transform.position += Vector3.forward; 
    }
}
