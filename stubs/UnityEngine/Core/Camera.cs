// Stand-in for Unity's Camera (it renders nothing).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (Object o in Player.LiveObjects(typeof(Camera)))
                    if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }
}
