// Engine stand-in: Unity's Camera; keeps its values and projects points with real math, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // Every camera ever attached; destroyed ones are dropped when Camera.main looks.
        private static readonly List<Camera> cameras = new List<Camera>();

        private bool isOrthographic;
        private float orthoSize = 5f;
        private float fov = 60f;
        private float near = 0.3f;
        private float far = 1000f;
        private float cameraDepth;
        private Rect viewportRect = new Rect(0f, 0f, 1f, 1f);
        private float customAspect;
        private bool hasCustomAspect;
        private Matrix4x4 customProjection;
        private bool hasCustomProjection;
        private TransparencySortMode sortMode;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            cameras.Add(this);
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c == null);
                foreach (Camera c in cameras)
                {
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Unity sets it only while a camera renders; nothing renders here.
        public static Camera current
        {
            get { return null; }
        }

        public bool orthographic
        {
            get { return isOrthographic; }
            set { isOrthographic = value; }
        }

        public float orthographicSize
        {
            get { return orthoSize; }
            set { orthoSize = value; }
        }

        public float nearClipPlane
        {
            get { return near; }
            set { near = value; }
        }

        public float farClipPlane
        {
            get { return far; }
            set { far = value; }
        }

        public float depth
        {
            get { return cameraDepth; }
            set { cameraDepth = value; }
        }

        /// <summary>The viewport rectangle, in 0..1 screen coordinates.</summary>
        public Rect rect
        {
            get { return viewportRect; }
            set { viewportRect = value; }
        }

        public TransparencySortMode transparencySortMode
        {
            get { return sortMode; }
            set { sortMode = value; }
        }

        public int pixelHeight
        {
            get { return (int)PixelRect.height; }
        }

        /// <summary>Width over height of the camera's pixel rectangle, unless set.</summary>
        public float aspect
        {
            get
            {
                if (hasCustomAspect)
                {
                    return customAspect;
                }
                Rect r = PixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set
            {
                customAspect = value;
                hasCustomAspect = true;
            }
        }

        /// <summary>From the orthographic size or field of view, unless set; setting it is kept until ResetProjectionMatrix.</summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (hasCustomProjection)
                {
                    return customProjection;
                }
                if (isOrthographic)
                {
                    float halfWidth = orthoSize * aspect;
                    return Matrix4x4.Ortho(-halfWidth, halfWidth, -orthoSize, orthoSize, near, far);
                }
                return Matrix4x4.Perspective(fov, aspect, near, far);
            }
            set
            {
                customProjection = value;
                hasCustomProjection = true;
            }
        }

        public void ResetProjectionMatrix()
        {
            hasCustomProjection = false;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Camera space looks down -z, as in Unity; z of the result is the distance along forward.
            Vector3 c = WorldToCamera.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(c.x, c.y, c.z, 1f);
            float w = Mathf.Abs(clip.w) < 1e-7f ? 1e-7f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // The point at distance z on the line through the viewport point's near and far ends.
            Matrix4x4 inverse = projectionMatrix.inverse;
            float x = position.x * 2f - 1f;
            float y = position.y * 2f - 1f;
            Vector3 a = Unproject(inverse, x, y, -1f);
            Vector3 b = Unproject(inverse, x, y, 1f);
            float t = Mathf.Approximately(a.z, b.z) ? 0f : (-position.z - a.z) / (b.z - a.z);
            Vector3 c = a + (b - a) * t;
            return CameraToWorld.MultiplyPoint3x4(c);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = PixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewport(position));
        }

        /// <summary>From the near plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewport(position);
            Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, near));
            Vector3 end = ViewportToWorldPoint(new Vector3(v.x, v.y, far));
            return new Ray(origin, end - origin);
        }

        private Rect PixelRect
        {
            get
            {
                float w = Screen.width;
                float h = Screen.height;
                return new Rect(viewportRect.x * w, viewportRect.y * h, viewportRect.width * w, viewportRect.height * h);
            }
        }

        private Vector3 ScreenToViewport(Vector3 position)
        {
            Rect r = PixelRect;
            float x = r.width > 0f ? (position.x - r.x) / r.width : 0f;
            float y = r.height > 0f ? (position.y - r.y) / r.height : 0f;
            return new Vector3(x, y, position.z);
        }

        private Matrix4x4 CameraToWorld
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one) * Matrix4x4.Scale(new Vector3(1f, 1f, -1f)); }
        }

        private Matrix4x4 WorldToCamera
        {
            get { return CameraToWorld.inverse; }
        }

        private static Vector3 Unproject(Matrix4x4 inverseProjection, float x, float y, float z)
        {
            Vector4 p = inverseProjection * new Vector4(x, y, z, 1f);
            return new Vector3(p.x / p.w, p.y / p.w, p.z / p.w);
        }
    }

    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }
}
