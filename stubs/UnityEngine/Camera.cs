// Stand-in for Unity's Camera: holds its settings and maps screen and world points as an orthographic camera; renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? _aspect;

        // The first enabled, active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindAll(typeof(Camera), false))
                    if (o is Camera c && c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }
        public void ResetAspect() { _aspect = null; }

        /// <summary>
        /// Treats every camera as orthographic, unrotated and full-screen, ignoring rect, unlike
        /// Unity, which uses the camera's projection, rotation and viewport.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3((d.x / w * 0.5f + 0.5f) * Screen.width, (d.y / h * 0.5f + 0.5f) * Screen.height, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.position + new Vector3((p.x / Screen.width - 0.5f) * 2f * w, (p.y / Screen.height - 0.5f) * 2f * h, p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, 0f, 1f)); }
    }
}
