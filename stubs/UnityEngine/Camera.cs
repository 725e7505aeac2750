// Stand-in for the Unity engine (not the engine itself): Camera, a perspective view along its transform's forward.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The field of view: vertical, in degrees.
        [SerializeField] private float m_fFieldOfView = 60f;
        [SerializeField] private float m_fNearClipPlane = 0.3f;
        [SerializeField] private int m_iPixelWidth = 1600;
        [SerializeField] private int m_iPixelHeight = 900;

        // The screen size in pixels, 1600 x 900.
        public int pixelWidth { get { return m_iPixelWidth; } }
        public int pixelHeight { get { return m_iPixelHeight; } }

        // Width over height: the pixel ratio.
        public float aspect { get { return (float)m_iPixelWidth / m_iPixelHeight; } }

        private float HalfHeightAtUnitDepth { get { return Mathf.Tan(m_fFieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // Screen: pixels, (0,0) bottom-left; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Camera space: x right, y up, z forward, from the transform's world pose, without scale.
            Vector3 f3Camera = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float fHalfHeight = HalfHeightAtUnitDepth * f3Camera.z;
            float fHalfWidth = fHalfHeight * aspect;
            return new Vector3((0.5f + 0.5f * f3Camera.x / fHalfWidth) * m_iPixelWidth, (0.5f + 0.5f * f3Camera.y / fHalfHeight) * m_iPixelHeight, f3Camera.z);
        }

        // Viewport: (0,0) bottom-left, (1,1) top-right. The ray starts on the near plane; z of the point is ignored.
        public Ray ViewportPointToRay(Vector3 position)
        {
            float fHalfHeight = HalfHeightAtUnitDepth;
            Vector3 f3Direction = new Vector3((2f * position.x - 1f) * fHalfHeight * aspect, (2f * position.y - 1f) * fHalfHeight, 1f);
            return new Ray(transform.position + transform.rotation * (f3Direction * m_fNearClipPlane), transform.rotation * f3Direction);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / m_iPixelWidth, position.y / m_iPixelHeight, position.z));
        }
    }
}
