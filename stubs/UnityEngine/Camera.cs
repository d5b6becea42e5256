// Stand-in for Unity's Camera (perspective projection between screen and world, Camera.main) and Screen (size, dpi, sleep timeout, SleepTimeout). Nothing is rendered.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float m_FieldOfView = 60f;
        private float m_NearClipPlane = 0.3f;

        /// <summary>
        /// First enabled camera on an active GameObject tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam != null && cam.isActiveAndEnabled && cam.CompareTag("MainCamera"))
                        return cam;
                }
                return null;
            }
        }

        // Vertical field of view in degrees.
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        // Half extents of the view at depth 1, from the field of view and the screen's shape.
        private void ViewScale(out float sx, out float sy)
        {
            sy = (float)System.Math.Tan(m_FieldOfView * 0.5f * System.Math.PI / 180.0);
            sx = sy * Screen.width / Screen.height;
        }

        // Camera-space point (x right, y up, z forward) at depth z under the screen pixel (x, y).
        private Vector3 ScreenToCamera(float x, float y, float z)
        {
            float sx, sy;
            ViewScale(out sx, out sy);
            float nx = 2f * x / Screen.width - 1f;
            float ny = 2f * y / Screen.height - 1f;
            return new Vector3(nx * sx * z, ny * sy * z, z);
        }

        private Vector3 CameraToWorld(Vector3 local)
        {
            Transform t = transform;
            return t.position + t.right * local.x + t.up * local.y + t.forward * local.z;
        }

        /// <summary>
        /// Ray from the near plane through the screen pixel (z of position ignored).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = ScreenToCamera(position.x, position.y, 1f);
            Vector3 dir = transform.right * local.x + transform.up * local.y + transform.forward * local.z;
            return new Ray(CameraToWorld(local * m_NearClipPlane), dir);
        }

        /// <summary>
        /// World point under the screen pixel (x, y) at position.z world units in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return CameraToWorld(ScreenToCamera(position.x, position.y, position.z));
        }

        /// <summary>
        /// Screen pixel of a world point; z is its depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float x = Vector3.Dot(d, t.right);
            float y = Vector3.Dot(d, t.up);
            float z = Vector3.Dot(d, t.forward);
            float sx, sy;
            ViewScale(out sx, out sy);
            return new Vector3(
                (x / (z * sx) + 1f) * 0.5f * Screen.width,
                (y / (z * sy) + 1f) * 0.5f * Screen.height,
                z);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>
    /// Screen size and density are host settings (SetResolution, dpi); defaults 1920x1080 at 320 dpi.
    /// </summary>
    public static class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;
        private static float s_Dpi = 320f;
        private static int s_SleepTimeout = SleepTimeout.SystemSetting;

        public static int width { get { return s_Width; } }

        public static int height { get { return s_Height; } }

        public static float dpi
        {
            get { return s_Dpi; }
            set { s_Dpi = value; }
        }

        public static int sleepTimeout
        {
            get { return s_SleepTimeout; }
            set { s_SleepTimeout = value; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }

        internal static void ResetState()
        {
            s_Width = 1920;
            s_Height = 1080;
            s_Dpi = 320f;
            s_SleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
