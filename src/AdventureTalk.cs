/*
 * Shows a speech cloud over a speaking object and keeps it pinned to that object on screen.
 * StartTalk starts the voice clip, scales the cloud to the UI camera, builds four mirrored offsets
 * and tells the shared TalkCloud to play its ease-in. The cloud calls CloudFinished back, which
 * moves the state from EaseIn to Talk, and later from EaseOut to the end. While playing, Update
 * ends the talk phase once the voice clip and a minimum time are both over. Every frame it maps
 * the head point from the scene camera into the UI camera and eases the cloud toward the offset
 * for the cloud's current orientation.
 */
using UnityEngine;

public class AdventureTalk : MonoBehaviour {
    public string itemId;
    public GameObject socket = null;
    public Animation talkAnimation;
    /// <summary>
    /// Lower limit on the talk phase when a voice clip is playing; the phase ends only after both
    /// this time and the clip are over.
    /// </summary>
    public float minimumTalkLength = 1.25f;
    /// <summary>
    /// Fixed length of the talk phase, used when no voice clip is playing at the moment
    /// PlayTalkAnimation runs.
    /// </summary>
    public float talkLength;
    /// <summary>
    /// Cloud size factor that is multiplied into the UI scale and into offsetLocal; StartTalk
    /// rewrites it when useViolettScale is set, and the inspector value is kept in cloudScaleInit.
    /// </summary>
    public float cloudScale;
    private float cloudScaleInit;
    public float defaultScale = .5f;
    /// <summary>
    /// When true, headOffset and offsetLocal are in the socket's local space and follow its
    /// rotation and scale; when false they are added in world space.
    /// </summary>
    public bool relative = false;
    public UnityEngine.Vector3 offsetLocal = Vector3.zero;
    /// <summary>
    /// Four cloud offsets in UI camera space, one for each mirror of offsetLocal, indexed by the
    /// integer value of the cloud's orientation; rebuilt on each StartTalk.
    /// </summary>
    [HideInInspector]
    public Vector3[] offsetPosition;
    public Vector3 headOffset = Vector3.zero;
    public Camera cam;
    public UnityEngine.Camera cameraUI;
    public TalkCloud talkCloud;
    public enum TalkState { EaseIn, EaseOut, Talk };
    [HideInInspector]
    public TalkState State;
    public bool useViolettScale;
    public Transform violettScale;

    public CloudOrientation defaultOrientation = CloudOrientation.TopLeft;
    public bool IsPlaying { get { return isPlaying; } }

    private bool isPlaying;
    private float scaleUI;
    private SoundPlayer sndPlayer;

    void Start() {
        this.gameObject.SetActive(true);
        if (talkAnimation != null) {
            talkAnimation.gameObject.SetActive(false);
        }
        // The inspector scale is remembered so that the useViolettScale rescale in StartTalk
        // always starts from it and does not compound across talks.
        cloudScaleInit = cloudScale;
    }

    /// <summary>
    /// Reacts only to the InputEnded phase of an input, so one press and release starts one talk, with no
    /// clip name.
    /// </summary>
    void Click(InputPhase inputPhase, BroadcastCollider broad) {
        if (inputPhase == InputPhase.InputEnded)
            StartTalk();
    }

    public void StartTalk(string speech = null) {
        // Without a socket there is no point to follow, so nothing starts and IsPlaying stays
        // false.
        if (socket == null) {
            isPlaying = false;
            return;
        }

        if (useViolettScale) {
            // Example: cloudScaleInit 0.4, violettScale x 0.25 and defaultScale 0.5 give
            // cloudScale 0.4 * 0.5 = 0.2.
            cloudScale = cloudScaleInit * (violettScale.localScale.x / defaultScale);
        }

        // speech may be null; the returned player is kept so Update and StopTalk can watch the
        // clip and stop it.
        sndPlayer = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, speech);

