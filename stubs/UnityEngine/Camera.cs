// Stand-in for the Unity engine (not the engine itself): Camera, a perspective (or orthographic) view along its transform's forward.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_fFieldOfView = 60f;
        [SerializeField] private float m_fNearClipPlane = 0.3f;
        [SerializeField] private float m_fFarClipPlane = 1000f;
        [SerializeField] private bool m_bOrthographic = false;
        [SerializeField] private float m_fOrthographicSize = 5f;
        [SerializeField] private int m_iPixelWidth = 1600;
        [SerializeField] private int m_iPixelHeight = 900;
        [SerializeField] private float m_fAspect = -1f;

        // Vertical, in degrees.
        public float fieldOfView { get { return m_fFieldOfView; } set { m_fFieldOfView = value; } }
        public float nearClipPlane { get { return m_fNearClipPlane; } set { m_fNearClipPlane = value; } }
        public float farClipPlane { get { return m_fFarClipPlane; } set { m_fFarClipPlane = value; } }
        public bool orthographic { get { return m_bOrthographic; } set { m_bOrthographic = value; } }
        public float orthographicSize { get { return m_fOrthographicSize; } set { m_fOrthographicSize = value; } }

        // The screen size in pixels; set by the host (read-only in Unity). 1600 x 900 by default.
        public int pixelWidth { get { return m_iPixelWidth; } set { m_iPixelWidth = value; } }
        public int pixelHeight { get { return m_iPixelHeight; } set { m_iPixelHeight = value; } }

        // Width over height: the pixel ratio unless set explicitly.
        public float aspect
        {
            get { return m_fAspect > 0f ? m_fAspect : (float)m_iPixelWidth / m_iPixelHeight; }
            set { m_fAspect = value; }
        }

        public void ResetAspect() { m_fAspect = -1f; }

        private float HalfHeightAtUnitDepth { get { return Mathf.Tan(m_fFieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // Camera space here: x right, y up, z forward (depth), from the transform's world pose, without scale.
        private Vector3 WorldToCameraSpace(Vector3 a_f3World)
        {
            return Quaternion.Inverse(transform.rotation) * (a_f3World - transform.position);
        }

        private Vector3 CameraSpaceToWorld(Vector3 a_f3Camera)
        {
            return transform.position + transform.rotation * a_f3Camera;
        }

        // Viewport: (0,0) bottom-left, (1,1) top-right; z is the depth in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 f3Camera = WorldToCameraSpace(position);
            float fHalfWidth, fHalfHeight;
            if (m_bOrthographic)
            {
                fHalfHeight = m_fOrthographicSize;
                fHalfWidth = fHalfHeight * aspect;
            }
            else
            {
                fHalfHeight = HalfHeightAtUnitDepth * f3Camera.z;
                fHalfWidth = fHalfHeight * aspect;
            }
            return new Vector3(0.5f + 0.5f * f3Camera.x / fHalfWidth, 0.5f + 0.5f * f3Camera.y / fHalfHeight, f3Camera.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float fX = 2f * position.x - 1f;
            float fY = 2f * position.y - 1f;
            float fHalfHeight = m_bOrthographic ? m_fOrthographicSize : HalfHeightAtUnitDepth * position.z;
            return CameraSpaceToWorld(new Vector3(fX * fHalfHeight * aspect, fY * fHalfHeight, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / m_iPixelWidth, position.y / m_iPixelHeight, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * m_iPixelWidth, position.y * m_iPixelHeight, position.z);
        }

        // Screen: pixels, (0,0) bottom-left; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // The ray starts on the near plane; z of the point is ignored.
        public Ray ViewportPointToRay(Vector3 position)
        {
            float fX = 2f * position.x - 1f;
            float fY = 2f * position.y - 1f;
            if (m_bOrthographic)
            {
                Vector3 f3Origin = new Vector3(fX * m_fOrthographicSize * aspect, fY * m_fOrthographicSize, m_fNearClipPlane);
                return new Ray(CameraSpaceToWorld(f3Origin), transform.forward);
            }
            float fHalfHeight = HalfHeightAtUnitDepth;
            Vector3 f3Direction = new Vector3(fX * fHalfHeight * aspect, fY * fHalfHeight, 1f);
            return new Ray(CameraSpaceToWorld(f3Direction * m_fNearClipPlane), transform.rotation * f3Direction);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
