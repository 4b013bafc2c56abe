// Stands in for the Unity engine: UnityEngine.Input (mouse button 0 and keys, driven by EngineHost's pointer and
// Key calls), KeyCode, and Physics.Raycast with Ray and RaycastHit. There is no scene geometry: a ray made from
// the pointer's screen position hits the collider of the object the pointer is on (or of its nearest parent
// with one); any other ray hits nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        C = 99,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        L = 108,
        O = 111,
        P = 112,
        Q = 113,
        U = 117,
    }

    public static class Input
    {
        // Where the host put the pointer, and the object under it.
        internal static Vector3 pointer;
        internal static GameObject pointerOn;

        // The frames in which the host's press and release, and each key, show (the next frame after the call).
        static int pressFrame = -1, releaseFrame = -1;
        static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();

        static Input()
        {
            EngineHost.Resetting += Clear;
        }

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressFrame == EngineHost.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && releaseFrame == EngineHost.frameCount;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keyFrames.TryGetValue(key, out int f) && f == EngineHost.frameCount;
        }

        // A key goes up in the frame after the one it went down in.
        public static bool GetKeyUp(KeyCode key)
        {
            return keyFrames.TryGetValue(key, out int f) && f + 1 == EngineHost.frameCount;
        }

        internal static void Press() { pressFrame = EngineHost.frameCount + 1; }

        internal static void Release() { releaseFrame = EngineHost.frameCount + 1; }

        internal static void Key(KeyCode key) { keyFrames[key] = EngineHost.frameCount + 1; }

        static void Clear()
        {
            pointer = Vector3.zero;
            pointerOn = null;
            pressFrame = releaseFrame = -1;
            keyFrames.Clear();
            EngineHost.ClearPointer();
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        // The object under the pointer when the ray was made from the pointer's position.
        internal GameObject target;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
            target = null;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        // Camera.ScreenPointToRay: a ray along the camera's view from the screen point; made from the pointer's
        // position it carries the object the pointer is on.
        internal static Ray ScreenRay(Camera cam, Vector3 pos)
        {
            Ray ray = new Ray(cam.ScreenToWorldPoint(pos), cam.transform.rotation * new Vector3(0f, 0f, 1f));
            if (pos == Input.pointer) ray.target = Input.pointerOn;
            return ray;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, ~(1 << 2));
        }

        // The hit is the first collider from the pointer's object up its parents, on a layer in layerMask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (ray.target == null || !ray.target.activeInHierarchy) return false;
            for (Transform t = ray.target.transform; t != null; t = t.parent)
            {
                Collider c = t.GetComponent<Collider>();
                if (c == null || !c.enabled || (layerMask & (1 << t.gameObject.layer)) == 0) continue;
                hitInfo.collider = c;
                hitInfo.point = t.position;
                return true;
            }
            return false;
        }
    }
}