        // Cameras and the cloud are taken from the scene only when they were not set in the
        // inspector.
        if (cam == null) cam = AdventureScene.Instance.mainCamera;
        if (cameraUI == null) cameraUI = AdventureScene.Instance.gameUI.cam;

        if (talkCloud == null) talkCloud = AdventureScene.Instance.gameUI.talkCloud;

        // Size follows the UI camera's orthographic size; for example, cloudScale 0.2 with size 5
        // gives a scale of 1 on each axis.
        scaleUI = cloudScale * CameraUI.orthographicSize;
        talkAnimation.transform.localScale = new Vector3(scaleUI, scaleUI, scaleUI);

        State = TalkState.EaseIn;
        // The talk animation stays hidden during the ease-in and is shown only when the cloud
        // reports that the ease-in has finished.
        talkAnimation.gameObject.SetActive(false);

        // The cloud must know this speaker before the offsets and start position are worked out,
        // because CalculateStartPosition asks it for an orientation.
        talkCloud.StartTalk(this);
        CalculateOffset();
        CalculateStartPosition();
        talkCloud.PlayCloudAnimation(State);
        
        isPlaying = true;
    }

    public UnityEngine.Camera CameraUI
    {
        get
        {
            return (this.cameraUI);
        }
    }

    /// <summary>
    /// Called back by the cloud when one of its animations finishes: a finished ease-in leads to
    /// the talk animation, and a finished ease-out ends the talk.
    /// </summary>
    public void CloudFinished(TalkState talkState) {
        if (talkState == TalkState.EaseIn)
            PlayTalkAnimation();
        if (talkState == TalkState.EaseOut)
            this.TalkEnded();
    }

    public void PlayTalkAnimation() {
        State = TalkState.Talk;
        talkAnimation.gameObject.SetActive(true);
        talkAnimation.Play();
        // Sample applies the animation's current state at once instead of waiting for the next
        // animation update.
        talkAnimation.Sample();
        // When a voice is playing, Update also waits for the clip to end, so minimumTalkLength
        // only sets a floor; without a voice, talkLength alone sets the duration.
        if (sndPlayer != null && sndPlayer.IsPlaying)
        { 
            endTime = Time.time + minimumTalkLength;
        }
        else
        {   
            endTime = Time.time + talkLength;
        }
    }

    /// <summary>
    /// Starts the ease-out; TalkEnded runs later, when the cloud reports that the ease-out has
    /// finished.
    /// </summary>
    public void TalkAnimationEnded() {
        State = TalkState.EaseOut;
        talkAnimation.gameObject.SetActive(false);
        talkCloud.PlayCloudAnimation(State);
    }

    public void StopTalk() {
        // A second stop during the ease-out returns here, so the ease-out is not restarted.
        if (State == TalkState.EaseOut)
            return;
        TalkAnimationEnded();

        // Only a clip that is still playing is stopped.
        if (sndPlayer != null && sndPlayer.IsPlaying)
        {
            sndPlayer.Stop(true);
            sndPlayer = null;
        }
    }

    /// <summary>
    /// Runs after the ease-out; it hides the shared cloud and clears IsPlaying, so Update stops
    /// moving this object.
    /// </summary>
    void TalkEnded() {
        talkCloud.Hide();
        isPlaying = false;
    }

    /// <summary>
    /// Finds the head point in scene space, then maps it into UI camera space through screen
    /// coordinates, so that the cloud drawn by the UI camera sits over the character seen by the
    /// main camera.
    /// </summary>
    public void UpdatePosition() {
        if (relative)
        {
            if (useViolettScale)
            {
                // Only the vertical head offset follows the rescale; for example, a cloudScale
                // twice cloudScaleInit doubles headOffset.y and leaves x and z as they are.
                Vector3 headOffsetVector = new Vector3(headOffset.x, cloudScale / cloudScaleInit * headOffset.y, headOffset.z);
                headPosition = socket.transform.TransformPoint(headOffsetVector);
            }
            else
            {
                headPosition = socket.transform.TransformPoint(headOffset);

            }
        }
        else
        { 
            headPosition = socket.transform.position + headOffset;
        }

        // Only screen x and y are kept; the depth from the main camera is dropped before the UI
        // camera conversion.
        Vector2 screenPoint = new Vector2(cam.WorldToScreenPoint(headPosition).x, cam.WorldToScreenPoint(headPosition).y);
        headPosition = cameraUI.ScreenToWorldPoint(screenPoint);
    }

    /// <summary>
    /// Turns offsetLocal into a UI-space vector by projecting both the socket and the socket plus
    /// the offset through both cameras, then builds the four sign-mirrored variants.
    /// </summary>
    void CalculateOffset() {
        // The copy scaled by cloudScale is used only in the relative branch; the world-space
        // branch adds offsetLocal unscaled.
        Vector3 offsetLocalScale = this.offsetLocal;
        offsetLocalScale.x *= this.cloudScale;
        offsetLocalScale.y *= this.cloudScale;
        offsetLocalScale.z *= this.cloudScale;

        Vector3 vector1;
        if (relative)
        {
            Vector2 screenPoint = new Vector2(cam.WorldToScreenPoint(socket.transform.position).x, cam.WorldToScreenPoint(socket.transform.position).y);
            Vector2 screenPointLocalOff = new Vector2(cam.WorldToScreenPoint(socket.transform.TransformPoint(offsetLocalScale)).x, cam.WorldToScreenPoint(socket.transform.TransformPoint(offsetLocalScale)).y);

            // vector1 is the socket minus the offset point, so it points from the offset back to
            // the socket; negating it gives the offset itself.
            vector1.x = cameraUI.ScreenToWorldPoint(screenPoint).x - cameraUI.ScreenToWorldPoint(screenPointLocalOff).x;
            vector1.y = cameraUI.ScreenToWorldPoint(screenPoint).y - cameraUI.ScreenToWorldPoint(screenPointLocalOff).y;
            vector1.z = cameraUI.ScreenToWorldPoint(screenPoint).z - cameraUI.ScreenToWorldPoint(screenPointLocalOff).z;
        }
        else
        {
            Vector2 screenPoint = new Vector2(cam.WorldToScreenPoint(socket.transform.position).x, cam.WorldToScreenPoint(socket.transform.position).y);
            Vector2 screenPointLocalOff = new Vector2(cam.WorldToScreenPoint(socket.transform.position + offsetLocal).x, cam.WorldToScreenPoint(socket.transform.position + offsetLocal).y);

            vector1.x = cameraUI.ScreenToWorldPoint(screenPoint).x - cameraUI.ScreenToWorldPoint(screenPointLocalOff).x;
            vector1.y = cameraUI.ScreenToWorldPoint(screenPoint).y - cameraUI.ScreenToWorldPoint(screenPointLocalOff).y;
            vector1.z = cameraUI.ScreenToWorldPoint(screenPoint).z - cameraUI.ScreenToWorldPoint(screenPointLocalOff).z;
        }
        

        offsetPosition = new Vector3[4];

        // Example: an offset of (30, 20) in UI space gives vector1 (-30, -20), so the entries are
        // (30, 20), (-30, 20), (30, -20) and (-30, -20). These are as is, x mirrored, y mirrored
        // and both mirrored, the same flips the gizmo draws for TopLeft, TopRight, BottonLeft and
        // BottonRight.
        offsetPosition[0] = new Vector3(-vector1.x, -vector1.y, vector1.z);
        offsetPosition[1] = new Vector3(vector1.x, -vector1.y, vector1.z);
        offsetPosition[2] = new Vector3(-vector1.x, vector1.y, vector1.z);
        offsetPosition[3] = new Vector3(vector1.x, vector1.y, vector1.z);
    }

    /// <summary>
    /// The head position must be current before the cloud picks its orientation; offsetLerp is then
    /// set straight to the target, so the first frame does not slide in from an old offset.
    /// </summary>
    void CalculateStartPosition() {
        UpdatePosition();
        talkCloud.CalculateStartOrientation();
        this.offsetLerp = this.offsetPosition[(int)talkCloud.orientation];
        LerpPosition();
        talkCloud.UpdatePosition();
    }

    /// <summary>
    /// Time.time after which the talk phase may end; set by PlayTalkAnimation.
    /// </summary>
    float endTime;

    public void Update() {
        if (isPlaying){
            if (State == TalkState.Talk){
                // When there is a clip, both conditions must hold; the reference is then cleared
                // so the finished clip is not checked again.
                if (sndPlayer != null)
                {
                    if (!sndPlayer.IsPlaying && Time.time > endTime){
                        TalkAnimationEnded();
                        sndPlayer = null;
                    }
                }
                else
                    if (Time.time > endTime)
                        TalkAnimationEnded();
            }
            
            // The position is refreshed in every state, including the ease-in and ease-out, so the
            // cloud keeps following a moving speaker.
            UpdatePosition();
            // The cloud may switch orientation here; LerpPosition then eases toward the matching
            // entry of offsetPosition instead of jumping to it.
            talkCloud.CheckForOrientations();
            LerpPosition();
            talkCloud.UpdatePosition();
        }
    }

    Vector3 offsetLerp;
    Vector3 headPosition;

    void LerpPosition() {
        // Each frame covers a share deltaTime*5 of the remaining gap, which is about 8 percent per
        // frame at 60 frames per second, so the speed depends on frame time rather than on a fixed
        // duration.
        this.offsetLerp = Vector3.Lerp(this.offsetLerp, this.offsetPosition[(int)talkCloud.orientation], Time.deltaTime * 5f);
        // Depth is fixed: the final z is the head point's z plus 50, plus 2 from Vector3.forward.
        this.offsetLerp.z = 50;
        gameObject.transform.position = this.headPosition + this.offsetLerp + Vector3.forward * 2f;
    }

    public Vector3 HeadPosition {
        get {
            return headPosition;
        }
    }
    public float ScaleUI {
        get {
            return scaleUI;
        }
    }

    /// <summary>
    /// Editor preview of where the cloud sits for defaultOrientation, drawn with one icon per
    /// orientation; in the relative case the offset is not mirrored by orientation.
    /// </summary>
    void OnDrawGizmosSelected() {
        if (socket != null) {
            Vector3 gizmoPosition;

            if (relative)
            {
                gizmoPosition = socket.transform.TransformPoint(headOffset + offsetLocal);
            }
            else
            {
                Vector3 offset = offsetLocal;

                // TopLeft keeps offsetLocal unchanged, and the other orientations flip x, y or
                // both, in the same order as offsetPosition.
                if (defaultOrientation == CloudOrientation.TopLeft)
                {
                    
                }

                if (defaultOrientation == CloudOrientation.TopRight)
                {
                    offset.x = -offset.x;
                }

                if (defaultOrientation == CloudOrientation.BottonLeft)
                {
                    offset.y = -offset.y;
                }

                if (defaultOrientation == CloudOrientation.BottonRight)
                {
                    offset.x = -offset.x;
                    offset.y = -offset.y;
                }

                gizmoPosition = socket.transform.position + headOffset + offset;
            }

            if (defaultOrientation == CloudOrientation.TopLeft)
                Gizmos.DrawIcon(gizmoPosition, "chmurka_0.tiff", false);
            if (defaultOrientation == CloudOrientation.TopRight)
                Gizmos.DrawIcon(gizmoPosition, "chmurka_1.tiff", false);
            if (defaultOrientation == CloudOrientation.BottonLeft)
                Gizmos.DrawIcon(gizmoPosition, "chmurka_2.tiff", false);
            if (defaultOrientation == CloudOrientation.BottonRight)
                Gizmos.DrawIcon(gizmoPosition, "chmurka_3.tiff", false);
        }
    }
}
