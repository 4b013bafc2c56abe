// Stands in for the Unity engine: the built-in components the game uses (camera, renderers, audio, animation,
// colliders). Nothing is drawn or heard: each keeps its state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperRight = 2, MiddleCenter = 4 }

    public sealed class Camera : Behaviour
    {
        // Screen points map onto a plane in front of the camera, 10 world units per screen height.
        const float viewHeight = 10f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.LiveObjects())
                    if (go.tag == "MainCamera")
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        /// <summary>
        /// Unity works this out from the camera's projection; this stub ignores the projection and
        /// uses the fixed scale above.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = viewHeight / Screen.height;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position) => Physics.ScreenRay(this, position);
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return mat ?? (mat = new Material { name = name }); }
            set { mat = value; }
        }

        /// <summary>
        /// One entry, the same instance the material property returns; Unity lists the shared
        /// material of every slot.
        /// </summary>
        public Material[] sharedMaterials => new[] { material };

        /// <summary>
        /// Unity's bounds enclose the drawn geometry; here they are just the position and lossy
        /// scale.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, size = transform.lossyScale };

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        protected internal override string DumpState() => enabled && sprite != null ? "sprite=" + sprite.name : null;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";

        protected internal override string DumpState() => "text=\"" + text + "\"";
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool playOnAwake { get; set; } = true;

        // Playing from Play until the clip's length has passed (or until Stop when it loops).
        internal bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length / Math.Abs(pitch == 0 ? 1 : pitch));

        public void Play()
        {
            playing = enabled && gameObject.activeInHierarchy;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;

        protected internal override string DumpState() => isPlaying ? "playing=" + clip.name + " volume=" + volume : null;
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    // Keeps the state a trigger or Play moved it to; the clip of that name plays for its length, fires its events (a
    // message to the object's scripts) when their time has passed, and then the animator is back in "Default".
    public sealed class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "Default";
        AnimationClip playing;
        float startedAt;
        int fired;

        public Animator() { EngineHost.animators.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (controller == null && gameObject != null && gameObject.placeholder)
                {
                    Transform t = transform;
                    while (t.gameObject.assetPath == null && t.parent != null) t = t.parent;
                    controller = (RuntimeAnimatorController)Resources.Placeholder("Controller/" + t.gameObject.assetPath, t.gameObject.assetPath ?? name, typeof(RuntimeAnimatorController));
                }
                return controller;
            }
            set { controller = value; }
        }

        /// <summary>
        /// Unity sets a trigger parameter that transitions read; this stub jumps straight to the
        /// clip of that name.
        /// </summary>
        public void SetTrigger(string name) => Play(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public void Play(string stateName)
        {
            RuntimeAnimatorController rac = runtimeAnimatorController;
            if (rac == null) return;
            foreach (AnimationClip clip in rac.animationClips)
                if (string.Equals(clip.name, stateName, StringComparison.OrdinalIgnoreCase))
                {
                    state = stateName;
                    playing = clip;
                    startedAt = Time.time;
                    fired = 0;
                }
        }

        /// <summary>
        /// The layer index is ignored; Unity reports the state of that layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal void Tick()
        {
            if (destroyed) { EngineHost.animators.Remove(this); return; }
            if (playing == null || !enabled || !gameObject.live) return;
            float elapsed = Time.time - startedAt;
            AnimationEvent[] events = playing.events;
            Array.Sort(events, (a, b) => a.time.CompareTo(b.time));
            AnimationClip clip = playing;
            while (fired < events.Length && events[fired].time <= elapsed && playing == clip && !destroyed)
                gameObject.SendMessage(events[fired++].functionName, null);
            if (playing == clip && elapsed >= clip.length)
            {
                playing = null;
                state = "Default";
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        internal bool isPlaying { get; private set; }

        /// <summary>
        /// Always true and never stops; Unity's returns false when there is no default clip.
        /// </summary>
        public bool Play() => isPlaying = true;
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing, unlike Unity's, which draws the label during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }
}
