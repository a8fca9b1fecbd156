// Stand-in for Unity's Camera (plain projection math; it renders nothing) and Ray.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5, depth, nearClipPlane = 0.3f, farClipPlane = 1000;
        public bool orthographic;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (Object o in Player.LiveObjects(typeof(Camera)))
                    if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;
        public void Render() { }

        // half extents of the view at distance 1 (perspective) or absolute (orthographic)
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(d.z);
            return new Vector3((d.x / h.x + 1) * 0.5f * Screen.width, (d.y / h.y + 1) * 0.5f * Screen.height, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector2 h = Half(s.z);
            var d = new Vector3((s.x / Screen.width * 2 - 1) * h.x, (s.y / Screen.height * 2 - 1) * h.y, s.z);
            return transform.position + transform.rotation * d;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }
}
