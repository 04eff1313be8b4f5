// Stand-in for the Unity engine: cameras and touch input. A screen point is the world point of
// the same x and y; the host puts the touches of a frame.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] current = new Touch[0];

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        // The host's fingers for the next frame: one for a tap, two for a pinch.
        public static void SetTouches(params Touch[] fingers)
        {
            current = fingers;
        }

        internal static void Clear()
        {
            current = new Touch[0];
        }
    }
}
