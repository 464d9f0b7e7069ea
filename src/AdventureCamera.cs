/*
 * Moves a camera toward a follow target, runs timed look-at and zoom moves, and keeps its local
 * position inside a rectangle of bounds that also drives parallax planes. The bounds come from one
 * of two paths. Orthographic cameras get them in UpdateOrtographicBounds from OrthoConfig and the
 * current orthographicSize. Perspective cameras get them in CalcXYBoundaries, which lerps the X
 * limits of the detected aspect and the shared Y limits by depth. Each Update runs CameraUpdate:
 * it refreshes the bounds when the size or z changes, then calls FollowTarget, then
 * UpdateMoveablePlanes, so xMin..yMax are shared state that must be written before following and
 * parallax read them. Initialize sets up the first bounds and schedules a one-frame-delayed snap
 * onto the target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity also runs Update in edit mode here, so CameraUpdate moves the camera and the planes while
/// the scene is being edited.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Adventure/Adventure Camera")]
public class AdventureCamera : MonoBehaviour
{
    // Orthographic size config settings
    [System.Serializable]
    public class OrthoConfig
    {
        /// <summary>
        /// Camera-centre X and Y limits at orthoSizeMax. UpdateOrtographicBounds widens them by the
        /// half-extents at orthoSizeMax, then narrows them by the half-extents at the current size.
        /// </summary>
        public float orthoXMin = 0;
        public float orthoXMax = 0;
        public float orthoYMin = 0;
        public float orthoYMax = 0;
        /// <summary>
        /// Every orthographic size set through this component is clamped to this range, and LookAt
        /// and SetZoomIn clamp zoom values to it in orthographic mode.
        /// </summary>
        public float orthoSizeMin = 0;
        public float orthoSizeMax = 0;
    }

    // Perspective size config settings
    [System.Serializable]
    public class PerspConfig
    {
        /// <summary>
        /// Depth range for local z. Every z write is clamped to it, and its two ends are the 0 and
        /// 1 of the factor that lerps the Y limits below and the per-aspect X limits.
        /// </summary>
        public float Persp_ZMin = 0;
        public float Persp_ZMax = 0;
        public float Persp_ZMin_YMin = 0;
        public float Persp_ZMin_YMax = 0;
        public float Persp_ZMax_YMin = 0;
        public float Persp_ZMax_YMax = 0;
    }

    [System.Serializable]
    public class Aspect_16_9
    {
        /// <summary>
        /// Camera-centre X limits at depth ZMin and at depth ZMax. The class of the detected aspect
        /// is picked and lerped by depth; the other four aspect classes have the same layout.
        /// </summary>
        public float Persp_ZMin_XMin = 0;
        public float Persp_ZMin_XMax = 0;
        public float Persp_ZMax_XMin = 0;
        public float Persp_ZMax_XMax = 0;
    }

    [System.Serializable]
    public class Aspect_16_96
    {
        public float Persp_ZMin_XMin = 0;
        public float Persp_ZMin_XMax = 0;
        public float Persp_ZMax_XMin = 0;
        public float Persp_ZMax_XMax = 0;
    }

    [System.Serializable]
    public class Aspect_16_10
    {
        public float Persp_ZMin_XMin = 0;
        public float Persp_ZMin_XMax = 0;
        public float Persp_ZMax_XMin = 0;
        public float Persp_ZMax_XMax = 0;
    }

    [System.Serializable]
    public class Aspect_4_3
    {
        public float Persp_ZMin_XMin = 0;
        public float Persp_ZMin_XMax = 0;
        public float Persp_ZMax_XMin = 0;
        public float Persp_ZMax_XMax = 0;
    }

    [System.Serializable]
    public class Aspect_3_2
    {
        public float Persp_ZMin_XMin = 0;
        public float Persp_ZMin_XMax = 0;
        public float Persp_ZMax_XMin = 0;
        public float Persp_ZMax_XMax = 0;
    }

    /// <summary>
    /// When UseAspectsMod is set, UpdateOrtographicBounds takes the nearest table aspect plus
    /// AspectsMod as its reference width instead of 16/9, e.g. a 4:3 screen with AspectsMod 0.1
    /// gives 1.333 + 0.1 = 1.433.
    /// </summary>
    public bool UseAspectsMod = false;
    public float AspectsMod = 0;

    // Actiove if you wish to change the camera bounds in the inspector
    public bool updateEnabled = false;

	// Target to follow object
    public Transform followTarget;
    // Global X modification to follow target
    public float followXMod = 0;
    // Camera Plane for movement bounds
    // The camera plane should match the bounds of the camera at the 0.0f position.
    public Transform cameraPlane;

    public OrthoConfig orthoConfig;

    /// <summary>
    /// Awake and OnResolutionChanged overwrite this from the screen, so the inspector value only
    /// matters before detection.
    /// </summary>
    public CameraAspect perspAspect = CameraAspect.ASPECT_16_9;

    public PerspConfig perspConfig;

    public Aspect_16_9 aspect_16_9;
    public Aspect_16_96 aspect_16_96;
    public Aspect_16_10 aspect_16_10;
    public Aspect_4_3 aspect_4_3;
    public Aspect_3_2 aspect_3_2;

    /// <summary>
    /// Each flag gates both follow movement on its axis and the parallax update for that axis. The
    /// Z flag also gates zoom and orthographic size changes in FollowTarget.
    /// </summary>
    public bool XAxisMovePossible = false;
    public bool YAxisMovePossible = false;
    public bool ZAxisMovePossible = false;
    /// <summary>
    /// Scaled by planesFactorX/Y. A plane moves on an axis only when both this component and the
    /// plane have that axis flag set.
    /// </summary>
    public MoveableItem[] moveablePlanes;


    /// <summary>
    /// Current clamp rectangle for the camera's local position. CalcXYBoundaries or
    /// UpdateOrtographicBounds writes it; following, ClampPosition and parallax read it. Until one
    /// of them runs, all four are 0, so every clamp pulls x and y to 0.
    /// </summary>
    float xMin;
    float xMax;
    float yMin;
    float yMax;

    /// <summary>
    /// Added to the follow target's world position. Its z is also an offset on zoom depth or
    /// orthographic size, except in absolute mode.
    /// </summary>
    public Vector3 cameraDisplacement = Vector3.zero;
    public bool clampZoomValue = true;

    private int currentAspectIdx = 0;
    private float orthoSpeed = 1;
    private float followSpeed = 3;
    private Vector3 targetPosition;
    /// <summary>
    /// Depth at which the perspective bounds were last computed. CameraUpdate recomputes them only
    /// when z differs from it.
    /// </summary>
    private float lastZ = 0;

    // FollowType enumerator
    public enum FollowType
    {
        Lerp, SmothStep
    }

    /// <summary>
    /// Progress of a SmothStep look from 0 to 1, advanced by deltaTime * lookSpeed, so lookSpeed 2
    /// finishes in about half a second.
    /// </summary>
    private float followTime = 0;
    private FollowType followType = FollowType.Lerp;
    /// <summary>
    /// Position captured by LookAt. SmothStep eases from here rather than from the current
    /// position, so the curve keeps its shape while the target moves.
    /// </summary>
    private Vector3 startLook;
    private float lookSpeed = 0;
    private bool isAproachingAt = false;
    /// <summary>
    /// Target depth for perspective follow and look before the cameraDisplacement.z offset. 0
    /// leaves only the offset.
    /// </summary>
    private float zoomLook = 0;

    float startOrthoSize = 0;
    /// <summary>
    /// Negative infinity marks "no target size set yet", so Initialize keeps the camera's current
    /// size in that case.
    /// </summary>
    float targetOrthoSize = float.NegativeInfinity;

    /// <summary>
    /// Set by LookAt and kept until the next LookAt. When true, the target point skips
    /// cameraDisplacement and the z/size targets skip its z offset.
    /// </summary>
    bool isAbsolute = false;

    // ZoomState enumerator
    public enum ZoomState
    {
        None,
        ZoomIn,
        ZoomOut
    }

    /// <summary>
    /// ZoomIn stays set after its blend finishes. Only SetZoomOut, once its own blend completes,
    /// brings the state back to None, and normal z following is skipped until then.
    /// </summary>
    private ZoomState zoomState = ZoomState.None;
    private float zoomStart = 0;
    private float zoomEnd = 0;
    private float zoomSpeed = 0;
    private float zoomTime = 0;
    /// <summary>
    /// Cleared when a zoom blend reaches zoomTime 1. SetZoomIn and SetZoomOut set it.
    /// </summary>
    private bool isZooming = false;

    /// <summary>
    /// Scale on each parallax plane's range: 1 for perspective, and for orthographic the ratio of
    /// the current camera range to the range at orthoSizeMax. Both start at 0, which puts every
    /// plane at 0 until bounds are first computed.
    /// </summary>
    private float planesFactorX = 0;
    private float planesFactorY = 0;

    void Awake()
    {
        // An empty array lets the parallax loops run without null checks.
        if (moveablePlanes == null)
        {
            moveablePlanes = new MoveableItem[0];
        }
        DetectAspectRatio();
    }

    /// <summary>
    /// Pairs a numeric width/height ratio with the aspect enum value that selects the perspective X
    /// limits.
    /// </summary>
    internal class AspectInfo
    {
        internal CameraAspect e_aspect;
        internal float aspect;
    }

    /// <summary>
    /// Order matters: the search uses a strict less-than, so on a tie the earlier entry wins.
    /// </summary>
    private static AspectInfo[] _aspects = new AspectInfo[]{
        new AspectInfo(){ aspect = 4f / 3f, e_aspect = CameraAspect.ASPECT_4_3},
        new AspectInfo(){ aspect = 3f / 2f, e_aspect = CameraAspect.ASPECT_3_2 },
        new AspectInfo(){ aspect = 16f / 10f, e_aspect = CameraAspect.ASPECT_16_10 },
        new AspectInfo(){ aspect = 16f / 9f, e_aspect = CameraAspect.ASPECT_16_9 },
        new AspectInfo(){ aspect = 16f / 9.6f, e_aspect = CameraAspect.ASPECT_16_96 }
    };

    /// <summary>
    /// Nearest-neighbour match of the camera aspect against the table. For example, aspect 1.7 is
    /// 0.033 from 16/9.6 (1.667) and 0.078 from 16/9, so ASPECT_16_96 is chosen.
    /// </summary>
    void DetectAspectRatio()
    {
        float a = this.GetComponent<Camera>().aspect;
        float closestAspect = Mathf.Abs(a - _aspects[0].aspect);
        currentAspectIdx = 0;

        for (int i = 1; i < _aspects.Length; i++)
        {
            float tempDistance = Mathf.Abs(a - _aspects[i].aspect);
            if (tempDistance < closestAspect)
            {
                closestAspect = tempDistance;
                currentAspectIdx = i;
            }
        }
        perspAspect = _aspects[currentAspectIdx].e_aspect;

        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("Current aspect id {0}, value {1} with camera aspect: {2}", currentAspectIdx, perspAspect, a));
        }
    }

    /// <summary>
    /// Repeats the DetectAspectRatio search and also updates currentAspectIdx, but not perspAspect.
    /// It returns the table ratio, not the camera's exact aspect: 1.7 gives 1.667.
    /// </summary>
    public float GetAspectsMath()
    {
        float a = this.GetComponent<Camera>().aspect;
        float closestAspect = Mathf.Abs(a - _aspects[0].aspect);
        currentAspectIdx = 0;

        for (int i = 1; i < _aspects.Length; i++)
        {
            float tempDistance = Mathf.Abs(a - _aspects[i].aspect);
            if (tempDistance < closestAspect)
            {
                closestAspect = tempDistance;
                currentAspectIdx = i;
            }
        }
        return _aspects[currentAspectIdx].aspect;
    }

    /// <summary>
    /// Maps where the camera sits inside its bounds onto each plane's own range. Example: bounds
    /// -10..10 and camera x 5 give factor 0.75; a plane with range -2..2 and planesFactorX 1 goes
    /// to x 1. It reads and writes Camera.main, not this object's transform.
    /// </summary>
    void UpdateMoveablePlanes()
    {
        // Update X axis paralax planes
        Vector3 pos = Camera.main.transform.localPosition;
        if (XAxisMovePossible)
        {
            // The clamped value is written back to the camera at the end, so this also enforces
            // the X bounds every frame when the axis is enabled.
            pos.x = Mathf.Clamp(pos.x, xMin, xMax);

            float factor = Mathf.InverseLerp(xMin, xMax, pos.x);
            for (int i = 0; i < moveablePlanes.Length; i++)
            {
                if (moveablePlanes[i].XAxisMovePossible)
                {
                    Vector3 pos_t = moveablePlanes[i].obj.localPosition;
                    // Multiplying by planesFactorX widens or narrows the plane's travel in step
                    // with the camera's current range in orthographic mode.
                    pos_t.x = Mathf.Lerp(moveablePlanes[i].xMin * planesFactorX, moveablePlanes[i].xMax * planesFactorX, factor);
                    moveablePlanes[i].obj.localPosition = pos_t;
                }
            }
        }

        // Update Y axis paralax planes
        if (YAxisMovePossible)
        {
            pos.y = Mathf.Clamp(pos.y, yMin, yMax);

            float factor = Mathf.InverseLerp(yMin, yMax, pos.y);
            for (int i = 0; i < moveablePlanes.Length; i++)
            {
                if (moveablePlanes[i].YAxisMovePossible)
                {
                    Vector3 pos_t = moveablePlanes[i].obj.localPosition;
                    pos_t.y = Mathf.Lerp(moveablePlanes[i].yMin * planesFactorY, moveablePlanes[i].yMax * planesFactorY, factor);
                    moveablePlanes[i].obj.localPosition = pos_t;
                }
            }
        }

        // Only the enabled axes were clamped; z is written back unchanged.
        Camera.main.transform.localPosition = pos;
    }

    /// <summary>
    /// Builds the perspective bounds for the current depth. Example: Z range -20..-10 and z -15
    /// give factor 0.5; XMin of -5 at ZMin and -8 at ZMax then gives xMin -6.5. If perspAspect
    /// matches none of the five branches, both X limits are 0.
    /// </summary>
    void CalcXYBoundaries()
    {
        Debug.Log("UPDATE BOUNDARIES");
        Vector3 pos = Camera.main.transform.localPosition;

        // Clamps Camera.main's z and writes it back before the factor is computed, so the camera
        // itself is moved into the depth range.
        pos.z = Mathf.Clamp(pos.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        Camera.main.transform.localPosition = pos;

        float factor = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, pos.z);
        
        float xMinMIN = 0;
        float xMinMAX = 0;
        float xMaxMIN = 0;
        float xMaxMAX = 0;

        if (perspAspect == CameraAspect.ASPECT_16_9)
        {
            xMinMIN = aspect_16_9.Persp_ZMin_XMin;
            xMinMAX = aspect_16_9.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_9.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_9.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_16_96)
        {
            xMinMIN = aspect_16_96.Persp_ZMin_XMin;
            xMinMAX = aspect_16_96.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_96.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_96.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_16_10)
        {
            xMinMIN = aspect_16_10.Persp_ZMin_XMin;
            xMinMAX = aspect_16_10.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_10.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_10.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_4_3)
        {
            xMinMIN = aspect_4_3.Persp_ZMin_XMin;
            xMinMAX = aspect_4_3.Persp_ZMax_XMin;
            xMaxMIN = aspect_4_3.Persp_ZMin_XMax;
            xMaxMAX = aspect_4_3.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_3_2)
        {
            xMinMIN = aspect_3_2.Persp_ZMin_XMin;
            xMinMAX = aspect_3_2.Persp_ZMax_XMin;
            xMaxMIN = aspect_3_2.Persp_ZMin_XMax;
            xMaxMAX = aspect_3_2.Persp_ZMax_XMax;
        }

        xMin = Mathf.Lerp(xMinMIN, xMinMAX, factor);
        xMax = Mathf.Lerp(xMaxMIN, xMaxMAX, factor);

        yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, factor);
        yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, factor);
    }

    /// <summary>
    /// Jumps to the current left or right X bound, keeping y and z. The bounds must already be
    /// computed.
    /// </summary>
    public void ToMin()
    {
        Camera.main.transform.localPosition = new Vector3(xMin, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
    }

    public void ToMax()
    {
        Camera.main.transform.localPosition = new Vector3(xMax, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
    }

    /// <summary>
    /// Clamps Camera.main's size into the configured orthographic range without touching the
    /// bounds.
    /// </summary>
    void UpdateOrtographicSize()
    {
        Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
    }

    public void Update()
    {
        CameraUpdate();
    }

    /// <summary>
    /// Call after the configuration is set. It resets x and y to 0, clamps z, then builds the
    /// bounds for the current projection.
    /// </summary>
    public void Initialize()
    {
        // Position correction in z axis
        gameObject.transform.localPosition = new Vector3(0, 0, Mathf.Clamp(gameObject.transform.localPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax));

        if (this.GetComponent<Camera>().orthographic)
        {
            // Applying the size immediately also recomputes the orthographic bounds through
            // OnOrthographicSizeChanged.
            if (float.IsNegativeInfinity(targetOrthoSize))
            {
                SetOrthographicSize(this.GetComponent<Camera>().orthographicSize, true);
            }
            else
            {
                SetOrthographicSize(targetOrthoSize, true);
            }
        }
        else
        {
            // Adds the displacement offset to the clamped z. CalcXYBoundaries inside
            // OnCameraChangedToPerspective then clamps z again and builds the perspective bounds.
            targetPosition = gameObject.transform.localPosition;
            targetPosition.z = targetPosition.z + cameraDisplacement.z;
            gameObject.transform.localPosition = targetPosition;
            OnCameraChangedToPerspective();
        }

        // Started by name, so the coroutine runs the snap onto the follow target one frame later.
        StartCoroutine("WaitForEndOfFrame");
        // Recorded here so the next CameraUpdate skips recomputing perspective bounds unless z has
        // moved.
        lastZ = gameObject.transform.localPosition.z;
    }

    /// <summary>
    /// With now true, the size is clamped, applied at once and made the target, followType goes
    /// back to Lerp (ending any SmothStep look), and the bounds are rebuilt. With now false, only
    /// the target is set and CameraUpdate eases toward it.
    /// </summary>
    public void SetOrthographicSize(float orthoSize, bool now = true)
    {
        if (now)
        {
            followType = FollowType.Lerp;
            orthoSize = Mathf.Clamp(orthoSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
            targetOrthoSize = orthoSize;
            this.GetComponent<Camera>().orthographicSize = orthoSize;
            OnOrthographicSizeChanged();
        }
        else
        {
            LerpToOrthograficSize(orthoSize);
        }
    }

    /// <summary>
    /// Only stores the clamped target. CameraUpdate, and FollowTarget while it follows, each close
    /// a fraction deltaTime * orthoSpeed of the remaining gap each frame.
    /// </summary>
    public void LerpToOrthograficSize(float orthoSize)
    {
        targetOrthoSize = Mathf.Clamp(orthoSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
    }

    /// <summary>
    /// Clamped to 0..10; 0 freezes orthographic easing.
    /// </summary>
    public void SetOrthoSpeed(float speed)
    {
        orthoSpeed = Mathf.Clamp(speed, 0, 10.0f);
    }

    /// <summary>
    /// Writing this during a look changes how fast followTime advances from that frame on.
    /// </summary>
    public float LookSpeedValue
    {
        get { return lookSpeed; }
        set { lookSpeed = value; }
    }


    /// <summary>
    /// Refreshes the bounds for the current projection, follows the target if there is one, then
    /// moves the parallax planes. Planes run last so they see this frame's final camera position.
    /// </summary>
    void CameraUpdate()
    {
        if (this.GetComponent<Camera>().orthographic)
        {
            // The check compares against targetOrthoSize alone, while the Lerp aims at
            // targetOrthoSize + cameraDisplacement.z. With a nonzero z displacement this branch
            // keeps running and the bounds are rebuilt every frame.
            if (!float.IsNegativeInfinity(targetOrthoSize) && !Mathf.Approximately(this.GetComponent<Camera>().orthographicSize, targetOrthoSize))
            {
                // Current orthographic size doesn't match target orthographic 
                if (followType == FollowType.Lerp)
                {
                    // Exponential easing example: size 5, target 3, orthoSpeed 1 and deltaTime
                    // 0.02 give 4.96. In SmothStep mode the size is not changed here; FollowTarget
                    // drives it instead.
                    this.GetComponent<Camera>().orthographicSize = Mathf.Lerp(this.GetComponent<Camera>().orthographicSize, targetOrthoSize + cameraDisplacement.z, Time.deltaTime * orthoSpeed);
                }
                OnOrthographicSizeChanged();
            }
        }
        else
        {
            // Exact float comparison, so any z change, however small, rebuilds the perspective
            // bounds.
            if (lastZ != gameObject.transform.localPosition.z)
            {
                CalcXYBoundaries();
                lastZ = gameObject.transform.localPosition.z;
            }
        }
        if (followTarget != null)
        {
            FollowTarget();
        }
        UpdateMoveablePlanes();
    }

    IEnumerator WaitForEndOfFrame()
    {
        // Yielding null resumes on the next frame.
        yield return null;
        SetOnFollowTargetNow();
    }

    /// <summary>
    /// Places the camera on the target at once. x and y come from the target with
    /// cameraDisplacement, z comes from cameraDisplacement.z + zoomLook (never from the target's
    /// depth and regardless of isAbsolute), and each value is clamped to the bounds current at the
    /// call.
    /// </summary>
    public void SetOnFollowTargetNow()
    {
        if (followTarget != null)
        {
            Vector3 target = LocalFollowTarget;
            targetPosition = gameObject.transform.localPosition;
            targetPosition.x = target.x;
            targetPosition.x = Mathf.Clamp(targetPosition.x, xMin, xMax);
            targetPosition.y = target.y;
            targetPosition.y = Mathf.Clamp(targetPosition.y, yMin, yMax);
            targetPosition.z = cameraDisplacement.z + zoomLook;
            targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
            gameObject.transform.localPosition = targetPosition;
        }
    }

    /// <summary>
    /// Pulls the transform into the current rectangle and depth range. z is clamped to the
    /// perspective range even for an orthographic camera.
    /// </summary>
    void ClampPosition()
    {
        targetPosition = gameObject.transform.localPosition;
        targetPosition.x = Mathf.Clamp(targetPosition.x, xMin, xMax);
        targetPosition.y = Mathf.Clamp(targetPosition.y, yMin, yMax);
        targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        gameObject.transform.localPosition = targetPosition;
    }

    // Follow
    // Follow target coordinates: X, Y if on enabled. Z Column only affected by OrthoGraphicSize
    public void SetFollowTarget(Transform followTarget, bool now = false)
    {
        // Switches to Lerp following and resets zoomLook to 0, so perspective depth eases toward
        // cameraDisplacement.z alone. isAbsolute keeps whatever the last LookAt set.
        this.followTarget = followTarget;
        followType = FollowType.Lerp;
        // Set a default look ata. Use SetFollowTarget().
        zoomLook = 0;

        if (now)
        {
            SetOnFollowTargetNow();
        }
    }

    public void SetFollowTarget(Transform followTarget, float followSpeed, float zoom, bool now = false)
    {
        this.followTarget = followTarget;
        // Unlike SetFollowSpeed, this overload stores the speed without clamping it.
        this.followSpeed = followSpeed;
        followType = FollowType.Lerp;
        zoomLook = zoom;

        if (now)
        {
            SetOnFollowTargetNow();
        }
    }

    public void SetFollowSpeed(float speed)
    {
        // Clamped to 0..10. Above about 1/deltaTime the per-frame Lerp fraction passes 1 and the
        // camera snaps to the target.
        followSpeed = Mathf.Clamp(speed, 0, 10.0f);
    }

    public bool IsAproachingAt
    {
        get { return isAproachingAt; }
    }

    public float ZoomValue
    {
        // Direct access to zoomLook with no clamping, unlike LookAt.
        get { return zoomLook; }
        set { zoomLook = value; }
    }

    /// <summary>
    /// Clamps a zoom as an orthographic size or as a perspective depth, depending on the
    /// projection. When clampZoomValue is off, the input is returned unchanged.
    /// </summary>
    float ClampByCameraBoundaryZ(float zoomValue)
    {
        if (!clampZoomValue)
        {
            return zoomValue;
        }
        if (this.GetComponent<Camera>().orthographic)
        {
            return Mathf.Clamp(zoomValue, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
        }
        else
        {
            return Mathf.Clamp(zoomValue, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        }
    }

    public void LookAt(Transform followTarget, float zoom = 0, float lookSpeed = 1, bool absolute = false)
    {
        // Starts a SmoothStep move from the current position that lasts about 1/lookSpeed seconds
        // and ends by handing control back to Lerp following.
        this.followTarget = followTarget;
        this.lookSpeed = lookSpeed;
        followType = FollowType.SmothStep;
        // The clamp runs before the zero test below. With clamping on and a positive orthoSizeMin,
        // a zoom of 0 becomes orthoSizeMin and does change the target size; in perspective mode a
        // 0 outside the depth range becomes the nearest depth limit.
        zoom = ClampByCameraBoundaryZ(zoom);
        zoomLook = zoom;
        startLook = gameObject.transform.localPosition;
        isAbsolute = absolute;

        if (this.GetComponent<Camera>().orthographic)
        {
            startOrthoSize = this.GetComponent<Camera>().orthographicSize;
            if (zoom != 0)
            {
                targetOrthoSize = zoom;
            }
        }
        isAproachingAt = true;
        followTime = 0;
    }

    /// <summary>
    /// Computes bounds for the destination zoom rather than the current one, so a look target is
    /// clamped to where the camera will be allowed once the move ends. Its locals shadow the fields
    /// and leave them untouched.
    /// </summary>
    Vector3 ClampedLookTarget(Vector3 position, float zoom)
    {
        float xMin;
        float xMax;
        float yMin;
        float yMax;

        if (this.GetComponent<Camera>().orthographic)
        {
            // The same reference width as UpdateOrtographicBounds. Example: orthoXMin -10,
            // orthoSizeMax 5 and zoom 3 on a 16/9 screen give xMin = -18.89 + 5.33 = -13.56.
            float aspect = UseAspectsMod ? GetAspectsMath() + AspectsMod : (16f / 9f);
            float originalMinXOrt = orthoConfig.orthoXMin - orthoConfig.orthoSizeMax * aspect;
            float originalMaxXOrt = orthoConfig.orthoXMax + orthoConfig.orthoSizeMax * aspect;
            xMin = ((float)(originalMinXOrt)) + zoom * this.GetComponent<Camera>().aspect;
            xMax = ((float)(originalMaxXOrt)) - zoom * this.GetComponent<Camera>().aspect;
            float origMinYOrt = orthoConfig.orthoYMin - orthoConfig.orthoSizeMax;
            float origMaxYOrt = orthoConfig.orthoYMax + orthoConfig.orthoSizeMax;
            yMin = ((float)(origMinYOrt)) + zoom;
            yMax = ((float)(origMaxYOrt)) - zoom;
        }
        else
        {
            float factor = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, zoom);

            float xMinMIN = 0;
            float xMinMAX = 0;
            float xMaxMIN = 0;
            float xMaxMAX = 0;
            if (perspAspect == CameraAspect.ASPECT_16_9)
            {
                xMinMIN = aspect_16_9.Persp_ZMin_XMin;
                xMinMAX = aspect_16_9.Persp_ZMax_XMin;
                xMaxMIN = aspect_16_9.Persp_ZMin_XMax;
                xMaxMAX = aspect_16_9.Persp_ZMax_XMax;
            }
            else if (perspAspect == CameraAspect.ASPECT_16_96)
            {
                xMinMIN = aspect_16_96.Persp_ZMin_XMin;
                xMinMAX = aspect_16_96.Persp_ZMax_XMin;
                xMaxMIN = aspect_16_96.Persp_ZMin_XMax;
                xMaxMAX = aspect_16_96.Persp_ZMax_XMax;
            }
            else if (perspAspect == CameraAspect.ASPECT_16_10)
            {
                xMinMIN = aspect_16_10.Persp_ZMin_XMin;
                xMinMAX = aspect_16_10.Persp_ZMax_XMin;
                xMaxMIN = aspect_16_10.Persp_ZMin_XMax;
                xMaxMAX = aspect_16_10.Persp_ZMax_XMax;
            }

            else if (perspAspect == CameraAspect.ASPECT_4_3)
            {
                xMinMIN = aspect_4_3.Persp_ZMin_XMin;
                xMinMAX = aspect_4_3.Persp_ZMax_XMin;
                xMaxMIN = aspect_4_3.Persp_ZMin_XMax;
                xMaxMAX = aspect_4_3.Persp_ZMax_XMax;
            }

            else if (perspAspect == CameraAspect.ASPECT_3_2)
            {
                xMinMIN = aspect_3_2.Persp_ZMin_XMin;
                xMinMAX = aspect_3_2.Persp_ZMax_XMin;
                xMaxMIN = aspect_3_2.Persp_ZMin_XMax;
                xMaxMAX = aspect_3_2.Persp_ZMax_XMax;
            }

            xMin = Mathf.Lerp(xMinMIN, xMinMAX, factor);
            xMax = Mathf.Lerp(xMaxMIN, xMaxMAX, factor);
            yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, factor);
            yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, factor);
        }
        position.x = Mathf.Clamp(position.x, xMin, xMax);
        position.y = Mathf.Clamp(position.y, yMin, yMax);
        // Depth is clamped to the perspective range in both branches.
        position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        return position;
    }


    // Zoom관련
    public bool IsZooming
    {
        // Becomes true in SetZoomIn or SetZoomOut and false once that blend reaches zoomTime 1.
        get { return isZooming; }
    }

    /// <summary>
    /// The halved speed means zoomSpeed 1 advances zoomTime by 0.5 per second, so the zoom takes
    /// two seconds. The move starts from the current z and retargets following to zoomTarget.
    /// </summary>
    public void SetZoomIn(Transform zoomTarget, float zoomValue, float zoomSpeed)
    {
        zoomState = ZoomState.ZoomIn;
        zoomValue = ClampByCameraBoundaryZ(zoomValue);
        zoomTime = 0;
        this.zoomSpeed = 0.5f * zoomSpeed;
        followTarget = zoomTarget;
        zoomStart = gameObject.transform.localPosition.z;
        zoomEnd = zoomValue;
        isZooming = true;
    }

    /// <summary>
    /// Follows the scene's current hero again and blends z from zoomEnd back to
    /// cameraDisplacement.z. zoomEnd is kept from the last SetZoomIn.
    /// </summary>
    public void SetZoomOut(float zoomSpeed)
    {
        zoomState = ZoomState.ZoomOut;
        followTarget = AdventureScene.Instance.CurrentHero.transform;
        zoomTime = 0;
        this.zoomSpeed = 0.5f * zoomSpeed;
        isZooming = true;
    }

    /// <summary>
    /// Same perspective bounds as the perspective branch of ClampedLookTarget, evaluated at the
    /// zoom's end depth. It is used during ZoomIn even on an orthographic camera.
    /// </summary>
    Vector3 ClampedZoomTarget(Vector3 position, float zoom)
    {
        float factor = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, zoom);

        float xMinMIN = 0;
        float xMinMAX = 0;
        float xMaxMIN = 0;
        float xMaxMAX = 0;
        if (perspAspect == CameraAspect.ASPECT_16_9)
        {
            xMinMIN = aspect_16_9.Persp_ZMin_XMin;
            xMinMAX = aspect_16_9.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_9.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_9.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_16_96)
        {
            xMinMIN = aspect_16_96.Persp_ZMin_XMin;
            xMinMAX = aspect_16_96.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_96.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_96.Persp_ZMax_XMax;
        }
        else if (perspAspect == CameraAspect.ASPECT_16_10)
        {
            xMinMIN = aspect_16_10.Persp_ZMin_XMin;
            xMinMAX = aspect_16_10.Persp_ZMax_XMin;
            xMaxMIN = aspect_16_10.Persp_ZMin_XMax;
            xMaxMAX = aspect_16_10.Persp_ZMax_XMax;
        }

        else if (perspAspect == CameraAspect.ASPECT_4_3)
        {
            xMinMIN = aspect_4_3.Persp_ZMin_XMin;
            xMinMAX = aspect_4_3.Persp_ZMax_XMin;
            xMaxMIN = aspect_4_3.Persp_ZMin_XMax;
            xMaxMAX = aspect_4_3.Persp_ZMax_XMax;
        }

        else if (perspAspect == CameraAspect.ASPECT_3_2)
        {
            xMinMIN = aspect_3_2.Persp_ZMin_XMin;
            xMinMAX = aspect_3_2.Persp_ZMax_XMin;
            xMaxMIN = aspect_3_2.Persp_ZMin_XMax;
            xMaxMAX = aspect_3_2.Persp_ZMax_XMax;
        }

        float xMin = Mathf.Lerp(xMinMIN, xMinMAX, factor);
        float xMax = Mathf.Lerp(xMaxMIN, xMaxMAX, factor);
        float yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, factor);
        float yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, factor);
        position.x = Mathf.Clamp(position.x, xMin, xMax);
        position.y = Mathf.Clamp(position.y, yMin, yMax);
        position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        return position;
    }

    /// <summary>
    /// The target point is chosen by priority: an active ZoomIn first, then a SmothStep look, then
    /// plain Lerp following. Each enabled axis is then moved toward that point and clamped to the
    /// live bounds, and the transform is written once at the end.
    /// </summary>
    void FollowTarget()
    {
        Vector3 targetPoint;
        if (zoomState == ZoomState.ZoomIn)
        {
            // Bounds are taken at zoomEnd, while z itself blends toward zoomEnd +
            // cameraDisplacement.z.
            targetPoint = ClampedZoomTarget(LocalFollowTarget, zoomEnd);
        }
        else if (followType == FollowType.SmothStep)
        {
            if (!isAbsolute)
            {
                targetPoint = ClampedLookTarget(LocalFollowTarget, zoomLook + cameraDisplacement.z);
            }
            else
            {
                targetPoint = ClampedLookTarget(OnlyLocalFollowTarget, zoomLook);
            }
        }
        else
        {
            if (!isAbsolute)
            {
                targetPoint = ClampedTargetPosition(LocalFollowTarget);
            }
            else
            {
                targetPoint = ClampedTargetPosition(OnlyLocalFollowTarget);
            }
        }


        targetPosition = gameObject.transform.localPosition;
        if (followType == FollowType.SmothStep)
        {
            // followTime is advanced once per frame before the axes use it. Mathf.SmoothStep
            // clamps t, so a small overshoot past 1 does no harm.
            if (followTime < 1)
            {
                followTime += Time.deltaTime * lookSpeed;
            }
        }

        if (XAxisMovePossible)
        {
            switch (followType)
            {
                case FollowType.Lerp:
                    // Covers a fraction deltaTime * followSpeed of the remaining gap each frame;
                    // at 60 fps and followSpeed 3 that is 5 percent.
                    targetPosition.x = Mathf.Lerp(targetPosition.x, targetPoint.x, Time.deltaTime * followSpeed);
                    break;
                case FollowType.SmothStep:
                    // Eases from startLook, so the start of the path is fixed at LookAt time while
                    // the end follows the moving target.
                    targetPosition.x = Mathf.SmoothStep(startLook.x, targetPoint.x, followTime);
                    break;
                default:
                    break;
            }
            targetPosition.x = Mathf.Clamp(targetPosition.x, xMin, xMax);
        }

        if (YAxisMovePossible)
        {
            switch (followType)
            {
                case FollowType.Lerp:
                    targetPosition.y = Mathf.Lerp(targetPosition.y, targetPoint.y, Time.deltaTime * followSpeed);
                    break;
                case FollowType.SmothStep:
                    targetPosition.y = Mathf.SmoothStep(startLook.y, targetPoint.y, followTime);
                    break;
                default:
                    break;
            }
            targetPosition.y = Mathf.Clamp(targetPosition.y, yMin, yMax);
        }

        if (ZAxisMovePossible)
        {
            // Normal depth and size follow runs only when no zoom is active. For an orthographic
            // camera Lerp eases orthographicSize on from the value CameraUpdate wrote earlier in
            // the same frame, while SmothStep sets it directly.
            if (zoomState == ZoomState.None)
            {
                switch (followType)
                {
                    case FollowType.Lerp:
                        if (!this.GetComponent<Camera>().orthographic)
                        {
                            if (!isAbsolute)
                            {
                                targetPosition.z = Mathf.Lerp(targetPosition.z, zoomLook + cameraDisplacement.z, Time.deltaTime * followSpeed);
                            }
                            else
                            {
                                targetPosition.z = Mathf.Lerp(targetPosition.z, zoomLook, Time.deltaTime * followSpeed);
                            }
                        }
                        else
                        {
                            if (!isAbsolute)
                            {
                                this.GetComponent<Camera>().orthographicSize = Mathf.Lerp(this.GetComponent<Camera>().orthographicSize, targetOrthoSize + cameraDisplacement.z, Time.deltaTime * orthoSpeed);
                            }
                            else
                            {
                                this.GetComponent<Camera>().orthographicSize = Mathf.Lerp(this.GetComponent<Camera>().orthographicSize, targetOrthoSize, Time.deltaTime * orthoSpeed);
                            }
                        }
                        break;
                    case FollowType.SmothStep:
                        if (!this.GetComponent<Camera>().orthographic)
                        {
                            if (!isAbsolute)
                            {
                                targetPosition.z = Mathf.SmoothStep(startLook.z, zoomLook + cameraDisplacement.z, followTime);
                            }
                            else
                            {
                                targetPosition.z = Mathf.SmoothStep(startLook.z, zoomLook, followTime);
                            }
                        }
                        else
                        {
                            if (!isAbsolute)
                            {
                                this.GetComponent<Camera>().orthographicSize = Mathf.SmoothStep(startOrthoSize, targetOrthoSize + cameraDisplacement.z, followTime);
                            }
                            else
                            {
                                this.GetComponent<Camera>().orthographicSize = Mathf.SmoothStep(startOrthoSize, targetOrthoSize, followTime);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Applied to z even for an orthographic camera, whose depth is otherwise left
                // alone in this branch.
                targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
            }

            if (zoomState == ZoomState.ZoomIn)
            {
                // zoomTime is not capped, so once it passes 1 SmoothStep keeps returning the end
                // value.
                zoomTime += Time.deltaTime * zoomSpeed;
                targetPosition.z = Mathf.SmoothStep(zoomStart, zoomEnd + cameraDisplacement.z, zoomTime);
                targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
                if (zoomTime >= 1.0f)
                {
                    // Hack
                    // Last frame is returning intro camera bounds so returns in intro camera position with wrong calculations
                    isZooming = false;
                }
            }
            if (zoomState == ZoomState.ZoomOut)
            {
                zoomTime += Time.deltaTime * zoomSpeed;
                // Starts from zoomEnd rather than the current z, so the camera jumps to zoomEnd if
                // it had not reached it.
                targetPosition.z = Mathf.SmoothStep(zoomEnd, cameraDisplacement.z, zoomTime);
                targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
                if (zoomTime >= 1.0f)
                {
                    zoomState = ZoomState.None;
                    isZooming = false;
                }
            }
        }
        // Ends the look: followTime is pinned at 1 and Lerp following takes over from the reached
        // position, continuing to track the target.
        if (isAproachingAt && followTime >= 1)
        {
            isAproachingAt = false;
            followTime = 1;
            followType = FollowType.Lerp;
        }
        gameObject.transform.localPosition = targetPosition;
    }

    /// <summary>
    /// Target point with cameraDisplacement and followXMod in cameraPlane's local space, the same
    /// space as the bounds. Requires non-null cameraPlane and followTarget.
    /// </summary>
    private Vector3 LocalFollowTarget
    {
        get
        {
            return cameraPlane.InverseTransformPoint(followTarget.position + cameraDisplacement + new Vector3(followXMod, 0, 0));
        }
    }

    /// <summary>
    /// Same as LocalFollowTarget but without cameraDisplacement; used in absolute mode.
    /// </summary>
    private Vector3 OnlyLocalFollowTarget
    {
        get
        {
            return cameraPlane.InverseTransformPoint(followTarget.position + new Vector3(followXMod, 0, 0));
        }
    }

    /// <summary>
    /// Clamps to the live field bounds, unlike the look and zoom variants that compute bounds for a
    /// destination zoom.
    /// </summary>
    Vector3 ClampedTargetPosition(Vector3 position)
    {
        position.x = Mathf.Clamp(position.x, xMin, xMax);
        position.y = Mathf.Clamp(position.y, yMin, yMax);
        position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
        return position;
    }


    // Events
    void OnOrthographicSizeChanged()
    {
        // Any orthographic size change must rebuild the bounds, because the visible half-extents
        // shrink or grow with the size.
        UpdateOrtographicBounds();
        // Only valid for orthographic camera. 
    }

    void OnPerspectiveCameraChangedZ()
    {
        CalcXYBoundaries();
    }

    /// <summary>
    /// Perspective bounds are already per-depth, so the parallax planes use their authored ranges
    /// with factor 1.
    /// </summary>
    void OnCameraChangedToPerspective()
    {
        // Changed from orthographic
        CalcXYBoundaries();
        // config factor 
        planesFactorX = 1.0f;
        planesFactorY = 1.0f;
    }

    /// <summary>
    /// Example with 16/9 reference and camera aspect, orthoX -10..10, orthoSizeMax 5 and size 3:
    /// the edges are ±18.89 and xMin/xMax are ±13.56. The full-size range is ±10, so planesFactorX
    /// = 27.11/20 = 1.356. Zooming in widens the camera's travel and the planes' travel.
    /// </summary>
    void UpdateOrtographicBounds()
    {
        float aspect = 0;

        if (UseAspectsMod)
        {
            aspect = GetAspectsMath() + AspectsMod;
        }
        else
        {
            aspect = 16f / 9f;
        }

        float originalMinXOrt = orthoConfig.orthoXMin - orthoConfig.orthoSizeMax * aspect;
        float originalMaxXOrt = orthoConfig.orthoXMax + orthoConfig.orthoSizeMax * aspect;
        xMin = ((float)(originalMinXOrt)) + this.GetComponent<Camera>().orthographicSize * this.GetComponent<Camera>().aspect;
        xMax = ((float)(originalMaxXOrt)) - this.GetComponent<Camera>().orthographicSize * this.GetComponent<Camera>().aspect;

        // The camera-centre range at orthoSizeMax. It equals orthoXMin..orthoXMax only when the
        // camera aspect matches the reference.
        float origMinXOrt = originalMinXOrt + orthoConfig.orthoSizeMax * this.GetComponent<Camera>().aspect;
        float origMaxXOrt = originalMaxXOrt - orthoConfig.orthoSizeMax * this.GetComponent<Camera>().aspect;
        // When the reference range has zero width, the division is skipped and the factor falls
        // back to 1.
        if (origMaxXOrt != origMinXOrt)
        {
            planesFactorX = Mathf.Abs(xMax - xMin) / Mathf.Abs(origMaxXOrt - origMinXOrt);
        }
        else
        {
            planesFactorX = 1f;
        }
        // Update Camera Boundaries
        float origMinYOrt = orthoConfig.orthoYMin - orthoConfig.orthoSizeMax;
        float origMaxYOrt = orthoConfig.orthoYMax + orthoConfig.orthoSizeMax;
        // Example: orthoY -2..2, orthoSizeMax 5 and size 3 give yMin -4 and yMax 4, so
        // planesFactorY = 8/4 = 2.
        yMin = ((float)(origMinYOrt)) + this.GetComponent<Camera>().orthographicSize;
        yMax = ((float)(origMaxYOrt)) - this.GetComponent<Camera>().orthographicSize;

        // Update factor orthographic plane
        float originalMinYOrt = origMinYOrt + orthoConfig.orthoSizeMax;
        float originalMaxYOrt = origMaxYOrt - orthoConfig.orthoSizeMax;
        if (originalMaxYOrt != originalMinYOrt)
        {
            planesFactorY = Mathf.Abs(yMax - yMin) / Mathf.Abs(originalMaxYOrt - originalMinYOrt);
        }
        else
        {
            planesFactorY = 1;
        }

    }

    // Call this when the screen changed.
    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        // Re-detects the aspect, rebuilds the bounds for the current projection, then pulls the
        // camera inside them at once instead of waiting for the next follow.
        DetectAspectRatio();
        if (this.GetComponent<Camera>().orthographic)
        {
            UpdateOrtographicBounds();
        }
        else
        {
            OnCameraChangedToPerspective();
        }

        ClampPosition();
    }
}
