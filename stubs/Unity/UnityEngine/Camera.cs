// Stand-in of the Unity engine's Camera and Screen: cameras keep their settings and turn screen points
// into rays with a plain perspective model; nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        /// <summary>The first enabled camera tagged "MainCamera", as the engine finds it.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public static Camera current { get { return main; } }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            float nx = screen.x / pixelWidth * 2f - 1f, ny = screen.y / pixelHeight * 2f - 1f;
            if (orthographic)
            {
                var origin = transform.position + transform.right * (nx * orthographicSize * aspect) + transform.up * (ny * orthographicSize);
                return new Ray(origin, transform.forward);
            }
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var dir = transform.forward + transform.right * (nx * h * aspect) + transform.up * (ny * h);
            // The ray starts at the camera's position, unlike Unity, whose ScreenPointToRay starts
            // it on the near clip plane.
            return new Ray(transform.position, dir);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var local = transform.InverseTransformPoint(world);
            if (orthographic)
                return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f * pixelWidth, (local.y / orthographicSize + 1f) * 0.5f * pixelHeight, local.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z == 0f ? 1e-5f : local.z;
            return new Vector3((local.x / (z * h * aspect) + 1f) * 0.5f * pixelWidth, (local.y / (z * h) + 1f) * 0.5f * pixelHeight, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            var ray = ScreenPointToRay(screen);
            if (orthographic) return ray.origin + ray.direction * screen.z;
            float along = Vector3.Dot(ray.direction, transform.forward);
            return ray.origin + ray.direction * (screen.z / (along == 0f ? 1f : along));
        }
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var s = WorldToScreenPoint(world);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }
        /// <summary>
        /// Draws nothing, unlike Unity, whose Render renders the camera into its target at once.
        /// </summary>
        public void Render() { }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        /// <summary>
        /// Allocates nothing and always returns true, unlike Unity, whose Create makes the texture
        /// on the GPU.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { }
        public bool enableRandomWrite;
        public RenderTextureFormat format;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth) { this.format = format; }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 unless a test sets them, unlike Unity, whose Screen.width and
        /// height are read-only and follow the window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 96f;
    }
}
